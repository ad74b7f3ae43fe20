/*
 * A valve of the house. A visible valve shows; knocking one (SetDoorValveState, on the server)
 * turns it up or down, and a valve with a CRValvePositioner opens its door when up and closes it
 * when down.
 */
using UnityEngine;

public class CRValve : MonoBehaviour
{
    public CRValveID m_ValveID;
    public CRDoorValveState m_Doorvalvestate = CRDoorValveState.DoorValveDown;
    public bool isVisible = true;

    private void Update()
    {
        Renderer valveRenderer = GetComponent<Renderer>();
        if (valveRenderer != null)
        {
            valveRenderer.enabled = isVisible;
        }

        CRValvePositioner positioner = GetComponent<CRValvePositioner>();
        if (positioner != null && CRGameInfo.mInstance != null)
        {
            foreach (CRDoor door in CRGameInfo.mInstance.doors)
            {
                if (door.m_DoorID == positioner.m_DoorID)
                {
                    door.m_Doorstate = m_Doorvalvestate == CRDoorValveState.DoorValveUp ? CRDoorState.DoorOpen : CRDoorState.DoorClose;
                }
            }
        }
    }

    public void SetDoorValveState()
    {
        m_Doorvalvestate = m_Doorvalvestate == CRDoorValveState.DoorValveDown ? CRDoorValveState.DoorValveUp : CRDoorValveState.DoorValveDown;
    }
}
