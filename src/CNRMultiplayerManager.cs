using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Own CNR multiplayer manager.
/// </summary>
public class CNRMultiplayerManager : Photon.MonoBehaviour
{
	/// <summary>
	/// The mInstance.
	/// </summary>
	public static CNRMultiplayerManager mInstance;
	//Player buffers
	/// <summary>
	/// The max player number.
	/// </summary>
	public const int MAX_PLAYER_NUM = 20;

	/// <summary>
	/// The cop prefab.
	/// </summary>
	public GameObject copPrefab;

	/// <summary>
	/// The robber prefab.
	/// </summary>
	public GameObject robberPrefab;

	/// <summary>
	/// The m photon connected.
	/// </summary>
	public bool isPhotonConnected = true;

	/// <summary>
	/// The time out count.
	/// </summary>
	public const int TIME_OUT_COUNT = 300;// 500 for test ,you can define 500-1000. 人物超时计数.定时统计超时

	/// <summary>
	/// My player info.
	/// </summary>
	public PlayerInfo myPlayerInfo = new PlayerInfo();
	/// <summary>
	/// The other players info list.
	/// </summary>
	public PlayerInfo[] otherPlayersInfoList = new PlayerInfo[MAX_PLAYER_NUM];
	/// <summary>
	/// The other player object.
	/// </summary>
	private GameObject[] otherPlayerObject = new GameObject[MAX_PLAYER_NUM];
	/// <summary>
	/// The other player time out count.
	/// </summary>
	private int[] otherPlayerTimeOutCount = new int[MAX_PLAYER_NUM];

	/// <summary>
	/// The my player character body.
	/// </summary>
	public Transform myPlayerCharacterBody;
	/// <summary>
	/// The my player character gun.
	/// </summary>
	public Transform myPlayerCharacterGun;
	/// <summary>
	/// The my player logic.
	/// </summary>
	public PlayerLogic myPlayerLogic;

	/// <summary>
	/// The keep sending flag.
	/// </summary>
	public bool keepSendingFlag = false;

	/// <summary>
	/// The m lobby panel.
	/// </summary>
	public GameObject mLobbyPanel;

	/// <summary>
	/// The ttttcount.
	/// </summary>
	public int ttttCount = 0;

	/// <summary>
	/// The m game round time rest.
	/// </summary>
	public float mGameRoundTimeRest = MAX_GAME_ROUND_TIME;
	/// <summary>
	/// The m game round time start.
	/// </summary>
	public float mGameRoundTimeStart = 0;
	/// <summary>
	/// The max game round time.
	/// </summary>
	public const float MAX_GAME_ROUND_TIME = 600;

	/// <summary>
	/// The m message list.
	/// </summary>
	public List<String> mMessageList = new List<String>();

	/// <summary>
	/// The multiplayer mode.
	/// </summary>
	public MultiMode multiplayerMode;

	/// <summary>
	/// The m cop team players.
	/// </summary>
	public int mCopTeamPlayers = 0;
	/// <summary>
	/// The m robber team players.
	/// </summary>
	public int mRobberTeamPlayers = 0;

	#region For Photon Online
	/// <summary>
	/// Awake this instance.
	/// </summary>
	public void Awake()
	{
		mInstance = this;
		myPlayerLogic = GameObject.Find("ExampleCharacter").GetComponent<PlayerLogic>();



		for (int i = 0; i < MAX_PLAYER_NUM; i++)
		{
			otherPlayersInfoList[i] = new PlayerInfo();
			otherPlayerObject[i] = null;
			otherPlayerTimeOutCount[i] = 0;
		}
	}

	public void Start()
	{
		if (multiplayerMode == MultiMode.PhotonCloudOnline) {
			OnlineRefresh();
		} else {
			Refresh ();
		}
	}


	public void OnDisable()
	{

		if (multiplayerMode == MultiMode.PhotonCloudOnline) {
			PhotonNetwork.Disconnect();
		}
		StopAllCoroutines();
	}


	public void OnDestroy()
	{

		if (mInstance == this)
			mInstance = null;
	}

	// ############## events ################
	void receivedConnectionRequestFromPeer(string peerId)
	{
		Debug.Log("receivedConnectionRequestFromPeer: " + peerId);
	}


	void peerBecameAvailable(string peerId)
	{
		Debug.Log("peerBecameAvailable: " + peerId);
	}


	void peerBecameUnavailable(string peerId)
	{
		Debug.Log("peerBecameUnavailable: " + peerId);
	}

	public void onPeerConnected(string peerId)
	{
		Debug.Log("PeerConnected event fired with peerId: " + peerId);

		AddPlayer(peerId);


		if (!keepSendingFlag)
		{
			keepSendingFlag = true;
		}
	}

	public void onPeerDisconnect(string peerId)
	{
		Debug.Log("PeerDisconnected event fired with peerId: " + peerId);

		RemovePlayer(peerId);
	}

	public void sendMessageToPeersAdapt(string[] peerIds, string gameObjectStr, string method, string param, bool reliably)
	{
		if (multiplayerMode != MultiMode.OwnServerLocalhost) {
			photonView.RPC ("TransMessageToObject", PhotonTargets.Others, peerIds, gameObjectStr, method, param, reliably);
		}
	}

	public void InitMyPlayerInfoOnline()
	{
		myPlayerInfo = new PlayerInfo("null", GetMyNickName());
		myPlayerInfo.mHp = myPlayerLogic.blood;
		myPlayerInfo.mPosition = myPlayerCharacterBody.position;
		myPlayerInfo.mBodyRotation = myPlayerCharacterBody.rotation;
		myPlayerInfo.mGunRotation = myPlayerCharacterGun.rotation;
		myPlayerInfo.mTeam = TeamType.Nil;
		myPlayerInfo.mConnnectStatus = ConnectStatus.ConnectedToServer;

		myPlayerInfo.mGunLv_MP5KA4 = PlayerPrefs.GetInt ("AK", 1);
		myPlayerInfo.mGunLv_STW25 = PlayerPrefs.GetInt ("M4", 1);
		myPlayerInfo.mGunLv_Deagle = PlayerPrefs.GetInt ("Deagle", 1);
		myPlayerInfo.mGunLv_M87T = PlayerPrefs.GetInt ("Rifle", 1);


		keepSendingFlag = false;

		if ( myPlayerInfo.mTeam == TeamType.Nil ) {
			if ( UnityEngine.Random.Range( 1, 3 ) == 1 ) {
				myPlayerInfo.mTeam = TeamType.Cop ;
			} else {
				myPlayerInfo.mTeam = TeamType.Robber ;
			}
		}
		myPlayerInfo.mConnnectStatus = ConnectStatus.InGame;
		StopAllCoroutines();
	}

	public void UpdateMyPlayerInfoOnline()
	{
		myPlayerInfo.mHp = myPlayerLogic.blood;
		myPlayerInfo.mWeaponType = myPlayerLogic.mWeaponType;
		myPlayerInfo.mPosition = myPlayerCharacterBody.position;
		myPlayerInfo.mBodyRotation = myPlayerCharacterBody.rotation;
		myPlayerInfo.mGunRotation = myPlayerCharacterGun.rotation;
		myPlayerInfo.mStatus = myPlayerLogic.mStatus;
		myPlayerInfo.mFirePointPos = myPlayerLogic.mFirePointPos;
		myPlayerInfo.mKillNum = myPlayerLogic.killedNum;
		myPlayerInfo.mDeadNum = myPlayerLogic.deadNum;

		if ((!keepSendingFlag) && PhotonNetwork.room != null && PhotonNetwork.connected) {
			myPlayerInfo.mId = PhotonNetwork.player.ID.ToString ();
			StartCoroutine (sendMyPlayerInfoToPeerOnline ()); //给在线玩家发送自己玩家信息
			keepSendingFlag = true;
		}

	}

	[RPC]
	public void TransMessageToObject(string[] peerIds, string gameObjectStr, string method, string param, bool reliably)
	{
		// Only the message this game sends to a peer is handed on, and only to an object that exists.
		if (peerIds [0] == myPlayerInfo.mId && method == "PlayerDamageStrOnline") {
			GameObject go = GameObject.Find (gameObjectStr);
			if (go != null) {
				go.SendMessage (method, param, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
	{
	}

	/// <summary>
	/// Raises the photon player disconnected event.
	/// </summary>
	/// <param name="otherPlayer">Other player.</param>
	void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
	{
		RemovePlayer(otherPlayer.ID.ToString());
	}

	//发送本地玩家信息-签PlayerInfo。
	public IEnumerator sendMyPlayerInfoToPeerOnline()
	{
		while (true)
		{
			if (PhotonNetwork.connected) {
				photonView.RPC ("OtherPlayersInfoToLocationOnline", PhotonTargets.Others, PlayerInfo.PlayerInfoToString (myPlayerInfo));
			}
			yield return new WaitForSeconds(0.2f); //每隔0.2秒时间点发送
		}
	}

	/// <summary>
	/// Refreshs the online.
	/// </summary>
	public void OnlineRefresh()
	{
		InitMyPlayerInfoOnline();
		keepSendingFlag = false;
	}

	/// <summary>
	/// Times the out check loop online.
	/// </summary>
	public void TimeOutCheckLoopOnline() {	
		for (int i = 0; i < MAX_PLAYER_NUM; i++) {
			if (otherPlayersInfoList [i].mId != "null") {
				otherPlayerTimeOutCount [i]++;
			}
			if (otherPlayerTimeOutCount [i] >= TIME_OUT_COUNT*3) {
				RemovePlayer (otherPlayersInfoList [i].mId);
				otherPlayerTimeOutCount [i] = 0;
			}
		}
	}

	/// <summary>
	/// Broadcasts the message online.
	/// </summary>
	/// <param name="msg">Message.</param>
	public void BroadcastMessageOnline( String msg ) {

		mMessageList.Add( msg ) ;
		if (multiplayerMode != MultiMode.OwnServerLocalhost) {
			if (PhotonNetwork.connected) {
				photonView.RPC ("AddMessageOnline", PhotonTargets.Others, ( msg));
			}
		}
	}

	//RPC。其他玩家信息-给监听传字符串。在线-使用序列化传输。photon online specific
	[RPC]
	public void OtherPlayersInfoToLocationOnline( String param ) {
		//解码出其他玩家的信息

		try
		{
			PlayerInfo otherPlayerInfo = PlayerInfo.StringToPlayerInfo(param);
			if ( otherPlayerInfo == null ) {
				return;
			}

			for ( int i = 0; i < MAX_PLAYER_NUM; i ++ ) {
				if ( otherPlayersInfoList[i].mId == otherPlayerInfo.mId ){
					otherPlayersInfoList[i] = otherPlayerInfo;
					otherPlayerTimeOutCount[i] = 0;
					return;
				}
			}
			AddPlayer( otherPlayerInfo.mId );


		} catch (Exception e)
		{
			Debug.Log("Exception: " +  e );
		}
	}
	#endregion
	public void onPeerPickerCanceled()
	{
		Debug.Log( "PeerPickerCancelled event fired ");
	}


	public void onPeerConnectedForVoiceChat (string peerId)
	{
		Debug.Log("Peer connected for voice chat: " + peerId);
	}


	public void onPeerDisconnectedFromVoiceChat (string peerId)
	{
		Debug.Log("Peer disconnected from voice chat: " + peerId);
	}

	//RPC。其他玩家信息-给监听传字符串。
	public void OtherPlayersInfoToLocation( String param ) {
		//解码出其他玩家的信息

		try
		{
			PlayerInfo otherPlayerInfo = PlayerInfo.StringToPlayerInfo(param);
			if ( otherPlayerInfo == null ) {
				return;
			}

			for ( int i = 0; i < MAX_PLAYER_NUM; i ++ ) {
				if ( otherPlayersInfoList[i].mId == otherPlayerInfo.mId ){
					otherPlayersInfoList[i] = otherPlayerInfo;
					otherPlayerTimeOutCount[i] = 0;
					return;
				}
			}

		} catch (Exception e)
		{
			Debug.Log("Exception: " +  e );
		}
	}

	//增加玩家。保持玩家状态
	public void AddPlayer( String peerId ) {
		for (int i = 0; i < MAX_PLAYER_NUM; i++)
		{
			if (otherPlayersInfoList[i].mId == "null")
			{
				otherPlayersInfoList[i] = new PlayerInfo(peerId);
				mMessageList.Add( "New Player(id-" + peerId + ") Connected!" );
				return;
			}
		}
	}

	/// <summary>
	/// Removes the player.
	/// </summary>
	/// <param name="peerId">Peer identifier.</param>
	public void RemovePlayer( String peerId ) {
		for (int i = 0; i < MAX_PLAYER_NUM; i++)
		{
			if (otherPlayersInfoList[i].mId == peerId)
			{
				mMessageList.Add( otherPlayersInfoList[i].mNickName + " Disconnected!" );
				otherPlayersInfoList[i] = new PlayerInfo();
				return;
			}
		}
	}

	//判断游戏是否可以开始了，每个其他玩家都必须是准备好的状态.
	public bool CheckIfGameCanStart() {

		int otherPlayerCountTmp = 0;
		for (int i = 0; i < MAX_PLAYER_NUM; i++)
		{
			if (otherPlayersInfoList[i].mId != "null") {
				otherPlayerCountTmp++;
				if (otherPlayersInfoList [i].mConnnectStatus == ConnectStatus.Nil ||
				    otherPlayersInfoList [i].mConnnectStatus == ConnectStatus.Ready ||
				    otherPlayersInfoList [i].mConnnectStatus == ConnectStatus.ConnectedToServer) {
					return false;
				}
			}
		}

		if ( myPlayerInfo.mConnnectStatus != ConnectStatus.WaitForOtherPlayers){
			return false;
		}

		if ( otherPlayerCountTmp == 0 ) {
			return false;
		}
		return true;
	}

	public void InitGameScene()
	{
	}

	/// <summary>
	/// Refresh this instance.
	/// </summary>
	public void Refresh()
	{
		InitMyPlayerInfo();
		keepSendingFlag = false;
	}

	/// <summary>
	/// Initializes my player info.
	/// </summary>
	public void InitMyPlayerInfo()
	{
		myPlayerInfo.mHp = myPlayerLogic.blood;
		myPlayerInfo.mPosition = myPlayerCharacterBody.position;
		myPlayerInfo.mBodyRotation = myPlayerCharacterBody.rotation;
		myPlayerInfo.mGunRotation = myPlayerCharacterGun.rotation;
		myPlayerInfo.mTeam = TeamType.Nil;
		myPlayerInfo.mConnnectStatus = ConnectStatus.ConnectedToServer;

		myPlayerInfo.mGunLv_MP5KA4 = PlayerPrefs.GetInt( "AK", 1 );
		myPlayerInfo.mGunLv_STW25 = PlayerPrefs.GetInt( "M4", 1 );
		myPlayerInfo.mGunLv_Deagle = PlayerPrefs.GetInt( "Deagle", 1 );
		myPlayerInfo.mGunLv_M87T = PlayerPrefs.GetInt( "Rifle", 1 );
	}

	/// <summary>
	/// Updates my player info.
	/// </summary>
	public void UpdateMyPlayerInfo()
	{
		myPlayerInfo.mHp = myPlayerLogic.blood;
		myPlayerInfo.mWeaponType = myPlayerLogic.mWeaponType;
		myPlayerInfo.mPosition = myPlayerCharacterBody.position;
		myPlayerInfo.mBodyRotation = myPlayerCharacterBody.rotation;
		myPlayerInfo.mGunRotation = myPlayerCharacterGun.rotation;
		myPlayerInfo.mStatus = myPlayerLogic.mStatus;
		myPlayerInfo.mFirePointPos = myPlayerLogic.mFirePointPos;
		myPlayerInfo.mKillNum = myPlayerLogic.killedNum;
		myPlayerInfo.mDeadNum = myPlayerLogic.deadNum;
	}

	/// <summary>
	/// Updates the other players object online.
	/// </summary>
	public void UpdateOtherPlayersObject()
	{
		if (myPlayerInfo.mConnnectStatus != ConnectStatus.InGame) {
			return;
		}

		for (int i = 0; i < MAX_PLAYER_NUM; i++)
		{
			if ( otherPlayerObject[i] != null && otherPlayersInfoList[i].mId != "null" && ! otherPlayerObject[i].name.Contains( otherPlayersInfoList[i].mTeam.ToString() ))
			{
				GameObject.Destroy( otherPlayerObject[i]);
				otherPlayerObject[i] = null;
				break;
			}


			if ( otherPlayerObject[i] != null && otherPlayersInfoList[i].mId != "null" ) {
				otherPlayerObject[i].GetComponent<NetPlayerController>().SetMyInfo( otherPlayersInfoList[i] );
			}
			if (otherPlayersInfoList[i].mId != "null" && otherPlayerObject[i] == null && otherPlayersInfoList[i].mConnnectStatus == ConnectStatus.InGame )
			{			
				if (otherPlayersInfoList [i].mTeam == TeamType.Cop) {
					otherPlayerObject [i] = Instantiate(copPrefab, otherPlayersInfoList [i].mPosition, otherPlayersInfoList [i].mBodyRotation) as GameObject;
				} else if (otherPlayersInfoList [i].mTeam == TeamType.Robber) {
					otherPlayerObject [i] = Instantiate(robberPrefab, otherPlayersInfoList [i].mPosition, otherPlayersInfoList [i].mBodyRotation) as GameObject;
				}
				otherPlayerObject[i].GetComponent<NetPlayerController>().SetMyInfo( otherPlayersInfoList[i] );
			}

			if (otherPlayersInfoList[i].mId == "null" && otherPlayerObject[i] != null )
			{  //若对方玩家失去连接
				GameObject.Destroy( otherPlayerObject[i]);
				otherPlayerObject[i] = null;
			}
		}
	}


	/// <summary>
	/// Sends the raw bytes.
	/// </summary>
	public void sendRawBytes()
	{
		string str = "im a string that will be encoded to a byte array and sent across the wire using GameKit";
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes( str );
	}


	// here we receive the byte[] from whatever peer sent them to us
	/// <summary>
	/// Receiveds the raw bytes.
	/// </summary>
	/// <param name="bytes">Bytes.</param>
	public static void receivedRawBytes(byte[] bytes)
	{
		string str = System.Text.Encoding.UTF8.GetString( bytes );
		Debug.Log( "receivedRawBytes: " + str );
	}


	/// <summary>
	/// Times the out check loop.
	/// </summary>
	public void TimeOutCheckLoop() {	
		for (int i = 0; i < MAX_PLAYER_NUM; i++) {
			if (otherPlayersInfoList [i].mId != "null") {
				otherPlayerTimeOutCount [i]++;
			}
			if (otherPlayerTimeOutCount [i] >= TIME_OUT_COUNT) {
				RemovePlayer (otherPlayersInfoList [i].mId);
				otherPlayerTimeOutCount [i] = 0;
			}
		}
	}


	/// <summary>
	/// Adds the message online.
	/// </summary>
	/// <param name="msg">Message.</param>
	[RPC]
	public void AddMessageOnline(string msg)
	{
		mMessageList.Add( msg ) ;
	}

	/// <summary>
	/// Broadcasts the kill event message online adapt.
	/// </summary>
	/// <param name="killTargetId">Kill target identifier.</param>
	public void BroadcastKillEventMessageOnlineAdapt( String killTargetId ) {

		String killTargetNickName = String.Empty ;

		for ( int i = 0; i < MAX_PLAYER_NUM; i ++ ) {
			if ( otherPlayersInfoList[i].mId == killTargetId  ){
				killTargetNickName = otherPlayersInfoList[i].mNickName ;
			}
		}

		String msg = myPlayerInfo.mNickName + " Kill " + killTargetNickName ;
		if (UnityEngine.Random.Range (1, 100) <= 5) {
			msg = "Headshot:   " + msg;
		}
		mMessageList.Add( msg ) ;
		if (multiplayerMode != MultiMode.OwnServerLocalhost) {
			if (PhotonNetwork.connected) {
				photonView.RPC ("AddMessageOnline", PhotonTargets.Others, (msg));
			}
		}
	}

	/// <summary>
	/// Checks the if in one team.
	/// </summary>
	/// <returns><c>true</c>, if if in one team was checked, <c>false</c> otherwise.</returns>
	/// <param name="targetId">Target identifier.</param>
	public bool CheckIfInOneTeam( String targetId ) {
		for ( int i = 0; i < MAX_PLAYER_NUM; i ++ ) {
			if ( otherPlayersInfoList[i].mId == targetId && otherPlayersInfoList[i].mTeam == myPlayerInfo.mTeam ){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Sins the game round time local.
	/// </summary>
	public void SynGameRoundTimeLocal() {
		if (myPlayerInfo.mConnnectStatus != ConnectStatus.InGame )
		{
			myPlayerInfo.mGameRoundTime = 0;
			mGameRoundTimeStart = Time.time;
		} else {
			myPlayerInfo.mGameRoundTime = Time.time - mGameRoundTimeStart;
		}
		float largestTime = 0;
		for ( int i = 0; i < MAX_PLAYER_NUM; i ++ ) {
			largestTime = Mathf.Max( largestTime, otherPlayersInfoList[i].mGameRoundTime );
		}
		largestTime = Mathf.Max( largestTime, myPlayerInfo.mGameRoundTime );

		mGameRoundTimeRest  = MAX_GAME_ROUND_TIME - largestTime ;
		
		myPlayerInfo.mGameRoundTime = largestTime;
		
		if (mGameRoundTimeRest <= 0) {
			mGameRoundTimeRest = 0;
		}
	}


	/// <summary>
	/// Worldwides the multiplayer kill data add.
	/// </summary>
	/// <param name="addNum">Add number.</param>
	public void WorldwideMultiplayerKillDataAdd(int addNum){
		int killed = PlayerPrefs.GetInt ("WorldwideMultiplayerKill", 0);
		PlayerPrefs.SetInt ("WorldwideMultiplayerKill", killed + addNum);
	}

	/// <summary>
	/// Gets the worldwide multiplayer kill data.
	/// </summary>
	/// <returns>The worldwide multiplayer kill data.</returns>
	public int GetWorldwideMultiplayerKillData(){
		return PlayerPrefs.GetInt ("WorldwideMultiplayerKill", 0);
	}

	/// <summary>
	/// Locals the multiplayer kill data add.
	/// </summary>
	/// <param name="addNum">Add number.</param>
	public void LocalMultiplayerKillDataAdd(int addNum){
		int killed = PlayerPrefs.GetInt ("LocalMultiplayerKill", 0);
		PlayerPrefs.SetInt ("LocalMultiplayerKill", killed + addNum);
	}

	/// <summary>
	/// Gets the local multiplayer kill data.
	/// </summary>
	/// <returns>The local multiplayer kill data.</returns>
	public int GetLocalMultiplayerKillData(){
		return PlayerPrefs.GetInt ("LocalMultiplayerKill", 0);
	}


	/// <summary>
	/// Sets my name of player.
	/// </summary>
	/// <param name="name">Name.</param>
	public void SetMyNickName(String name){
		myPlayerInfo.mNickName = name;
		PlayerPrefs.SetString ("LocalMultiplayerNickName", name);
	}

	/// <summary>
	/// Gets my nick name.
	/// </summary>
	/// <returns>My nick name.</returns>
	public String GetMyNickName(){
		return PlayerPrefs.GetString ("LocalMultiplayerNickName", "New Player");
	}

	/// <summary>
	/// Sins the team number.
	/// </summary>
	public void SynTeamNumber() {
		int copNumTmp = 0;
		int robberNumTmp = 0;
		for (int i = 0; i < MAX_PLAYER_NUM; i++) {
			if (otherPlayersInfoList [i].mId != "null") {
				if (otherPlayersInfoList [i].mTeam == TeamType.Cop) {
					copNumTmp++;
				}
				if (otherPlayersInfoList [i].mTeam == TeamType.Robber) {
					robberNumTmp++;
				}
			}
		}
		if (myPlayerInfo.mTeam == TeamType.Cop) {
			copNumTmp++;
		}
		if (myPlayerInfo.mTeam == TeamType.Robber) {
			robberNumTmp++;
		}
		mCopTeamPlayers = copNumTmp;
		mRobberTeamPlayers = robberNumTmp;
	}

	#region Local NetWork related
	//repeat send playerinfo by time to other players
	void Update()
	{
		if (multiplayerMode != MultiMode.PhotonCloudOnline) {
			TimeOutCheckLoop ();
			UpdateMyPlayerInfo ();
		} else {
			TimeOutCheckLoopOnline ();
			UpdateMyPlayerInfoOnline ();
			if (Time.frameCount % 64 == 0) {
				if (PhotonNetwork.connected) {
					isPhotonConnected = true;
				} else {
					isPhotonConnected = false;
				}
			}
		}


		if ( myPlayerInfo.mConnnectStatus == ConnectStatus.WaitForOtherPlayers )
		{
						myPlayerLogic.RandomPosition ();
						myPlayerInfo.mConnnectStatus = ConnectStatus.InGame;
						mLobbyPanel.SetActive (false);//very important.
		}

		SynGameRoundTimeLocal ();
		UpdateOtherPlayersObject ();


		if ( Time.frameCount % 32 == 0 ) {
			SynTeamNumber();
		}

	}
	#endregion

}
