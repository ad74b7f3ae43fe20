/*
 * The match's event bus: gameplay raises valve, ladder, prop-box and prop events here, and
 * CRMultiplayerManager hears them and carries them to the server.
 */
using UnityEngine;

public class CRSynEvent : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy only while it still points to this object, so it is
    /// null before the bus wakes and after it is destroyed.
    /// </summary>
    public static CRSynEvent mInstance;

    public delegate void ValveEventHandler(CRValveID vId);
    /// <summary>
    /// The events are static, so handlers attach to the class and stay attached when the instance
    /// is replaced; only raising goes through mInstance.
    /// </summary>
    public static event ValveEventHandler OnValveEnable;
    public static event ValveEventHandler OnValveKnock;

    public delegate void LadderEventHandler(CRLadderID lId);
    public static event LadderEventHandler OnLadderEnable;

    public delegate void PropBoxEventHandler(CRPropBoxID pbId);
    public static event PropBoxEventHandler OnPropBoxOpen;

    public delegate void PropEventHandler(CRProp prop);
    public static event PropEventHandler OnPropCreate;
    public static event PropEventHandler OnPropDestroy;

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

    //======================================================

    public void GenValveEnableEvent(CRValveID vId)
    {
        // With no handler the event field is null and calling it would throw, so raising then does
        // nothing.
        if (OnValveEnable != null)
            OnValveEnable(vId);
    }

    public void GenValveKnockEvent(CRValveID vId)
    {
        if (OnValveKnock != null)
            OnValveKnock(vId);
    }

    public void GenLadderEnableEvent(CRLadderID lId)
    {
        if (OnLadderEnable != null)
            OnLadderEnable(lId);
    }

    public void GenProbBoxOpenEvent(CRPropBoxID pbId)
    {
        if (OnPropBoxOpen != null)
            OnPropBoxOpen(pbId);
    }

    public void GenPropCreateEvent(CRProp prop)
    {
        if (OnPropCreate != null)
            OnPropCreate(prop);
    }

    /// <summary>
    /// CRProp raises this on pickup after marking itself PropInPlayer, so handlers see the prop
    /// already taken.
    /// </summary>
    public void GenPropDestroyEvent(CRProp prop)
    {
        if (OnPropDestroy != null)
            OnPropDestroy(prop);
    }
}
