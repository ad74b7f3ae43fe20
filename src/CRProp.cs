/*
 * A prop in the world: a dropped weapon, food or armour, or a ladder slot. A prop lying on the
 * ground is picked up when the local player walks into it: the pickup goes to the server, which
 * removes it and gives it to the player.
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
            CRSynEvent.mInstance.GenPropDestroyEvent(this);
        }
    }
}
