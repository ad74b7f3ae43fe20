// The scenes the scripts load, built as the Unity player reads them from a scene file: the objects,
// components and inspector values the scripts look up. Art is left out; widgets carry their texts.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Binds each scene name to the method that builds it; Program.Main calls this before its first
    /// Engine.LoadLevel, so every scene must be registered here before any level loads.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Loading", Loading);
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("MoreGame", MoreGame);
        Engine.AddScene("Store", Store);
        Engine.AddScene("MultiplayerSelect", MultiplayerSelect);
        // The three match scenes share one builder and differ only in the mode handed to it:
        // CRScene1 is local play, while CRScene1_1 and CRScene2_1 build the same online match.
        Engine.AddScene("CRScene1", () => Match(CRMultiMode.LocalMultiPlayer));
        Engine.AddScene("CRScene1_1", () => Match(CRMultiMode.PhotonCloudOnline));
        Engine.AddScene("CRScene2_1", () => Match(CRMultiMode.PhotonCloudOnline));
        // The FreeRun scenes come in pairs: FreeRun and FreeRun2 pass false, FreeRun3 and FreeRun4
        // pass true, so each pair builds the same scene.
        Engine.AddScene("FreeRun", () => FreeRun(false));
        Engine.AddScene("FreeRun2", () => FreeRun(false));
        Engine.AddScene("FreeRun3", () => FreeRun(true));
        Engine.AddScene("FreeRun4", () => FreeRun(true));
        // Registered under the name VideoController passes to Resources.Load; the template holds
        // one EveryplayController and nothing else.
        Engine.AddResource("EveryplayControllerPrefab", Prefab("EveryplayController", typeof(EveryplayController)));
    }

    /// <summary>The ad network's object, kept across scenes, made where a scene is started first.</summary>
    private static void AdNetwork()
    {
        // A null instance means no manager exists yet, so only the first scene that calls this
        // creates the object; later scenes leave the surviving one alone.
        if (HeyzapManager.mInstance == null) Obj("HeyzapManager").AddComponent<HeyzapManager>();
    }

    /// <summary>The video controller, kept across scenes: the main menu makes it from its prefab, and so does a later scene started first.</summary>
    private static GameObject VideoController()
    {
        // Reuses the live controller's object instead of cloning a second one; otherwise it clones
        // the registered template, and the as cast yields null if the loaded resource is not a
        // GameObject.
        if (EveryplayController.mInstance != null) return EveryplayController.mInstance.gameObject;
        return Object.Instantiate(Resources.Load("EveryplayControllerPrefab")) as GameObject;
    }

    /// <summary>
    /// The object is parented before SetActive, so passing false makes it start hidden under its
    /// parent, as the popup panels in MainMenu do.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>A template for Instantiate, made inactive before its components so none wakes.</summary>
    public static GameObject Prefab(string name, params System.Type[] components)
    {
        // Each type in components is added once, in the order given; an empty list gives a bare
        // template.
        GameObject go = Engine.Prefab(new GameObject(name));
        foreach (System.Type type in components) go.AddComponent(type);
        return go;
    }

    public static UILabel Label(string name, GameObject parent, string text)
    {
        // The label's object is created active under parent (null puts it at the root), and its
        // text is set before the scene's first frame.
        UILabel label = Obj(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    private static void Loading()
    {
        // The single root label also carries LoadingToMainMenu; AdNetwork is called here so the ad
        // object exists from the very first scene.
        Label("Loading", null, "Loading...").gameObject.AddComponent<LoadingToMainMenu>();
        AdNetwork();
    }

    private static void MainMenu()
    {
        // Called first so a main menu started directly from the command line still gets the ad
        // object.
        AdNetwork();
        MainMenuDirector director = Obj("MainMenuDirector").AddComponent<MainMenuDirector>();
        director.MainMenuPanel = Obj("MainMenuPanel", null, false);
        // MainMenuPanel starts inactive; its center-node component gets a horizontal scale of 0.9
        // before any of its children are added.
        director.MainMenuPanel.AddComponent<IphoneXUIAdaptCenterNode>().scaleSizeX = 0.9f;
        Button<RatingPopButtonEvent>(director.MainMenuPanel, RatingPopButtonEvent.ButtonName.ShowAgreement, "Terms of use");
        Button<RatingPopButtonEvent>(director.MainMenuPanel, RatingPopButtonEvent.ButtonName.PrivacyData, "Privacy");
        // The input boxes are plain labels with empty text, which is what Shell.Type writes into
        // when text is typed.
        Label("NickNameInput", director.MainMenuPanel, "").gameObject.AddComponent<NickNameInputSynInMenu>();
        Label("RoomNameInput", director.MainMenuPanel, "").gameObject.AddComponent<RoomNameInputSynInMenu>();
        GameObject slider = Obj("SensitivitySlider", director.MainMenuPanel);
        slider.AddComponent<UISlider>();
        slider.AddComponent<SensitivitySliderInit>();

        GameObject root = Obj("UIRoot");
        GameObject topLeft = Obj("TopLeftNode", root);
        // The tags are set as well as the names, so a lookup by tag finds these corner nodes.
        topLeft.tag = "UITopLeftNode";
        // Button names the object after the enum value, so .name renames it afterwards; the
        // component's buttonName still holds Facebook or Twitter.
        Button<SNSReward>(topLeft, SNSReward.ButtonName.Facebook, "Like us: +300 coins").name = "FollowFacebook";
        Button<SNSReward>(topLeft, SNSReward.ButtonName.Twitter, "Follow us: +300 coins").name = "FollowTwitter";
        GameObject bottomRight = Obj("BottomRightNode", root);
        bottomRight.tag = "UIBottomRightNode";
        director.kamcordShowBtn = Label("VideoButton", bottomRight, "Videos").gameObject;
        // A click on the Videos label is routed by message name: the UIButtonMessage sends
        // EveryplayBtnPressed to the director's object.
        UIButtonMessage videoMessage = director.kamcordShowBtn.AddComponent<UIButtonMessage>();
        videoMessage.target = director.gameObject;
        videoMessage.functionName = "EveryplayBtnPressed";
        // The tip is a child of the video button, so deactivating the button also takes the tip
        // off screen, because Shell.Screen only lists objects active in hierarchy.
        director.videoTipsImg = Label("VideoTip", director.kamcordShowBtn, "New video to share!").gameObject;
        director.kamcordShowBtn.AddComponent<ButtonScaleFix>();

        GameObject camera = Obj("Main Camera");
        camera.AddComponent<CameraRotation>();
        camera.AddComponent<AssetsUnloadAuto>();
        GameObject sounds = Obj("MenuSounds");
        sounds.AddComponent<AudioSource>();
        // The AudioSource sits on the same object as the sound picker, which gets three clips
        // named menu_sound_1 to menu_sound_3.
        sounds.AddComponent<MenuRandomSoundEffect>().mSoundEffects = new[] { new AudioClip("menu_sound_1"), new AudioClip("menu_sound_2"), new AudioClip("menu_sound_3") };
        Obj("RamdonInterstisials").AddComponent<RamdonInterstisials>();
        Obj("GameCenterProcess").AddComponent<GameCenterProcess>();
        Obj("IphoneXUIAdapt").AddComponent<IphoneXUIAdapt>();
        Obj("AdMobAdsController").AddComponent<AdMobAdsController>();

        // The rating panel starts inactive; each of its three buttons carries a
        // RatingPopButtonEvent with its own ButtonName.
        director.RatingPopPanel = Obj("RatingPopPanel", null, false);
        Label("Title", director.RatingPopPanel, "Enjoying the game? Please rate it!");
        Button<RatingPopButtonEvent>(director.RatingPopPanel, RatingPopButtonEvent.ButtonName.RatingNow, "Rate now");
        Button<RatingPopButtonEvent>(director.RatingPopPanel, RatingPopButtonEvent.ButtonName.RemindLater, "Remind me later");
        Button<RatingPopButtonEvent>(director.RatingPopPanel, RatingPopButtonEvent.ButtonName.NeverRemind, "No, thanks");

        // Unlike the other popups, RecommendPopPanel is created active.
        director.RecommendPopPanel = Obj("RecommendPopPanel");
        Label("Title", director.RecommendPopPanel, "Try our other game!");
        Button<RecommendPopButtonEvent>(director.RecommendPopPanel, RecommendPopButtonEvent.ButtonName.Download, "Download");
        Button<RecommendPopButtonEvent>(director.RecommendPopPanel, RecommendPopButtonEvent.ButtonName.Close, "Close");

        director.TermsPopPanel = Obj("TermsPopPanel", null, false);
        Label("Title", director.TermsPopPanel, "Terms of use and privacy policy");
        GameObject agree = Obj("AgreeCheckbox", director.TermsPopPanel);
        director.acceptCheckbox = agree.AddComponent<UICheckbox>();
        agree.AddComponent<UILabel>().text = "I have read and agree";
        // The checkbox is built by hand rather than through Button, so it keeps the name
        // AgreeCheckbox while its event component still gets buttonName AgreeCheckbox.
        agree.AddComponent<RatingPopButtonEvent>().buttonName = RatingPopButtonEvent.ButtonName.AgreeCheckbox;
        // A null caption leaves the button itself without a label; the Accept text goes into a
        // child named Label, and the UIImageButton lets Shell.Click refuse the button while
        // isEnabled is false.
        director.acceptBtn = Button<RatingPopButtonEvent>(director.TermsPopPanel, RatingPopButtonEvent.ButtonName.AcceptTerms, null).AddComponent<UIImageButton>();
        director.AcceptLabel = Label("Label", director.acceptBtn.gameObject, "Accept").gameObject;
        Button<RatingPopButtonEvent>(director.TermsPopPanel, RatingPopButtonEvent.ButtonName.OpenPrivacyPolicy, "Privacy policy");
        Button<RatingPopButtonEvent>(director.TermsPopPanel, RatingPopButtonEvent.ButtonName.OpenTermsOfUse, "Terms of use");

        // The privacy-data and game-data panels both start inactive.
        director.privacyDataPanel = Obj("PrivacyDataPanel", null, false);
        Button<RatingPopButtonEvent>(director.privacyDataPanel, RatingPopButtonEvent.ButtonName.CheckUnityData, "Analytics data");
        Button<RatingPopButtonEvent>(director.privacyDataPanel, RatingPopButtonEvent.ButtonName.CheckGameData, "Game data");
        Button<RatingPopButtonEvent>(director.privacyDataPanel, RatingPopButtonEvent.ButtonName.ClosePrivacyData, "Close");

        director.gameDataPanel = Obj("GameDataPanel", null, false);
        Label("Title", director.gameDataPanel, "The game keeps your settings, coins and progress on this device.");
        Button<RatingPopButtonEvent>(director.gameDataPanel, RatingPopButtonEvent.ButtonName.DeleteGameData, "Delete game data");
        Button<RatingPopButtonEvent>(director.gameDataPanel, RatingPopButtonEvent.ButtonName.CloseCheckGameData, "Close");
    }

    /// <summary>A button named after its ButtonName, with its caption (none: no label), set as the inspector sets it.</summary>
    public static GameObject Button<T>(GameObject panel, System.Enum name, string caption) where T : MonoBehaviour
    {
        // The object is named with name.ToString(), so ButtonName.ShowAgreement gives an object
        // called ShowAgreement; two buttons with the same value under one panel would share a
        // name.
        GameObject button = Obj(name.ToString(), panel);
        if (caption != null) button.AddComponent<UILabel>().text = caption;
        // Sets the field by reflection, so T must declare a public instance field named buttonName
        // of name's enum type; without one, GetField returns null and SetValue throws.
        typeof(T).GetField("buttonName").SetValue(button.AddComponent<T>(), name);
        return button;
    }

    private static void MoreGame()
    {
        Obj("UIMoreGameDirector").AddComponent<UIMoreGameDirector>();
        GameObject panel = Obj("MoreGamePanel");
        // Every integer value from MainMenu through FB gets a button, named and captioned by its
        // ToString, so the button order follows the enum's numeric order.
        for (UIMoreGameBtnEvent.ButtonName name = UIMoreGameBtnEvent.ButtonName.MainMenu; name <= UIMoreGameBtnEvent.ButtonName.FB; name++)
            Button<UIMoreGameBtnEvent>(panel, name, name.ToString());
    }
}
