/*
 * Each instance fills its own NGUI widget with one kind of lobby or match data, chosen by mData.
 * Every frame it reads the CNRMultiplayerManager singleton's local player and other-player
 * records, or the current Photon room. Start must run first for the list roles, because it caches
 * the twenty child labels that Update writes into. The team scoreboards put cops from slot 0
 * upward and robbers from slot 10 upward.
 */
using UnityEngine;

public class LobbyDataReader : Photon.MonoBehaviour {
	public enum DataName {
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
	}
	/// <summary>
	/// Decides which branch of the Update switch runs for this object; Nil and unlisted values do
	/// nothing.
	/// </summary>
	public DataName mData;
	/// <summary>
	/// Twenty row labels; Start fills them from children named PlayerStatusLabel_1 to
	/// PlayerStatusLabel_20.
	/// </summary>
	UILabel[] mPlayersStatus = new UILabel [20];
	// Use this for initialization
	void Start () {
		// Each named child must exist: if Find returns null, the GetComponent call on it throws.
		if(mData == DataName.PlayerList || mData == DataName.PlayerListInGame || mData == DataName.WWPlayerList){
			for (int i = 0; i < mPlayersStatus.Length; i++) {
				// Child names are 1-based, so slot 0 reads PlayerStatusLabel_1 and slot 19 reads
				// PlayerStatusLabel_20.
				mPlayersStatus[i] = transform.Find("PlayerStatusLabel_"+(i+1).ToString()).GetComponent<UILabel>();
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
		// Polled every frame, so each label follows manager state with no events to subscribe to.
		switch(mData){
			case DataName.ServerConnectedNum:
        break;
			case DataName.CopSelectButton:
        if (CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Cop)
        {
          // The chosen team's button gets the "S" sprite as both its resting sprite and its
          // current sprite, so the highlight shows at once and stays after hover ends.
          gameObject.GetComponent<UIImageButton>().normalSprite = "ButtonNullS_2";
          gameObject.GetComponentInChildren<UISprite>().spriteName = "ButtonNullS_2";
        }
        else
        {
          gameObject.GetComponent<UIImageButton>().normalSprite = "ButtonNull_2";
          gameObject.GetComponentInChildren<UISprite>().spriteName = "ButtonNull_2";
        }
        // MarkAsChanged tells NGUI to rebuild the sprite geometry, so the new sprite name shows
        // this frame.
        gameObject.GetComponentInChildren<UISprite>().MarkAsChanged();
				break;
			case DataName.RobberSelectButton:
        if (CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Robber)
        {
          gameObject.GetComponent<UIImageButton>().normalSprite = "ButtonNullS_2";
          gameObject.GetComponentInChildren<UISprite>().spriteName = "ButtonNullS_2";
        }
        else
        {
          gameObject.GetComponent<UIImageButton>().normalSprite = "ButtonNull_2";
          gameObject.GetComponentInChildren<UISprite>().spriteName = "ButtonNull_2";
        }
        gameObject.GetComponentInChildren<UISprite>().MarkAsChanged();
				break;
			// Any status other than these three leaves the button text as it was.
			case DataName.StartButton:
        if (CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.ConnectedToServer)
        {
          gameObject.GetComponentInChildren<UILabel>().text = "Quick Start";
        }
        else if (CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.Ready)
        {
          gameObject.GetComponentInChildren<UILabel>().text = "Start";
        }
        else if (CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.WaitForOtherPlayers)
        {
          gameObject.GetComponentInChildren<UILabel>().text = "Cancel";
        }
				break;
			case DataName.MyStatusLabel:
				// Each connection stage gets its own label text; any other stage, including
				// InGame, clears the label.
				if(CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.ConnectedToServer){
					GetComponent<UILabel>().text = "Status: In Role Select...";
				}else if(CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.Ready){
					GetComponent<UILabel>().text = "Status: Ready...";
				}else if(CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.WaitForOtherPlayers){
					GetComponent<UILabel>().text = "Status: Wait For Other Players...";
				}else{
					GetComponent<UILabel>().text = string.Empty;
				}
				break;
			case DataName.PlayerList:
				// Other player i always writes into row i. A status not handled below leaves that
				// row's previous text unchanged.
				for (int i = 0; i < CNRMultiplayerManager.mInstance.otherPlayersInfoList.Length; i++) {
					ConnectStatus status = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mConnnectStatus;
					string team = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mTeam.ToString();
					if(status == ConnectStatus.Nil){
            mPlayersStatus[i].enabled = true;
            // Example: an empty third slot shows "Player_3: NA".
            mPlayersStatus[i].text = "Player_" + (i + 1).ToString() + ": NA";
					}else if(status == ConnectStatus.ConnectedToServer){
						mPlayersStatus[i].enabled = true;
						mPlayersStatus[i].text = "Player_"+(i+1).ToString()+": Connected";
					}else if(status == ConnectStatus.Ready){		
						mPlayersStatus[i].enabled = true;
						// A Ready player is shown as "Select-Cop" or "Select-Robber", and a
						// WaitForOtherPlayers player as "Ready-" plus the team.
						mPlayersStatus[i].text = "Player_"+(i+1).ToString()+": "+"Select-"+team;
					}else if(status == ConnectStatus.WaitForOtherPlayers){
						mPlayersStatus[i].enabled = true;
						mPlayersStatus[i].text = "Player_"+(i+1).ToString()+": "+"Ready-"+team;
					}else if(status == ConnectStatus.InGame){
						mPlayersStatus[i].enabled = true;
						mPlayersStatus[i].text = "Player_"+(i+1).ToString()+": "+"InGame-"+team;
					}else if(status == ConnectStatus.EndGame){
						mPlayersStatus[i].enabled = true;
						mPlayersStatus[i].text = "Player_"+(i+1).ToString()+": "+"EndGame";
					}else if(status == ConnectStatus.DisconnectedToServer){
						mPlayersStatus[i].enabled = true;
						mPlayersStatus[i].text = "Player_"+(i+1).ToString()+": "+"Disconnected";
					}
				}
				break;
			case DataName.GameRoundTimeRest:
				// The cast applies before the division and the remainder, so whole seconds are
				// split into minutes and seconds. Example: 125.7 gives "Time - 2 : 5", with no
				// zero padding.
				GetComponent<UILabel>().text = "Time - "+((int)CNRMultiplayerManager.mInstance.mGameRoundTimeRest/60).ToString()+" : "+((int)CNRMultiplayerManager.mInstance.mGameRoundTimeRest%60).ToString();
				break;
			case DataName.PlayerListInGame:
			{
				// All rows are cleared first so that players who left do not linger. Cops then
				// fill upward from slot 0 and robbers from slot 10.
				int indexCop = 0;
				int indexRobber = 10;
				for (int i = 0; i < mPlayersStatus.Length; i++) {
					mPlayersStatus[i].text = string.Empty;
				}
				// The local player is written first, so it always heads its team's column. A
				// player with neither team gets no row.
				if(CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Cop){
					mPlayersStatus[indexCop].text = CNRMultiplayerManager.mInstance.myPlayerInfo.mNickName+" : Kill-"+CNRMultiplayerManager.mInstance.myPlayerInfo.mKillNum+" | Dead-"+CNRMultiplayerManager.mInstance.myPlayerInfo.mDeadNum;
					indexCop++;
				}else if(CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Robber){
					mPlayersStatus[indexRobber].text = CNRMultiplayerManager.mInstance.myPlayerInfo.mNickName+" : Kill-"+CNRMultiplayerManager.mInstance.myPlayerInfo.mKillNum+" | Dead-"+CNRMultiplayerManager.mInstance.myPlayerInfo.mDeadNum;
					indexRobber++;
				}
				for (int i = 0; i < CNRMultiplayerManager.mInstance.otherPlayersInfoList.Length; i++) {
					ConnectStatus status = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mConnnectStatus;
					TeamType team = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mTeam;
					if(status == ConnectStatus.Nil){
						// Empty slots are skipped, and only players whose status is InGame are
						// listed; every other status is left out of the scoreboard.
						continue;
					}else if(status == ConnectStatus.InGame){
						if(team == TeamType.Cop){
							mPlayersStatus[indexCop].text = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mNickName+" : Kill-"+CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mKillNum+" | Dead-"+CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mDeadNum;
							indexCop++;
							// Clamping at 19 keeps the index inside the array, so further players
							// overwrite the last row.
							if(indexCop>19)
								indexCop = 19;
						}else if(team == TeamType.Robber){
							mPlayersStatus[indexRobber].text = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mNickName+" : Kill-"+CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mKillNum+" | Dead-"+CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mDeadNum;
							indexRobber++;
							if(indexRobber>19)
								indexRobber = 19;
						}
					}
				}
				break;
			}
      case DataName.WWServerConnectedNum:
          // Outside a room, room is null and the label keeps whatever text it had.
          if (PhotonNetwork.room != null)
          {
              // Example: a room named "Alpha" with 3 of 8 players shows "Alpha (3/8)".
              GetComponent<UILabel>().text = PhotonNetwork.room.name + " (" + PhotonNetwork.room.playerCount.ToString() 
                  + "/" + PhotonNetwork.room.maxPlayers + ")";
          }
        break;

      case DataName.WWStartButton:
          {
              // Unlike StartButton, the text here does not depend on connection status.
              gameObject.GetComponentInChildren<UILabel>().text = "Go";
          }
        break;
        case DataName.WWPlayerList:
        {
            // Same scoreboard layout as PlayerListInGame: cops from 0 and robbers from 10, local
            // player first, only InGame players, indices clamped at 19.
            int indexCop = 0;
            int indexRobber = 10;
            for (int i = 0; i < mPlayersStatus.Length; i++)
            {
                mPlayersStatus[i].text = string.Empty;
            }
            if (CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Cop)
            {
                mPlayersStatus[indexCop].text = CNRMultiplayerManager.mInstance.myPlayerInfo.mNickName + " : Kill-" + CNRMultiplayerManager.mInstance.myPlayerInfo.mKillNum + " | Dead-" + CNRMultiplayerManager.mInstance.myPlayerInfo.mDeadNum;
                indexCop++;
            }
            else if (CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Robber)
            {
                mPlayersStatus[indexRobber].text = CNRMultiplayerManager.mInstance.myPlayerInfo.mNickName + " : Kill-" + CNRMultiplayerManager.mInstance.myPlayerInfo.mKillNum + " | Dead-" + CNRMultiplayerManager.mInstance.myPlayerInfo.mDeadNum;
                indexRobber++;
            }
            for (int i = 0; i < CNRMultiplayerManager.mInstance.otherPlayersInfoList.Length; i++)
            {
                ConnectStatus status = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mConnnectStatus;
                TeamType team = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mTeam;
                if (status == ConnectStatus.Nil)
                {
                    continue;
                }
                else if (status == ConnectStatus.InGame)
                {
                    if (team == TeamType.Cop)
                    {
                        mPlayersStatus[indexCop].text = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mNickName + " : Kill-" + CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mKillNum + " | Dead-" + CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mDeadNum;
                        indexCop++;
                        if (indexCop > 19)
                            indexCop = 19;
                    }
                    else if (team == TeamType.Robber)
                    {
                        mPlayersStatus[indexRobber].text = CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mNickName + " : Kill-" + CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mKillNum + " | Dead-" + CNRMultiplayerManager.mInstance.otherPlayersInfoList[i].mDeadNum;
                        indexRobber++;
                        if (indexRobber > 19)
                            indexRobber = 19;
                    }
                }
            }
            break;
        }
		}
	}
}
