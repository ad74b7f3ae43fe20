// The FreeRun scenes: FreeRun (kill) and FreeRun2 (team) are bot matches; FreeRun3 and FreeRun4
// are the local online match with its lobby. The ground with walls, spawn and escape points, the
// player "ExampleCharacter" with its camera, gun and fire point, the stick, the in-game menu with
// its camera, fire and switch buttons, the bot and bullet prefabs, and the other players' avatars.
using UnityEngine;
using Lobby = LobbyButtonEvent.ButtonName;
using LobbyData = LobbyDataReader.DataName;

public static partial class Scenes
{
    /// <summary>
    /// Builds either free-run variant in one pass. With online false it stops after the shared
    /// bullet prefab and the five bots. With online true it skips the bots and instead wires the
    /// local multiplayer manager, chat, round labels and lobby onto the same arena, player and
    /// menu.
    /// </summary>
    private static void FreeRun(bool online)
    {
        // A BoxCollider is one unit by default, so height 1 centred at y = -0.5 puts the walkable
        // top face at y = 0; the 80 by 80 floor spans x and z from -40 to 40.
        Box("Ground", null, 0, -0.5f, 0, 0).transform.localScale = new Vector3(80, 1, 80);
        // Two parallel walls at z = -35 and z = 35, each 70 wide and 4 high. Centring them at y =
        // 2 makes them stand on the floor from 0 to 4. This loop walls only the z sides.
        foreach (float z in new[] { -35f, 35f })
        {
            GameObject wall = Box("Wall", null, 0, 2, z, 0);
            wall.transform.localScale = new Vector3(70, 4, 1);
            wall.tag = "City";
        }
        GameObject enemyPoints = Obj("EnemyPositionBloodMap");
        GameObject escapePoints = Obj("EscapePositionBloodMap");
        for (int i = 1; i <= 8; i++)
        {
            // The angle i·π/4 spaces the eight points 45° apart, and i = 8 lands on the bearing of
            // angle zero (x = 0, z = 1). For i = 2, sin = 1 and cos = 0, so EnemyPosition2 sits at
            // (20, 1, 0) and EscapePosition2 at (30, 1, 0). Each escape point lies on the same
            // bearing as its enemy point, ten units further out and still inside the walls at ±35.
            float x = (float)System.Math.Sin(i * System.Math.PI / 4), z = (float)System.Math.Cos(i * System.Math.PI / 4);
            Place(Obj("EnemyPosition" + i, enemyPoints), 20 * x, 1, 20 * z);
            Place(Obj("EscapePosition" + i, escapePoints), 30 * x, 1, 30 * z).tag = "EscapePositionTag";
        }
        GameObject playerPoints = Obj("PlayerPositionBloodMap");
        // Integer arithmetic picks the corners of a 12 by 12 square. i % 2 * 2 - 1 gives x signs
        // +, -, +, - and i / 3 * 2 - 1 gives z signs -, -, +, +, so PlayerPosition1 is at (6, 1,
        // -6) and PlayerPosition4 at (-6, 1, 6).
        for (int i = 1; i <= 4; i++) Place(Obj("PlayerPosition" + i, playerPoints), 6 * (i % 2 * 2 - 1), 1, 6 * (i / 3 * 2 - 1));
        Obj("EnemyDieAudio").AddComponent<AudioSource>().clip = new AudioClip("enemy_die");
        Obj("BulletHitAudio").AddComponent<AudioSource>().clip = new AudioClip("bullet_hit");
        Obj("IsPause").AddComponent<MeshRenderer>().material = new Material("pause_button");
        Obj("VCAnalogJoystick").AddComponent<VCAnalogJoystickBase>();

        // The menu root sits 100 units above the arena and its children are placed relative to it;
        // only its name differs between the two variants.
        GameObject menu = Place(Obj(online ? "InGameMenu-Local" : "InGameMenu"), 0, 100, 0);
        GameObject uiCamera = Obj("Camera", menu);
        uiCamera.AddComponent<Camera>();
        // The offset (4, -2, 5) is relative to the menu root, so with the root unscaled at y = 100
        // the fire button's collider ends up at (4, 98, 5).
        Place(Obj("FireButton", menu), 4, -2, 5).AddComponent<BoxCollider>();
        GameObject hud = Obj("NGUI", menu);
        hud.AddComponent<NGUI>();
        Label("Bullets", hud, "");
        GameObject switchButton = Obj("SwitchButton", hud);
        Obj("SwitchButtonBackground", switchButton).AddComponent<UISprite>();
        // Kept in a local because the online branch later hands the director its chat labels.
        UIMenuDirector director = menu.AddComponent<UIMenuDirector>();
        // Each button sends its message to the menu object itself, and the function name is built
        // from the caption. "Pause" maps to GenGamePausedEvent, while the others keep their
        // caption: GenGameResumeEvent, GenGameRestartEvent and GenGameMenuEvent.
        foreach (string button in new[] { "Pause", "Resume", "Restart", "Menu" })
            HudButton(menu, button, menu, "GenGame" + (button == "Pause" ? "Paused" : button) + "Event");

        GameObject player = FreeRunPlayer();
        GameObject gun = Obj("WeaponView", menu);
        Obj("qiang_5_1", gun).AddComponent<MeshRenderer>().material = new Material("launcher");
        Obj("qiang_6", gun).AddComponent<MeshRenderer>().material = new Material("grenade");
        PlayerLogic logic = player.GetComponent<PlayerLogic>();
        // GetComponentsInChildren includes the parent's own Transform first, so the [1..] slice
        // drops PlayerPositionBloodMap and leaves just the four PlayerPosition children.
        logic.mRandomPositions = playerPoints.GetComponentsInChildren<Transform>()[1..];
        // This message goes to the player object, not the menu, so SwitchWeaponBtnPressed must be
        // handled by a component on the player.
        HudButton(switchButton, "Switch", player, "SwitchWeaponBtnPressed");

        Game game = Obj("Game").AddComponent<Game>();
        if (!online)
        {
            // One bullet prefab is shared by all five bots. It is a 0.2-unit trigger box, so it
            // reports overlaps instead of colliding physically.
            GameObject bullet = Prefab("Bullet", typeof(BulletEnemy), typeof(Rigidbody), typeof(BoxCollider));
            bullet.GetComponent<BoxCollider>().isTrigger = true;
            bullet.layer = Physics.IgnoreRaycastLayer;
            bullet.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            game.enemyBot1 = Bot("Enemy1", "EnemyTag", bullet);
            game.enemyBot2 = Bot("Enemy2", "EnemyTag", bullet);
            game.enemyBot3 = Bot("Enemy3", "EnemyTag", bullet);
            game.enemyBot4 = Bot("Enemy4", "EnemyTag", bullet);
            // Only the fourth bot gets the rocket model, hung under the "1_3" node that Bot
            // creates inside EnemyAnimation. Transform.Find returns null if either name changes,
            // and the chained call would then throw.
            Obj("qiang_5_bullet", game.enemyBot4.Find("EnemyAnimation/1_3").gameObject).AddComponent<MeshRenderer>().material = new Material("rocket");
            // The friend bot uses the same bullet prefab but carries FriendTag instead of
            // EnemyTag.
            game.friendBot = Bot("Friend", "FriendTag", bullet);
            // Returning here keeps the bot match free of the fire indicator, the multiplayer
            // manager, chat and lobby built below.
            return;
        }

        Obj("IsFireOnline").AddComponent<MeshRenderer>().material = new Material("fire_online");
        GameObject manager = Obj("CNRMultiplayerManager");
        CNRMultiplayerManager multiplayer = manager.AddComponent<CNRMultiplayerManager>();
        // The free-run online match is fixed to OwnServerLocalhost, whereas Match takes its mode
        // as an argument.
        multiplayer.multiplayerMode = MultiMode.OwnServerLocalhost;
        multiplayer.myPlayerCharacterBody = player.transform;
        // Found by name, so this depends on FreeRunPlayer calling the child "Gun"; Transform.Find
        // would return null otherwise.
        multiplayer.myPlayerCharacterGun = player.transform.Find("Gun");
        multiplayer.copPrefab = NetAvatar("Cop");
        multiplayer.robberPrefab = NetAvatar("Robber");
        // The chat fields are filled only in the online variant; in the bot match the director's
        // chatLabel and chatInput stay unassigned.
        director.chatLabel = Label("Chat", menu, "");
        director.chatInput = Label("ChatInput", menu, "");
        HudButton(menu, "Send", menu, "GenSendMsgEvent");
        // Neither label gets text here; each carries a LobbyDataReader instead. Because
        // PlayerListInGame contains "PlayerList", DataLabel also hangs twenty row labels under
        // "Players".
        DataLabel<LobbyDataReader>("RoundTime", menu, LobbyData.GameRoundTimeRest);
        DataLabel<LobbyDataReader>("Players", menu, LobbyData.PlayerListInGame);

        // The chained assignment both creates the panel under the menu and stores it on the
        // manager as mLobbyPanel.
        GameObject lobby = multiplayer.mLobbyPanel = Obj("LobbyPanel", menu);
        LobbyButton<LobbyButtonEvent, LobbyDataReader>(lobby, Lobby.CopSelectButton, "Cop", LobbyData.CopSelectButton);
        LobbyButton<LobbyButtonEvent, LobbyDataReader>(lobby, Lobby.RobberSelectButton, "Robber", LobbyData.RobberSelectButton);
        LobbyButton<LobbyButtonEvent, LobbyDataReader>(lobby, Lobby.StartButton, "Start", LobbyData.StartButton);
        // Refresh passes no data, so it gets a button event but no LobbyDataReader.
        LobbyButton<LobbyButtonEvent, LobbyDataReader>(lobby, Lobby.RefreshButton, "Refresh");
        DataLabel<LobbyDataReader>("MyStatus", lobby, LobbyData.MyStatusLabel);
        DataLabel<LobbyDataReader>("PlayerList", lobby, LobbyData.PlayerList);
        Label("NickNameInput", lobby, "").gameObject.AddComponent<NickNameInputSyn>();
    }

    /// <summary>
    /// Every child below is placed relative to the player at (0, 1, 0). The camera at (0, 1.5, -4)
    /// trails behind and above, and the fire point at (0, 0.5, 0.8) sits in front of the gun at
    /// (0.3, 0.5, 0.3).
    /// </summary>
    private static GameObject FreeRunPlayer()
    {
        GameObject player = Place(Obj("ExampleCharacter"), 0, 1, 0);
        player.tag = "Player";
        player.AddComponent<CharacterController>();
        player.AddComponent<MeshRenderer>().material = new Material("player");
        PlayerLogic logic = player.AddComponent<PlayerLogic>();
        player.AddComponent<JoyStickController>();
        BloodScript bar = player.AddComponent<BloodScript>();
        bar.name = "You";
        // The player's bar textures are 100 by 10, larger than the 60 by 6 that Bot uses.
        bar.blood_red = new Texture2D { name = "blood_red", width = 100, height = 10 };
        bar.blood_black = new Texture2D { name = "blood_black", width = 100, height = 10 };
        Place(Obj("PlayerPosition", player), 0, 0.5f, 0);
        Obj("PlayerFoot", player).AddComponent<AudioSource>().clip = new AudioClip("footstep");
        GameObject camera = Place(Obj("Main Camera", player), 0, 1.5f, -4);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Place(Obj("Gun", player), 0.3f, 0.5f, 0.3f).AddComponent<Gun>();
        // PlayerLogic is handed the fire point directly, while the gun is only looked up by name
        // in FreeRun's online branch.
        logic.mFirePoint = Place(Obj("FirePoint", player), 0, 0.5f, 0.8f).transform;
        return player;
    }

    /// <summary>A bot: its body box, gun rig, fire point with muzzle flash, voice, and the HP bar over its head.</summary>
    private static Transform Bot(string name, string tag, GameObject bullet)
    {
        // The listed component types are read back with GetComponent below rather than added
        // again.
        GameObject bot = Prefab(name, typeof(BoxCollider), typeof(MeshRenderer), typeof(enemyLogic), typeof(NPC));
        bot.tag = tag;
        // The 1 by 2 by 1 collider matches the size both avatar builders use.
        bot.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        // The material is the lower-cased prefab name, so "Enemy1" uses "enemy1" and "Friend" uses
        // "friend".
        bot.GetComponent<MeshRenderer>().material = new Material(name.ToLower());
        Obj("Audio", bot).AddComponent<AudioSource>().clip = new AudioClip("bot_fire");
        GameObject animation = Obj("EnemyAnimation", bot);
        animation.AddComponent<Animation>();
        // This empty node must keep the name "1_3", because FreeRun attaches Enemy4's rocket model
        // by the path EnemyAnimation/1_3.
        Obj("1_3", animation);
        GameObject firePoint = Place(Obj("FirePoint", bot), 0, 0.5f, 0.8f);
        MeshRenderer flash = Obj("MuzzleFlash", firePoint).AddComponent<MeshRenderer>();
        flash.material = new Material("muzzle_flash");
        // The muzzle flash renderer starts switched off.
        flash.enabled = false;
        Place(Obj("TargetPosition", bot), 0, 0.5f, 0);
        // Each bot keeps only the shared bullet prefab's Transform.
        bot.GetComponent<enemyLogic>().bullet = bullet.transform;
        NPC bar = bot.GetComponent<NPC>();
        bar.name = name;
        bar.blood_red = new Texture2D { name = "blood_red", width = 60, height = 6 };
        bar.blood_black = new Texture2D { name = "blood_black", width = 60, height = 6 };
        return bot.transform;
    }

    /// <summary>Another player's avatar, named after its team: body, gun and hand rigs, fire point and weapon manager.</summary>
    private static GameObject NetAvatar(string team)
    {
        GameObject avatar = Prefab(team, typeof(BoxCollider), typeof(MeshRenderer), typeof(AudioSource));
        avatar.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        avatar.GetComponent<MeshRenderer>().material = new Material(team.ToLower());
        avatar.GetComponent<AudioSource>().clip = new AudioClip("die_voice");
        GameObject body = Obj("Body", avatar);
        body.AddComponent<Animation>();
        GameObject gun = Obj("Gun", body);
        GameObject hand = Obj("Hand", Obj("Arm", gun));
        hand.AddComponent<Animation>();
        GameObject weaponManager = Obj("WeaponManager", avatar);
        weaponManager.AddComponent<AudioSource>().clip = new AudioClip("shot");
        CNRWeaponManager guns = weaponManager.AddComponent<CNRWeaponManager>();
        // Eight slots indexed by the WeaponType value, so (int)WeaponType.AWP must stay below 8 or
        // the loop throws. A slot whose index no value from Deagle to AWP reaches stays null.
        guns.weapons = new GameObject[8];
        for (WeaponType type = WeaponType.Deagle; type <= WeaponType.AWP; type++)
            (guns.weapons[(int)type] = Obj(type.ToString(), weaponManager)).AddComponent<MeshRenderer>().material = new Material("held_" + type);
        NetPlayerController controller = avatar.AddComponent<NetPlayerController>();
        controller.bodyTransform = body.transform;
        controller.gunTransform = gun.transform;
        // The body transform serves both as the body to turn and as the animation object; the hand
        // animation lives on Hand under Gun/Arm.
        controller.AnimationObject = body.transform;
        controller.handAnimationObject = hand.transform;
        controller.synFirePoint = Obj("FirePoint", avatar).transform;
        return avatar;
    }
}
