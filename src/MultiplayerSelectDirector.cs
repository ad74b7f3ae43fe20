/*
 * Drives the multiplayer selection screen. It swaps between the choice, local, worldwide and
 * loading UI roots, and inside worldwide between a room list and a room-creation panel. Creating
 * or joining a Photon room shows the loading view and starts a 15-second timeout coroutine.
 * Photon's joined or failed callbacks then cancel that coroutine and either load the map in
 * mCurWWMapSelect or show an error before returning to the room list. Room options are read from
 * UserDataController in Awake and written back on every button press. Each coroutine start here is
 * preceded by StopAllCoroutines, so a new sequence cancels any timeout, tip or scene load already
 * running.
 */
using UnityEngine;
using System.Collections;

/////////////////////////////////////////////////////////
//
//this scripts for MultiPlayerSelect Scene
//
/////////////////////////////////////////////////////////
public class MultiplayerSelectDirector : Photon.MonoBehaviour
{
	/// <summary>
	/// Upper bound for the room's player count; WWMaxPlayersAdd stops here.
	/// </summary>
	public const int MAX_PLAYER_NUM = 16;
	/// <summary>
	/// Upper bound for the round time setting; WWMaxTimeAdd stops here.
	/// </summary>
	public const int MAX_ROUND_TIME = 60;

    /////////////////////////////////////
    //singletom define
    public static MultiplayerSelectDirector mInstance;

    //the UI rt point
    public GameObject mUIRootChoice;
    public GameObject mUIRootLocal;
    public GameObject mUIRootWorldWide;
    public GameObject mUIRootLoading;

    //point to loading UI
    public UILabel mLoadingLabel;
    /// <summary>
    /// Filled with a random tip each time the loading view is entered.
    /// </summary>
    public UILabel mTipsLabel;

    ///////////////
    //selfdefine
    //subscenes for workdwide connect menu
    public CNRConnectMenu connectMenu;

    public GameObject mRoomChoicePanel;
    public GameObject mRoomCreatePanel;
    public GameObject mRoomScrollViewRoot;

    //anim for buttons
    public TweenAlpha[] TweenAlphaObj;
    /// <summary>
    /// Preview images by map: element 0 for CRScene1_1 (also reused for the local CRScene1
    /// preview), element 1 for CRScene2_1.
    /// </summary>
    public Texture2D[] mWWMapTexture;
    public UITexture mWWMapUITexture;
    /// <summary>
    /// Scene name sent as the "map" room property on create and loaded in OnJoinedRoom; joining a
    /// room overwrites it with that room's map.
    /// </summary>
    public string mCurWWMapSelect = "CRScene1_1";
    public UILabel mMaxNumLabel;
    public UILabel mMaxTimeLabel;
    /// <summary>
    /// Awake replaces both initial values with saved settings; the Add/Sub methods step by one and
    /// stop at 16 and 3 players, 60 and 15 for round time.
    /// </summary>
    private int mWWMaxPlayersNum = MAX_PLAYER_NUM;
    private int mWWMaxRoundTime = 15;
    public string newRoomName;

    //subscenes for WW
    public MSD_SubSceneInWorldWide mCurWWSubScene;

    public string mCurLWFMapSelect = "CRScene1";
    public UITexture mLWFMapUITexture;

    /// <summary>
    /// Set in the scene; Start reads it to open either the worldwide or the local view.
    /// </summary>
    public MultiplayerSelectSceneType curSceneType;

    private void Awake()
    {
        // Saved settings overwrite the field initializers so the labels show the last-used room
        // options.
        mInstance = this;
        mWWMaxRoundTime = UserDataController.GetRoundTimeSetting();
        mWWMaxPlayersNum = UserDataController.GetMyRoomWWMaxPlayers();
    }

    private void OnDisable()
    {
        mInstance = null;
    }

    private void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }
	
	// Use this for initialization
	void Start () {
        if (curSceneType == MultiplayerSelectSceneType.Worldwide)
        {
            // The panel is chosen first, then the root; ToSubScene(WorldWide) also re-enables the
            // room scroll view that RoomChoice shows.
            ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);

            ToSubScene(MSD_SubScene.WorldWide);

            // Gives a first-time player a default name such as "Room Name 457"; integer
            // Random.Range excludes its upper bound, so the number falls in 111..998.
            if (UserDataController.GetMyRoomName() == string.Empty)
            {
                UserDataController.SetMyRoomName("Room Name " + Random.Range(111, 999));
            }

            // Shown while loading; the timeout and error coroutines replace it and then restore
            // it.
            mLoadingLabel.text = "Loading...";

        }
        else//local
        {
            ToSubScene(MSD_SubScene.Local);
        }

	}

    public void ResetAllTween()
    {
        // Runs on every sub-scene switch so the button fade animations restart from their initial
        // state.
        for (int i = 0; i < TweenAlphaObj.Length; i++)
        {
            TweenAlphaObj[i].Reset();
        }
    }

    public void ToSubScene(MSD_SubScene subS)
    {
        ResetAllTween();

        // Each case enables exactly one of the four UI roots, and the room scroll view is visible
        // only in WorldWide.
        switch (subS)
        {
            case MSD_SubScene.Choice:
                 // Going back to the choice view drops the Photon connection and the listed room
                 // objects, and resets the list camera, so a later return starts empty.
                 if (PhotonNetwork.connected)
                     PhotonNetwork.Disconnect();

                 if (connectMenu != null)
                 {
                     connectMenu.RemoveAllRoomObjs();
                     connectMenu.ResetViewCameraPos();
                 }
                 mUIRootChoice.SetActive(true);
                 mUIRootLocal.SetActive(false);
                 mUIRootWorldWide.SetActive(false);
                 mUIRootLoading.SetActive(false);
                 mRoomScrollViewRoot.SetActive(false);
                break;
            case MSD_SubScene.Local:
                mUIRootChoice.SetActive(false);
                mUIRootLocal.SetActive(true);
                mUIRootWorldWide.SetActive(false);
                mUIRootLoading.SetActive(false);
                mRoomScrollViewRoot.SetActive(false);
                break;
            case MSD_SubScene.WorldWide:
                mUIRootChoice.SetActive(false);
                mUIRootLocal.SetActive(false);
                mUIRootWorldWide.SetActive(true);
                mUIRootLoading.SetActive(false);
                mRoomScrollViewRoot.SetActive(true);
                break;
            case MSD_SubScene.Loading:
                mTipsLabel.text = UserDataController.GetRandomTips();
                mUIRootChoice.SetActive(false);
                mUIRootLocal.SetActive(false);
                mUIRootWorldWide.SetActive(false);
                mUIRootLoading.SetActive(true);
                mRoomScrollViewRoot.SetActive(false);
                break;
            default:
                break;

        }
    }

    public void ToSubSceneInWorldWide(MSD_SubSceneInWorldWide subS)
    {
        ResetAllTween();

        switch (subS)
        {
            case MSD_SubSceneInWorldWide.RoomChoice:
                mRoomChoicePanel.SetActive(true);
                mRoomScrollViewRoot.SetActive(true);
                mRoomCreatePanel.SetActive(false);
                mCurWWSubScene = MSD_SubSceneInWorldWide.RoomChoice;
                break;
            case MSD_SubSceneInWorldWide.RoomCreate:

                // Room objects are cleared even when offline; in that case the method returns
                // below, leaving the room choice panel active and mCurWWSubScene unchanged.
                if (connectMenu != null)
                {
                    connectMenu.RemoveAllRoomObjs();
                    connectMenu.ResetViewCameraPos();
                }

               
                if (!PhotonNetwork.connected)
                {
                    return;
                }


                mRoomChoicePanel.SetActive(false);
                if (connectMenu != null)
                {
                   
                    connectMenu.RemoveAllRoomObjs();
                }
                mRoomScrollViewRoot.SetActive(false);
                mRoomCreatePanel.SetActive(true);
                mCurWWSubScene = MSD_SubSceneInWorldWide.RoomCreate;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// With two worldwide maps, next and previous both toggle CRScene1_1 and CRScene2_1; any other
    /// name, such as one taken from a joined room, leaves the selection and preview unchanged.
    /// </summary>
    public void ToWWNextMap()
    {
        switch (mCurWWMapSelect)
        {
            case "CRScene1_1":
                mCurWWMapSelect = "CRScene2_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[1];
                mWWMapUITexture.MarkAsChanged();
                break;
            case "CRScene2_1":
                mCurWWMapSelect = "CRScene1_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[0];
                mWWMapUITexture.MarkAsChanged();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Same toggle as ToWWNextMap, because with two maps stepping back equals stepping forward.
    /// </summary>
    public void ToWWPreMap()
    {
        switch (mCurWWMapSelect)
        {
            case "CRScene1_1":
                mCurWWMapSelect = "CRScene2_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[1];
                mWWMapUITexture.MarkAsChanged();
                break;
            case "CRScene2_1":
                mCurWWMapSelect = "CRScene1_1";
                mWWMapUITexture.mainTexture = mWWMapTexture[0];
                mWWMapUITexture.MarkAsChanged();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The local list holds one map, so this only reapplies CRScene1 with preview texture 0; any
    /// other value is left as is.
    /// </summary>
    public void ToLWFNextMap()
    {
        switch (mCurLWFMapSelect)
        {
            case "CRScene1":
                mCurLWFMapSelect = "CRScene1";
                mLWFMapUITexture.mainTexture = mWWMapTexture[0];
                mLWFMapUITexture.MarkAsChanged();
                break;
            default:
                break;
        }
    }

    public void ToLWFPreMap()
    {
        switch (mCurLWFMapSelect)
        {
            case "CRScene1":
                mCurLWFMapSelect = "CRScene1";
                mLWFMapUITexture.mainTexture = mWWMapTexture[0];
                mLWFMapUITexture.MarkAsChanged();
                break;
            default:
                break;
        }
    }

    public void WWMaxPlayersAdd()
    {
        // Increments only while below 16, so 15 becomes 16 and 16 stays 16; the value is saved on
        // every press, changed or not.
        if (mWWMaxPlayersNum <= MAX_PLAYER_NUM - 1)
        {
            mWWMaxPlayersNum += 1;
        }
        UserDataController.SetMyRoomWWMaxPlayers(mWWMaxPlayersNum);
    }

    public void WWMaxPlayersSub()
    {
        // Floor is 3: 4 becomes 3 and 3 stays 3.
        if (mWWMaxPlayersNum > 3)
        {
            mWWMaxPlayersNum -= 1;
        }
        UserDataController.SetMyRoomWWMaxPlayers(mWWMaxPlayersNum);
    }

    public void WWMaxTimeAdd()
    {
        // Cap is 60: 59 becomes 60 and 60 stays 60.
        if (mWWMaxRoundTime <= MAX_ROUND_TIME - 1)
        {
            mWWMaxRoundTime += 1;
        }
        UserDataController.SetRoundTimeSetting(mWWMaxRoundTime);
    }

    public void WWMaxTimeSub()
    {
        // Floor is 15: 16 becomes 15 and 15 stays 15.
        if (mWWMaxRoundTime > 15)
        {
            mWWMaxRoundTime -= 1;
        }
        UserDataController.SetRoundTimeSetting(mWWMaxRoundTime);
    }

    public void WWJoinRoomNStart(RoomInfo room)
    {
        // The loading view goes up before the join request, so it is visible while Photon answers.
        ToSubScene(MSD_SubScene.Loading);

        PhotonNetwork.JoinRoom(room.name);
        // The nickname comes from a PlayerPrefs key, with "New Player" as the fallback.
        PhotonNetwork.playerName = PlayerPrefs.GetString("LocalMultiplayerNickName",
            "New Player");

		// The lobby RoomInfo carries these keys because WWCreateRoomNStart lists "map" and
		// "roundtime" as lobby properties.
		string mapStr = (string)room.customProperties["map"];
        // Taking the room's map makes OnJoinedRoom load the host's scene rather than this player's
        // own selection.
        this.mCurWWMapSelect = mapStr;

        // Round time travels as a string property, so it is parsed to int and saved as this
        // player's setting.
        UserDataController.SetRoundTimeSetting(int.Parse((string)room.customProperties[ "roundtime" ]));

        StopAllCoroutines();
        // Arms the join timeout; OnJoinedRoom or OnPhotonJoinRoomFailed stop it if Photon answers
        // first.
        StartCoroutine(WWRoomJoinTimeOutChk());
    }

    public void WWCreateRoomNStart()
    {
        ToSubScene(MSD_SubScene.Loading);

        // Keys listed here are sent with the lobby room list, which is how joiners read a room's
        // map, version and round time before joining.
        string[] roomPropsInLobby = {
                                        "map", 
                                        "version", 
                                        "roundtime"
                                    };



        System.Collections.Hashtable customRoomProperties = new System.Collections.Hashtable() 
                                                                  { { "map", mCurWWMapSelect } };

		customRoomProperties.Add("version", UserDataController.GetStrVersion());
        // Stored as a string; WWJoinRoomNStart parses it back with int.Parse.
        customRoomProperties.Add("roundtime", mWWMaxRoundTime.ToString());

        // Room name from saved settings, visible and open, capacity mWWMaxPlayersNum, plus the
        // property table and its lobby keys.
        PhotonNetwork.CreateRoom(UserDataController.GetMyRoomName(), true, true, mWWMaxPlayersNum, customRoomProperties, roomPropsInLobby);

        PhotonNetwork.playerName = PlayerPrefs.GetString("LocalMultiplayerNickName",
            "New Player");

        StopAllCoroutines();
        StartCoroutine(WWRoomCreateTimeOutChk());
    }

    /// <summary>
    /// If Photon has not answered after 15 s, shows a timeout message and disconnects, then returns
    /// to the room list 3 s later, about 18 s in all.
    /// </summary>
    public IEnumerator WWRoomCreateTimeOutChk()
    {
        yield return new WaitForSeconds(15.0f);
        mLoadingLabel.text = "Connection timeout...";
        PhotonNetwork.Disconnect();
        yield return new WaitForSeconds(3f);
        mLoadingLabel.text = "Loading...";
        ToSubScene(MSD_SubScene.WorldWide);
        ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
    }

    /// <summary>
    /// Same sequence as the create timeout, used for joins.
    /// </summary>
    public IEnumerator WWRoomJoinTimeOutChk()
    {
        yield return new WaitForSeconds(15.0f);
        mLoadingLabel.text = "Connection timeout...";
        PhotonNetwork.Disconnect();
        yield return new WaitForSeconds(3f);
        mLoadingLabel.text = "Loading...";
        ToSubScene(MSD_SubScene.WorldWide);
        ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
    }

    /// <summary>
    /// Started when a create fails, which the message reports as a duplicate room name; disconnects
    /// and returns to the room list after 4 s.
    /// </summary>
    public IEnumerator WWTipRoomNameExist()
    {
        mLoadingLabel.text = "Room Name Already Exist!";
        PhotonNetwork.Disconnect();
        yield return new WaitForSeconds(4f);
        mLoadingLabel.text = "Loading...";
        ToSubScene(MSD_SubScene.WorldWide);
        ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
    }

    /// <summary>
    /// Unlike the name-exists tip, this keeps the Photon connection and returns to the room list
    /// after 3 s.
    /// </summary>
    public IEnumerator WWTipRoomFull()
    {
        mLoadingLabel.text = "Selected Room Is Full!";
        yield return new WaitForSeconds(3f);
        mLoadingLabel.text = "Loading...";
        ToSubScene(MSD_SubScene.WorldWide);
        ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
    }

    //phon event
    private void OnJoinedRoom()
    {
        // Photon calls this by name once this client is in a room, which in PUN also follows a
        // successful CreateRoom; stopping coroutines keeps the pending timeout from disconnecting
        // during the level load.
        StopAllCoroutines();
        Application.LoadLevel(mCurWWMapSelect);
    }

    private void OnPhotonCreateRoomFailed()
    {
        // Photon callback; swaps the running create timeout for the name-exists message.
        StopAllCoroutines();
        StartCoroutine(WWTipRoomNameExist());
    }

    private void OnPhotonJoinRoomFailed()
    {
        // Photon callback; swaps the running join timeout for the room-full message.
        StopAllCoroutines();
        StartCoroutine(WWTipRoomFull());
    }

    public IEnumerator StartLWFScene()
    {
        ToSubScene(MSD_SubScene.Loading);
        // The short delay keeps the loading view on screen before the level load starts.
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(mCurLWFMapSelect);

    }

    public void LWFStart()
    {
        StopAllCoroutines();
        StartCoroutine(StartLWFScene());
    }

    public IEnumerator StartChoiceBack()
    {
        ToSubScene(MSD_SubScene.Loading);
        yield return new WaitForSeconds(0.2f);
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Same sequence as StartChoiceBack.
    /// </summary>
    public IEnumerator LocalBackLoading()
    {
        ToSubScene(MSD_SubScene.Loading);
        yield return new WaitForSeconds(0.2f);
        Application.LoadLevel("MainMenu");
    }

    public void WorldwideBack()
    {
        // The worldwide exit disconnects first; LocalBack skips this step.
        if (PhotonNetwork.connected)
            PhotonNetwork.Disconnect();

        StopAllCoroutines();
        StartCoroutine(StartChoiceBack());
    }

    public void LocalBack()
    {
        StopAllCoroutines();
        StartCoroutine(LocalBackLoading());
    }

    public void ChoiceBack()
    {
        if (PhotonNetwork.connected)
            PhotonNetwork.Disconnect();

        StopAllCoroutines();
        StartCoroutine(StartChoiceBack());
    }

    // Update is called once per frame
    void Update()
    {
        // Labels are redrawn every frame while enabled, so the Add/Sub methods only need to change
        // the numbers.
        if (mMaxNumLabel.enabled)
            mMaxNumLabel.text = "Max Players : " + mWWMaxPlayersNum;

        if (mMaxTimeLabel.enabled)
            mMaxTimeLabel.text = "Round Time : " + mWWMaxRoundTime;
    }
}
