/*
 * Each component drives one NGUI widget. mData, set in the inspector, chooses which
 * CRMultiplayerManager state Update reads every frame and writes into this object's labels or
 * sprites. For the three list modes Start caches twenty child labels, and each frame those labels
 * are filled from the local player and otherPlayersInfoList. The other modes update one label or
 * button sprite, or show the Photon room name and player count.
 */
using UnityEngine;

public class CRLobbyDataReader : Photon.MonoBehaviour
{

    
    public enum DataName
    {
        Nil,
        ServerConnectedNum,
        CopSelectButton,
        RobberSelectButton,
        StartButton,
        MyStatusLabel,
        PlayerList,
        GameRoundTimeRest,
        PlayerListInGame,
        WWServerConnectedNum,
        WWStartButton,
        WWPlayerList,
        IsServer,
    }
   
    public DataName mData = DataName.Nil;
    /// <summary>
    /// Holds the child labels PlayerStatusLabel_1 to PlayerStatusLabel_20; they are filled only in
    /// list modes and stay null otherwise.
    /// </summary>
    UILabel[] mPlayersStatus = new UILabel[20];

	// Use this for initialization
	void Start () {
        
        // Each named child must exist: transform.Find returns null for a missing name, and the
        // GetComponent call then throws.
        if (mData == DataName.PlayerList || mData == DataName.PlayerListInGame || mData == DataName.WWPlayerList)
        {
            for (int i = 0; i < mPlayersStatus.Length; i++)
            {
                mPlayersStatus[i] = transform.Find("PlayerStatusLabel_" + (i + 1).ToString()).GetComponent<UILabel>();
            }
        }
	}
	

    /// <summary>
    /// State is polled each frame rather than pushed by events, so the widgets catch up with
    /// CRMultiplayerManager within one frame of any change.
    /// </summary>
    void Update()
    {
        switch (mData)
        {
           

            case DataName.ServerConnectedNum:
                break;
            case DataName.CopSelectButton:
                // ButtonNullS_2 is used when this team is selected and ButtonNull_2 otherwise.
                // Both the button's normal sprite and the child sprite are set, so the chosen look
                // stays after hover or press ends. MarkAsChanged makes NGUI redraw the sprite.
                if (CRMultiplayerManager.mInstance.myPlayerInfo.mTeam == CRTeamType.Cop)
                {
                    GetComponent<UIImageButton>().normalSprite = "ButtonNullS_2";
                    GetComponentInChildren<UISprite>().spriteName = "ButtonNullS_2";
                    
                }
                else
                {

                    GetComponent<UIImageButton>().normalSprite = "ButtonNull_2";
                    GetComponentInChildren<UISprite>().spriteName = "ButtonNull_2";
                }
                GetComponentInChildren<UISprite>().MarkAsChanged();
                break;

            case DataName.RobberSelectButton:
                if (CRMultiplayerManager.mInstance.myPlayerInfo.mTeam == CRTeamType.Robber)
                {
                    GetComponent<UIImageButton>().normalSprite = "ButtonNullS_2";
                    GetComponentInChildren<UISprite>().spriteName = "ButtonNullS_2";
                    GetComponentInChildren<UISprite>().MarkAsChanged();
                }
                else
                {

                    GetComponent<UIImageButton>().normalSprite = "ButtonNull_2";
                    GetComponentInChildren<UISprite>().spriteName = "ButtonNull_2";
                    GetComponentInChildren<UISprite>().MarkAsChanged();
                }
                break;

            case DataName.StartButton:

                // Any other status leaves the previous text in place.
                if (CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == CRConnectStatus.ConnectedToServer)
                {
                    GetComponentInChildren<UILabel>().text = "Quick Start";
                }
                else if (CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == CRConnectStatus.Ready)
                {
                    GetComponentInChildren<UILabel>().text = "Start";
                }
                else if (CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == CRConnectStatus.WaitForOtherPlayers)
                {
                    GetComponentInChildren<UILabel>().text = "Cancel";
                }
                break;

            case DataName.MyStatusLabel:
                // Unlike the start button, any other status clears this label.
                if (CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == CRConnectStatus.ConnectedToServer)
                {
                    GetComponent<UILabel>().text = "Status: In Role Select...";
                }
                else if (CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == CRConnectStatus.Ready)
                {
                    GetComponent<UILabel>().text = "Status: Ready...";
                }
                else if (CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == CRConnectStatus.WaitForOtherPlayers)
                {
                    GetComponent<UILabel>().text = "Status: Wait For Other Players...";
                }
                else
                {
                    GetComponent<UILabel>().text = string.Empty;
                }
                break;

            case DataName.PlayerList:
                //All state reflect to players side: Nil,ConnectedToServer,Ready,WaitForOtherPlayers,InGame,EndGame,DisconnectedToServer
                for (int i = 0; i < CRMultiplayerManager.mInstance.otherPlayersInfoList.Length; i++)
                {
                    // Label i always mirrors otherPlayersInfoList[i], shown as number i + 1, so
                    // the list may hold at most twenty entries. Ready is shown as "Select-" and
                    // WaitForOtherPlayers as "Ready-", each followed by the team name.
                    CRConnectStatus tempStatus = CRMultiplayerManager.mInstance.otherPlayersInfoList[i].mConnnectStatus;
                    string tempTeamType = CRMultiplayerManager.mInstance.otherPlayersInfoList[i].mTeam.ToString();
                    if (tempStatus == CRConnectStatus.Nil)
                    {
                        mPlayersStatus[i].enabled = true;
                        mPlayersStatus[i].text = "Player_" + (i + 1).ToString() + ": NA";
                    }
                    else if (tempStatus == CRConnectStatus.ConnectedToServer)
                    {
                        mPlayersStatus[i].enabled = true;
                        mPlayersStatus[i].text = "Player_" + (i + 1).ToString() + ": Connected";
                    }
                    else if (tempStatus == CRConnectStatus.Ready)
                    {
                        mPlayersStatus[i].enabled = true;
                        mPlayersStatus[i].text = "Player_" + (i + 1).ToString() + ": Select-" + tempTeamType;
                    }
                    else if (tempStatus == CRConnectStatus.WaitForOtherPlayers)
                    {
                        mPlayersStatus[i].enabled = true;
                        mPlayersStatus[i].text = "Player_" + (i + 1).ToString() + ": Ready-" + tempTeamType;
                    }
                    else if (tempStatus == CRConnectStatus.InGame)
                    {
                        mPlayersStatus[i].enabled = true;
                        mPlayersStatus[i].text = "Player_" + (i + 1).ToString() + ": InGame-" + tempTeamType;
                    }
                    else if (tempStatus == CRConnectStatus.EndGame)
                    {
                        mPlayersStatus[i].enabled = true;
                        mPlayersStatus[i].text = "Player_" + (i + 1).ToString() + ": EndGame";
                    }
                    else if (tempStatus == CRConnectStatus.DisconnectedToServer)
                    {
                        mPlayersStatus[i].enabled = true;
                        mPlayersStatus[i].text = "Player_" + (i + 1).ToString() + ": Disconnected";
                    }
                }
                break;
            case DataName.GameRoundTimeRest:
                // The cast applies to the remaining time before dividing, so fractions are
                // dropped: 125.7 seconds becomes 125 and shows as "Time - 2 : 5", with seconds not
                // padded to two digits.
                GetComponent<UILabel>().text = "Time - " + ((int)CRMultiplayerManager.mInstance.mGameRoundTimeRest / 60) .ToString()+ " : " + ((int)CRMultiplayerManager.mInstance.mGameRoundTimeRest % 60) .ToString();
                break;

            case DataName.PlayerListInGame:
              
                // Dead names fill slots 0 to 9 and alive names slots 10 to 19, each group counting
                // up from its start with the local player first. Every slot is cleared beforehand,
                // so players who left disappear in the same frame.
                int startIndexDeath = 0;
                int startIndexAlive = 10;

                for(int i = 0; i < mPlayersStatus.Length; i++)
                {
                    mPlayersStatus[i].text = string.Empty;
                }
                if (CRMultiplayerManager.mInstance.myPlayerInfo.mStatus == CRSurvivalStatus.Dead)
                {
                    mPlayersStatus[startIndexDeath].text = CRMultiplayerManager.mInstance. myPlayerInfo.mNickName;
                    startIndexDeath++;
                }
                else if (CRMultiplayerManager.mInstance.myPlayerInfo.mStatus == CRSurvivalStatus.Alive)
                {
                    mPlayersStatus[startIndexAlive].text = CRMultiplayerManager.mInstance.myPlayerInfo.mNickName;
                    startIndexAlive++;
                }

                for (int j = 0; j < CRMultiplayerManager.mInstance.otherPlayersInfoList.Length; j++)
                {
                    CRConnectStatus tempStatus = CRMultiplayerManager.mInstance.otherPlayersInfoList[j].mConnnectStatus;
                    CRSurvivalStatus tempStatus2 = CRMultiplayerManager.mInstance.otherPlayersInfoList[j].mStatus;
                    // Empty entries are skipped, and a player who is neither Dead nor Alive gets
                    // no name.
                    if (tempStatus == CRConnectStatus.Nil) continue;
                    if (tempStatus2 == CRSurvivalStatus.Dead)
                    {
                        mPlayersStatus[startIndexDeath].text = CRMultiplayerManager.mInstance.otherPlayersInfoList[j].mNickName;
                        startIndexDeath++;
                    }
                    else if (tempStatus2 == CRSurvivalStatus.Alive)
                    {
                        mPlayersStatus[startIndexAlive].text = CRMultiplayerManager.mInstance.otherPlayersInfoList[j].mNickName;
                        startIndexAlive++;
                    }
                }
                break;

            case DataName.WWServerConnectedNum:
                // Outside a room the label keeps its last text; inside one it reads like "MyRoom
                // (3/8)".
                if (PhotonNetwork.room != null)
                {
                    GetComponent<UILabel>().text = PhotonNetwork.room.name + " (" + PhotonNetwork.room.playerCount.ToString() + "/" + PhotonNetwork.room.maxPlayers + ")";
                }

                break;
            case DataName.WWStartButton:
                // Fixed text, written every frame.
                GetComponentInChildren<UILabel>().text = "Go";
                break;

            case DataName.WWPlayerList:

                // Cops fill slots 0 to 9 and robbers slots 10 to 19, with the local player first.
                // Other players are listed only once InGame, while the local player appears
                // whatever their status.
                int startCopIndex = 0;
                int startRobberIndex = 10;

                for (int i = 0; i < mPlayersStatus.Length; i++)
                {
                    mPlayersStatus[i].text = string.Empty;
                }
                if (CRMultiplayerManager.mInstance.myPlayerInfo.mTeam == CRTeamType.Cop)
                {
                    mPlayersStatus[startCopIndex].text = CRMultiplayerManager.mInstance.myPlayerInfo.mNickName;
                    startCopIndex++;
                }
                else if (CRMultiplayerManager.mInstance.myPlayerInfo.mTeam == CRTeamType.Robber)
                {
                    mPlayersStatus[startRobberIndex].text = CRMultiplayerManager.mInstance.myPlayerInfo.mNickName;
                    startRobberIndex++;
                }

                for (int j = 0; j < CRMultiplayerManager.mInstance.otherPlayersInfoList.Length; j++)
                {

                    CRConnectStatus tempStatus = CRMultiplayerManager.mInstance.otherPlayersInfoList[j].mConnnectStatus;
                    CRTeamType tempTeamType = CRMultiplayerManager.mInstance.otherPlayersInfoList[j].mTeam;
                    if (tempStatus == CRConnectStatus.Nil) continue;
                    
                    if (tempStatus == CRConnectStatus.InGame)
                    {
                        if (tempTeamType == CRTeamType.Cop)
                        {
                            mPlayersStatus[startCopIndex].text = CRMultiplayerManager.mInstance.otherPlayersInfoList[j].mNickName;
                            startCopIndex++;
                        }
                        else if (tempTeamType == CRTeamType.Robber)
                        {
                            mPlayersStatus[startRobberIndex].text = CRMultiplayerManager.mInstance.otherPlayersInfoList[j].mNickName;
                            startRobberIndex++;
                        }
                    }
                    
                }
                break;

            case DataName.IsServer:
                // Shows the name of the mServerOrClient enum member.
                GetComponent<UILabel>().text = CRMultiplayerManager.mInstance.myPlayerInfo.mServerOrClient.ToString();
                break;
            default:
                break;
        }
    }



}
