using UnityEngine;

/// <summary>
/// Checkbox i is checked only when i equals the enum value of myTag, so the logos must map to 0 to
/// 3.
/// </summary>
public class TeamLogoSwitch : MonoBehaviour {

    public CRTeamLogo myTag;
    private UICheckbox[] mTeamLogoChk = new UICheckbox[4];

	void Start () {
        // Expects four objects named Checkbox_TeamLogo_0 to Checkbox_TeamLogo_3; if one is
        // missing, GetComponent is called on null and throws.
        for (int i = 0; i < mTeamLogoChk.Length; i++)
        {
            mTeamLogoChk[i] = GameObject.Find("Checkbox_TeamLogo_" + i.ToString()).GetComponent<UICheckbox>();
        }
	}
	
	void Update () {
	}

    private void OnClick() {
        if (enabled) {
            for (int i = 0; i < mTeamLogoChk.Length; i++)
            {
                if (i == (int)myTag)
                {
                    CRMultiplayerManager.mInstance.myPlayerInfo.mTeamLogo = myTag;
                    mTeamLogoChk[i].isChecked = true;
                    UICRSceneDirector.mInstance.UpdateTeamLogo(myTag);
                }
                else {
                    mTeamLogoChk[i].isChecked = false;
                }
            }
        }
    }
}
