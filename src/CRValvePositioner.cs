/*
 * Holds a public CRDoorID reference; its Start and Update are empty.
 */
using UnityEngine;

public class CRValvePositioner : MonoBehaviour
{
    public CRDoorID m_DoorID;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
