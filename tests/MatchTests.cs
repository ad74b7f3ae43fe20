// Jobs 27-34: the match, in local mode and online with the relay in-process and second and third
// clients as the other players.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the match scene in local mode and online against an in-process relay, using extra socket
/// clients to stand in for the other players. Online tests create a room, load the map and have a
/// second client join and send its player record through the same RPC the game uses; later helpers
/// read that client's incoming messages while stepping the engine, and send RPCs back as if from
/// the other player. `other` and `third` hold those clients and their relay ids, and `Dispose`
/// closes them before the base class stops the relay. Local tests start the lobby scene and call
/// game objects directly, or use the host shell.
/// </summary>
public sealed class MatchTests : WithRelay
{
    private PhotonClient other, third;
    private int otherId, thirdId;

    public override void Dispose()
    {
        // Either client may never have been created, so both closes are null-guarded; they run
        // before the base dispose tears down the relay.
        other?.Close();
        third?.Close();
        base.Dispose();
    }

    private static CRMultiplayerManager Manager { get { return CRMultiplayerManager.mInstance; } }

    private static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

    /// <summary>The local match, started from its lobby.</summary>
    private static void StartLocal()
    {
        // One 0.1 s run lets the lobby build before the click, and another lets the start take
        // effect.
        Sim.Start("CRScene1");
        Sim.Run(0.1f);
        Shell.Click("LobbyPanel/StartButton");
        Sim.Run(0.1f);
    }

    /// <summary>This player creates a room and loads the map; the other player, in that role, joins it; both start.</summary>
    private void StartOnline(CRServerOrClient otherRole = CRServerOrClient.Client, float x = 3, float z = 1)
    {
        Sim.Start("Loading");
        PhotonNetwork.ConnectUsingSettings("1.0");
        Sim.WaitUntil(() => PhotonNetwork.connected);
        // The room carries the map name as a lobby-visible property; the wait afterwards makes
        // sure the room exists before the map scene loads.
        PhotonNetwork.CreateRoom("Match", true, true, 4, new Hashtable { { "map", "CRScene1_1" } }, new[] { "map" });
        Sim.WaitUntil(() => PhotonNetwork.room != null);
        Engine.LoadLevel("CRScene1_1");
        Sim.Run(0.1f);
        // The other player joins only after the map has loaded, so the manager is there to list
        // it; with the default arguments it stands at (3, 0, 1) as a client.
        other = Join("Other", otherRole, new Vector3(x, 0, z), out otherId);
        Shell.Click("LobbyPanel/WWStartButton");
        Sim.Run(0.1f);
    }

    /// <summary>A player that joins the room and sends its record, in the match in that role, until this player lists it.</summary>
    private PhotonClient Join(string name, CRServerOrClient role, Vector3 position, out int id)
    {
        PhotonClient client = new PhotonClient();
        client.Connect(name);
        // Out parameters cannot be captured by the lambdas below, so the id is also copied into a
        // local.
        int joined = id = (int)Next("welcome", client: client)["id"];
        client.JoinRoom("Match");
        Next("joined", client: client);
        // The record is sent, the helper waits until an entry with this id is listed, and then
        // sends it again and waits until the entry carries the nickname, so it returns only once a
        // full record has been applied.
        SendRecord(client, id, name, role, position);
        Sim.WaitUntil(() => Manager.otherPlayersInfoList.Any(p => p.mId == joined.ToString()));
        SendRecord(client, id, name, role, position);
        Sim.WaitUntil(() => Manager.otherPlayersInfoList.Any(p => p.mNickName == name));
        return client;
    }

    /// <summary>A third player in the match as a client.</summary>
    private void BringThird() { third = Join("Third", CRServerOrClient.Client, new Vector3(-3, 0, 1), out thirdId); }

    /// <summary>Online with three players, after the election, with this player as the server.</summary>
    private void StartOnlineAsServer()
    {
        StartOnline();
        BringThird();
        // Once the election finishes, this player is made the server directly, whatever the
        // election chose, so the tests know which side is which.
        Sim.WaitUntil(() => !Manager.mAutoSelectServer);
        Manager.SetServerPlayer(PhotonNetwork.player.ID.ToString());
    }

    /// <summary>The other player's next message of that kind (an RPC by its method name), the game running meanwhile.</summary>
    private JsonObject Next(string op, string method = null, string forwarded = null, PhotonClient client = null)
    {
        // At most 300 frames of 1/30 s each, about 10 s of game time, with a 10 ms real pause per
        // frame so the relay can deliver. Messages that do not match are read and thrown away, so
        // a later call cannot see them.
        for (int frame = 0; frame < 300; frame++)
        {
            // With no client given, the second player's client is read; a forwarded-method filter
            // compares the relayed RPC's third argument, which is the method name.
            while ((client ?? other).TryReceive(out JsonObject m))
                if ((string)m["op"] == op && (method == null || (string)m["method"] == method)
                    && (forwarded == null || (string)PhotonClient.RpcArgs(m)[2] == forwarded)) return m;
            Engine.Step(1f / 30);
            System.Threading.Thread.Sleep(10);
        }
        throw new Xunit.Sdk.XunitException("the other player got no " + (method ?? forwarded ?? op));
    }

    /// <summary>A message this player sent to one player through the manager's relay (sendMessageToPeersAdapt).</summary>
    private object[] Forwarded(string method) { return PhotonClient.RpcArgs(Next("rpc", "TransOnlineMessageToObject", method)); }

    /// <summary>The other player's record, as its manager sends it every 0.2 s.</summary>
    private void SendOtherRecord(CRServerOrClient role, Vector3 position, CRActionStatus action = CRActionStatus.Walk, CRHandheldStatus held = CRHandheldStatus.Sword)
    {
        SendRecord(other, otherId, "Other", role, position, action, held);
    }

    private static void SendRecord(PhotonClient from, int id, string name, CRServerOrClient role, Vector3 position, CRActionStatus action = CRActionStatus.Walk, CRHandheldStatus held = CRHandheldStatus.Sword)
    {
        // The player is always listed as an in-game robber, and the role, position, action and
        // held item come from the arguments.
        CRPlayerInfo info = new CRPlayerInfo(id.ToString())
        {
            mNickName = name, mConnnectStatus = CRConnectStatus.InGame, mTeam = CRTeamType.Robber, mServerOrClient = role,
            mPosition = position, mActionStatus = action, mWeaponType = held,
        };
        from.Rpc(1, "OtherPlayersInfoToLocation", "Others", new object[] { info.ParsePlayerInfoToString() });
    }

    /// <summary>A message to this player (after any others listed) through the manager's relay, as sendMessageToPeersAdapt sends it.</summary>
    private void SendToMe(string target, string method, string param, params string[] alsoTo)
    {
        // The recipient list ends with this player's id, after any listed in `alsoTo`; the final
        // `false` is passed as the relay RPC's last argument, as the game sends it.
        other.Rpc(1, "TransOnlineMessageToObject", "Others", new object[] { alsoTo.Append(PhotonNetwork.player.ID.ToString()).ToArray(), target, method, param, false });
    }

    private GameObject Avatar() { return GameObject.Find("Robber(Clone)"); }

    [Fact]
    public void TheLobbyStartsTheMatchAndTheTeamLogoSwitches()
    {
        Sim.Start("CRScene1");
        Sim.Run(0.1f);
        Assert.Equal("Status: Ready...", Text("LobbyPanel/MyStatus"));
        Assert.Equal("Start", Text("LobbyPanel/StartButton/Label"));
        // Choosing the cop side leaves this player on the robber team.
        Shell.Click("LobbyPanel/CopSelectButton");
        Assert.Equal(CRTeamType.Robber, Manager.myPlayerInfo.mTeam);
        Sim.Run(0.1f);
        Assert.Equal("ButtonNullS_2", GameObject.Find("LobbyPanel/RobberSelectButton/Sprite").GetComponent<UISprite>().spriteName);
        Shell.Click("LobbyPanel/StartButton");
        // Start first waits for the other players with the banner shown, and in local mode moves
        // to in-game one 0.1 s run later.
        Assert.Equal(CRConnectStatus.WaitForOtherPlayers, Manager.myPlayerInfo.mConnnectStatus);
        Assert.True(HeyzapManager.mInstance.isBannerShown);
        Sim.Run(0.1f);
        Assert.Equal(CRConnectStatus.InGame, Manager.myPlayerInfo.mConnnectStatus);
        Assert.False(Sim.Shown("LobbyPanel"));

        Shell.Click("HUD/Checkbox_TeamLogo_2");
        Assert.Equal(CRTeamLogo.TeamLogo_2, Manager.myPlayerInfo.mTeamLogo);
        Assert.Equal("TeamLogo_2", GameObject.Find("HUD/TeamLogo").GetComponent<UISprite>().spriteName);
        Assert.True(GameObject.Find("HUD/Checkbox_TeamLogo_2").GetComponent<UICheckbox>().isChecked);
        Assert.False(GameObject.Find("HUD/Checkbox_TeamLogo_0").GetComponent<UICheckbox>().isChecked);
    }

    [Fact]
    public void PlayersSeeEachOtherMoveAndAreRemovedWhenTheyLeaveOrTimeOut()
    {
        StartOnline();
        // This player's first record, read from the other player's inbox, gives its id, in-game
        // status and spawn point (0, 0, -10).
        JsonObject mine = Next("rpc", "OtherPlayersInfoToLocation");
        CRPlayerInfo myRecord = new CRPlayerInfo();
        myRecord.ParseStringToPlayerInfo((string)PhotonClient.RpcArgs(mine)[0]);
        Assert.Equal(PhotonNetwork.player.ID.ToString(), myRecord.mId);
        Assert.Equal(CRConnectStatus.InGame, myRecord.mConnnectStatus);
        Assert.Equal(new Vector3(0, 0, -10), myRecord.mPosition);

        Sim.WaitUntil(() => Avatar() != null);
        Sim.Run(0.1f);
        Assert.Equal(new Vector3(3, 0, 1), Avatar().transform.position);
        // The avatar copies the received record: the position, the walk animation and a shown
        // sword instead of a bare hand.
        Assert.Equal("Walk", Avatar().GetComponent<Animation>().playing);
        Assert.True(Sim.Shown("Robber(Clone)/Capsule/handother/handright/sword"));
        Assert.False(Sim.Shown("Robber(Clone)/Capsule/handother/handright/hand"));
        Assert.Contains(GameObject.Find("HUD/Players").GetComponentsInChildren<UILabel>(), l => l.text == "Other");
        SendOtherRecord(CRServerOrClient.Client, new Vector3(4, 0, 2));
        Sim.WaitUntil(() => Avatar().transform.position == new Vector3(4, 0, 2));

        // Closing the socket is enough for the avatar to go and for a disconnect message naming
        // the player to appear.
        other.Close();
        other = null;
        Sim.WaitUntil(() => Avatar() == null);
        Assert.Contains("Other Disconnected!", Manager.mMessageList);

        // A player added with no records is kept for 850 frames, about 28.3 s, and is gone 2 s
        // later, so the timeout falls in between.
        Manager.AddPlayer("99");
        Sim.Run(850 / 30f);
        Assert.Contains(Manager.otherPlayersInfoList, p => p.mId == "99");
        Sim.Run(2f);
        Assert.DoesNotContain(Manager.otherPlayersInfoList, p => p.mId == "99");
    }

    [Fact]
    public void ClientEventsGoToTheServerAndTheServersSnapshotComesBack()
    {
        StartOnline(CRServerOrClient.Server);
        // Here the other player joins as server, so this player becomes a client whose events go
        // to the server only.
        Sim.WaitUntil(() => Manager.serverPeerId == otherId.ToString());
        Assert.Equal(CRServerOrClient.Client, Manager.myPlayerInfo.mServerOrClient);
        Assert.Equal(0, Manager.mEDoorOpenOrClose);

        CRSynEvent.mInstance.GenValveKnockEvent(CRValveID.ValveID1);
        object[] forwarded = Forwarded("OnValveKnockProcessStr");
        Assert.Equal(new[] { otherId.ToString() }, forwarded[0]);
        Assert.Equal("CRMultiplayerManager", forwarded[1]);
        Assert.Equal("OnValveKnockProcessStr", forwarded[2]);
        // A valve knock is relayed to the server alone, to the manager's handler, with "valve
        // index@sender id" as its parameter; the first valve is index 0.
        Assert.Equal("0@" + PhotonNetwork.player.ID, forwarded[3]);

        CRGameInfo world = CRGameInfo.mInstance;
        // The snapshot is this player's own world state with two edits: the "0&1@" section becomes
        // "1&1@", and the last two '@' sections are cut off and replaced by one prop and a final
        // count of 8.
        string snapshot = world.ParseGameInfoToString().Replace("0&1@", "1&1@");
        // The inner LastIndexOf searches from just before the last '@', so it finds the
        // second-to-last one, and the substring ends there.
        snapshot = snapshot.Substring(0, snapshot.LastIndexOf('@', snapshot.LastIndexOf('@') - 1)) + "@7&(1.0, 0.0, 2.0)&2&(0.0, 0.0, 0.0, 1.0)@8";
        other.Rpc(1, "ServerGameInfoToLocation", "Others", new object[] { snapshot });
        // A German culture uses a decimal comma, so parsing "1.0" under it checks that the
        // snapshot's numbers are read the same in any culture; the finally block resets the
        // culture even if the wait throws.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { Sim.WaitUntil(() => world.props.Count == 1); }
        finally { CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }
        Assert.Equal(CRDoorValveState.DoorValveUp, world.staticValves[0].m_Doorvalvestate);
        Assert.Equal(CRPropType.PropSword, world.props[0].m_Proptype);
        Assert.Equal(new Vector3(1, 0, 2), world.props[0].transform.position);
        Assert.Equal(8, world.PropDynamicIndexCount);
        Sim.Run(0.1f);
        // The door follows the valve change one 0.1 s run later, not in the frame the snapshot
        // arrives.
        Assert.Equal(CRDoorState.DoorOpen, world.doors[0].m_Doorstate);

        // The entrance-door message sets the door state to 1, and from then the round timer counts
        // down: over 2 s it must fall by more than 1.5 s.
        SendToMe("CRMultiplayerManager", "SetEntranceDoorOpenOrClose", "null");
        Sim.WaitUntil(() => Manager.mEDoorOpenOrClose == 1);
        float rest = Manager.mGameRoundTimeRest;
        Sim.Run(2f);
        Assert.True(Manager.mGameRoundTimeRest < rest - 1.5f);
    }

    [Fact]
    public void ThreePlayersElectAServerAndAMessageToSeveralReachesEach()
    {
        StartOnline();
        Sim.Run(1f);
        // With only two players the election is still running, and the entrance door state is 255.
        Assert.True(Manager.mAutoSelectServer);
        Assert.Equal(255, Manager.mEDoorOpenOrClose);
        BringThird();
        Sim.WaitUntil(() => !Manager.mAutoSelectServer);
        Assert.Contains(Manager.serverPeerId, new[] { PhotonNetwork.player.ID.ToString(), otherId.ToString(), thirdId.ToString() });
        float rest = Manager.mGameRoundTimeRest;
        Sim.Run(2f);
        Assert.True(Manager.mGameRoundTimeRest < rest - 1.5f);

        // The first two messages go to no such object and to a connect handler that must not add
        // player 99; the third, addressed to the third player and this one, must still reach this
        // one.
        SendToMe("Nowhere", "SetEntranceDoorOpenOrClose", "null");
        SendToMe("CRMultiplayerManager", "onPeerConnected", "99");
        SendToMe("CRMultiplayerManager", "SetEntranceDoorOpenOrClose", "null", thirdId.ToString());
        Sim.WaitUntil(() => Manager.mEDoorOpenOrClose == 1);
        Assert.DoesNotContain(Manager.otherPlayersInfoList, p => p.mId == "99");
    }

    [Fact]
    public void TheServerAppliesTheClientsEventsAndSendsThemInItsSnapshot()
    {
        StartOnlineAsServer();
        Assert.Equal(CRServerOrClient.Server, Manager.myPlayerInfo.mServerOrClient);

        // Each event parameter ends with "@" and the sender's id, the same form the client side
        // sends.
        string from = "@" + otherId;
        SendToMe("CRMultiplayerManager", "OnValveEnableProcessStr", (int)CRValveID.ValveID2 + from);
        SendToMe("CRMultiplayerManager", "OnLadderEnableProcessStr", (int)CRLadderID.LadderID1 + from);
        SendToMe("CRMultiplayerManager", "OnPropBoxOpenProcessStr", (int)CRPropBoxID.PropBoxID1 + from);
        SendToMe("CRMultiplayerManager", "OnPropCreateProcessStr", (int)CRPropType.PropFood1 + "@(5.0, 0.0, 5.0)" + from);
        CRGameInfo world = CRGameInfo.mInstance;
        Sim.WaitUntil(() => world.props.Count == 2);
        Assert.True(world.dynamicValves[0].isVisible);
        Assert.True(world.dynamicLadders[0].isVisible);
        // The server applies the events itself: the valve and ladder become visible, the box is
        // marked dead and two props exist.
        Assert.Equal(CRLifeState.Died, world.probBoxs[0].PropBoxLifeState);

        string snapshot = null;
        // Up to 30 snapshots are read until one contains "&20&", so the newly made props are in it
        // before its sections are checked.
        for (int i = 0; i < 30 && (snapshot == null || !snapshot.Contains("&20&")); i++)
            snapshot = (string)PhotonClient.RpcArgs(Next("rpc", "ServerGameInfoToLocation"))[0];
        string[] sections = snapshot.Split('@');
        Assert.Equal("0&1", sections[1]);
        Assert.Equal("1", sections[2]);
        Assert.StartsWith("1_", sections[3]);
        Assert.Equal("2", sections[6]);

        SendToMe("CRMultiplayerManager", "OnPropDestroyRequestStr", world.props[1].m_DynamicIndex + from);
        // A destroy request makes the server send "PickUpOneProp" with "20" to the requester only,
        // and 0.1 s later one prop is left.
        Assert.Equal(new object[] { new[] { otherId.ToString() }, "ExampleCharacter", "PickUpOneProp", "20", false }, Forwarded("PickUpOneProp"));
        Sim.Run(0.1f);
        Assert.Single(world.props);
    }

    [Fact]
    public void TheServersOwnPlayerPicksUpAProp()
    {
        StartOnlineAsServer();
        SendToMe("CRMultiplayerManager", "OnPropCreateProcessStr", (int)CRPropType.PropFood1 + "@(5.0, 0.0, 5.0)@" + otherId);
        CRGameInfo world = CRGameInfo.mInstance;
        Sim.WaitUntil(() => world.props.Count == 1);
        // Standing on the prop's spot is enough: within 0.1 s it is picked up into the food slot
        // and removed from the world.
        CRPlayer.mInstance.transform.position = new Vector3(5, 0, 5);
        Sim.Run(0.1f);
        Assert.Equal(1, CRPlayer.mInstance.m_STPropFoods[0].PropNum);
        Assert.Empty(world.props);
    }

    [Fact]
    public void SurvivalTicksHealthHungerAreasFallsArmourFoodAndPickups()
    {
        StartLocal();
        CRPlayer player = CRPlayer.mInstance;
        // With hunger high, health rises from 50 to 60 over 10 s; after 25.1 s in all, hunger has
        // fallen to 95.
        player.setBlood(50);
        Sim.Run(10f);
        Assert.Equal(60, player.getBlood());
        Sim.Run(15.1f);
        Assert.Equal(95, player.m_Hunger);

        // With hunger at 50, health does not rise at all over 10 s.
        player.m_Hunger = 50;
        player.setBlood(50);
        Sim.Run(10f);
        Assert.Equal(50, player.getBlood());

        // A second at (-20, 0, -10) must cost at least 5 health, and a second at (20, 0, -10) must
        // give some back.
        player.transform.position = new Vector3(-20, 0, -10);
        Sim.Run(1.1f);
        Assert.True(player.getBlood() <= 45);
        Assert.True(Sim.Shown("CRBloodScreen") || player.m_BloodScreenObj.activeSelf || Sim.output.ToString().Contains("be_attacked_by_fire"));
        player.transform.position = new Vector3(20, 0, -10);
        int before = player.getBlood();
        Sim.Run(1.1f);
        Assert.True(player.getBlood() > before);
        player.transform.position = new Vector3(0, 0, -10);

        // Each code goes to its own slot or to armour; "x" must be ignored and not throw.
        player.PickUpOneProp("20");
        player.PickUpOneProp("2");
        player.PickUpOneProp("31");
        player.PickUpOneProp("x");
        Assert.Equal(1, player.m_STPropFoods[0].PropNum);
        Assert.Equal(1, player.m_STProps[2].PropNum);
        Assert.Equal(100, player.m_ArmorValue);
        player.m_Hunger = 80;
        Sim.Run(1.1f);
        // Eating from the food slot after a 1.1 s run lifts hunger from 80 to 100 and uses up the
        // one food.
        Shell.Click("HUD/1");
        Assert.Equal(100, player.m_Hunger);
        Assert.Equal(0, player.m_STPropFoods[0].PropNum);

        Manager.mEDoorOpenOrClose = 1;
        player.setBlood(100);
        // The entrance door state is set to 1 first. With armour, a 15-point hit takes 10 from
        // health and 10 from armour (100 to 90 each); a negative amount and an unparsable string
        // change nothing; with no armour the full 15 goes, 90 to 75.
        player.DamageToPlayerStrOnline("5@15");
        Assert.Equal(90, player.getBlood());
        Assert.Equal(90, player.m_ArmorValue);
        player.DamageToPlayerStrOnline("5@-3");
        player.DamageToPlayerStrOnline("garbage");
        Assert.Equal(90, player.getBlood());
        player.m_ArmorValue = 0;
        player.DamageToPlayerStrOnline("5@15");
        Assert.Equal(75, player.getBlood());
    }

    [Fact]
    public void AFallOfMoreThanHalfASecondHurts()
    {
        StartLocal();
        CRPlayer player = CRPlayer.mInstance;
        player.setBlood(100);
        // Dropped from a height of 30, the player lands at y 0 within 3.5 s and loses between 10
        // and 40 health.
        player.transform.position = new Vector3(0, 30, -10);
        Sim.Run(3.5f);
        Assert.Equal(0f, player.transform.position.y);
        Assert.InRange(player.getBlood(), 60, 90);
    }

    [Fact]
    public void WeaponsSwitchStrikeByRoleOpenBoxesKnockValvesAndThrow()
    {
        // The other player, as server, stands at (0, 0, -8), 2 units from this player's spawn,
        // within sword reach.
        StartOnline(CRServerOrClient.Server, 0, -8);
        Sim.WaitUntil(() => Avatar() != null);
        Sim.Run(0.1f);
        CRPlayer.mInstance.PickUpOneProp(((int)CRPropType.PropSword).ToString());
        Sim.Run(0.1f);
        Shell.Click("ControlPanel/Weapons/sword");
        Sim.Run(0.1f);
        CRWeaponManager weapons = GameObject.FindWithTag("WeaponManager").GetComponent<CRWeaponManager>();
        Assert.Equal("sword", weapons.SelectedWeapon.weaponName);
        Assert.Equal(CRHandheldStatus.Sword, Manager.myPlayerInfo.mWeaponType);

        Shell.Click("ControlPanel/Fire");
        Sim.Run(0.1f);
        object[] hit = Forwarded("DamageToPlayerStrOnline");
        int damage = int.Parse(((string)hit[3]).Split('@')[1]);
        // The bounds trace a base of 24 halved and scaled by 0.8 to 1.2: 0.8 × 24 × 0.5 = 9.6,
        // which truncates to 9, minus 1 gives 8; 1.2 × 24 × 0.5 = 14.4 gives 14.
        Assert.InRange(damage, (int)(0.8f * 24 * 0.5f) - 1, (int)(1.2f * 24 * 0.5f));

        // The 1 s wait lets the attack finish before the next Fire, which now hits a box, and the
        // event is sent to the server.
        CRPlayer.mInstance.transform.position = new Vector3(-10, 0, 3);
        Sim.Run(1f);
        Shell.Click("ControlPanel/Fire");
        Sim.Run(0.1f);
        Forwarded("OnPropBoxOpenProcessStr");

        CRPlayer.mInstance.transform.position = new Vector3(3, 0, 15);
        Sim.Run(0.1f);
        Shell.Click("ControlPanel/Use");
        Sim.Run(0.1f);
        Forwarded("OnValveKnockProcessStr");

        // With the entrance door state at 1, Use at this spot throws the held item: a create event
        // goes to the server, the slot is emptied and the hand is selected again.
        CRPlayer.mInstance.transform.position = new Vector3(0, 0, -20);
        Manager.mEDoorOpenOrClose = 1;
        Sim.Run(0.1f);
        Shell.Click("ControlPanel/Use");
        Sim.Run(0.1f);
        Forwarded("OnPropCreateProcessStr");
        Assert.Equal(0, CRPlayer.mInstance.m_STProps[2].PropNum);
        Assert.Equal("hand", weapons.SelectedWeapon.weaponName);
    }

    [Fact]
    public void ARobbersDeathEndsHisGameAndTheRoundTimerEndsItForEveryone()
    {
        StartLocal();
        // A dead robber in local mode gets no life state and a loss, sees the game-over panel and
        // the kill message, and is moved up above y 25.
        CRPlayer.mInstance.setBlood(0);
        Sim.Run(0.2f);
        Assert.Equal(CRLifeState.Null, CRPlayer.mInstance.getLifeState());
        Assert.Equal(CR_WIN_OR_LOSE.LOSE, Manager.myPlayerInfo.mWinOrLose);
        Assert.True(Sim.Shown("GameOverPanel"));
        Assert.Contains("New Player was killed!", Manager.mMessageList);
        Assert.True(CRPlayer.mInstance.transform.position.y > 25f);

        StartLocal();
        // The remaining time is set to 5 s, once before and once after a 0.1 s run with the door
        // state at 255; the game then ends for everyone with a loss.
        Manager.mGameRoundTimeRest = 5f;
        Manager.mEDoorOpenOrClose = 255;
        Sim.Run(0.1f);
        Manager.mGameRoundTimeRest = 5f;
        Sim.Run(0.1f);
        Assert.Equal(CRConnectStatus.EndGame, Manager.myPlayerInfo.mConnnectStatus);
        Assert.Equal("You lose!", Text("GameOverPanel/Result"));
        Assert.True(Manager.mAllIsGameEnd);
    }

    [Fact]
    public void OnlineTheRoomClosesAfterTwoMinutesAndTheArenaCountdownRuns()
    {
        StartOnlineAsServer();
        Manager.mEDoorOpenOrClose = 1;
        Sim.Run(1f);
        Manager.mGameRoundTimeRest = CRMultiplayerManager.CR_MAX_GAME_ROUND_TIME - 121f;
        // The round start is private, so it is moved back 121 s by reflection, together with the
        // remaining time, to make the round more than two minutes old.
        typeof(CRMultiplayerManager).GetField("mGameRoundTimeStart", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(Manager, Time.time - 121f);
        Sim.Run(1f);
        Sim.WaitUntil(() => !PhotonNetwork.room.open);
        // Once the room closes, the start roof's collider is off.
        Assert.False(GameObject.Find("StartRoof/Roof").GetComponent<BoxCollider>().enabled);

        // Moving the start to 300 s before the maximum round time brings the arena countdown, and
        // 20 s later the player has been put at one of two arena points.
        typeof(CRMultiplayerManager).GetField("mGameRoundTimeStart", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(Manager, Time.time - (CRMultiplayerManager.CR_MAX_GAME_ROUND_TIME - 300f));
        Sim.Run(2.1f);
        Assert.Contains(Manager.mMessageList, m => m.EndsWith("seconds until arena death match!"));
        Sim.Run(20f);
        Vector3 p = CRPlayer.mInstance.transform.position;
        Assert.True(p == new Vector3(-20, 0, 20) || p == new Vector3(20, 0, 20));
    }

    [Fact]
    public void HudPotionsAndFood()
    {
        StartLocal();
        Shell.Click("HUD/UsinPotion");
        // The first use only opens a tip; opening a potion leaves 2 in stock, shown on the HUD and
        // in the saved count.
        Assert.True(Sim.Shown("HUD/OpenPotionFirstTip"));
        Shell.Click("HUD/OpenOnePotion");
        Assert.Equal("2", Text("HUD/PotionNum"));
        Assert.Equal(2, GrowthManagerKit.GetCurSprintPotionNum());
        Shell.Click("HUD/UsinPotion");
        Assert.Contains("Sound: potion_use", Sim.output.ToString());
        Sim.Run(1.1f);
        Assert.False(Sim.Shown("HUD/OpenPotionFirstTip"));
        // After 300 s, using a potion shows the tip again; with the saved stock at 0, opening one
        // shows the no-potion tip.
        Sim.Run(300f);
        Shell.Click("HUD/UsinPotion");
        Assert.True(Sim.Shown("HUD/OpenPotionFirstTip"));
        PlayerPrefs.SetInt("SprintPotionNum", 0);
        Shell.Click("HUD/OpenOnePotion");
        Assert.True(Sim.Shown("HUD/NoPotionTip"));

        Assert.False(Sim.Shown("HUD/2"));
        // The food slot starts hidden and shows a count of 1 about a second after the pickup.
        CRPlayer.mInstance.PickUpOneProp("21");
        Sim.Run(1.2f);
        Assert.Equal("1", Text("HUD/2/Count"));
    }

    [Fact]
    public void ADeadRobbersChangeViewWatchesTheNextLivePlayer()
    {
        StartLocal();
        foreach (string id in new[] { "42", "43" })
        {
            // The shell call plays the peer callback and then a record, so each robber is in game
            // at x 2 and x 3.
            Shell.Send("CRMultiplayerManager onPeerConnected " + id);
            CRPlayerInfo info = new CRPlayerInfo(id) { mConnnectStatus = CRConnectStatus.InGame, mTeam = CRTeamType.Robber, mPosition = new Vector3(int.Parse(id) - 40, 0, 0) };
            Shell.Send("CRMultiplayerManager OtherPlayersInfoToLocation " + info.ParsePlayerInfoToString());
        }
        CRPlayer.mInstance.setBlood(0);
        Sim.Run(2f);
        Assert.False(Sim.Shown("HUD/ControlPanel"));
        Assert.Contains("You are now in the Spectator Mode.", Manager.mMessageList);
        Camera[] views = Manager.GetTmpPlayerInfoGameObjectList().Select(p => p.transform.Find("FollowCamera").GetComponent<Camera>()).ToArray();
        // After death the controls hide, spectator mode begins and only the first other player's
        // camera is on; Change View passes to the second.
        Assert.Equal(new[] { true, false }, views.Select(v => v.enabled));
        Shell.Click("HUD/ChangeView");
        Assert.True(views[1].enabled);
    }

    [Fact]
    public void TheRecordButtonRecordsInAMatchStartedByName()
    {
        StartLocal();
        Sim.Run(1f);
        // The 1 s runs let the match settle before recording starts and let the recording text
        // appear.
        Shell.Click("HUD/RecordToggle/RecordButton");
        Sim.Run(1f);
        Assert.True(Sim.Shown("HUD/RecordingText"));
        Shell.Click("HUD/RecordToggle/RecordButton");
        Assert.Contains("Video: recording stopped", Sim.output.ToString());
    }

    [Fact]
    public void LocalModeAddsAndRemovesPlayersThroughThePeerCallbacks()
    {
        StartLocal();
        // In local mode, the peer callbacks alone add and remove the player; the message reaches
        // the chat one 0.1 s run later, and nothing connects to the network.
        Shell.Send("CRMultiplayerManager onPeerConnected 42");
        Assert.Contains(Manager.otherPlayersInfoList, p => p.mId == "42");
        Assert.Contains("New Player(id-42) Connected!", Manager.mMessageList);
        Sim.Run(0.1f);
        Assert.Contains("New Player(id-42) Connected!", Text("UIMenuDirector/Chat"));
        Shell.Send("CRMultiplayerManager onPeerDisconnect 42");
        Assert.DoesNotContain(Manager.otherPlayersInfoList, p => p.mId == "42");
        Assert.False(PhotonNetwork.connected);
    }
}
