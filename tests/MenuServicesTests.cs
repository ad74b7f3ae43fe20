// Jobs 7-15: the main menu's input boxes, slider, follow rewards, sounds and interstitials, Game
// Center, video, layout helpers and the more-games screen, through the scenes the host builds.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test begins with Sim.Start, which resets the engine, prefs, random seed and captured
/// output. The tests check results only through the scene graph (objects found by path),
/// PlayerPrefs and the printed output.
/// </summary>
public class MenuServicesTests
{
    /// <summary>
    /// Loads MainMenu and steps zero-length frames until the panel exists. It then runs three 1/30
    /// s frames so the panel's start-up code has filled its boxes and slider before a test reads
    /// them.
    /// </summary>
    private static void StartMenu()
    {
        Sim.Start("MainMenu");
        Sim.WaitUntil(() => Sim.Shown("MainMenuPanel"));
        Sim.Run(0.1f);
    }

    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object, so this throws when the label
    /// is not shown.
    /// </summary>
    private static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

    [Fact]
    public void TypedNamesLoseTheirUnderscoresAreSavedAndShownBack()
    {
        StartMenu();
        // With empty prefs, the nickname box starts at the default "New Player".
        Assert.Equal("New Player", Text("MainMenuPanel/NickNameInput"));
        // Underscores are dropped from typed text before it is saved, as the asserts below show:
        // "Bob_the_great" is stored as "Bobthegreat" and "my_room" as "myroom".
        Shell.Type("MainMenuPanel/NickNameInput Bob_the_great");
        Shell.Type("MainMenuPanel/RoomNameInput my_room");
        Sim.Run(0.1f);
        Assert.Equal("Bobthegreat", UserDataController.GetMyNickName());
        // The same nickname is also written under the LocalMultiplayerNickName key.
        Assert.Equal("Bobthegreat", PlayerPrefs.GetString("LocalMultiplayerNickName"));
        Assert.Equal("myroom", UserDataController.GetMyRoomName());

        // Typing only "_" leaves an empty name once underscores are stripped. The box still shows
        // "myroom", so an empty result does not replace the saved room name.
        Shell.Type("MainMenuPanel/RoomNameInput _");
        Sim.Run(0.1f);
        Assert.Equal("myroom", Text("MainMenuPanel/RoomNameInput"));
        // Loading the level directly keeps PlayerPrefs, so both boxes must come back with the
        // saved values.
        Engine.LoadLevel("MainMenu");
        Sim.WaitUntil(() => Sim.Shown("MainMenuPanel"));
        Sim.Run(0.1f);
        Assert.Equal("Bobthegreat", Text("MainMenuPanel/NickNameInput"));
        Assert.Equal("myroom", Text("MainMenuPanel/RoomNameInput"));
    }

    [Fact]
    public void TheSliderShowsTheSavedSensitivity()
    {
        StartMenu();
        // With no saved value, the slider shows sensitivity 3.2 mapped by (s - 1) / 6, which takes
        // 1..7 onto 0..1: (3.2 - 1) / 6 ≈ 0.367, compared to three decimals.
        Assert.Equal((3.2f - 1f) / 6f, GameObject.Find("MainMenuPanel/SensitivitySlider").GetComponent<UISlider>().sliderValue, 3);
        // The pref is stored as a string. Three frames later the slider reads (7 - 1) / 6 = 1, so
        // it re-reads the pref while running, not only at start.
        PlayerPrefs.SetString("Sensitivity", "7");
        Sim.Run(0.1f);
        Assert.Equal(1f, GameObject.Find("MainMenuPanel/SensitivitySlider").GetComponent<UISlider>().sliderValue, 3);
    }

    [Fact]
    public void EachFollowButtonPaysThreeHundredCoinsOnceAndHides()
    {
        StartMenu();
        Shell.Click("TopLeftNode/FollowFacebook");
        Shell.Click("TopLeftNode/FollowTwitter");
        // Each button pays 300 coins: 0 + 300 + 300 = 600.
        Assert.Equal(600, PlayerPrefs.GetInt("Coins"));
        // Opening a page shows up only as an "OpenURL" line in the captured output.
        Assert.Contains("OpenURL https://www.facebook.com/pages/Velriza/793167634062340", Sim.output.ToString());
        Assert.Contains("OpenURL https://twitter.com/velriza", Sim.output.ToString());
        Assert.False(Sim.Shown("TopLeftNode/FollowFacebook"));

        // After a reload, both buttons stay hidden, so the paid state is kept in prefs.
        Engine.LoadLevel("MainMenu");
        Sim.Run(0.1f);
        Assert.False(Sim.Shown("TopLeftNode/FollowFacebook"));
        Assert.False(Sim.Shown("TopLeftNode/FollowTwitter"));
        // Transform.Find reaches the inactive button, which GameObject.Find cannot. Sending
        // OnClick to it directly still pays nothing, and coins stay at 600.
        GameObject.Find("TopLeftNode").transform.Find("FollowFacebook").gameObject.SendMessage("OnClick");
        Assert.Equal(600, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void MenuSoundsPlayAtRandomAndInterstitialsShowSometimes()
    {
        StartMenu();
        // 20 s is 600 frames, long enough for at least one menu sound to be picked.
        Sim.Run(20f);
        Assert.Matches("Sound: menu_sound_[123]", Sim.output.ToString());

        int shown = 0;
        // Fifty fresh starts with seeds 0 to 49 count how many show an interstitial. The fixed
        // seeds make the count repeatable, and 3 to 20 out of 50 shows the ad comes by chance, not
        // on every start.
        for (int seed = 0; seed < 50; seed++)
        {
            Sim.Start("MainMenu", null, seed);
            if (Sim.output.ToString().Contains("Ad: interstitial shown")) shown++;
        }
        Assert.InRange(shown, 3, 20);
    }

    [Fact]
    public void GameCenterSignsInAndReportsTheVictoriesOnce()
    {
        Sim.Start("Loading");
        // The victory count is set after Loading and before MainMenu starts, so the menu reads 7.
        PlayerPrefs.SetInt("VictoryRoundNum", 7);
        Engine.LoadLevel("MainMenu");
        Sim.Run(1f);
        Assert.Contains("Game Center: local player signed in", Sim.output.ToString());
        Sim.Run(10f);
        // Assert.Single over ten more seconds of frames shows the score is reported exactly once.
        Assert.Single(Regex.Matches(Sim.output.ToString(), "Game Center: score 7 reported to com.nortator.survivalgames.victorynum"));
    }

    [Fact]
    public void VideoRecordingShowsTheTipUntilTheVideoIsShared()
    {
        StartMenu();
        // The controller is captured before recording so that Assert.Same can later prove it
        // survives a level load.
        EveryplayController video = EveryplayController.mInstance;
        Assert.True(Sim.Shown("BottomRightNode/VideoButton"));
        Assert.False(Sim.Shown("BottomRightNode/VideoButton/VideoTip"));
        // With the face camera on, the first press starts recording and a face-cam session, and
        // the second press marks it finished. Turning the face camera off ends the session.
        video.FaceCameraSet(true);
        video.RecordingBtnPressed();
        Assert.True(video.isRecording);
        Assert.True(Everyplay.FaceCamIsSessionRunning());
        video.RecordingBtnPressed();
        Assert.True(video.isRecordingFinished);
        video.FaceCameraSet(false);
        Assert.False(Everyplay.FaceCamIsSessionRunning());

        // After the reload, the same controller with a finished recording makes the tip appear
        // under the video button.
        Engine.LoadLevel("MainMenu");
        Sim.Run(0.1f);
        Assert.Same(video, EveryplayController.mInstance);
        Assert.True(Sim.Shown("BottomRightNode/VideoButton/VideoTip"));
        // The first click clears the tip and the finished flag; the second click opens the video
        // page and asks for face-cam permission.
        Shell.Click("BottomRightNode/VideoButton");
        Assert.False(Sim.Shown("BottomRightNode/VideoButton/VideoTip"));
        Assert.False(video.isRecordingFinished);
        Shell.Click("BottomRightNode/VideoButton");
        Assert.Contains("Video: the video page is shown", Sim.output.ToString());
        Assert.Contains("Video: face-cam permission granted", Sim.output.ToString());
    }

    [Fact]
    public void LayoutHelpersMoveTheCornersOnlyOnA2436WideScreen()
    {
        // Screen.width is not reset by Sim.Start. The finally block puts back 1136 even if an
        // assert fails, so later tests run at the normal width.
        try
        {
            Screen.width = 2436;
            StartMenu();
            // Only at width 2436 is top-left shifted right by 0.025, bottom-right moved by
            // (-0.025, 0.03) and the panel's x-scale set to 0.9.
            Assert.Equal(new Vector3(0.025f, 0, 0), GameObject.Find("TopLeftNode").transform.localPosition);
            Assert.Equal(new Vector3(-0.025f, 0.03f, 0), GameObject.Find("BottomRightNode").transform.localPosition);
            Assert.Equal(new Vector3(0.9f, 1, 1), GameObject.Find("MainMenuPanel").transform.localScale);
        }
        finally
        {
            Screen.width = 1136;
        }
        // At 1136, the same nodes keep a zero offset and unit scale.
        StartMenu();
        Assert.Equal(Vector3.zero, GameObject.Find("TopLeftNode").transform.localPosition);
        Assert.Equal(Vector3.one, GameObject.Find("MainMenuPanel").transform.localScale);

        // Doubling the root's x-scale makes the video button's x-scale 1 / 2 = 0.5 after one
        // second, so the helper cancels the root scale. The camera yaw ends at 2.2 degrees.
        GameObject.Find("UIRoot").transform.localScale = new Vector3(2, 1, 1);
        Sim.Run(1f);
        Assert.Equal(0.5f, GameObject.Find("BottomRightNode/VideoButton").transform.localScale.x, 3);
        Assert.Equal(2.2f, GameObject.Find("Main Camera").transform.eulerAngles.y, 1);
        // Called directly so that any exception fails the test, since Sim.Start turns
        // ThrowExceptions on.
        AssetsUnloadAuto.UnloadAssetsMyself();
    }

    [Fact]
    public void MoreGameButtonsOpenTheirPagesAndMainMenuGoesBack()
    {
        Sim.Start("MoreGame");
        // The buttons are clicked in a fixed order, and the expected addresses are listed in that
        // same order.
        foreach (UIMoreGameBtnEvent.ButtonName name in new[] { UIMoreGameBtnEvent.ButtonName.SendEmail, UIMoreGameBtnEvent.ButtonName.DownloadPocketMine, UIMoreGameBtnEvent.ButtonName.TW, UIMoreGameBtnEvent.ButtonName.FB })
            Shell.Click("MoreGamePanel/" + name);
        // Keeps only OpenURL lines. Substring(8) drops "OpenURL " and splitting at '?' drops any
        // query, so only the base address is compared.
        string[] opened = Sim.output.ToString().Split('\n').Where(l => l.StartsWith("OpenURL")).ToArray();
        Assert.Equal(new[] { "mailto:joydofeedback@gmail.com", "https://itunes.apple.com/app/apple-store/id1021178077", "https://twitter.com/velriza", "https://www.facebook.com/Velriza/" },
            opened.Select(l => l.Substring(8).Split('?')[0].Trim()));
        // The MainMenu button loads that level within three frames.
        Shell.Click("MoreGamePanel/MainMenu");
        Sim.Run(0.1f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
