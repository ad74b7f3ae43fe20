/*
 * A prop box: opening it (on the server) drops its prop beside it, and an opened box is gone.
 */
using UnityEngine;

public class CRPropBox : MonoBehaviour
{
    public CRPropBoxID PropBoxID;
    public CRLifeState PropBoxLifeState = CRLifeState.Live;
    public CRPropType m_PropType = CRPropType.PropClub;

    private void Update()
    {
        if (GetComponent<Renderer>() != null)
        {
            GetComponent<Renderer>().enabled = PropBoxLifeState == CRLifeState.Live;
        }
    }

    public void GenProp()
    {
        if (PropBoxLifeState != CRLifeState.Live)
        {
            return;
        }
        CRProp prop = CRGameInfo.mInstance.CreateAPropObj(m_PropType, transform.position + Vector3.up);
        prop.m_DynamicIndex = CRGameInfo.mInstance.PropDynamicIndexCount++;
        CRGameInfo.mInstance.props.Add(prop);
    }
}
