/*
 * A door of the house: a closed door shows and blocks the way, an open one neither.
 */
using UnityEngine;

public class CRDoor : MonoBehaviour
{
    public CRDoorID m_DoorID;
    public CRDoorState m_Doorstate = CRDoorState.DoorClose;

    private void Update()
    {
        bool isClosed = m_Doorstate == CRDoorState.DoorClose;
        if (GetComponent<Renderer>() != null)
        {
            GetComponent<Renderer>().enabled = isClosed;
        }
        if (GetComponent<Collider>() != null)
        {
            GetComponent<Collider>().enabled = isClosed;
        }
    }
}
