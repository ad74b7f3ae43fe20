/*
 * Makes four team-logo checkboxes act as one choice. Start finds them by name; a click then checks
 * the one matching myTag, unchecks the rest, stores the tag in the local player's info and updates
 * the HUD logo.
 */
using UnityEngine;

public class TeamLogoSwitch : MonoBehaviour
{
    public CRTeamLogo myTag;

    private UICheckbox[] mTeamLogoChk = new UICheckbox[4];

    void Start () {
	    
	    //获得队伍的按钮chk
	    for (int i = 0; i < mTeamLogoChk.Length; i++)
	    {
            mTeamLogoChk[i] = GameObject.Find("Checkbox_TeamLogo_" + i.ToString()).GetComponent<UICheckbox>();
	    }
	    
	}

    void Update ()
    {
	}

    void OnClick()
    {
        if (!enabled)
        {
            return;
        }

        //更新UI
        for (int i = 0; i < mTeamLogoChk.Length; i++)
        {
            if (i == (int)myTag)
            {
                CRMultiplayerManager.mInstance.myPlayerInfo.mTeamLogo = myTag;
                mTeamLogoChk[i].isChecked = true;
                UICRSceneDirector.mInstance.UpdateTeamLogo(myTag);
            }
            else
            {
                mTeamLogoChk[i].isChecked = false;
            }
        }
    }
}
