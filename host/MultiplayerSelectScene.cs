// The MultiplayerSelect scene: the choice, local, world-wide and loading roots, the room choice and
// create panels, the room list with its view camera and entry prefab, the server check boxes, the
// ping sprite, the guide pages and one MapSelectButtonEvent button for each ButtonName.
using UnityEngine;
using Btn = MapSelectButtonEvent.ButtonName;

public static partial class Scenes
{
    /// <summary>
    /// Builds the screen as separate roots held by the director: choice, local, world-wide, room
    /// list and loading. The select and guide panels stand outside them.
    /// </summary>
    private static void MultiplayerSelect()
    {
        AdNetwork();
        Obj("RamdonInterstisials").AddComponent<RamdonInterstisials>();
        MultiplayerSelectDirector director = Obj("MultiplayerSelectDirector").AddComponent<MultiplayerSelectDirector>();
        // The director starts in the world-wide state.
        director.curSceneType = MultiplayerSelectSceneType.Worldwide;
        // Two map textures shared by both map views; the local and world-wide views each start on
        // the first one.
        director.mWWMapTexture = new[] { new Texture2D { name = "map_1" }, new Texture2D { name = "map_2" } };

        GameObject select = Obj("Panel(Select)");
        select.AddComponent<UIPanel>();
        // The TweenAlpha array keeps the tabs' order, local first and worldwide second.
        GameObject[] tabs = { Button<MapSelectButtonEvent>(select, Btn.LocalChoice, "Local"), Button<MapSelectButtonEvent>(select, Btn.WorldWideChoice, "Worldwide") };
        director.TweenAlphaObj = new[] { tabs[0].AddComponent<TweenAlpha>(), tabs[1].AddComponent<TweenAlpha>() };
        Button<MapSelectButtonEvent>(select, Btn.ChoiceBack, "Back");
        Button<MapSelectButtonEvent>(select, Btn.FreeRun3, "Free run: team");
        Button<MapSelectButtonEvent>(select, Btn.FreeRun4, "Free run: kill");
        Button<MapSelectButtonEvent>(select, Btn.Guide, "How to play");
        Label("LoadingLabel", select, "");

        GameObject guide = Obj("Panel(Guide)");
        // The guide panel is created with its UIPanel disabled and is pushed one unit back on z.
        guide.AddComponent<UIPanel>().enabled = false;
        guide.transform.position = new Vector3(0, 0, 1);
        Texture2D[] pages = { new Texture2D { name = "guide_1" }, new Texture2D { name = "guide_2" } };
        Obj("GuideTexture", guide).AddComponent<UITexture>().mainTexture = pages[0];
        // All three guide buttons share the same pages array. GuidePre shows "<", GuideNext ">"
        // and GuideBack "Back".
        foreach (Btn page in new[] { Btn.GuidePre, Btn.GuideNext, Btn.GuideBack })
            Button<MapSelectButtonEvent>(guide, page, page == Btn.GuideBack ? "Back" : page == Btn.GuidePre ? "<" : ">").GetComponent<MapSelectButtonEvent>().mGuideTexture = pages;

        director.mUIRootChoice = Obj("ChoiceRoot");
        Label("Title", director.mUIRootChoice, "Multiplayer");

        director.mUIRootLocal = Obj("LocalRoot");
        director.mLWFMapUITexture = Obj("LWFMapTexture", director.mUIRootLocal).AddComponent<UITexture>();
        director.mLWFMapUITexture.mainTexture = director.mWWMapTexture[0];
        Button<MapSelectButtonEvent>(director.mUIRootLocal, Btn.LWFMapPre, "<");
        Button<MapSelectButtonEvent>(director.mUIRootLocal, Btn.LWFMapNext, ">");
        Button<MapSelectButtonEvent>(director.mUIRootLocal, Btn.LWFStart, "Start");
        Button<MapSelectButtonEvent>(director.mUIRootLocal, Btn.LocalBack, "Back");

        director.mUIRootWorldWide = Obj("WorldWideRoot");
        director.mRoomChoicePanel = Obj("RoomChoicePanel", director.mUIRootWorldWide);
        Button<MapSelectButtonEvent>(director.mRoomChoicePanel, Btn.WWCreate, "Create room");
        Button<MapSelectButtonEvent>(director.mRoomChoicePanel, Btn.WWJoin, "Join");
        Button<MapSelectButtonEvent>(director.mRoomChoicePanel, Btn.WWRoomListBack, "Rooms");
        Button<MapSelectButtonEvent>(director.mRoomChoicePanel, Btn.WorldWideBack, "Back");
        director.connectMenu = Obj("ConnectMenu", director.mRoomChoicePanel).AddComponent<CNRConnectMenu>();
        // One check box per server under connectMenu, captioned with the enum name, e.g. "Asia",
        // and tagged with that server.
        foreach (WWServerList server in new[] { WWServerList.Asia, WWServerList.Europe, WWServerList.America })
        {
            GameObject box = Obj("Server" + server, director.connectMenu.gameObject);
            box.AddComponent<UICheckbox>();
            box.AddComponent<UILabel>().text = server.ToString();
            box.AddComponent<ServerSelectCheckBox>().mServertag = server;
        }
        GameObject ping = Obj("Ping", director.mRoomChoicePanel);
        // The ping sprite starts as "ping_0".
        ping.AddComponent<UISprite>().spriteName = "ping_0";
        ping.AddComponent<PhotonPingShow>();

        director.mRoomCreatePanel = Obj("RoomCreatePanel", director.mUIRootWorldWide, false);
        director.mWWMapUITexture = Obj("WWMapTexture", director.mRoomCreatePanel).AddComponent<UITexture>();
        director.mWWMapUITexture.mainTexture = director.mWWMapTexture[0];
        Label("RoomNameInput", director.mRoomCreatePanel, "").gameObject.AddComponent<RoomNameInputSynInMenu>();
        director.mMaxNumLabel = Label("MaxNumLabel", director.mRoomCreatePanel, "");
        director.mMaxTimeLabel = Label("MaxTimeLabel", director.mRoomCreatePanel, "");
        // Captions drop "WW" from the enum name, so WWMaxNumAdd reads "MaxNumAdd" and WWStart
        // reads "Start".
        foreach (Btn action in new[] { Btn.WWMapPre, Btn.WWMapNext, Btn.WWMaxNumSub, Btn.WWMaxNumAdd, Btn.WWMaxTimeSub, Btn.WWMaxTimeAdd, Btn.WWStart, Btn.WWRoomCreateBack })
            Button<MapSelectButtonEvent>(director.mRoomCreatePanel, action, action.ToString().Replace("WW", ""));

        director.mRoomScrollViewRoot = Obj("RoomScrollView");
        // The room list root, its draggable view camera and the entry prefab all go to
        // connectMenu, which lives on the room choice panel rather than in the scroll view.
        director.connectMenu.roomListRoot = Obj("RoomList", director.mRoomScrollViewRoot);
        GameObject viewCamera = Obj("View Camera", director.mRoomScrollViewRoot);
        viewCamera.AddComponent<Camera>();
        director.connectMenu.viewCamera = viewCamera.AddComponent<UIDraggableCamera>();
        director.connectMenu.roomInfoPrefab = RoomInfoPrefab();

        director.mUIRootLoading = Obj("LoadingRoot");
        director.mLoadingLabel = Label("LoadingText", director.mUIRootLoading, "Loading...");
        director.mTipsLabel = Label("Tips", director.mUIRootLoading, "");
        director.mTipsLabel.gameObject.AddComponent<RandomTipsShow>();
    }

    /// <summary>One entry of the room list: map name and logo, room name, players, the closed mark.</summary>
    private static GameObject RoomInfoPrefab()
    {
        // Prefab supplies UIDragCamera and UIButton, and the UIButton is read back as selfButton.
        // Every label starts empty except the Closed mark.
        GameObject prefab = Prefab("RoomInfo", typeof(UIDragCamera), typeof(UIButton));
        CNRRoomInfo info = prefab.AddComponent<CNRRoomInfo>();
        info.selfButton = prefab.GetComponent<UIButton>();
        info.mapNameLabel = Label("MapName", prefab, "");
        info.roomNameLabel = Label("RoomName", prefab, "");
        info.PlayerNumberLabel = Label("Players", prefab, "");
        info.mapLogoSprite = Obj("MapLogo", prefab).AddComponent<UISprite>();
        info.notJoinableLogo = Label("Closed", prefab, "Closed").gameObject;
        return prefab;
    }
}
