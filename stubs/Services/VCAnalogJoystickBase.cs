// Stand-in for the on-screen analog stick plug-in: a named stick whose axes (-1 to 1) the host's
// `stick` command sets, as a thumb on the stick would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class VCAnalogJoystickBase : MonoBehaviour
{
    private static readonly List<VCAnalogJoystickBase> sticks = new List<VCAnalogJoystickBase>();

    public string vcName = "stick";
    public float AxisX;
    public float AxisY;

    private void Awake() { sticks.Add(this); }

    private void OnDestroy() { sticks.Remove(this); }

    public static VCAnalogJoystickBase GetInstance(string name)
    {
        return sticks.LastOrDefault(s => s.vcName == name && s.gameObject.activeInHierarchy);
    }
}
