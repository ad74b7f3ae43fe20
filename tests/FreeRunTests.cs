// Jobs 35-36: the FreeRun bot matches (FreeRun kill, FreeRun2 team) and the local online match
// (FreeRun3) with another player arriving through the local plug-in's callbacks.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public sealed class FreeRunTests
{
    /// <summary>
    /// Passed to Shell.Touch to start the touch the tests use as the fire input; Shell.Touch("")
    /// ends it, and the fire input stays held until then.
    /// </summary>
    private const string FireButton = "1011 98";

    /// <summary>
    /// Read fresh on every use, so after each Sim.Start it gives the player of the scene just
    /// started.
    /// </summary>
    private static PlayerLogic Player { get { return PlayerLogic.mInstance; } }

    private static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

    /// <summary>
    /// A new array per call, so counts and indexes reflect the bots alive at that moment.
    /// </summary>
    private static GameObject[] Bots(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

    private static void Face(Vector3 point)
    {
        // The look direction keeps its vertical part, so the aim tilts up or down to the point's
        // height as well as turning towards it.
        Player.transform.rotation = Quaternion.LookRotation(point - Player.transform.position);
    }

    /// <summary>Another player arrives through the local plug-in and sends its record.</summary>
    private static void Arrive(PlayerInfo info)
    {
        // The connect callback goes first and the player's record second, the order in which the
        // match tests expect an arrival.
        Shell.Send("CNRMultiplayerManager onPeerConnected " + info.mId);
        Send(info);
    }

    /// <summary>
    /// The record is serialized with PlayerInfoToString, so sending an edited PlayerInfo again
    /// updates a player who has already arrived.
    /// </summary>
    private static void Send(PlayerInfo info) { Shell.Send("CNRMultiplayerManager OtherPlayersInfoToLocation " + PlayerInfo.PlayerInfoToString(info)); }

    private static void KillAll(string tag)
    {
        // The tests expect 100 damage to kill a full-health bot; the next test counts two kills
        // after one call.
        foreach (GameObject bot in Bots(tag)) bot.GetComponent<enemyLogic>().decreaseBlood(100);
    }

    [Fact]
    public void APlayerSteersWithTheStickAndShootsABotDownForACoinAndAKill()
    {
        Sim.Start("FreeRun");
        Player.transform.position = new Vector3(0, 3, 0);
        Sim.Run(0.1f);
        // Dropped from a height of 3, the player is expected to settle at y 2.02 (two decimals)
        // within 0.1 s.
        Assert.Equal(2.02f, Player.transform.position.y, 2);
        Shell.Stick("0 1");
        Sim.Run(1);
        Assert.Equal(PlayerStatus.walk, Player.mStatus);
        // One second of full forward stick from z 0 gives z about 7, so the walk speed is about 7
        // units a second.
        Assert.Equal(7f, Player.transform.position.z, 1);
        Shell.Stick("0 0");
        GameObject bot = GameObject.Find("EnemyPositionBloodMap/EnemyPosition2");
        // Matched by exact position equality, so this finds the bot standing on spawn point 2 when
        // this runs.
        GameObject target = Bots("EnemyTag").First(b => b.transform.position == bot.transform.position);
        Face(target.transform.position);
        Shell.Touch(FireButton);
        Animation body = target.transform.Find("EnemyAnimation").GetComponent<Animation>();
        // At most 90 frames of 1/30 s (3 s) of holding fire, stopping as soon as the body plays
        // the dead animation.
        for (int frame = 0; frame < 90 && body.playing != "dead"; frame++) Engine.Step(1f / 30);
        Shell.Touch("");

        // The bullets label as the game leaves it after the shots that killed the bot.
        Assert.Equal("3 | 35", Text("InGameMenu/NGUI/Bullets"));
        Assert.Equal("dead", body.playing);
        Assert.Equal(1, Game.mInstance.IKillEnemyNum);
        Assert.Equal(1, PlayerPrefs.GetInt("Coins"));
        Sim.Run(2.1f);
        // Checked with == rather than Assert.Null, since in UnityEngine a destroyed object
        // compares equal to null while the reference itself is not null.
        Assert.True(target == null);
    }

    [Fact]
    public void TheSwitchButtonCyclesGunsAndNGUIShowsEachAmmoForm()
    {
        Sim.Start("FreeRun");
        Sim.Run(0.1f);
        // A very large health so the bots cannot end the run during the five seconds of throwing.
        Player.blood = 10000;
        Assert.Equal("Deagle", GameObject.Find("InGameMenu/NGUI/SwitchButton/SwitchButtonBackground").GetComponent<UISprite>().spriteName);
        Shell.Click("InGameMenu/NGUI/SwitchButton/Switch");
        // One switch press moves from Deagle to M67; the label then shows a single number, "5",
        // with no " | " part.
        Assert.Equal("M67", GameObject.Find("InGameMenu/NGUI/SwitchButton/SwitchButtonBackground").GetComponent<UISprite>().spriteName);
        Assert.Equal("5", Text("InGameMenu/NGUI/Bullets"));
        Face(new Vector3(0, 1, -30));
        Shell.Touch(FireButton);
        Sim.Run(0.1f);
        Assert.Equal("4", Text("InGameMenu/NGUI/Bullets"));
        // Right after a throw the weapon model is expected to be hidden, and shown again 0.6 s
        // later.
        Assert.False(GameObject.Find("InGameMenu/WeaponView/qiang_6").GetComponent<Renderer>().enabled);
        Sim.Run(0.6f);
        Assert.True(GameObject.Find("InGameMenu/WeaponView/qiang_6").GetComponent<Renderer>().enabled);
        // Holding fire for about 4.5 s more is expected to use up all five, leaving "0" and the
        // no-clips flag set.
        Sim.Run(4.5f);
        Assert.Equal("0", Text("InGameMenu/NGUI/Bullets"));
        Assert.True(NGUI.mInstance.noClips);
        Assert.False(GameObject.Find("InGameMenu/WeaponView/qiang_6").GetComponent<Renderer>().enabled);
        Shell.Touch("");
        // Five more presses from M67 are expected to reach the ballistic knife, whose label reads
        // "NA" and which clears no-clips.
        for (int i = 0; i < 5; i++) Shell.Click("InGameMenu/NGUI/SwitchButton/Switch");
        Assert.Equal(WeaponType.BallisticKnife, Player.mWeaponType);
        Assert.Equal("NA", Text("InGameMenu/NGUI/Bullets"));
        Assert.False(NGUI.mInstance.noClips);
        // The press after the knife is expected to come to AWP, with a fresh "5 | 20" label.
        Shell.Click("InGameMenu/NGUI/SwitchButton/Switch");
        Assert.Equal("AWP", GameObject.Find("InGameMenu/NGUI/SwitchButton/SwitchButtonBackground").GetComponent<UISprite>().spriteName);
        Assert.Equal("5 | 20", Text("InGameMenu/NGUI/Bullets"));
    }

    [Fact]
    public void KillModeKeepsSixEnemiesAndTeamModeNineEnemiesAndSixFriends()
    {
        Sim.Start("FreeRun");
        // Counted down as lives (the end-of-match test expects 0 when they run out), so 100 keeps
        // this 10 s run from ending.
        Player.PeopleNum = 100;
        int most = 0;
        // 300 frames of 1/30 s are 10 s; the largest count seen is kept, since bots die and
        // respawn in between.
        for (int frame = 0; frame < 300; frame++)
        {
            Engine.Step(1f / 30);
            most = System.Math.Max(most, Bots("EnemyTag").Length);
        }
        Assert.Equal(6, most);
        Assert.Empty(Bots("FriendTag"));

        // A second Sim.Start in the same test replaces the first scene, and Player then reads the
        // new one's instance.
        Sim.Start("FreeRun2");
        Player.PeopleNum = 100;
        int enemies = 0, friends = 0;
        for (int frame = 0; frame < 300; frame++)
        {
            Engine.Step(1f / 30);
            enemies = System.Math.Max(enemies, Bots("EnemyTag").Length);
            friends = System.Math.Max(friends, Bots("FriendTag").Length);
        }
        Assert.Equal(Game.Mode.Team, Game.mInstance.gameMode);
        Assert.Equal(9, enemies);
        Assert.Equal(6, friends);
    }

    [Fact]
    public void KillModeRespawnsRotateThroughTheEightSpawnPoints()
    {
        Sim.Start("FreeRun");
        Player.PeopleNum = 100;
        List<GameObject> seen = new List<GameObject>();
        List<string> points = new List<string>();
        // Stops once 11 spawns are recorded, or after 1500 frames (50 s).
        for (int frame = 0; frame < 1500 && points.Count < 11; frame++)
        {
            Engine.Step(1f / 30);
            foreach (GameObject bot in Bots("EnemyTag").Where(b => !seen.Contains(b)))
            {
                seen.Add(bot);
                // Each new bot is matched to EnemyPosition1..8 by exact position; First throws if
                // the bot stands on none of them, which fails the test.
                points.Add(Enumerable.Range(1, 8).Select(i => "P" + i).First(p => GameObject.Find("EnemyPositionBloodMap/EnemyPosition" + p.Substring(1)).transform.position == bot.transform.position));
            }
            // Killing all six as soon as they are up makes the game spawn new bots over and over.
            if (Bots("EnemyTag").Length == 6) KillAll("EnemyTag");
        }
        // The first two are the bots already up at the start; the rest expect the respawns to go
        // P1 through P8 and then back to P1.
        Assert.Equal(new[] { "P1", "P2", "P1", "P2", "P3", "P4", "P5", "P6", "P7", "P8", "P1" }, points.Take(11));
    }

    [Fact]
    public void TheMatchEndsWhenLivesRunOutAndTheKillRecordsAreKept()
    {
        Sim.Start("FreeRun");
        Sim.Run(0.1f);
        KillAll("EnemyTag");
        // Two bots are alive at the start, so killing them all gives 2.
        Assert.Equal(2, Game.mInstance.IKillEnemyNum);
        // Four deaths for life values 3, 2, 1 and 0, each followed by 3.1 s of running for the
        // respawn or the end of the match.
        for (int life = 3; life >= 0; life--)
        {
            Player.PlayerDamage(200);
            Assert.True(Player.bDied);
            Sim.Run(3.1f);
        }
        Assert.True(Game.mInstance.PauseState);
        Assert.Equal(0, Player.PeopleNum);
        Assert.True(Player.bDied);
        Assert.False(GameObject.Find("IsPause").GetComponent<Renderer>().enabled);
        int bots = Bots("EnemyTag").Length;
        Sim.Run(5);
        // With the match over, no bots are expected to spawn or leave over 5 s.
        Assert.Equal(bots, Bots("EnemyTag").Length);

        Shell.Click("InGameMenu/Restart");
        Sim.Run(0.1f);
        // Restart is expected to keep the finished round's 2 kills in both records.
        Assert.Equal(2, PlayerPrefs.GetInt("KillModeSingleRoundKilling"));
        Assert.Equal(2, PlayerPrefs.GetInt("KillModeTotalKilling"));
        Assert.False(Player.bDied);
        Bots("EnemyTag")[0].GetComponent<enemyLogic>().decreaseBlood(100);
        Shell.Click("InGameMenu/Menu");
        Sim.Run(0.1f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(2, PlayerPrefs.GetInt("KillModeSingleRoundKilling"));
        // The second round had one kill, so the total rises 2 + 1 = 3, while the single-round
        // record stays at 2.
        Assert.Equal(3, PlayerPrefs.GetInt("KillModeTotalKilling"));
    }

    [Fact]
    public void PauseFreezesThePlayerAndTheBotsUntilResume()
    {
        Sim.Start("FreeRun");
        Sim.Run(0.1f);
        Shell.Click("InGameMenu/Pause");
        Assert.True(Game.mInstance.PauseState);
        Assert.False(GameObject.Find("IsPause").GetComponent<Renderer>().enabled);
        Shell.Stick("1 0");
        Sim.Run(3);
        // Three seconds of full sideways stick while paused are expected to leave the player at x
        // 0, unhurt and with no bullets in flight.
        Assert.Equal(0f, Player.transform.position.x);
        Assert.Equal(100, Player.blood);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Bullet(Clone)");

        Shell.Click("InGameMenu/Resume");
        Assert.True(GameObject.Find("IsPause").GetComponent<Renderer>().enabled);
        Sim.Run(1);
        // After resume, one second of the same stick gives x about 7, the walk speed seen in the
        // first test.
        Assert.Equal(7f, Player.transform.position.x, 1);
    }

    [Fact]
    public void BulletsHurtThePlayerAndOpponentsOnlyAndCountWallHits()
    {
        Sim.Start("FreeRun");
        Sim.Run(0.1f);
        // Paused, as in the pause test, where no bullets are expected to exist, so only bullets
        // fired here are in flight.
        Game.mInstance.PauseState = true;
        GameObject shooter = Bots("EnemyTag")[0];
        Transform prefab = shooter.GetComponent<enemyLogic>().bullet;
        // Spawns the shooter's own bullet prefab at a point, aims it at a target and marks it as
        // fired by the given side and by the shooter.
        BulletEnemy Shoot(Vector3 from, GameObject at, string side)
        {
            BulletEnemy bullet = ((Transform)Object.Instantiate(prefab, from, Quaternion.identity)).GetComponent<BulletEnemy>();
            bullet.SetTarget(at);
            bullet.SetParent(side);
            bullet.SetParentGameObject(shooter);
            return bullet;
        }

        BulletEnemy hit = Shoot(new Vector3(0, 1.5f, 5), Player.gameObject, "EnemyTag");
        Sim.Run(0.5f);
        Assert.True(hit == null);
        // The damage range expected for each bot prefab, with 51 to 99 for any other name; the
        // player starts at 100 blood, so the loss is 100 minus blood.
        int[] range = shooter.name == "Enemy1(Clone)" ? new[] { 15, 25 } : shooter.name == "Enemy2(Clone)" ? new[] { 10, 20 } : shooter.name == "Enemy3(Clone)" ? new[] { 30, 40 } : new[] { 51, 99 };
        Assert.InRange(100 - Player.blood, range[0], range[1]);

        GameObject other = Bots("EnemyTag")[1];
        // Fired by the enemy side at another enemy from 3 units away, the bullet is expected to
        // pass without harm and still exist after 0.3 s.
        BulletEnemy passing = Shoot(other.transform.position + new Vector3(0, 0.5f, -3), other, "EnemyTag");
        Sim.Run(0.3f);
        Assert.False(passing == null);
        Assert.Equal(100, other.GetComponent<enemyLogic>().getBlood());
        // Destroyed by hand so it cannot hit anything in the wall checks that follow.
        Object.Destroy(passing.gameObject);

        GameObject wall = GameObject.Find("Wall");
        for (int i = 1; i <= 15; i++)
        {
            BulletEnemy toWall = Shoot(wall.transform.position + new Vector3(0, 0, 3), wall, "EnemyTag");
            Sim.Run(0.3f);
            Assert.True(toWall == null);
            // i % 15 gives 1 to 14 and then 0 on the fifteenth hit, so the shooter's wall-hit
            // count is expected to go back to 0 at 15.
            Assert.Equal(i % 15, shooter.GetComponent<enemyLogic>().GetShootWallNum());
        }
    }

    [Fact]
    public void HealthBarsFollowTheBloodAndATapOnABotLowersItsBar()
    {
        Sim.Start("FreeRun");
        Sim.Run(0.1f);
        Player.PlayerDamage(35);
        Sim.Run(0.1f);
        // Taking 35 from 100 blood is expected to draw the player's red bar at a fixed place and
        // size, with a "You" label.
        Assert.Contains("GUI blood_red at (50, 70) size 52x10", Engine.GuiDraws);
        Assert.Contains("GUI \"You\"", string.Join("|", Engine.GuiDraws));

        NPC bar = Bots("EnemyTag")[0].GetComponent<NPC>();
        Vector3 onScreen = Camera.main.WorldToScreenPoint(bar.transform.position);
        // The bot's world position is turned into screen coordinates and sent to Shell.Touch as an
        // "x y" string.
        Shell.Touch(onScreen.x.ToString() + " " + onScreen.y.ToString());
        Sim.Run(0.1f);
        Shell.Touch("");
        // One tap is expected to take 5 off the bot's bar, from 100 to 95, and draw it at 57x6.
        Assert.Equal(95, bar.HP);
        Assert.Contains("GUI blood_red", string.Join("|", Engine.GuiDraws.Where(d => d.EndsWith("size 57x6"))));
    }

    [Fact]
    public void TeamBotsShootAcrossTheLinesAndABotFleesOnceHurt()
    {
        // A fixed seed makes the bot choices in this run the same on every run.
        Sim.Start("FreeRun2", seed: 5);
        Player.PeopleNum = 100;
        Sim.Run(0.1f);
        enemyLogic enemy = Bots("EnemyTag")[0].GetComponent<enemyLogic>();
        // 20 damage is expected to make the bot flee; one frame later its target is expected to be
        // an escape point.
        enemy.ReceiveDamage(20);
        Assert.True(enemy.bEscape);
        Sim.Run(0.1f);
        Assert.StartsWith("EscapePosition", enemy.target.name);
        // 80 more brings the total to 100 and kills it; the kill is expected to count for the team
        // and for the player.
        enemy.ReceiveDamage(80);
        Assert.Equal(1, Game.mInstance.WeKillEnemyNumInTeamMode);
        Assert.Equal(1, Player.killedNum);

        int friendsHit = 0;
        // Runs up to 600 frames (20 s), stopping at the first frame in which any friend is below
        // 100 blood.
        for (int frame = 0; frame < 600 && friendsHit == 0; frame++)
        {
            Engine.Step(1f / 30);
            friendsHit = Bots("FriendTag").Count(f => f.GetComponent<enemyLogic>().getBlood() < 100);
        }
        Assert.True(friendsHit > 0);
    }

    [Fact]
    public void TheLocalMatchTakesAPlayerThroughLobbyChatKillsAndLeaving()
    {
        Sim.Start("FreeRun3");
        Sim.Run(0.1f);
        Assert.Equal(Game.Mode.LocalOnline, Game.mInstance.gameMode);
        Assert.Equal("Quick Start", Text("InGameMenu-Local/LobbyPanel/StartButton/Label"));
        // The typed "Ann_a" is expected to become "Anna"; the record format of the last tests
        // refuses a name with "_".
        Shell.Type("InGameMenu-Local/LobbyPanel/NickNameInput Ann_a");
        Shell.Click("InGameMenu-Local/LobbyPanel/CopSelectButton");
        Sim.Run(0.1f);
        Assert.Equal("Anna", CNRMultiplayerManager.mInstance.GetMyNickName());
        Assert.Equal("Status: Ready...", Text("InGameMenu-Local/LobbyPanel/MyStatus"));
        Assert.Equal("ButtonNullS_2", GameObject.Find("InGameMenu-Local/LobbyPanel/CopSelectButton/Sprite").GetComponent<UISprite>().spriteName);
        Shell.Click("InGameMenu-Local/LobbyPanel/StartButton");
        Sim.Run(0.1f);
        Assert.False(Sim.Shown("InGameMenu-Local/LobbyPanel"));
        Assert.Equal(ConnectStatus.InGame, CNRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus);

        // Bob arrives on the robber team with only 20 HP, so the kill later in this test can come
        // quickly.
        Arrive(new PlayerInfo("77", "Bob") { mHp = 20, mTeam = TeamType.Robber, mConnnectStatus = ConnectStatus.InGame, mPosition = new Vector3(0, 1, 10) });
        Sim.Run(0.1f);
        GameObject avatar = GameObject.Find("Robber(Clone)");
        Assert.NotNull(avatar);
        // The new player is expected in label slot 11 and the local player in slot 1.
        Assert.Equal("Bob : Kill-0 | Dead-0", Text("InGameMenu-Local/Players/PlayerStatusLabel_11"));
        Assert.Equal("Anna : Kill-0 | Dead-0", Text("InGameMenu-Local/Players/PlayerStatusLabel_1"));
        // A second label is built to read the WWPlayerList data and is expected to show the same
        // line for Bob.
        Scenes.DataLabel<LobbyDataReader>("WWPlayerList", null, LobbyDataReader.DataName.WWPlayerList);
        Sim.Run(0.1f);
        Assert.Equal("Bob : Kill-0 | Dead-0", Text("WWPlayerList/PlayerStatusLabel_11"));

        CNRMultiplayerManager manager = CNRMultiplayerManager.mInstance;
        // Neither message, sent through TransMessageToObject, may change the match: the first is
        // sent to an object name that does not exist here, and peer 88 must not join.
        manager.TransMessageToObject(new[] { manager.myPlayerInfo.mId }, "Nowhere", "PlayerDamageStrOnline", "77@150", false);
        manager.TransMessageToObject(new[] { manager.myPlayerInfo.mId }, "CNRMultiplayerManager", "onPeerConnected", "88", false);
        Assert.DoesNotContain(manager.otherPlayersInfoList, p => p.mId == "88");

        Shell.Type("InGameMenu-Local/ChatInput hello");
        Shell.Click("InGameMenu-Local/Send");
        Sim.Run(0.1f);
        // The chat is expected to show the connect notice and the typed line, joined by " / ".
        Assert.Equal("New Player(id-77) Connected! / Anna : hello", Text("InGameMenu-Local/Chat"));

        Face(avatar.transform.position);
        Shell.Touch(FireButton);
        Sim.Run(2f);
        Shell.Touch("");
        Assert.Equal(1, Player.killedNum);
        // Exactly one message is expected to end with the kill line, even though fire was held for
        // the full 2 s.
        Assert.Single(CNRMultiplayerManager.mInstance.mMessageList, m => m.EndsWith("Anna Kill Bob"));
        Assert.Equal(1, CNRMultiplayerManager.mInstance.GetLocalMultiplayerKillData());
        Sim.Run(0.1f);
        // The local player's label is expected to show the kill only after the next frame.
        Assert.Equal("Anna : Kill-1 | Dead-0", Text("InGameMenu-Local/Players/PlayerStatusLabel_1"));

        Shell.Send("ExampleCharacter PlayerDamageStrOnline 77@150");
        // This damage message is expected to kill the local player at once, with the death counted
        // a frame later and a respawn within 3 s.
        Assert.True(Player.bDied);
        Sim.Run(0.1f);
        Assert.Equal(1, CNRMultiplayerManager.mInstance.myPlayerInfo.mDeadNum);
        Sim.Run(3);
        Assert.False(Player.bDied);

        Shell.Send("CNRMultiplayerManager onPeerDisconnect 77");
        Sim.Run(0.1f);
        // The disconnect callback is expected to remove Bob's avatar and add a disconnect line to
        // the messages.
        Assert.True(avatar == null);
        Assert.Equal("Bob Disconnected!", CNRMultiplayerManager.mInstance.mMessageList.Last());
    }

    [Fact]
    public void AnAvatarFollowsItsRecordsAndASilentPlayerTimesOut()
    {
        Sim.Start("FreeRun3");
        Sim.Run(0.1f);
        Shell.Click("InGameMenu-Local/LobbyPanel/StartButton");
        Sim.Run(0.1f);
        // Starting without choosing a team is expected to give the player one.
        Assert.NotEqual(TeamType.Nil, CNRMultiplayerManager.mInstance.myPlayerInfo.mTeam);
        PlayerInfo cop = new PlayerInfo("78", "Cid") { mHp = 100, mTeam = TeamType.Cop, mConnnectStatus = ConnectStatus.InGame, mPosition = new Vector3(4, 1, 4), mStatus = PlayerStatus.fire, mWeaponType = WeaponType.MP5KA4 };
        Arrive(cop);
        Sim.Run(1);
        GameObject avatar = GameObject.Find("Cop(Clone)");
        Assert.True(Sim.Shown("Cop(Clone)/WeaponManager/MP5KA4"));
        Assert.False(Sim.Shown("Cop(Clone)/WeaponManager/Deagle"));
        // Counts the "Sound: shot" lines in the captured output; Split gives one more piece than
        // there are matches, so 5 shots are expected in the 1 s the firing record was in effect.
        Assert.Equal(5, Sim.output.ToString().Split("Sound: shot").Length - 1);
        // The avatar is expected at y 1.233, not at the record's y of 1, while x follows the
        // record's 4.
        Assert.Equal(1.233f, avatar.transform.position.y, 2);
        Assert.Equal(4f, avatar.transform.position.x, 2);
        Assert.Equal("walkway", avatar.transform.Find("Body").GetComponent<Animation>().playing);

        cop.mStatus = PlayerStatus.dead;
        cop.mTeam = TeamType.Robber;
        // A record with a new team is expected to replace the cop avatar with a robber one that
        // plays the dead animation.
        Send(cop);
        Sim.Run(0.2f);
        Assert.True(avatar == null);
        Assert.Equal("dead", GameObject.Find("Robber(Clone)/Body").GetComponent<Animation>().playing);

        // With no further records for 10 s, the player is expected to be dropped and announced as
        // disconnected.
        Sim.Run(10);
        Assert.Null(GameObject.Find("Robber(Clone)"));
        Assert.Equal("Cid Disconnected!", CNRMultiplayerManager.mInstance.mMessageList.Last());
    }

    [Fact]
    public void APlayerRecordReadsBackAndAMalformedOneIsRefused()
    {
        PlayerInfo info = new PlayerInfo("p7", "Zed")
        {
            mHp = 55, mWeaponType = WeaponType.RPG, mStatus = PlayerStatus.fire, mPosition = new Vector3(1, 2, -3),
            mBodyRotation = new Quaternion(0, 0.383f, 0, 0.924f), mTeam = TeamType.Cop, mConnnectStatus = ConnectStatus.InGame,
            mKillNum = 4, mDeadNum = 2, mGameRoundTime = 12.5f, mGunLv_M87T = 3,
        };
        string record = PlayerInfo.PlayerInfoToString(info);
        PlayerInfo back = PlayerInfo.StringToPlayerInfo(record);
        // Serializing the parsed record again must give the same string, so every field survives
        // the round trip.
        Assert.Equal(record, PlayerInfo.PlayerInfoToString(back));
        Assert.Equal(WeaponType.RPG, back.mWeaponType);
        Assert.Equal(new Vector3(1, 2, -3), back.mPosition);
        Assert.Equal(0.383f, back.mBodyRotation.y, 3);
        // Under a culture that writes decimals with a comma, the same record must still parse to
        // the same position; the culture is set back afterwards in any case.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { Assert.Equal(new Vector3(1, 2, -3), PlayerInfo.StringToPlayerInfo(record).mPosition); }
        finally { CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }

        // Each changed record is expected to be refused with null: a name containing "_", a
        // position with two parts, and a non-number where the number 12.5 was.
        Assert.Null(PlayerInfo.StringToPlayerInfo(record.Replace("Zed", "Z_d")));
        Assert.Null(PlayerInfo.StringToPlayerInfo(record.Replace("(1.000, 2.000, -3.000)", "(1.000, 2.000)")));
        Assert.Null(PlayerInfo.StringToPlayerInfo(record.Replace("_12.5_", "_x_")));
    }

    [Fact]
    public void TeamChoiceHoldsWhileWaitingAndStartTogglesReady()
    {
        Sim.Start("FreeRun4");
        CNRMultiplayerManager manager = CNRMultiplayerManager.mInstance;
        Sim.Run(0.1f);
        Shell.Click("InGameMenu-Local/LobbyPanel/RobberSelectButton");
        Assert.Equal(TeamType.Robber, manager.myPlayerInfo.mTeam);
        Assert.Equal(ConnectStatus.Ready, manager.myPlayerInfo.mConnnectStatus);
        // Set by hand to the waiting state, in which the team choice is expected to stay Robber.
        manager.myPlayerInfo.mConnnectStatus = ConnectStatus.WaitForOtherPlayers;
        Shell.Click("InGameMenu-Local/LobbyPanel/CopSelectButton");
        Assert.Equal(TeamType.Robber, manager.myPlayerInfo.mTeam);
        Shell.Click("InGameMenu-Local/LobbyPanel/StartButton");
        // From waiting, Start is expected to go back to Ready.
        Assert.Equal(ConnectStatus.Ready, manager.myPlayerInfo.mConnnectStatus);
        Shell.Click("InGameMenu-Local/LobbyPanel/RefreshButton");
        // Refresh is expected to clear the team and return to ConnectedToServer.
        Assert.Equal(TeamType.Nil, manager.myPlayerInfo.mTeam);
        Assert.Equal(ConnectStatus.ConnectedToServer, manager.myPlayerInfo.mConnnectStatus);
    }
}
