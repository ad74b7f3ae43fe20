// Jobs 21-26: the multiplayer-select screen, with the relay in-process and a second client as the
// other player.
using System;
using System.Collections;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// Through WithRelay, each test gets its own in-process relay with PHOTON_SERVER pointing at it.
/// Dispose then disconnects the game and closes the relay after each test.
/// </summary>
public sealed class MultiplayerSelectTests : WithRelay
{
    private static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

    /// <summary>
    /// Connecting runs on real time, not game time, so this steps zero-length frames until
    /// connected and fails after 10 s.
    /// </summary>
    private static void StartWorldWide()
    {
        Sim.Start("MultiplayerSelect");
        Sim.WaitUntil(() => PhotonNetwork.connected);
    }

    /// <summary>The other player: connects and creates a room with the game's lobby properties.</summary>
    private static PhotonClient OtherPlayerCreates(string room, string map, int max)
    {
        // A second client on the same relay plays the other player from inside the test process.
        PhotonClient other = new PhotonClient();
        Assert.True(other.Connect("Other"));
        // The room is visible and open. The final array names which custom properties the lobby
        // listing carries, so the list can show the map and a joiner can read roundtime "42".
        other.CreateRoom(room, true, true, max, new Hashtable { { "map", map }, { "version", "1.0" }, { "roundtime", "42" } }, new[] { "map", "version", "roundtime" });
        return other;
    }

    /// <summary>
    /// Drains the client's queue up to the first message whose op matches and leaves any later
    /// messages queued. Non-matching messages read before it are dropped, so a later call cannot
    /// see them.
    /// </summary>
    private static JsonObject Next(PhotonClient client, string op)
    {
        JsonObject found = null;
        Sim.WaitUntil(() =>
        {
            while (found == null && client.TryReceive(out JsonObject m)) if ((string)m["op"] == op) found = m;
            return found != null;
        });
        return found;
    }

    [Fact]
    public void TheChoiceTabsSwitchScreensAndBackLeavesForTheMainMenu()
    {
        StartWorldWide();
        // The world-wide screen opens on the create button, and the local root is absent.
        Assert.True(Sim.Shown("WorldWideRoot/RoomChoicePanel/WWCreate"));
        Assert.False(Sim.Shown("LocalRoot"));
        Shell.Click("LocalChoice");
        Assert.True(Sim.Shown("LocalRoot/LWFStart"));
        Assert.False(Sim.Shown("WorldWideRoot"));
        Shell.Click("WorldWideChoice");
        Assert.True(Sim.Shown("WorldWideRoot"));
        // Back disconnects at once and shows the loading root. Nine frames (0.3 s) later, MainMenu
        // is loaded.
        Shell.Click("ChoiceBack");
        Assert.True(Sim.Shown("LoadingRoot"));
        Assert.False(PhotonNetwork.connected);
        Sim.Run(0.3f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void LocalStartShowsATipAndLoadsCRScene1()
    {
        // Local play needs no connection, so three frames are enough here.
        Sim.Start("MultiplayerSelect");
        Sim.Run(0.1f);
        Shell.Click("LocalChoice");
        // One Next from the default local map selects CRScene1.
        Shell.Click("LocalRoot/LWFMapNext");
        Assert.Equal("CRScene1", MultiplayerSelectDirector.mInstance.mCurLWFMapSelect);
        Shell.Click("LocalRoot/LWFStart");
        // The tip is set on the click, but the level stays at MultiplayerSelect after 0.4 s (12
        // frames) and changes by 0.6 s.
        Assert.StartsWith("Tip: ", MultiplayerSelectDirector.mInstance.mTipsLabel.text);
        Sim.Run(0.4f);
        Assert.Equal("MultiplayerSelect", Application.loadedLevelName);
        Sim.Run(0.2f);
        Assert.Equal("CRScene1", Application.loadedLevelName);
    }

    [Fact]
    public void TheOtherPlayersRoomIsListedWithMapPlayersAndClosedMark()
    {
        StartWorldWide();
        PhotonClient other = OtherPlayerCreates("Their Room", "CRScene1_1", 8);
        // Each list entry is named after its room.
        Sim.WaitUntil(() => Sim.Shown("RoomList/Their Room"));
        Sim.Run(0.1f);
        // The map id CRScene1_1 is shown with its display name and the map_1 sprite. "1/8" is
        // player count over maximum.
        Assert.Equal("Survival Island", Text("RoomList/Their Room/MapName"));
        Assert.Equal("1/8", Text("RoomList/Their Room/Players"));
        Assert.Equal("map_1", GameObject.Find("RoomList/Their Room/MapLogo").GetComponent<UISprite>().spriteName);
        Assert.False(Sim.Shown("RoomList/Their Room/Closed"));

        // After the room is closed through the relay, the entry stays listed with its closed mark.
        // Clicking it starts no loading.
        other.Send(new JsonObject { ["op"] = "open", ["open"] = false });
        Sim.WaitUntil(() => Sim.Shown("RoomList/Their Room/Closed"));
        Shell.Click("RoomList/Their Room");
        Assert.False(Sim.Shown("LoadingRoot"));

        // After 64 frames, the ping sprite is one of ping_1 to ping_5.
        Sim.Run(64 / 30f);
        Assert.Matches("^ping_[1-5]$", GameObject.Find("RoomChoicePanel/Ping").GetComponent<UISprite>().spriteName);
        // Choosing Europe checks it and unchecks Asia. After the reconnect, the room appears again
        // because the relay is the same.
        Shell.Click("ConnectMenu/ServerEurope");
        Sim.Run(0.1f);
        Assert.True(GameObject.Find("ConnectMenu/ServerEurope").GetComponent<UICheckbox>().isChecked);
        Assert.False(GameObject.Find("ConnectMenu/ServerAsia").GetComponent<UICheckbox>().isChecked);
        Sim.WaitUntil(() => Sim.Shown("RoomList/Their Room"));
        other.Close();
    }

    [Fact]
    public void CreatingARoomLoadsItsMapAndTheOtherPlayerSeesIt()
    {
        StartWorldWide();
        // The other client connects first so that it receives room-list updates when the room is
        // made.
        PhotonClient other = new PhotonClient();
        other.Connect("Other");
        Shell.Click("WWCreate");
        // Changed from the defaults (map CRScene1_1, 16 players, 15 minutes): the next map gives
        // CRScene2_1, 16 - 1 = 15 players and 15 + 1 = 16 for round time.
        Shell.Click("WWMapNext");
        Shell.Click("WWMaxNumSub");
        Shell.Click("WWMaxTimeAdd");
        Shell.Click("WWStart");
        Assert.True(Sim.Shown("LoadingRoot"));
        Sim.WaitUntil(() => Application.loadedLevelName == "CRScene2_1");
        // The creator is alone in the new room.
        Assert.Equal(1, PhotonNetwork.room.playerCount);

        JsonObject rooms = Next(other, "rooms");
        while (rooms["rooms"].AsArray().Count == 0) rooms = Next(other, "rooms");
        JsonObject room = rooms["rooms"][0].AsObject();
        // The room takes the default saved room name, which starts with "Room Name ".
        Assert.StartsWith("Room Name ", (string)room["name"]);
        Assert.Equal(15, (int)room["max"]);
        Assert.Equal("CRScene2_1", (string)room["props"]["map"]);
        // Round time travels as the string "16", not a number.
        Assert.Equal("16", (string)room["props"]["roundtime"]);
        Assert.Equal("1.0", (string)room["props"]["version"]);

        other.JoinRoom((string)room["name"]);
        Next(other, "joined");
        // The creator's room count reaching 2 shows the other client got in.
        Sim.WaitUntil(() => PhotonNetwork.room.playerCount == 2);
        other.Close();
    }

    [Fact]
    public void ATakenNameIsRefusedAndNoAnswerTimesOutAfterFifteenSeconds()
    {
        StartWorldWide();
        // The other player takes this player's own saved room name and waits until it has joined,
        // so the name is already used before WWStart.
        PhotonClient other = OtherPlayerCreates(UserDataController.GetMyRoomName(), "CRScene1_1", 8);
        Next(other, "joined");
        Shell.Click("WWCreate");
        Shell.Click("WWStart");
        // A refused name shows the message and disconnects. After 4.1 s the choice panel returns,
        // and the screen then connects again.
        Sim.WaitUntil(() => MultiplayerSelectDirector.mInstance.mLoadingLabel.text == "Room Name Already Exist!");
        Assert.False(PhotonNetwork.connected);
        Sim.Run(4.1f);
        Assert.True(Sim.Shown("RoomChoicePanel"));

        Sim.WaitUntil(() => PhotonNetwork.connected);
        Shell.Click("WWCreate");
        // Closing the relay drops the connection, so the create request gets no answer.
        relay.Dispose();
        Sim.WaitUntil(() => !PhotonNetwork.connected);
        Shell.Click("WWStart");
        // At 14.9 s (447 frames) the label still reads "Loading...". By 15.1 s it shows the
        // timeout, and 3 s later the choice panel is back.
        Sim.Run(14.9f);
        Assert.Equal("Loading...", MultiplayerSelectDirector.mInstance.mLoadingLabel.text);
        Sim.Run(0.2f);
        Assert.Equal("Connection timeout...", MultiplayerSelectDirector.mInstance.mLoadingLabel.text);
        Sim.Run(3f);
        Assert.True(Sim.Shown("RoomChoicePanel"));
        other.Close();
    }

    [Fact]
    public void JoiningARoomTakesItsMapAndRoundTimeAndAFullRoomIsRefused()
    {
        StartWorldWide();
        PhotonClient other = OtherPlayerCreates("Duo", "CRScene2_1", 2);
        Sim.WaitUntil(() => Sim.Shown("RoomList/Duo"));
        Shell.Click("RoomList/Duo");
        Sim.WaitUntil(() => Application.loadedLevelName == "CRScene2_1");
        // Joining takes the room's roundtime "42" as this player's round time setting.
        Assert.Equal(42, UserDataController.GetRoundTimeSetting());
        Assert.Equal(2, PhotonNetwork.room.playerCount);
        JsonObject joined = Next(other, "playerJoined");
        // The other player is told the joiner's id, which matches PhotonNetwork.player.ID.
        Assert.Equal(PhotonNetwork.player.ID, (int)joined["id"]);

        // Sim.Start disconnects this player and frees its slot, and the third client then fills
        // Duo's two places.
        Sim.Start("Loading");
        PhotonClient third = new PhotonClient();
        third.Connect("Third");
        third.JoinRoom("Duo");
        Next(third, "joined");
        StartWorldWide();
        Sim.WaitUntil(() => Sim.Shown("RoomList/Duo"));
        Shell.Click("RoomList/Duo");
        // Clicking the full room shows the message, and 3.1 s later the choice panel is back.
        Sim.WaitUntil(() => MultiplayerSelectDirector.mInstance.mLoadingLabel.text == "Selected Room Is Full!");
        Sim.Run(3.1f);
        Assert.True(Sim.Shown("RoomChoicePanel"));
        other.Close();
        third.Close();
    }

    [Fact]
    public void GuidePagesTurnAndTheFreeRunButtonsLoadTheirScenes()
    {
        Sim.Start("MultiplayerSelect");
        Sim.Run(0.1f);
        Shell.Click("Panel(Select)/Guide");
        // Opening the guide enables its panel, disables the select panel and moves the guide to z
        // = -1.
        Assert.True(GameObject.Find("Panel(Guide)").GetComponent<UIPanel>().enabled);
        Assert.False(GameObject.Find("Panel(Select)").GetComponent<UIPanel>().enabled);
        Assert.Equal(-1f, GameObject.Find("Panel(Guide)").transform.position.z);
        // Next, Next, then Pre lands back on guide_2, so each button turns one page.
        Shell.Click("Panel(Guide)/GuideNext");
        Assert.Equal("guide_2", GameObject.Find("GuideTexture").GetComponent<UITexture>().mainTexture.name);
        Shell.Click("Panel(Guide)/GuideNext");
        Shell.Click("Panel(Guide)/GuidePre");
        Assert.Equal("guide_2", GameObject.Find("GuideTexture").GetComponent<UITexture>().mainTexture.name);
        Shell.Click("Panel(Guide)/GuideBack");
        Assert.True(GameObject.Find("Panel(Select)").GetComponent<UIPanel>().enabled);

        Shell.Click("Panel(Select)/FreeRun4");
        // The loading text is set on the click, and the scene named after the button loads within
        // three frames.
        Assert.Equal("Loading...", Text("Panel(Select)/LoadingLabel"));
        Sim.Run(0.1f);
        Assert.Equal("FreeRun4", Application.loadedLevelName);
    }

    [Fact]
    public void PlayerLimitAndRoundTimeStayInBoundsAndAreSaved()
    {
        Sim.Start("MultiplayerSelect");
        Sim.Run(0.1f);
        MultiplayerSelectDirector director = MultiplayerSelectDirector.mInstance;
        // From the default 16, one Add stays at 16. Twenty Subs stop at 3, so the limit is clamped
        // to 3..16 and saved.
        director.WWMaxPlayersAdd();
        Assert.Equal(16, UserDataController.GetMyRoomWWMaxPlayers());
        for (int i = 0; i < 20; i++) director.WWMaxPlayersSub();
        Assert.Equal(3, UserDataController.GetMyRoomWWMaxPlayers());
        // Round time is clamped to 15..60: one Sub from 15 stays at 15, and fifty Adds stop at 60.
        director.WWMaxTimeSub();
        Assert.Equal(15, UserDataController.GetRoundTimeSetting());
        for (int i = 0; i < 50; i++) director.WWMaxTimeAdd();
        Assert.Equal(60, UserDataController.GetRoundTimeSetting());
        // The two world-wide maps wrap both ways: previous from CRScene1_1 is CRScene2_1, and
        // previous again returns to CRScene1_1 and its map_1 texture.
        director.ToWWPreMap();
        Assert.Equal("CRScene2_1", director.mCurWWMapSelect);
        director.ToWWPreMap();
        Assert.Equal("CRScene1_1", director.mCurWWMapSelect);
        Assert.Equal("map_1", director.mWWMapUITexture.mainTexture.name);
    }
}
