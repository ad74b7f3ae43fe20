// Stand-in for the ChartBoost plug-in's manager: the game only holds a field of this type.
using UnityEngine;

public class ChartBoostManager : MonoBehaviour
{
}
