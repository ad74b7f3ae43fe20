/*
 * The match's buttons: fire, use and switch set their flags, which the weapon scripts read and
 * clear. A switch button is named after the prop icon it picks.
 */
using UnityEngine;

public class CRInput : MonoBehaviour
{
    public static CRInput mInstance;

    public bool m_bFire = false;
    public bool m_bUse = false;
    public bool m_bSwitch = false;
    public string m_PropIconName = "hand";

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

    public void FireBtnPressed()
    {
        m_bFire = true;
    }

    public void UseBtnPressed()
    {
        m_bUse = true;
    }

    public void SwitchBtnPressed(GameObject button)
    {
        m_PropIconName = button.name;
        m_bSwitch = true;
    }
}
