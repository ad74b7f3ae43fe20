// The match scenes CRScene1 (local), CRScene1_1 and CRScene2_1 (world-wide): the manager with the
// world state, the local player "ExampleCharacter" with its camera rig and weapons, the cop and
// robber avatars, spawn points, the house with valves and doors, ladder slots, prop boxes, prop
// prefabs, the healing and bonfire areas, the lobby, the HUD and the game-over screen.
using System.Collections.Generic;
using UnityEngine;
using HudBtn = UICRSceneBtnEvent.ButtonName;
using Lobby = CRLobbyButtonEvent.ButtonName;
using Data = CRLobbyDataReader.DataName;

public static partial class Scenes
{
    /// <summary>
    /// Shared order for the six carried items. Player matches each index against its model and
    /// WeaponType arrays, Avatar builds one held model per entry, and Hud makes one switch button
    /// per entry. Reordering or adding a name means changing the six-element arrays in Player to
    /// match.
    /// </summary>
    private static readonly string[] weaponNames = { "hand", "club", "sword", "bow", "ladder", "valve" };

    /// <summary>
    /// Build order matters. The manager comes first so Player and Hud can store references on it,
    /// and Player must run before Hud, because Hud reads the CRPlayer component that Player adds.
    /// </summary>
    private static void Match(CRMultiMode mode)
    {
        AdNetwork();
        GameObject manager = Obj("CRMultiplayerManager");
        // The manager's PhotonView gets the fixed view ID 1 at build time.
        manager.AddComponent<PhotonView>().viewID = 1;
        CRMultiplayerManager multiplayer = manager.AddComponent<CRMultiplayerManager>();
        multiplayer.multiplayerMode = mode;
        // All match components share the one manager object. myGameInfo points at the CRGameInfo
        // beside it, which World later fills with the prop prefabs.
        CRGameInfo world = manager.AddComponent<CRGameInfo>();
        multiplayer.myGameInfo = world;
        manager.AddComponent<CRSynEvent>();
        manager.AddComponent<CRGame>();
        manager.AddComponent<CRSpwanProp>();

        // Spawn points are placed relative to the SpawnPosition root. The instruction room is at z
        // = -10, where Player also leaves ExampleCharacter, the cop spawn at z = 10, and both dead
        // positions 30 units up.
        GameObject spawns = Obj("SpawnPosition");
        Place(Obj("InstructionRoomPosition", spawns), 0, 0, -10);
        Place(Obj("PositionCop", spawns), 0, 0, 10);
        Place(Obj("PositionDead", spawns), 0, 30, 0);
        Place(Obj("PositionDeadCop", spawns), 0, 30, 5);
        CRSpwan spawner = manager.AddComponent<CRSpwan>();
        // Only the robber battle positions are set here: two of them, mirrored at x = -20 and x =
        // 20 on z = 20.
        spawner.robberBattlePositions = new[] { Place(Obj("BattlePosition1", spawns), -20, 0, 20).transform, Place(Obj("BattlePosition2", spawns), 20, 0, 20).transform };

        World(world);
        GameObject player = Player(multiplayer);
        multiplayer.copPrefab = Avatar("Cop");
        multiplayer.robberPrefab = Avatar("Robber");
        Hud(multiplayer, player);
    }

    /// <summary>
    /// This sets localPosition, so for a parented object the coordinates are relative to the
    /// parent. Returning the object lets callers chain a component or tag onto it.
    /// </summary>
    private static GameObject Place(GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>A solid (or trigger) box with a model.</summary>
    private static GameObject Box(string name, GameObject parent, float x, float y, float z, int layer, bool trigger = false)
    {
        // The layer is taken as a raw layer number: the house valve uses 15, the valve slot 16,
        // the ladder slot 17 and prop boxes 18.
        GameObject go = Place(Obj(name, parent), x, y, z);
        go.layer = layer;
        go.AddComponent<BoxCollider>().isTrigger = trigger;
        // The material is named after the object, so "Valve1" uses the material "Valve1".
        go.AddComponent<MeshRenderer>().material = new Material(name);
        return go;
    }

    /// <summary>
    /// The house holds the one valve–door pair. Valve1 and Door1 share DoorID1, with
    /// CRValvePositioner on the valve as the link, while the slots, boxes, roof and areas stand on
    /// their own.
    /// </summary>
    private static void World(CRGameInfo world)
    {
        GameObject house = Place(Obj("Skookum-house1"), 0, 0, 20);
        // At local (3, 1, -3) in an unscaled house at (0, 0, 20), the valve stands at world (3, 1,
        // 17), beside Door1 at (0, 1, 17).
        GameObject houseValve = Box("Valve1", house, 3, 1, -3, 15);
        houseValve.AddComponent<CRValve>().m_ValveID = CRValveID.ValveID1;
        houseValve.AddComponent<CRValvePositioner>().m_DoorID = CRDoorID.DoorID1;
        GameObject doors = Obj("doors", house);
        Box("Door1", doors, 0, 1, -3, 0).AddComponent<CRDoor>().m_DoorID = CRDoorID.DoorID1;

        GameObject valveSlots = Obj("ValveStaticBox");
        // The outside valve slot gets ValveID2, distinct from the house valve's ValveID1.
        Box("ValveSlot1", valveSlots, 10, 1, 0, 16).AddComponent<CRValve>().m_ValveID = CRValveID.ValveID2;
        GameObject ladders = Obj("LadderStaticBox");
        GameObject ladderSlot = Box("LadderSlot1", ladders, -10, 1, 0, 17);
        ladderSlot.AddComponent<CRLadder>().m_LadderID = CRLadderID.LadderID1;
        // The ladder slot carries both a CRLadder and a CRProp of type PropLadder.
        ladderSlot.AddComponent<CRProp>().m_Proptype = CRPropType.PropLadder;
        GameObject boxes = Obj("PropBoxs");
        CRPropType[] loot = { CRPropType.PropSword, CRPropType.PropBow, CRPropType.PropLadder, CRPropType.PropValve, CRPropType.PropFood1, CRPropType.PropArmorLv1 };
        // Six boxes in a row at z = 5 and x = -10 + 4i, that is -10, -6, -2, 2, 6 and 10. The ID
        // is PropBoxID1 plus the index, so those enum values must be consecutive. Box i holds
        // loot[i]; for example PropBox4 at x = 2 holds PropValve.
        for (int i = 0; i < loot.Length; i++)
        {
            CRPropBox box = Box("PropBox" + (i + 1), boxes, -10 + 4 * i, 0.5f, 5, 18).AddComponent<CRPropBox>();
            box.PropBoxID = CRPropBoxID.PropBoxID1 + i;
            box.m_PropType = loot[i];
        }
        // The roof's parent is looked up by name. GameObject.Find sees only active objects and
        // returns the first match, so StartRoof must be active and uniquely named.
        Obj("StartRoof");
        Box("Roof", GameObject.Find("StartRoof"), 0, 3, 0, 0);
        // The healing pool and the bonfire are trigger boxes known by their tags, mirrored at x =
        // 20 and x = -20 on z = -10.
        Box("AnimaPool", null, 20, 0, -10, 0, true).tag = "AnimaPoolHealthArea";
        Box("Bonfire", null, -20, 0, -10, 0, true).tag = "BonfireDamageArea";
        Obj("jidi");

        // The Christmas variants reuse the plain prop types and differ only in name and material.
        // Food1 and Food2 map to the apple and carrot prefabs.
        world.goPropClub = PropPrefab("PropClub", CRPropType.PropClub);
        world.goPropSword = PropPrefab("PropSword", CRPropType.PropSword);
        world.goPropBow = PropPrefab("PropBow", CRPropType.PropBow);
        world.goPropLadder = PropPrefab("PropLadder", CRPropType.PropLadder);
        world.goPropValve = PropPrefab("PropValve", CRPropType.PropValve);
        world.goPropFood1 = PropPrefab("PropApple", CRPropType.PropFood1);
        world.goPropFood2 = PropPrefab("PropCarrot", CRPropType.PropFood2);
        world.goPropArmorLv1 = PropPrefab("PropArmor", CRPropType.PropArmorLv1);
        world.goChritmasPropClub = PropPrefab("PropClubChristmas", CRPropType.PropClub);
        world.goChritmasPropSword = PropPrefab("PropSwordChristmas", CRPropType.PropSword);
        world.goChritmasPropBow = PropPrefab("PropBowChristmas", CRPropType.PropBow);
    }

    /// <summary>A prop lying on the ground: a small trigger box, picked up by walking into it.</summary>
    private static GameObject PropPrefab(string name, CRPropType type)
    {
        // Rigidbody and MeshRenderer come from Prefab and are read back. The trigger BoxCollider
        // is added separately, at half scale with the rest of the prop.
        GameObject prefab = Prefab(name, typeof(CRProp), typeof(Rigidbody), typeof(MeshRenderer));
        prefab.GetComponent<CRProp>().m_Proptype = type;
        prefab.AddComponent<BoxCollider>().isTrigger = true;
        prefab.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        prefab.GetComponent<MeshRenderer>().material = new Material(name);
        return prefab;
    }

    /// <summary>
    /// The camera chain is LookObject, Main Camera, Weapon Camera, WeaponManager, so the weapons
    /// are children of the weapon camera and follow the view.
    /// </summary>
    private static GameObject Player(CRMultiplayerManager multiplayer)
    {
        GameObject player = Obj("ExampleCharacter");
        player.tag = "Player";
        // With the CharacterController's default height of 2, a centre at y = 1 puts the capsule's
        // bottom at the object's origin.
        player.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
        player.AddComponent<AudioSource>();
        multiplayer.myPlayerObj = player;
        player.AddComponent<CRPlayerInfo>();
        GameObject lookObject = Obj("LookObject", player);
        lookObject.transform.localPosition = new Vector3(0, 0.8f, 0);
        GameObject mainCamera = Obj("Main Camera", lookObject);
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<AudioListener>();
        GameObject weaponCamera = Obj("Weapon Camera", mainCamera);
        weaponCamera.AddComponent<Camera>();
        Obj("Direction", weaponCamera);
        GameObject weaponRack = Obj("WeaponManager", weaponCamera);
        weaponRack.tag = "WeaponManager";
        weaponRack.AddComponent<AudioSource>();
        CRWeaponManager weapons = weaponRack.AddComponent<CRWeaponManager>();
        weapons.takeInAudio = new AudioClip("take_in");
        List<CRWeaponScript> playerWeapons = new List<CRWeaponScript>();
        // Model names per slot in weaponNames order; slots 1 and 2 use names that differ from the
        // item names.
        string[] models = { "hand", "mugun", "jian", "bow", "ladder", "valve" };
        for (int i = 0; i < weaponNames.Length; i++)
        {
            // Capitalises the first letter for the object name, so "bow" becomes "Bow".
            string title = char.ToUpper(weaponNames[i][0]) + weaponNames[i].Substring(1);
            GameObject weapon = Obj(title, weaponRack);
            weapon.AddComponent<AudioSource>();
            CRWeaponScript script = weapon.AddComponent<CRWeaponScript>();
            script.weaponName = weaponNames[i];
            // Indexed by the same i, this array must stay in weaponNames order; index 3 gives BOW
            // for "bow".
            script.WeaponType = new[] { CRWeaponScript.weaponType.HAND, CRWeaponScript.weaponType.CLUB, CRWeaponScript.weaponType.SWORD, CRWeaponScript.weaponType.BOW, CRWeaponScript.weaponType.LADDER, CRWeaponScript.weaponType.VALVE }[i];
            script.Aim = new CRWeaponScript.CRAimVariable();
            script.RotRealism = new CRWeaponScript.CRRotationReal();
            script.firePoint = Obj("FirePoint", weapon).transform;
            // The attack clip follows the item name, for example "sword_attack", and every weapon
            // also gets the same bow_attack clip.
            script.Attack = new AudioClip(weaponNames[i] + "_attack");
            script.bowAttack = new AudioClip("bow_attack");
            // Prefab runs once per pass, so each of the six weapons gets its own Arrow prefab.
            script.arrow = Prefab("Arrow", typeof(Rigidbody));
            GameObject hand = Obj("handright1", Obj("handother1", weapon));
            hand.AddComponent<Animation>();
            // Each hand holds the plain model and a Christmas twin; for i = 1 these are "mugun"
            // and "mugunChristmas".
            Obj(models[i], hand).AddComponent<MeshRenderer>().material = new Material(models[i]);
            Obj(models[i] + "Christmas", hand).AddComponent<MeshRenderer>().material = new Material(models[i] + "Christmas");
            playerWeapons.Add(script);
        }
        // Only the first script, the hand, starts in the manager's weapon list; all six go to the
        // pick-up component below.
        weapons.allWeapons.Add(playerWeapons[0]);

        player.AddComponent<CRJoyStickController>();
        CRPlayer survivor = player.AddComponent<CRPlayer>();
        survivor.RobberCopDieVoice = new AudioClip("die_voice");
        survivor.BeAttackedAudio = new AudioClip("be_attacked");
        survivor.BeAttackedbyFireAudio = new AudioClip("be_attacked_by_fire");
        CRWeaponPickUp pickUp = player.AddComponent<CRWeaponPickUp>();
        pickUp.playerWeapons = playerWeapons;
        pickUp.pickUpStyle = CRWeaponPickUp.PickUpStyle.Add;
        // SpawnObject sits 1.5 ahead of and 0.5 above the player's origin.
        pickUp.spawnObject = Place(Obj("SpawnObject", player), 0, 0.5f, 1.5f).transform;
        pickUp.doorSound = new AudioClip("door_knock");
        // For sword, bow and club, the plain and Christmas fields point at the same prefab. Ladder
        // and valve get no Christmas field here.
        pickUp.sword = pickUp.swordChristmas = PropPrefab("ThrownSword", CRPropType.PropSword);
        pickUp.bow = pickUp.bowChristmas = PropPrefab("ThrownBow", CRPropType.PropBow);
        pickUp.club = pickUp.clubChristmas = PropPrefab("ThrownClub", CRPropType.PropClub);
        pickUp.ladder = PropPrefab("ThrownLadder", CRPropType.PropLadder);
        pickUp.valve = PropPrefab("ThrownValve", CRPropType.PropValve);
        player.AddComponent<CRThemeWeaponSelect>();
        // The player is moved last, to (0, 0, -10), the same spot as InstructionRoomPosition.
        Place(player, 0, 0, -10);
        return player;
    }

    /// <summary>Another player's avatar: its role's tag, the item rig, the follow camera and the health bar.</summary>
    private static GameObject Avatar(string team)
    {
        GameObject avatar = Prefab(team, typeof(CRPlayerInfo), typeof(Animation), typeof(BoxCollider), typeof(MeshRenderer));
        // The tag is the team name itself, "Cop" or "Robber".
        avatar.tag = team;
        avatar.GetComponent<MeshRenderer>().material = new Material(team.ToLower());
        avatar.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        // The rig path is Capsule/handother, which holds a plain and a Christmas hand.
        GameObject handother = Obj("handother", Obj("Capsule", avatar));
        foreach (string rig in new[] { "handright", "handrightThemeChristmas" })
        {
            GameObject hand = Obj(rig, handother);
            // Each hand gets one model per entry of weaponNames, with materials such as
            // "held_club", so both rigs carry all six items in the same order.
            foreach (string item in weaponNames) Obj(item, hand).AddComponent<MeshRenderer>().material = new Material("held_" + item);
        }
        // pInfo points at the avatar's own CRPlayerInfo, added by Prefab above.
        avatar.AddComponent<CRMillorPlayerWeaponSelect>().pInfo = avatar.GetComponent<CRPlayerInfo>();
        GameObject follow = Obj("FollowCamera", avatar);
        // The follow camera and its listener start disabled on every avatar built from this
        // prefab.
        follow.AddComponent<Camera>().enabled = false;
        follow.AddComponent<AudioListener>().enabled = false;
        GameObject bar = Obj("BloodBar", avatar);
        bar.AddComponent<CRBloodBar>();
        // The bar's three parts use the materials "bar_blood", "bar_Name" and "bar_TeamLogo".
        foreach (string part in new[] { "blood", "Name", "TeamLogo" }) Obj(part, bar).AddComponent<MeshRenderer>().material = new Material("bar_" + part);
        return avatar;
    }

    /// <summary>A lobby button of either match: its event (field mButtonName), sprite, caption and, with data, its reader (field mData).</summary>
    private static GameObject LobbyButton<TButton, TReader>(GameObject panel, System.Enum name, string caption, System.Enum data = null) where TButton : MonoBehaviour where TReader : MonoBehaviour
    {
        // The object is named after the enum value, for example "CopSelectButton".
        GameObject button = Obj(name.ToString(), panel);
        button.AddComponent<UIImageButton>();
        // Set by reflection because TButton is known only as a MonoBehaviour. GetField with just a
        // name finds only public fields and returns null if mButtonName is missing, which would
        // throw here. SetValue also needs the field's type to accept this boxed enum.
        typeof(TButton).GetField("mButtonName").SetValue(button.AddComponent<TButton>(), name);
        Obj("Sprite", button).AddComponent<UISprite>().spriteName = "ButtonNull_2";
        Label("Label", button, caption);
        // Without data, no reader component is added at all.
        if (data != null) typeof(TReader).GetField("mData").SetValue(button.AddComponent<TReader>(), data);
        return button;
    }

    private static GameObject LobbyButton(GameObject panel, Lobby name, string caption, Data data = Data.Nil)
    {
        // Data.Nil means "no data" and becomes null, so the generic version skips the reader, as
        // for Refresh, WWCopSelectButton and WWRobberSelectButton.
        return LobbyButton<CRLobbyButtonEvent, CRLobbyDataReader>(panel, name, caption, data == Data.Nil ? null : data);
    }

    /// <summary>A label a lobby data reader (field mData) fills; the player lists have their twenty rows.</summary>
    public static UILabel DataLabel<TReader>(string name, GameObject parent, System.Enum data) where TReader : MonoBehaviour
    {
        UILabel label = Label(name, parent, "");
        // The same reflection rule as in LobbyButton applies: TReader needs a public mData field
        // that accepts this enum.
        typeof(TReader).GetField("mData").SetValue(label.gameObject.AddComponent<TReader>(), data);
        // The test is on the enum name, so PlayerList, PlayerListInGame and WWPlayerList each get
        // rows named PlayerStatusLabel_1 to PlayerStatusLabel_20, while GameRoundTimeRest gets
        // none.
        if (data.ToString().Contains("PlayerList"))
            for (int i = 1; i <= 20; i++) Label("PlayerStatusLabel_" + i, label.gameObject, "");
        return label;
    }

    private static UILabel DataLabel(string name, GameObject parent, Data data) { return DataLabel<CRLobbyDataReader>(name, parent, data); }

    /// <summary>
    /// The caption is the name itself. On a click UIButtonMessage sends functionName to target, so
    /// the handler must live on the target passed in, not on the button.
    /// </summary>
    private static GameObject HudButton(GameObject panel, string name, GameObject target, string function)
    {
        GameObject button = Label(name, panel, name).gameObject;
        UIButtonMessage message = button.AddComponent<UIButtonMessage>();
        message.target = target;
        message.functionName = function;
        return button;
    }

    /// <summary>
    /// Builds everything under UIRoot and links it where other components need it: the blood
    /// screens to CRPlayer, the lobby panel to the manager, and the HUD widgets to
    /// UICRSceneDirector.
    /// </summary>
    private static void Hud(CRMultiplayerManager multiplayer, GameObject player)
    {
        GameObject root = Obj("UIRoot");
        GameObject input = Obj("CRInput", root);
        input.AddComponent<CRInput>();
        Obj("BulletHitAudio", root).AddComponent<AudioSource>().clip = new AudioClip("bullet_hit");
        Label("arrowAmount", root, "");
        GameObject bloodScreen = Obj("CRBloodScreen", root);
        bloodScreen.AddComponent<UISprite>().spriteName = "BloodScreen";
        player.GetComponent<CRPlayer>().m_BloodScreenObj = bloodScreen;
        GameObject bloodAdd = Obj("CRBloodAddScreen", root, false);
        bloodAdd.AddComponent<UISprite>().spriteName = "BloodAddScreen";
        player.GetComponent<CRPlayer>().m_BloodAddScreenObj = bloodAdd;
        // The blood screen is hidden only after CRPlayer has been given its reference above.
        bloodScreen.SetActive(false);

        GameObject lobby = multiplayer.mLobbyPanel = Obj("LobbyPanel", root);
        LobbyButton(lobby, Lobby.CopSelectButton, "Cop", Data.CopSelectButton);
        LobbyButton(lobby, Lobby.RobberSelectButton, "Robber", Data.RobberSelectButton);
        LobbyButton(lobby, Lobby.StartButton, "Start", Data.StartButton);
        LobbyButton(lobby, Lobby.RefreshButton, "Refresh");
        // The world-wide Go button gets a data reader, but the world-wide cop and robber buttons
        // below do not.
        LobbyButton(lobby, Lobby.WWStartButton, "Go", Data.WWStartButton);
        LobbyButton(lobby, Lobby.WWCopSelectButton, "Cop");
        LobbyButton(lobby, Lobby.WWRobberSelectButton, "Robber");
        DataLabel("MyStatus", lobby, Data.MyStatusLabel);
        DataLabel("PlayerList", lobby, Data.PlayerList);
        DataLabel("RoomInfo", lobby, Data.WWServerConnectedNum);
        DataLabel("WWPlayerList", lobby, Data.WWPlayerList);
        DataLabel("ServerOrClient", lobby, Data.IsServer);
        // Set through the typed field rather than DataLabel, so no reflection is used and no
        // player rows are added.
        Label("ServerConnectedNum", lobby, "").gameObject.AddComponent<CRLobbyDataReader>().mData = Data.ServerConnectedNum;

        GameObject hud = Obj("HUD", root);
        hud.AddComponent<AudioSource>();
        UICRSceneDirector director = hud.AddComponent<UICRSceneDirector>();
        // Clip order: wrong button, potion opening, potion use.
        director.potionClips = new[] { new AudioClip("wrong_button"), new AudioClip("potion_open"), new AudioClip("potion_use") };
        director.openPotionBtn = Button<UICRSceneBtnEvent>(hud, HudBtn.OpenOnePotion, "Open potion").AddComponent<UIImageButton>();
        director.usingPotionBtn = Button<UICRSceneBtnEvent>(hud, HudBtn.UsinPotion, "Use potion").AddComponent<UIImageButton>();
        director.usingPotionFrontSprite = Obj("PotionCooldown", hud).AddComponent<UISprite>();
        director.usingPotionFrontSprite.spriteName = "PotionCooldown";
        director.potionNumLabel = Label("PotionNum", hud, "");
        director.tapOpenPotionTip = Label("NoPotionTip", hud, "No potion left!").gameObject;
        director.tapOpenPotionTip.SetActive(false);
        director.tapUsePotionTip = Label("OpenPotionFirstTip", hud, "Open a potion first!").gameObject;
        director.tapUsePotionTip.SetActive(false);
        director.changeViewBtn = Button<UICRSceneBtnEvent>(hud, HudBtn.ChangeView, "Change view").AddComponent<UIImageButton>();
        director.changeViewBtn.gameObject.SetActive(false);
        // Two food buttons named "1" and "2". director.foodBtn must already hold at least two
        // slots, since this loop only fills it.
        for (int i = 0; i < 2; i++)
        {
            GameObject food = Button<UICRSceneBtnEvent>(hud, HudBtn.Food, null);
            food.name = (i + 1).ToString();
            director.foodBtn[i] = food.AddComponent<UIImageButton>();
            Obj("Sprite", food).AddComponent<UISprite>();
            Label("Count", food, "");
        }
        director.teamLogoSprite = Obj("TeamLogo", hud).AddComponent<UISprite>();
        // Four check boxes, Checkbox_TeamLogo_0 to Checkbox_TeamLogo_3, whose tags count up from
        // CRTeamLogo.TeamLogo_0, so those enum values must be consecutive.
        for (int i = 0; i < 4; i++)
        {
            GameObject check = Obj("Checkbox_TeamLogo_" + i, hud);
            check.AddComponent<UICheckbox>();
            check.AddComponent<TeamLogoSwitch>().myTag = CRTeamLogo.TeamLogo_0 + i;
        }
        director.everyplayToggleObj = Label("RecordToggle", hud, "Record").gameObject;
        // The record button hangs under the toggle label and sends its message to whatever object
        // VideoController returns.
        HudButton(director.everyplayToggleObj, "RecordButton", VideoController(), "RecordingBtnPressed");
        director.everyplayText = Label("RecordingText", hud, "Recording...").gameObject;
        director.everyplayText.SetActive(false);
        DataLabel("RoundTime", hud, Data.GameRoundTimeRest);
        DataLabel("Players", hud, Data.PlayerListInGame);

        director.controlPanel = Obj("ControlPanel", hud);
        // Fire, Use and all six switch buttons send to the CRInput object. The switch buttons
        // share one function name and differ only in their object names, taken from weaponNames.
        HudButton(director.controlPanel, "Fire", input, "FireBtnPressed");
        HudButton(director.controlPanel, "Use", input, "UseBtnPressed");
        GameObject switches = Obj("Weapons", director.controlPanel);
        foreach (string weapon in weaponNames) HudButton(switches, weapon, input, "SwitchBtnPressed");
        director.commandPanel = Obj("CommandPanel", hud);
        director.isShowMsgTextBtn = Obj("ShowMessages", hud);

        GameObject menu = Obj("UIMenuDirector", root);
        menu.AddComponent<UIMenuDirector>().chatLabel = Label("Chat", menu, "");
        // The game-over panel hangs from UIRoot, not from the menu object, while UIMenuDirectorExt
        // on the menu holds it and its result label.
        UIMenuDirectorExt gameOver = menu.AddComponent<UIMenuDirectorExt>();
        gameOver.gameOverPanel = Obj("GameOverPanel", root, false);
        gameOver.resultLabel = Label("Result", gameOver.gameOverPanel, "");
    }
}
