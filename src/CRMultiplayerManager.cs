/*
 * Runs a cop-and-robber multiplayer session over Photon by tracking the local player and up to
 * CR_MAX_PLAYER_NUM remote players, showing each remote player as a spawned object and sending
 * shared game events through one elected server player. Remote state arrives in Photon RPCs about
 * every 0.2 seconds and is stored in otherPlayersInfoList, where a slot whose mId is the string
 * "null" counts as free. otherPlayerObject and otherPlayerTimeOutCount are parallel arrays that
 * use the same slot index. Each frame, Update times out silent players, elects a server, syncs the
 * round clock, spawns or removes remote objects and checks whether every player has a result.
 * Events raised through CRSynEvent run directly on the server; a client forwards them as strings,
 * and the server parses them and replays the same handler.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System;
using System.Text;
using System.Globalization;




public class CRMultiplayerManager : Photon.MonoBehaviour
{
    /// <summary>
    /// Sizes the three parallel slot arrays when they are allocated, so changing it later does not
    /// resize arrays that already exist.
    /// </summary>
    public static int CR_MAX_PLAYER_NUM = 20;
    /// <summary>
    /// Static round length in seconds; Init overwrites it according to the multiplayer mode before
    /// copying it into mGameRoundTimeRest.
    /// </summary>
    public static float CR_MAX_GAME_ROUND_TIME = 900.0f;
    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy only while it still refers to this instance.
    /// </summary>
    public static CRMultiplayerManager mInstance;
    public string mVersion = "1.0";

    public GameObject copPrefab;
    public GameObject robberPrefab;

    public CRPlayerInfo myPlayerInfo = new CRPlayerInfo();
    /// <summary>
    /// Remote player slots; the whole class treats a slot whose mId equals "null" as empty, and
    /// AddPlayer and RemovePlayer fill and reset slots.
    /// </summary>
    public CRPlayerInfo[] otherPlayersInfoList = new CRPlayerInfo[CR_MAX_PLAYER_NUM];
    /// <summary>
    /// Spawned scene object for the remote player in the slot with the same index;
    /// UpdateOtherPlayersObject creates, replaces and destroys these objects.
    /// </summary>
    private GameObject[] otherPlayerObject = new GameObject[CR_MAX_PLAYER_NUM];

    private float mGameRoundTimeStart;
    public float mGameRoundTimeRest = 900.0f;

    private const int CR_TIME_OUT_COUNT = 300;
    /// <summary>
    /// Frames since each slot last received player info; OtherPlayersInfoToLocation sets it to zero
    /// and TimeOutCheckLoop increments it once per frame.
    /// </summary>
    private int[] otherPlayerTimeOutCount = new int[CR_MAX_PLAYER_NUM];

    /// <summary>
    /// Log of joins, leaves and chat-style messages; this class only appends to it.
    /// </summary>
    public List<string> mMessageList = new List<string>();

    //for multiplayer mode
    public string serverPeerId = "null";

    public List<long> mExistPlayerList = new List<long>();

    //for solo mode
    private bool keepSendingFlag = false;
    public GameObject mLobbyPanel;
    public GameObject myPlayerObj;
    public CRGameInfo myGameInfo;

    /// <summary>
    /// In LocalMultiPlayer mode, sendMessageToPeersAdapt and the win/lose broadcasts return without
    /// sending anything.
    /// </summary>
    public CRMultiMode multiplayerMode = CRMultiMode.LocalMultiPlayer;

    public bool isRestartNewRound = false;

    public bool mAllIsGameEnd = false;

    Vector3 mInstructionRoomPosition = Vector3.zero;

    Vector3 mInitCopPosition = Vector3.zero;

    public void Awake()
    {
        mInstance = this;
        this.Init();
    }

    /// <summary>
    /// Both spawn objects must exist in the scene, because .transform is read from each
    /// GameObject.Find result without a null check.
    /// </summary>
    void Init()
    {
        serverPeerId = "null";
        for (int i = 0; i < CR_MAX_PLAYER_NUM; ++i)
        {
            otherPlayersInfoList[i] = new CRPlayerInfo();
            otherPlayerObject[i] = null;
            otherPlayerTimeOutCount[i] = 0;
        }

        mInstructionRoomPosition = GameObject.Find("SpawnPosition/InstructionRoomPosition").transform.position;
        mInitCopPosition = GameObject.Find("SpawnPosition/PositionCop").transform.position;

        mAutoSelectServer = true;
        // 255 is the "not set" value for both fields; SynGameRoundTimeLocal holds the round clock
        // until mEDoorOpenOrClose changes from 255.
        mEDoorOpenOrClose = 255;
        mWinOrLose = 255;

        if (this.multiplayerMode == CRMultiMode.PhotonCloudOnline)
        {
            // The stored setting is multiplied by 60, so a setting of 15 gives 900 seconds.
            CR_MAX_GAME_ROUND_TIME = UserDataController.GetRoundTimeSetting() * 60;
        }
        if (this.multiplayerMode == CRMultiMode.LocalMultiPlayer)
        {
            CR_MAX_GAME_ROUND_TIME = 1800.0f;
        }

        // Restarts the countdown at full length; ServerDisconnet compares against this value to
        // tell whether the round has started counting down.
        mGameRoundTimeRest = CR_MAX_GAME_ROUND_TIME;
    }

    /// <summary>
    /// The handlers subscribed here are removed again in OnDisable, so the static events do not
    /// keep calling this component after it is disabled.
    /// </summary>
    public void Start()
    {
        //for multiplayer
        Refresh();

        //synchronous events code
        CRSynEvent.OnValveEnable += OnValveEnableProcess;
        CRSynEvent.OnValveKnock += OnValveKnockProcess;

        CRSynEvent.OnLadderEnable += OnLadderEnableProcess;

        CRSynEvent.OnPropBoxOpen += OnPropBoxOpenProcess;
        CRSynEvent.OnPropCreate += OnPropCreateProcess;
        CRSynEvent.OnPropDestroy += OnPropDestroyRequest;
    }

    public void OnDisable()
    {
        // Skips the disconnect when isRestartNewRound is set, so the Photon connection stays open
        // into the next round.
        if (this.multiplayerMode == CRMultiMode.PhotonCloudOnline && PhotonNetwork.connected == true && isRestartNewRound == false)
        {
            PhotonNetwork.Disconnect();
        }

        // Stops the sending coroutine that Refresh started in online mode.
        this.StopAllCoroutines();
        //synchronous events code
        CRSynEvent.OnValveEnable -= OnValveEnableProcess;
        CRSynEvent.OnValveKnock -= OnValveKnockProcess;

        CRSynEvent.OnLadderEnable -= OnLadderEnableProcess;

        CRSynEvent.OnPropBoxOpen -= OnPropBoxOpenProcess;
        CRSynEvent.OnPropCreate -= OnPropCreateProcess;
        CRSynEvent.OnPropDestroy -= OnPropDestroyRequest;
    }

    /// <summary>
    /// Both known modes report PhotonNetwork.connected, and any other mode returns false.
    /// </summary>
    public bool isConnectedAdapt()
    {
        if (this.multiplayerMode == CRMultiMode.LocalMultiPlayer)
        {
            return PhotonNetwork.connected;
        }
        else if (this.multiplayerMode == CRMultiMode.PhotonCloudOnline)
        {
            return PhotonNetwork.connected;
        }
        return false;
    }

    //synchronous events code
    void OnValveEnableProcess(CRValveID vId)
    {
        // A client does not apply the event itself; it sends "valveId@myId" to the server, for
        // example "3@7" for valve 3 from player 7. The server receives it in
        // OnValveEnableProcessStr, calls this method again and takes the else branch.
        if (myPlayerInfo.mServerOrClient == CRServerOrClient.Client)
        {
            string[] peerIds = new string[1];
            peerIds[0] = serverPeerId;
            if (serverPeerId != "null")
                this.sendMessageToPeersAdapt(peerIds, gameObject.name, "OnValveEnableProcessStr", ((int)vId)+"@"+ myPlayerInfo.mId, false);
        }
        else
        {
            // Only the first dynamic valve with a matching id is made visible.
            foreach (CRValve vv in myGameInfo.dynamicValves)
            {
                if (vv.m_ValveID == vId)
                {
                    vv.isVisible = true;
                    break;
                }
            }
        }
    }

    void OnValveEnableProcessStr(string param)
    {
        // Only the first field is used, and the sender id after '@' is ignored; int.Parse throws
        // if that field is not a number.
        string[] strArray = param.Split('@');
        int vid = int.Parse(strArray[0]);

        this.OnValveEnableProcess((CRValveID)vid);
    }

    void OnValveKnockProcess(CRValveID vId)
    {
        if (myPlayerInfo.mServerOrClient == CRServerOrClient.Client)
        {
            string[] peerIds = new string[1];
            peerIds[0] = serverPeerId;
            if (serverPeerId != "null")
                this.sendMessageToPeersAdapt(peerIds, gameObject.name, "OnValveKnockProcessStr", ((int)vId)+"@"+ myPlayerInfo.mId, false);
        }
        else
        {
            // Static valves are searched first, and a match returns at once, so a dynamic valve
            // with the same id is not changed in that case.
            foreach (CRValve svali in myGameInfo.staticValves)
            {
                if (svali.m_ValveID == vId)
                {
                    svali.SetDoorValveState();
                    return;
                }
            }

            foreach (CRValve vv in myGameInfo.dynamicValves)
            {
                if (vv.m_ValveID == vId)
                {
                    vv.SetDoorValveState();
                    break;
                }
            }
        }
        
    }

    void OnValveKnockProcessStr(string param)
    {
        string[] strArray = param.Split('@');
        int vid = int.Parse(strArray[0]);

        this.OnValveKnockProcess((CRValveID)vid);
    }


    void OnLadderEnableProcess(CRLadderID lId)
    {
        // Follows the same client-forwards, server-applies pattern as the valve handlers, using
        // the ladder id.
        if (myPlayerInfo.mServerOrClient == CRServerOrClient.Client)
        {
            string[] peerIds = new string[1];
            peerIds[0] = serverPeerId;
            if (serverPeerId != "null")
                this.sendMessageToPeersAdapt(peerIds, gameObject.name, "OnLadderEnableProcessStr", ((int)lId) + "@" + myPlayerInfo.mId, false);
        }
        else
        {
            foreach (CRLadder cl in myGameInfo.dynamicLadders)
            {
                if (cl.m_LadderID == lId)
                {
                    cl.isVisible = true;
                    break;
                }
            }
        }
    }

    void OnLadderEnableProcessStr(string param)
    {
        string[] strArray = param.Split('@');
        int vid = int.Parse(strArray[0]);

        this.OnLadderEnableProcess((CRLadderID)vid);
    }

    void OnPropBoxOpenProcess(CRPropBoxID pbId)
    {
        if (myPlayerInfo.mServerOrClient == CRServerOrClient.Client)
        {
            string[] peerIds = new string[1];
            peerIds[0] = serverPeerId;
            if (serverPeerId != "null")
                this.sendMessageToPeersAdapt(peerIds, gameObject.name, "OnPropBoxOpenProcessStr", ((int)pbId) + "@" + myPlayerInfo.mId, false);
        }
        else
        {
            foreach (CRPropBox pb in myGameInfo.probBoxs)
            {
                if (pb.PropBoxID == pbId)
                {
                    // The box generates its prop and is then marked Died; GenProp presumably
                    // raises OnPropCreate, which the server handles by registering the new prop.
                    pb.GenProp();
                    pb.PropBoxLifeState = CRLifeState.Died;
                    break;
                }
            }
        }
    }

    void OnPropBoxOpenProcessStr(string param)
    {
        string[] strArray = param.Split('@');
        int pbId = int.Parse(strArray[0]);

        this.OnPropBoxOpenProcess((CRPropBoxID)pbId);
    }

    void OnPropCreateProcess(CRProp prop)
    {
        // On a client, the locally spawned prop is destroyed after its type and position are sent,
        // so the server's copy is the one kept and indexed.
        if (myPlayerInfo.mServerOrClient == CRServerOrClient.Client)
        {
            string[] peerIds = new string[1];
            peerIds[0] = serverPeerId;
            // "F3" writes the position with three decimals inside parentheses, for example
            // "(1.000, 2.500, -3.250)", which OnPropCreateProcessStr parses back into a vector.
            if (serverPeerId != "null")
                this.sendMessageToPeersAdapt(peerIds, gameObject.name, "OnPropCreateProcessStr", ((int)prop.m_Proptype)+ "@"+ prop.transform.position.ToString("F3")+ "@" + myPlayerInfo.mId, false);
            
            Destroy(prop.gameObject);
        }
        else
        {
            // Post-increment gives this prop the current counter value and then advances the
            // counter, so each prop gets its own index on the server; destroy requests refer to
            // props by this index.
            prop.m_DynamicIndex = myGameInfo.PropDynamicIndexCount++;
            myGameInfo.props.Add(prop);
        }
    }

    void OnPropCreateProcessStr(string param)
    {
        string[] strArray = param.Split('@');

        CRPropType pType = (CRPropType)int.Parse(strArray[0]);

        // Traced for "(1.000, 2.500, -3.250)": text after '(' is "1.000, 2.500, -3.250)", text
        // before ')' is "1.000, 2.500, -3.250", and the comma split gives three parts; float.Parse
        // accepts the leading spaces, and the invariant culture makes '.' the decimal point.
        string[] posArray = strArray[1].Split('(')[1].Split(')')[0].Split(',');
        Vector3 pos = new Vector3(float.Parse(posArray[0], CultureInfo.InvariantCulture), float.Parse(posArray[1], CultureInfo.InvariantCulture), float.Parse(posArray[2], CultureInfo.InvariantCulture));

        // This message goes only to the peer named in serverPeerId, so this call registers the new
        // prop through the server branch.
        this.OnPropCreateProcess(myGameInfo.CreateAPropObj(pType, pos));
    }

    void OnPropDestroyRequest(CRProp prop)
    {
        // The client sends only the prop's dynamic index, because prop object references are not
        // the same across peers.
        if (myPlayerInfo.mServerOrClient == CRServerOrClient.Client)
        {
            string[] peerIds = new string[1];
            peerIds[0] = serverPeerId;
            if (serverPeerId != "null")
                this.sendMessageToPeersAdapt(peerIds, gameObject.name, "OnPropDestroyRequestStr", prop.m_DynamicIndex + "@" + myPlayerInfo.mId, false);
        }
        else
        {
            // Unity's null comparison also treats a destroyed prop as null, so a request for a
            // prop that is already gone does nothing here.
            if (prop != null)
            {
                myGameInfo.props.Remove(prop);
                Destroy(prop.gameObject);
            }
        }
    }

    void OnPropDestroyRequestStr(string param)
    {
        string[] strArray = param.Split('@');

        // Looks up the prop by the index the server assigned in OnPropCreateProcess; if no prop
        // has that index, for example because it was already removed, the method returns without
        // replying.
        int proIndex= int.Parse(strArray[0]);
        CRProp dProp = null;
        foreach (CRProp p in myGameInfo.props)
        {
            if (proIndex == p.m_DynamicIndex)
            { 
                dProp = p; break ; 
            }
        }
        if (dProp == null)
            return;
        this.OnPropDestroyRequest(dProp);

        //send message to playerinfo to let it play sound
        string[] peerIds = new string[1];
        // strArray[1] is the id of the player who asked, so only that player receives
        // PickUpOneProp. The receiver finds the target by this object's name, so player objects
        // must have the same name on every peer.
        peerIds[0] = strArray[1];
        this.sendMessageToPeersAdapt(peerIds, myPlayerObj.name, "PickUpOneProp", ((int)dProp.m_Proptype).ToString(), false);
    }
    
    //for photon messages
    void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        // Uses the Photon player id as a string, which is the same form InitMyPlayerInfo stores in
        // mId in online mode, so RemovePlayer can match the slot.
        this.ServerDisconnet(otherPlayer.ID.ToString());
        this.RemovePlayer(otherPlayer.ID.ToString());
    }

    #region "AndroidCommon"
    private void receivedConnectionRequestFromPeer(string peerId)
    {
        Debug.Log("receivedConnectionRequestFromPeer: " + peerId);
    }

    private void peerBecameAvailable(string peerId)
    {
        Debug.Log("peerBecameAvailable: " + peerId);
    }

    private void peerBecameUnavailable(string peerId)
    {
        Debug.Log("peerBecameUnavailable: " + peerId);
    }

    public void onPeerConnected(string peerId)
    {
        Debug.Log("PeerConnected event fired with peerId: " + peerId);
        // Takes the first free slot; if all CR_MAX_PLAYER_NUM slots are full, the peer is not
        // added.
        this.AddPlayer(peerId);
        if (keepSendingFlag == false)
            keepSendingFlag = true;
    }
    public void onPeerDisconnect(string peerId)
    {
        Debug.Log("PeerDisconnected event fired with peerId: " + peerId);
        this.ServerDisconnet(peerId);
        this.RemovePlayer(peerId);
    }

    public void ServerDisconnet(string peerId)
    {
        // Compares whole seconds after truncation; for example, 899.6 seconds remaining becomes
        // 899 and no longer equals a round length of 900.
        if((int)mGameRoundTimeRest == (int)CR_MAX_GAME_ROUND_TIME)
        {
            return;
        }
    }

    public void onPeerPickerCanceled()
    {
        Debug.Log("PeerPickerCancelled event fired ");
    }

    public void onPeerConnectedForVoiceChat(string peerId)
    {
        Debug.Log("Peer connected for voice chat: " + peerId);
    }

    public void onPeerDisconnectedFromVoiceChat(string peerId)
    {
        Debug.Log("Peer disconnected from voice chat: " + peerId);
    }
    #endregion

    #region "AndroidOnline"
    //solo mode 
    public IEnumerator sendMyPlayerInfoToPeerOnline()
    {
        // Loops until StopAllCoroutines runs in OnDisable or StopSynAction. Every 0.2 seconds
        // while connected, it sends the local player string to all other players, and the server
        // also sends the full game state.
        while (true)
        {
            //	name of the RPC method	 	ip addresses, or PhotonTargets	  the arguments
            if (PhotonNetwork.connected == true)
            {
                photonView.RPC("OtherPlayersInfoToLocation", PhotonTargets.Others, myPlayerInfo.ParsePlayerInfoToString());

                if(myPlayerInfo.mServerOrClient == CRServerOrClient.Server)
                {
                    //send game info to other players
                    photonView.RPC("ServerGameInfoToLocation", PhotonTargets.Others, myGameInfo.ParseGameInfoToString());
                }
            }

            yield return new WaitForSeconds(0.2f);
        }
    }

    void OnDestroy()
    {
        if (mInstance == this)
            mInstance = null;
    }

    [RPC]
    public void OtherPlayersInfoToLocation(string param)
    {
        // The sender's id is read from the serialized string, so one RPC serves every player
        // without a separate id argument.
        string otherPlayerId = CRPlayerInfo.ParsePlayerIdFromString(param);

        for (int i = 0; i < CR_MAX_PLAYER_NUM; ++i)
        {
            if(this.otherPlayersInfoList[i].mId == otherPlayerId)
            {
                this.otherPlayersInfoList[i].ParseStringToPlayerInfo(param);
                // Receiving info resets this slot's frame counter, which keeps TimeOutCheckLoop
                // from removing the player.
                this.otherPlayerTimeOutCount[i] = 0;
                return;
            }
        }

        //new player Add
        if (this.multiplayerMode == CRMultiMode.PhotonCloudOnline)
        {
            // AddPlayer stores only the id, so this message's data is not applied; the slot gets
            // filled on the sender's next update, about 0.2 seconds later.
            this.AddPlayer(otherPlayerId);
            return;
        }
    }

    [RPC]
    public void ServerGameInfoToLocation(string param)
    {
        // Each update replaces the local game info with the server's state.
        myGameInfo.ParseStringToGameInfo(param);
    }
    //solo mode functions----------------------------

    public void AddPlayer(string peerId)
    {
        for (int i = 0; i < CR_MAX_PLAYER_NUM; ++i)
        {
            // Fills the first slot whose id is "null" with a new player record that contains only
            // the id.
            if (otherPlayersInfoList[i].mId == "null")
            {
                otherPlayersInfoList[i] = new CRPlayerInfo(peerId);
                this.mMessageList.Add("New Player(id-" + peerId + ") Connected!");
                break;
            }
        }
    }
    public void RemovePlayer(string peerId)
    {
        for (int i = 0; i < CR_MAX_PLAYER_NUM; ++i)
        {
            // Clears the first matching slot; the player's spawned object is removed later by the
            // delete step in UpdateOtherPlayersObject.
            if (otherPlayersInfoList[i].mId == peerId)
            {
                this.mMessageList.Add(otherPlayersInfoList[i].mNickName + " Disconnected!");
                otherPlayersInfoList[i] = new CRPlayerInfo();
                break;
            }
        }
    }

    // multiplayer functions for online and solo
    public void Refresh()
    {
        // Local mode only sets up the local player info; online mode also starts the periodic
        // sending coroutine.
        if (multiplayerMode == CRMultiMode.LocalMultiPlayer)
        {
            this.InitMyPlayerInfo();
            keepSendingFlag = false;
        }

        if (multiplayerMode == CRMultiMode.PhotonCloudOnline)
        {
            this.InitMyPlayerInfo();
            this.StartCoroutine(sendMyPlayerInfoToPeerOnline());
            keepSendingFlag = true;
        }
    }

    public void InitMyPlayerInfo()
    {
        if (multiplayerMode == CRMultiMode.LocalMultiPlayer)
        {
            // Replaces the field-initialised CRPlayerInfo with the component on myPlayerObj, so
            // myPlayerObj must be assigned before Start runs.
            myPlayerInfo = this.myPlayerObj.GetComponent<CRPlayerInfo>();
            myPlayerInfo.mConnnectStatus = CRConnectStatus.Ready;
            myPlayerInfo.mNickName = UserDataController.GetMyNickName();
            myPlayerInfo.mSkinName = GrowthManagerKit.GetCurSettedSkinInfo().mName;
            myPlayerInfo.mThemeType = GrowthManagerKit.GetCurTheme();
        }

        if (multiplayerMode == CRMultiMode.PhotonCloudOnline)
        {
            myPlayerInfo = this.myPlayerObj.GetComponent<CRPlayerInfo>();
            myPlayerInfo.mConnnectStatus = CRConnectStatus.Ready;
            myPlayerInfo.mNickName = UserDataController.GetMyNickName();
            // Only online mode gets an id here, taken from the Photon player, so that
            // ServerPlayerAutoSelect can parse it as a long.
            myPlayerInfo.mId = PhotonNetwork.player.ID.ToString();
            myPlayerInfo.mSkinName = GrowthManagerKit.GetCurSettedSkinInfo().mName;
            myPlayerInfo.mThemeType = GrowthManagerKit.GetCurTheme();
        }
    }


    public void UpdateMyPlayerInfo()
    {

    }

    public void updateWinOrLoseState()
    {
        //check myplayerState and otherplayers state
        //first game end , change myplayerinfo win or lose
        //second game end , do nothing
        for (int i = 0; i < CR_MAX_PLAYER_NUM; ++i)
        {
            // Each occupied slot can overwrite the local result: a teammate's result is copied and
            // an opponent's result is inverted, so later slots win. For example, a robber who sees
            // a cop with Win becomes Lose. A cop reads only robbers and ignores other cops.
            if (otherPlayersInfoList[i].mId != "null")
            {
                if (myPlayerInfo.mTeam == CRTeamType.Robber)
                {
                    if (otherPlayersInfoList[i].mTeam == CRTeamType.Robber)
                    {
                        if (otherPlayersInfoList[i].mWinOrLose == (int)CRLoseOrWin.Win)
                        {
                            myPlayerInfo.mWinOrLose = (int)CRLoseOrWin.Win;
                        }
                        else if (otherPlayersInfoList[i].mWinOrLose == (int)CRLoseOrWin.Lose)
                        {
                            myPlayerInfo.mWinOrLose = (int)CRLoseOrWin.Lose;
                        }
                        // If any teammate or opponent that is read here has reached EndGame, the
                        // local player moves to EndGame as well.
                        if (otherPlayersInfoList[i].mConnnectStatus == CRConnectStatus.EndGame)
                        {
                            myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
                        }
                    }
                    else if (otherPlayersInfoList[i].mTeam == CRTeamType.Cop)
                    {
                        if (otherPlayersInfoList[i].mWinOrLose == (int)CRLoseOrWin.Win)
                        {
                            myPlayerInfo.mWinOrLose = (int)CRLoseOrWin.Lose;
                        }
                        else if (otherPlayersInfoList[i].mWinOrLose == (int)CRLoseOrWin.Lose)
                        {
                            myPlayerInfo.mWinOrLose = (int)CRLoseOrWin.Win;
                        }
                        if (otherPlayersInfoList[i].mConnnectStatus == CRConnectStatus.EndGame)
                        {
                            myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
                        }
                    }
                }
                else if (myPlayerInfo.mTeam == CRTeamType.Cop)
                {
                    if (otherPlayersInfoList[i].mTeam == CRTeamType.Robber)
                    {
                        if (otherPlayersInfoList[i].mWinOrLose == (int)CRLoseOrWin.Win)
                        {
                            myPlayerInfo.mWinOrLose = (int)CRLoseOrWin.Lose;
                        }
                        else if (otherPlayersInfoList[i].mWinOrLose == (int)CRLoseOrWin.Lose)
                        {
                            myPlayerInfo.mWinOrLose = (int)CRLoseOrWin.Win;
                        }
                        if (otherPlayersInfoList[i].mConnnectStatus == CRConnectStatus.EndGame)
                        {
                            myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
                        }
                    }
                }
            }
        }
    }

    public void UpdateOtherPlayersObject()
    {
        // Remote objects are only kept up to date while the local player is InGame.
        if (myPlayerInfo.mConnnectStatus != CRConnectStatus.InGame)
        {
            return;
        }

        for (int i = 0; i < CR_MAX_PLAYER_NUM; ++i)
        {
            //change team
            if (otherPlayerObject[i] != null && otherPlayersInfoList[i].mId != "null" && otherPlayerObject[i].name.Contains(otherPlayersInfoList[i].mTeam.ToString()) == false)
            {  
                GameObject.Destroy(this.otherPlayerObject[i]);
                this.otherPlayerObject[i] = null;
                break;
            }

            //update
            if (otherPlayerObject[i] != null && otherPlayersInfoList[i].mId != "null")
            {
                // Copies the slot's latest network state onto the spawned object's own
                // CRPlayerInfo.
                this.otherPlayerObject[i].GetComponent<CRPlayerInfo>().UpdateMySelf(otherPlayersInfoList[i]);
            }

            //create
            if (otherPlayersInfoList[i].mId != "null" && otherPlayerObject[i] == null && otherPlayersInfoList[i].mConnnectStatus == CRConnectStatus.InGame)
            {
                // The prefab is chosen by team and spawned at the reported position and rotation,
                // and only for slots that are InGame.
                if (otherPlayersInfoList[i].mTeam == CRTeamType.Cop)
                {
                    otherPlayerObject[i] = GameObject.Instantiate(this.copPrefab, otherPlayersInfoList[i].mPosition, otherPlayersInfoList[i].mBodyRotation) as GameObject;
                }
                else if (otherPlayersInfoList[i].mTeam == CRTeamType.Robber)
                {
                    otherPlayerObject[i] = GameObject.Instantiate(this.robberPrefab, otherPlayersInfoList[i].mPosition, otherPlayersInfoList[i].mBodyRotation) as GameObject;
                }
                otherPlayerObject[i].GetComponent<CRPlayerInfo>().UpdateMySelf(otherPlayersInfoList[i]);
            }

            //del
            if (otherPlayersInfoList[i].mId == "null" && otherPlayerObject[i] != null)
            {
                GameObject.Destroy(this.otherPlayerObject[i]);
                this.otherPlayerObject[i] = null;
            }
        }
    }

    // multiplayer functions
    public void TimeOutCheckLoop()
    {
        for (int i = 0; i < CR_MAX_PLAYER_NUM; ++i)
        {
            // Counts frames, not seconds, and only for occupied slots, so free slots never time
            // out.
            if (otherPlayersInfoList[i].mId != "null")
                otherPlayerTimeOutCount[i]++;
            //check timeout

            if (this.multiplayerMode == CRMultiMode.PhotonCloudOnline)
            {
                // Online mode allows 900 frames of silence and other modes allow CR_TIME_OUT_COUNT
                // (300). At 60 fps these are 15 and 5 seconds.
                if (otherPlayerTimeOutCount[i] >= 900)
                {
                    this.RemovePlayer(otherPlayersInfoList[i].mId);
                    otherPlayerTimeOutCount[i] = 0;
                }
            }
            else
            {
                if (otherPlayerTimeOutCount[i] >= CR_TIME_OUT_COUNT)
                {
                    this.RemovePlayer(otherPlayersInfoList[i].mId);
                    otherPlayerTimeOutCount[i] = 0;
                }
            }
        }
    }

    // online functions------------------------------------------------------------
    [RPC]
    public void AddMessageOnline(string msg)
    {
        this.mMessageList.Add(msg);
    }

    public void BroadcastMessageOnline(string msg)
    {
        // The message is always logged locally; it goes to other players only in online mode while
        // connected, and receivers log it through AddMessageOnline without sending it on.
        this.mMessageList.Add(msg);

        if (this.multiplayerMode == CRMultiMode.LocalMultiPlayer)
        {
            return;
        }

        if (PhotonNetwork.connected)
        {
            photonView.RPC("AddMessageOnline", PhotonTargets.Others, msg);
        }
    }
    //----------------------------------------------------------------------------

    //synchronizing global game round time
    public void SynGameRoundTimeLocal()
    {
        // The round clock starts only after mEDoorOpenOrClose leaves 255, which happens when
        // server selection sets it to 0 or a door message sets it to 1.
        if(mEDoorOpenOrClose != 255)
        {
            if (myPlayerInfo.mConnnectStatus != CRConnectStatus.InGame && myPlayerInfo.mConnnectStatus != CRConnectStatus.EndGame)
            {
                // Before the local player is InGame or EndGame, the start time moves along with
                // Time.time, so elapsed time stays at zero.
                myPlayerInfo.mGameRoundTime = 0.0f;
                mGameRoundTimeStart = Time.time;
            }
            else
            {
                myPlayerInfo.mGameRoundTime = Time.time - mGameRoundTimeStart;
            }

            float largestTime = 0.0f;
            for (int i = 0; i < CR_MAX_PLAYER_NUM; ++i)
            {
                // The agreed round time is the largest elapsed time across all players. For
                // example, with a 900-second round, 100 seconds locally and 130 seconds on another
                // player, 770 seconds remain and the local value becomes 130.
                largestTime = Mathf.Max(largestTime, otherPlayersInfoList[i].mGameRoundTime);
            }
            largestTime = Mathf.Max(largestTime, myPlayerInfo.mGameRoundTime);

            mGameRoundTimeRest = CR_MAX_GAME_ROUND_TIME - largestTime;
            myPlayerInfo.mGameRoundTime = largestTime;
            if (mGameRoundTimeRest <= 0.0f)
            {
                // Remaining time is clamped at zero, so a late player never sees a negative
                // countdown.
                mGameRoundTimeRest = 0.0f;
            }
        }
        else
        {
            mGameRoundTimeStart = Time.time;
        }
    }

    public void SetMyNickName(string name)
    {
        myPlayerInfo.mNickName = name;
        // Stores the name under the same PlayerPrefs key that GetMyNickName reads; "New Player" is
        // returned when the key is missing.
        PlayerPrefs.SetString("LocalMultiplayerNickName", name);
    }

    public string GetMyNickName()
    {
        string prevName = PlayerPrefs.GetString("LocalMultiplayerNickName", "New Player");
        return prevName;
    }

    //for server game event
    [RPC]
    public void SetServerPlayer(string id)
    {
        // Called on every listed peer through TransOnlineMessageToObject. The peer whose id
        // matches becomes the server and the rest become clients; in both cases the team is set to
        // Robber.
        if (id == myPlayerInfo.mId)
        {
            myPlayerInfo.mServerOrClient = CRServerOrClient.Server;
            myPlayerInfo.mTeam = CRTeamType.Robber;
        }
        else
        {
            myPlayerInfo.mServerOrClient = CRServerOrClient.Client;
            myPlayerInfo.mTeam = CRTeamType.Robber;
        }

        serverPeerId = id;
    }

    /// <summary>
    /// Tells the other players' robbers that they win or lose.
    /// </summary>
    public void SetRobberWinOrLoseState(bool win)
    {
        // Nothing is sent in local mode or while disconnected; receivers act only if their own
        // CRPlayer is a robber.
        if (this.multiplayerMode == CRMultiMode.LocalMultiPlayer || !PhotonNetwork.connected)
        {
            return;
        }
        photonView.RPC("SetRobberWinOrLose", PhotonTargets.Others, win ? "win" : "lose");
    }

    public void SetCopWinOrLoseState(bool win)
    {
        if (this.multiplayerMode == CRMultiMode.LocalMultiPlayer || !PhotonNetwork.connected)
        {
            return;
        }
        photonView.RPC("SetCopWinOrLose", PhotonTargets.Others, win ? "win" : "lose");
    }

    [RPC]
    public void SetRobberWinOrLose(string strwinorlose)
    {
        // A string other than "win" or "lose" leaves the result unchanged but still moves the
        // player to EndGame.
        if (CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerRobber)
        {
            if (strwinorlose == "win")
            {
                this.myPlayerInfo.mWinOrLose = CR_WIN_OR_LOSE.WIN;
            }
            else if (strwinorlose == "lose")
            {
                this.myPlayerInfo.mWinOrLose = CR_WIN_OR_LOSE.LOSE;
            }
            this.myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
        }
    }

    [RPC]
    public void SetCopWinOrLose(string strwinorlose)
    {
        if (CRPlayer.mInstance.m_Playertype == CRPlayerType.PlayerCop)
        {
            if (strwinorlose == "win")
            {
                this.myPlayerInfo.mWinOrLose = CR_WIN_OR_LOSE.WIN;
            }
            else if (strwinorlose == "lose")
            {
                this.myPlayerInfo.mWinOrLose = CR_WIN_OR_LOSE.LOSE;
            }
            this.myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
        }
    }

    [RPC]
    public void SetEntranceDoorOpenOrClose(string strdoorstate)
    {
        // The argument is ignored; setting 1 starts the round clock and also lets
        // ServerPlayerAutoSelect continue with fewer than two other players.
        this.mEDoorOpenOrClose = 1;
    }


    public void SetEntranceDoorState(bool bopenorclose)
    {
        List<string> peerIds;
        peerIds = GetTmpPlayerList();

        // The list includes this player's own id, but the RPC goes only to the other players, so
        // that entry has no effect on delivery.
        string[] tpeers = new string[peerIds.Count];
        peerIds.CopyTo(tpeers);

        this.sendMessageToPeersAdapt(tpeers, gameObject.name, "SetEntranceDoorOpenOrClose", "null", false);

        this.mEDoorOpenOrClose = 1;
    }

    /// <summary>
    /// Shared buffer that is cleared on every call and also reused by ServerPlayerAutoSelect, so
    /// callers must copy the returned list before the next call.
    /// </summary>
    List<string> tmpPlayerList = new List<string>();
    public List<string> GetTmpPlayerList()
    {
        tmpPlayerList.Clear();
        for (int i = 0; i < CR_MAX_PLAYER_NUM; ++i)
        {
            if (this.otherPlayersInfoList[i].mId != "null")
            {
                tmpPlayerList.Add(otherPlayersInfoList[i].mId);
            }
        }

        // The local id is added unless it is empty; local mode does not set mId in
        // InitMyPlayerInfo.
        if (myPlayerInfo.mId != string.Empty)
        {
            tmpPlayerList.Add(myPlayerInfo.mId);
        }

        return tmpPlayerList;
    }

    List<GameObject> tmpPlayerInfoGameObjectList = new List<GameObject>();
    public List<GameObject> GetTmpPlayerInfoGameObjectList()
    {
        tmpPlayerInfoGameObjectList.Clear();
        for (int i = 0; i < CR_MAX_PLAYER_NUM; ++i)
        {
            if (this.otherPlayerObject[i] != null)
            {
                CRPlayerInfo cp = this.otherPlayerObject[i].GetComponent<CRPlayerInfo>();
                // Returns only spawned remote objects whose player is Alive.
                if (cp.mId != "null" && cp.mStatus == CRSurvivalStatus.Alive)
                {
                    tmpPlayerInfoGameObjectList.Add(this.otherPlayerObject[i]);
                }
            }
        }
        return tmpPlayerInfoGameObjectList;
    }

    /// <summary>
    /// GetTmpLivePlayerInfoList and GetTmpAllPlayerInfoList share this buffer, so calling one
    /// empties the list the other returned.
    /// </summary>
    List<CRPlayerInfo> tmpPlayerInfoList = new List<CRPlayerInfo>();

    public List<CRPlayerInfo> GetTmpLivePlayerInfoList()
    {
        tmpPlayerInfoList.Clear();
        for (int i = 0; i < CR_MAX_PLAYER_NUM; ++i)
        {
            if (this.otherPlayersInfoList[i].mId != "null" && this.otherPlayersInfoList[i].mStatus == CRSurvivalStatus.Alive)
            {
                tmpPlayerInfoList.Add(this.otherPlayersInfoList[i]);
            }
        }
        return tmpPlayerInfoList;
    }

    public int mWinOrLose = 255;
    /// <summary>
    /// Door state: 255 before selection, 0 once a server is chosen, and 1 after a door message,
    /// which is never set back to 0.
    /// </summary>
    public int mEDoorOpenOrClose = 255;
    public bool isPhotonConnected = true;

    public List<CRPlayerInfo> GetTmpAllPlayerInfoList()
    {
        tmpPlayerInfoList.Clear();
        for (int i = 0; i < CR_MAX_PLAYER_NUM; ++i)
        {
            if (this.otherPlayersInfoList[i].mId != "null")
            {
                tmpPlayerInfoList.Add(this.otherPlayersInfoList[i]);
            }
        }
        return tmpPlayerInfoList;
    }

    /// <summary>
    /// True while server election is still pending; it is cleared once a server is known and set
    /// again by Update when ServerSelectExceptionChk returns true.
    /// </summary>
    public bool mAutoSelectServer = true;
    //select server ------------------------------------------
    public bool ServerSelectExceptionChk()
    {
        // Returns true only when election is finished, this player is not the server, and no
        // occupied slot reports Server, which means the known server has left.
        if (mAutoSelectServer == false)
        {
            bool bFind = false;
            if (this.myPlayerInfo.mServerOrClient == CRServerOrClient.Server)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < CR_MAX_PLAYER_NUM; ++i)
                {
                    //reset auto select option
                    if (this.otherPlayersInfoList[i].mId != "null")
                    {
                        if (this.otherPlayersInfoList[i].mServerOrClient == CRServerOrClient.Server)
                        {
                            bFind = true; break;
                        }
                    }
                }
                if (bFind == false)
                    return true;
                else
                    return false;
            }
        }
        return false;
    }

    public void ServerPlayerAutoSelect()
    {
        if (this.mAutoSelectServer == false)
        {
            return;
        }

        // Election runs only while InGame and only if the local id can be parsed; a non-numeric
        // mId makes long.Parse throw.
        if (myPlayerInfo.mConnnectStatus != CRConnectStatus.InGame)
        {
            return;
        }
        
        //choose smallest id as the server player,so it is predictable
        long smallestID = long.MaxValue;

        if (myPlayerInfo.mId != "null" && myPlayerInfo.mId != string.Empty)
        {
            smallestID = long.Parse(myPlayerInfo.mId);
        }
        else
        {
            return;
        }

        tmpPlayerList.Clear();
        for (int i = 0; i < CR_MAX_PLAYER_NUM; ++i)
        {
            if (this.otherPlayersInfoList[i].mId != "null")
            {
                smallestID = Math.Min(smallestID, long.Parse(otherPlayersInfoList[i].mId));
                tmpPlayerList.Add(otherPlayersInfoList[i].mId);

                // If any remote player already claims Server, this player becomes a client of that
                // player and election stops.
                if (otherPlayersInfoList[i].mServerOrClient == CRServerOrClient.Server)
                {
                    this.myPlayerInfo.mServerOrClient = CRServerOrClient.Client;

                    this.myPlayerInfo.mTeam = CRTeamType.Robber;
                    CRPlayer.mInstance.m_Playertype = CRPlayerType.PlayerRobber;
                    if (mEDoorOpenOrClose != 1)
                    {
                        mEDoorOpenOrClose = 0;
                    }

                    this.mAutoSelectServer = false;

                    this.serverPeerId = otherPlayersInfoList[i].mId;
                    return;
                }
            }
        }

        // At this point the list holds only remote ids, so election waits for at least two other
        // players unless the entrance door has been opened.
        if (tmpPlayerList.Count < 2 && mEDoorOpenOrClose != 1)
            return;

        if (myPlayerInfo.mId != string.Empty)
        {
            tmpPlayerList.Add(myPlayerInfo.mId);

            if (smallestID == long.Parse(this.myPlayerInfo.mId))
            {
                //if my pid is the smallest in the room,i will be the server
                int rI = UnityEngine.Random.Range(0, tmpPlayerList.Count);
                string cc = tmpPlayerList[rI];
                if (cc == myPlayerInfo.mId)
                {
                    this.myPlayerInfo.mServerOrClient = CRServerOrClient.Server;

                    string[] idkeys = new string[tmpPlayerList.Count];
                    this.tmpPlayerList.CopyTo(idkeys);
                    // Announces the choice to every listed id, including this player's own,
                    // through SetServerPlayer.
                    this.sendMessageToPeersAdapt(idkeys, gameObject.name, "SetServerPlayer", cc, true);

                    this.myPlayerInfo.mTeam = CRTeamType.Robber;
                    CRPlayer.mInstance.m_Playertype = CRPlayerType.PlayerRobber;
                    if (mEDoorOpenOrClose != 1)
                    {
                        mEDoorOpenOrClose = 0;
                    }
                }
                else
                {
                    //player i became client
                    this.myPlayerInfo.mServerOrClient = CRServerOrClient.Client;
                    //send message to all
                    string[] idkeys = new string[tmpPlayerList.Count];
                    this.tmpPlayerList.CopyTo(idkeys);
                    this.sendMessageToPeersAdapt(idkeys, gameObject.name, "SetServerPlayer", cc, true);
                    this.myPlayerInfo.mTeam = CRTeamType.Robber;
                    CRPlayer.mInstance.m_Playertype = CRPlayerType.PlayerRobber;
                    if (mEDoorOpenOrClose != 1)
                    {
                        mEDoorOpenOrClose = 0;
                    }
                }
                this.serverPeerId = cc;
                this.mAutoSelectServer = false;
            }
            else
            {
                //find server and then client
                for (int i = 0; i < CR_MAX_PLAYER_NUM; ++i)
                {
                    if (this.otherPlayersInfoList[i].mId != "null")
                    {
                        if (otherPlayersInfoList[i].mServerOrClient == CRServerOrClient.Server)
                        {
                            this.mAutoSelectServer = false;

                            this.myPlayerInfo.mServerOrClient = CRServerOrClient.Client;

                            CRPlayer.mInstance.m_Playertype = CRPlayerType.PlayerRobber;
                            if (mEDoorOpenOrClose != 1)
                            {
                                mEDoorOpenOrClose = 0;
                            }
                            break;
                        }
                    }
                }

                // Covers the case where SetServerPlayer has already made this player the server;
                // that role is confirmed and recorded here.
                if (this.myPlayerInfo.mServerOrClient == CRServerOrClient.Server)
                {
                    this.myPlayerInfo.mTeam = CRTeamType.Robber;
                    CRPlayer.mInstance.m_Playertype = CRPlayerType.PlayerRobber;
                    this.mAutoSelectServer = false;
                    if (mEDoorOpenOrClose != 1)
                    {
                        mEDoorOpenOrClose = 0;
                    }

                    this.serverPeerId = this.myPlayerInfo.mId;
                }
            }
        }
    }

    //for multiplayer
    public void sendMessageToPeersAdapt(string[] peerIds, string gameObjectStr, string method, string param, bool reliably)
    {
        // Local mode drops all peer messages. Online, every other player receives the RPC, and the
        // peerIds list is checked on the receiving side.
        if (this.multiplayerMode == CRMultiMode.LocalMultiPlayer)
        {
            return;
        }

        //online
        photonView.RPC("TransOnlineMessageToObject", PhotonTargets.Others, peerIds, gameObjectStr, method, param, reliably);
    }

    /// <summary>
    /// Method names that TransOnlineMessageToObject will deliver; a new peer message must be added
    /// here or it is dropped.
    /// </summary>
    private static readonly string[] PeerMessages = { "OnValveEnableProcessStr", "OnValveKnockProcessStr", "OnLadderEnableProcessStr",
        "OnPropBoxOpenProcessStr", "OnPropCreateProcessStr", "OnPropDestroyRequestStr", "PickUpOneProp", "SetEntranceDoorOpenOrClose",
        "SetServerPlayer", "DamageToPlayerStrOnline" };

    [RPC]
    public void TransOnlineMessageToObject(string[] peerIds, string gameObjectStr, string method, string param, bool reliably)
    {
        // Only the messages this game sends to peers are handed on, and only to an object that exists.
        if (Array.IndexOf(peerIds, myPlayerInfo.mId) >= 0 && Array.IndexOf(PeerMessages, method) >= 0)
        {
            GameObject go = GameObject.Find(gameObjectStr);
            if (go != null)
            {
                // SendMessage calls the named method on every MonoBehaviour of the found object,
                // and DontRequireReceiver means nothing happens if no component has it.
                go.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void StopSynAction()
    {
        this.StopAllCoroutines();
    }

    public void SetRoomJoinableStatus(bool isOpen)
    {
        // PhotonNetwork.room must be non-null, so this can only be called while in a room.
        PhotonNetwork.room.open = isOpen;
    }

    public void GameCheckAllIsGameEnd()
    {
        if(mAllIsGameEnd == true)
        {
            return;
        }

        // Counts occupied slots and how many of them have a result other than 255. With no remote
        // players both counts are 0, so only the local result decides.
        int totalPNum = 0;
        int totalPEnd = 0;

        for (int i = 0; i < CR_MAX_PLAYER_NUM; ++i)
        {
            if (this.otherPlayersInfoList[i].mId != "null")
            {
                totalPNum++;
                if(this.otherPlayersInfoList[i].mWinOrLose != 255)
                {
                    totalPEnd++;
                }
            }
        }

        if(totalPNum == totalPEnd && myPlayerInfo.mWinOrLose != 255)
        {
            // Once set, this flag stays true; this class never clears it.
            mAllIsGameEnd = true;
        }
    }

    void Update()
    {
        // Timeouts run first, so slots of players who went silent are cleared before election and
        // object updates in the same frame.
        this.TimeOutCheckLoop();

        if (myPlayerInfo.mConnnectStatus == CRConnectStatus.WaitForOtherPlayers)
        {
            // A player waiting for others moves to InGame at once and the lobby is hidden, so
            // mLobbyPanel must be assigned.
            myPlayerInfo.mConnnectStatus = CRConnectStatus.InGame;
            mLobbyPanel.SetActive(false);
        }

        this.ServerPlayerAutoSelect();

        // The lost-server check runs every 16 frames, about 0.27 seconds at 60 fps.
        if (Time.frameCount % 16 == 0)
        {
            if (this.ServerSelectExceptionChk())
            {
                this.mAutoSelectServer = true;
            }
        }

        this.SynGameRoundTimeLocal();

        //adapt for local multiplayer----------------------------
        this.UpdateOtherPlayersObject();

        this.GameCheckAllIsGameEnd();
    }
    #endregion
}
