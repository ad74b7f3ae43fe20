/*
 * Drops one prop where the local player stands (when the player dies); the drop goes to the server
 * like any created prop.
 */
using UnityEngine;

public class CRSpwanProp : MonoBehaviour
{
    public static CRSpwanProp mInstance;

    public CRPropType[] dropTypes = { CRPropType.PropClub, CRPropType.PropSword, CRPropType.PropBow, CRPropType.PropFood1, CRPropType.PropFood2 };

    private void Awake()
    {
        mInstance = this;
    }

    private void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    public void SpwanOneProp()
    {
        CRPropType type = dropTypes[Random.Range(0, dropTypes.Length)];
        CRSynEvent.mInstance.GenPropCreateEvent(CRGameInfo.mInstance.CreateAPropObj(type, CRPlayer.mInstance.transform.position));
    }
}
