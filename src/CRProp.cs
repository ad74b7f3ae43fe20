/*
 * A prop in the world: a dropped weapon, food or armour, or a ladder slot. A prop lying on the
 * ground is picked up when the local player walks into it: the pickup goes to the server, which
 * removes it and gives it to the player; the server's own player takes it at once.
 */
using UnityEngine;

public class CRProp : MonoBehaviour
{
    public int m_DynamicIndex;
    public CRPropType m_Proptype;
    public CRPropState m_Propstate = CRPropState.PropInGround;

    private void OnTriggerEnter(Collider other)
    {
        if (m_Propstate == CRPropState.PropInGround && other.gameObject == CRPlayer.mInstance.gameObject)
        {
            m_Propstate = CRPropState.PropInPlayer;
            if (CRMultiplayerManager.mInstance.myPlayerInfo.mServerOrClient == CRServerOrClient.Server)
            {
                CRPlayer.mInstance.PickUpOneProp(((int)m_Proptype).ToString());
            }
            CRSynEvent.mInstance.GenPropDestroyEvent(this);
        }
    }
}
