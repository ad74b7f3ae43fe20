/*
 * Turns lobby button clicks into changes to the shared manager's own player record, and
 * mButtonName picks each button's role. Team and connect status move between ConnectedToServer,
 * Ready and WaitForOtherPlayers. Once a click leaves the status at WaitForOtherPlayers, the
 * manager's next Update moves the player to a random position, sets InGame and hides the lobby
 * panel.
 */
using UnityEngine;

public class LobbyButtonEvent : MonoBehaviour
{
	public enum ButtonName
	{
		Nil = 0,
		CopSelectButton = 1,
		RobberSelectButton = 2,
		StartButton = 3,
		RefreshButton = 4,
		WWStartButton = 5,
		WWCopSelectButton = 6,
		WWRobberSelectButton = 7
	}
	public ButtonName mButtonName ;

	public UILabel mTeamChangeTipsLabel;

	void OnClick()
	{
		if (!enabled)
			return ;

		switch ( mButtonName ) {
		case ButtonName.CopSelectButton:
		{
			// While waiting, the team choice is locked; pressing Start again puts the status back
			// to Ready and unlocks it.
			if ( CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.WaitForOtherPlayers){
				return;
			}
			CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam = TeamType.Cop ;
			CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = ConnectStatus.Ready;
			break;
		}
		case ButtonName.RobberSelectButton:
		{
			if ( CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.WaitForOtherPlayers){
				return;
			}
				CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam = TeamType.Robber ;
				CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = ConnectStatus.Ready;
			break;
		}
		case ButtonName.StartButton:
		{
				// Start toggles. From ConnectedToServer it first picks a team, and because
				// Range(1, 3) on integers returns only 1 or 2, each team has even odds.
				if (CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.ConnectedToServer) {  //if never selected
					if (UnityEngine.Random.Range (1, 3) == 1) {
						CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam = TeamType.Cop;
					} else {
						CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam = TeamType.Robber;
					}
					CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = ConnectStatus.WaitForOtherPlayers;
				} else if (CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.Ready) {  //u have select team
					CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = ConnectStatus.WaitForOtherPlayers;
				} else if (CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus == ConnectStatus.WaitForOtherPlayers) {  //u are waitting
					CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = ConnectStatus.Ready;
				}
		}
			break;
			case ButtonName.RefreshButton:
			{
				
				CNRMultiplayerManager.mInstance.Refresh();
				break;
			}
			// Sets waiting whatever the current status is, and keeps the team already chosen.
			case ButtonName.WWStartButton:
			{
				CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = ConnectStatus.WaitForOtherPlayers;
				break;
			}
		case ButtonName.WWCopSelectButton:
		{
			if(CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Cop){
				return ;
			}else{
				// Team counts include this player, so the switch is allowed only while cops do not
				// outnumber robbers: with 3 cops and 4 robbers, 3 - 4 = -1 passes; with 4 cops and
				// 3 robbers, 1 is refused.
				if (CNRMultiplayerManager.mInstance.mCopTeamPlayers - CNRMultiplayerManager.mInstance.mRobberTeamPlayers <= 0) {
					CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam = TeamType.Cop;
					
					// Recounting here lets the next click see the new totals instead of waiting
					// for the manager's recount every 32 frames.
					CNRMultiplayerManager.mInstance.myPlayerLogic.RandomPosition();
					//At least one side will add with us. so we must call this function by ourselves
					CNRMultiplayerManager.mInstance.SynTeamNumber ();
				} else {
					mTeamChangeTipsLabel.text = "Change team error: too many cops!";
				}
			}
			break;
		}
		case ButtonName.WWRobberSelectButton:
		{
			if(CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam == TeamType.Robber){
				return ;
			}else{
				// Mirrors the cop check: the switch is allowed only while robbers do not outnumber
				// cops.
				if (CNRMultiplayerManager.mInstance.mRobberTeamPlayers - CNRMultiplayerManager.mInstance.mCopTeamPlayers <= 0) {
					CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam = TeamType.Robber;
					
					CNRMultiplayerManager.mInstance.myPlayerLogic.RandomPosition();
					//At least one side will add with us. so we must call this function by ourselves
					CNRMultiplayerManager.mInstance.SynTeamNumber ();
				} else {
					mTeamChangeTipsLabel.text = "Change team error: too many robbers!";
				}
			}
			break;
		}
		default :
		{
			break;
		}
		}
	}

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
