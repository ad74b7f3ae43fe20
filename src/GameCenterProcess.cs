/*
 * Partial component part with a private counter and empty OnAwake.
 */
using UnityEngine;

public partial class GameCenterProcess : MonoBehaviour {

	private int count ; 
	
	void OnAwake()
	{

	}

}
