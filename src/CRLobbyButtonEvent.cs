/*
 * Handles NGUI clicks on lobby buttons. mButtonName, set in the inspector, chooses which change is
 * made to the local player's team and connection status in CRMultiplayerManager. The Start button
 * moves between ConnectedToServer or Ready, WaitForOtherPlayers and back to Ready, then raises the
 * menu's start event. The WW buttons set their values without checking the current status.
 */
using UnityEngine;

public class CRLobbyButtonEvent : MonoBehaviour {

    /// <summary>
    /// Set per button object in the inspector; Nil does nothing.
    /// </summary>
    public enum ButtonName
    {
        Nil,
        CopSelectButton,
        RobberSelectButton,
        StartButton,
        RefreshButton,
        WWStartButton,
        WWCopSelectButton,
        WWRobberSelectButton,
    }
    public ButtonName mButtonName = ButtonName.Nil;

    void OnClick()
    {
        // Clicks are ignored while this component is disabled.
        if (!enabled) return;
        switch (mButtonName)
        {
           
            case ButtonName.CopSelectButton:

                // Role buttons do nothing while the player waits for others, so the team is locked
                // until Start is pressed again and returns the status to Ready.
                if (CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == CRConnectStatus.WaitForOtherPlayers) break;
                CRMultiplayerManager.mInstance.myPlayerInfo.mTeam = CRTeamType.Robber;
                CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.Ready;
                break;
            case ButtonName.RobberSelectButton:
                if (CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == CRConnectStatus.WaitForOtherPlayers) return;
                CRMultiplayerManager.mInstance.myPlayerInfo.mTeam = CRTeamType.Robber;
                CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.Ready;
                break;
            case ButtonName.StartButton:

                
                // ConnectedToServer first picks a team and then goes straight to waiting; Ready
                // goes to waiting; waiting goes back to Ready.
                if (CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == CRConnectStatus.ConnectedToServer)
                {
                    // With int arguments Random.Range excludes the upper bound, so this draws 1 or
                    // 2.
                    if (Random.Range(1, 3) == 1)
                    {
                        CRMultiplayerManager.mInstance.myPlayerInfo.mTeam = CRTeamType.Robber;
                    }
                    else
                    {
                        CRMultiplayerManager.mInstance.myPlayerInfo.mTeam = CRTeamType.Robber;
                    }
                    
                    CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.WaitForOtherPlayers;
                }
                else if (CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == CRConnectStatus.Ready)
                {
                    CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.WaitForOtherPlayers;
                }
                else if (CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == CRConnectStatus.WaitForOtherPlayers)
                {
                    CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.Ready;
                }

                // Raised after every Start click, even when the status matched none of the
                // branches above.
                UIMenuDirector.mInstance.GenCRStartEvent();
                // The banner is requested only when the ad manager instance exists.
                if (HeyzapManager.mInstance != null)
                {
                    HeyzapManager.mInstance.ShowBannerAd();
                }
               
                break;
            case ButtonName.RefreshButton:
                CRMultiplayerManager.mInstance.Refresh();
                break;

            // Unlike StartButton, this sets waiting whatever the current status is.
            case ButtonName.WWStartButton:
                CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.WaitForOtherPlayers;
                UIMenuDirector.mInstance.GenCRStartEvent();
                break;
            case ButtonName.WWCopSelectButton:
                CRMultiplayerManager.mInstance.myPlayerInfo.mTeam = CRTeamType.Robber;
                break;
            case ButtonName.WWRobberSelectButton:
                CRMultiplayerManager.mInstance.myPlayerInfo.mTeam = CRTeamType.Robber;
                break;

            default:
                break;
        }
    }



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
