// Jobs 1-6: the loading screen, the main menu's user flags, privacy check, terms, privacy, rating
// and recommendation buttons, through the scenes the host builds.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the main menu and loading scenes through the simulated host, which starts a scene with a
/// prefs file and a random seed, runs frames, clicks UI paths and logs URL openings to its output.
/// Each test starts its own scene, sets prefs between loading the Loading scene and loading
/// MainMenu when it needs them in place before the menu runs, and then reads panels, prefs and the
/// director's singleton. Tests that need the terms popup wrap their run in a local web server.
/// Tests that check the rating popup loop over seeds, because whether it appears depends on the
/// seed.
/// </summary>
public class MainMenuTests
{
    /// <summary>
    /// The rating popup can replace the main menu at start-up, depending on the seed, so "the menu
    /// came up" means either panel is shown.
    /// </summary>
    private static bool MenuOrRatingShown() { return Sim.Shown("MainMenuPanel") || Sim.Shown("RatingPopPanel"); }

    /// <summary>
    /// A null prefs file and seed 1 are passed through to the host; the wait ends on whichever
    /// first screen the director picks, menu, rating or terms.
    /// </summary>
    private static void StartMenu(string prefsFile = null, int seed = 1)
    {
        Sim.Start("MainMenu", prefsFile, seed);
        Sim.WaitUntil(() => MenuOrRatingShown() || Sim.Shown("TermsPopPanel"));
    }

    [Fact]
    public void LoadingWaitsTwoSecondsHidesTheBannerAndOpensMainMenu()
    {
        Sim.Start("Loading");
        HeyzapManager.mInstance.ShowBannerAd();
        // After 1.9 s the scene must still be Loading; another 0.2 s, 2.1 s in all, must have
        // moved it to MainMenu, so the switch happens between these two points.
        Sim.Run(1.9f);
        Assert.Equal("Loading", Application.loadedLevelName);
        Sim.Run(0.2f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.False(HeyzapManager.mInstance.isBannerShown);
        Assert.Null(GameObject.Find("Loading"));
    }

    [Fact]
    public void EnteringMainMenuMarksFirstLaunchAsNewUserAndTurnsAdsOffForOldUsers()
    {
        Sim.Start("MainMenu");
        // The defaults of 1 make each assertion meaningful: reading 0 proves the director wrote
        // the key on its first entry, and AdMob keeping its default proves a new user keeps ads
        // on.
        Assert.Equal(0, PlayerPrefs.GetInt("IsFirstUseApp", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("OldUser", 1));
        Assert.Equal(1, PlayerPrefs.GetInt("AdMob", 1));

        // Starting from Loading lets the prefs be set before MainMenu's code runs, so this entry
        // is seen as a returning old user.
        Sim.Start("Loading");
        PlayerPrefs.SetInt("IsFirstUseApp", 0);
        PlayerPrefs.SetInt("OldUser", 1);
        Engine.LoadLevel("MainMenu");
        Assert.Equal(0, PlayerPrefs.GetInt("AdMob", 1));
    }

    [Fact]
    public void TermsOpenWithAcceptDisabledTheCheckboxEnablesItAndASecondStartDoesNotAsk()
    {
        // GetTempFileName creates the file, so it is deleted at once to hand the host a path with
        // no saved prefs, which makes this a first start.
        string prefs = Path.GetTempFileName();
        File.Delete(prefs);
        using (new WwwServer())
        {
            StartMenu(prefs);
            Assert.True(Sim.Shown("TermsPopPanel"));
            Assert.False(Sim.Shown("MainMenuPanel"));
            // With the box unchecked the accept button must do nothing, and the popup stays open.
            Shell.Click("TermsPopPanel/AcceptTerms");
            Assert.True(Sim.Shown("TermsPopPanel"));

            Shell.Click("TermsPopPanel/AgreeCheckbox");
            Assert.True(MainMenuDirector.mInstance.acceptBtn.isEnabled);
            Shell.Click("TermsPopPanel/AcceptTerms");
            Assert.False(Sim.Shown("TermsPopPanel"));
            Assert.True(MenuOrRatingShown());
            // Accepting stores the privacy version "1", which the later second start with the same
            // prefs file reads to skip the popup.
            Assert.Equal("1", PlayerPrefs.GetString("GDPRVersion"));

            StartMenu(prefs);
            Assert.False(Sim.Shown("TermsPopPanel"));
            Assert.True(MenuOrRatingShown());
        }
        File.Delete(prefs);
    }

    /// <summary>
    /// Each row gives the saved privacy version, the saved toggle and whether the popup is
    /// expected: only version "1" saved with the toggle on skips it, while an empty or "0" version,
    /// or "1" with the toggle off, asks again.
    /// </summary>
    [Theory]
    [InlineData("", false, true)]
    [InlineData("1", true, false)]
    [InlineData("1", false, true)]
    [InlineData("0", true, true)]
    public void ThePrivacyVersionDecidesWhetherTheTermsOpen(string savedVersion, bool accepted, bool termsOpen)
    {
        using (new WwwServer())
        {
            Sim.Start("Loading");
            PlayerPrefs.SetString("GDPRVersion", savedVersion);
            PlayerPrefs.SetInt("GDPRToggleStatus", accepted ? 1 : 0);
            Engine.LoadLevel("MainMenu");
            Sim.WaitUntil(() => MenuOrRatingShown() || Sim.Shown("TermsPopPanel"));
            Assert.Equal(termsOpen, Sim.Shown("TermsPopPanel"));
        }
    }

    [Fact]
    public void WithoutAServerTheMenuShowsAndWithoutAnAnswerTheTenSecondFallbackShowsIt()
    {
        // With no local server running, the director still reaches the menu, and the terms popup
        // never appears.
        StartMenu();
        Assert.True(MenuOrRatingShown());
        Assert.False(Sim.Shown("TermsPopPanel"));

        // A server that never answers leaves the director waiting; the menu must still be hidden
        // at 9.9 s and shown by 10.1 s, so the fallback fires at about 10 s.
        using (new WwwServer(answer: false))
        {
            Sim.Start("MainMenu");
            Sim.Run(9.9f);
            Assert.False(MenuOrRatingShown());
            Sim.Run(0.2f);
            Assert.True(MenuOrRatingShown());
        }
    }

    [Fact]
    public void OnlyTheFirstStartToHandleActs()
    {
        // The user leaves for the privacy panel before the 10-second fallback; running 11 s checks
        // that the late fallback does not bring the main menu back over it.
        StartMenu();
        Shell.Click("MainMenuPanel/PrivacyData");
        Sim.Run(11f);
        Assert.False(Sim.Shown("MainMenuPanel"));
        Assert.True(Sim.Shown("PrivacyDataPanel"));
    }

    [Fact]
    public void TheRatingPopUpComesOneStartInFourAtTenLoginsUnlessRated()
    {
        // Counts in how many of 40 seeded starts the rating popup shows for the given login count
        // and rated flag.
        int Pops(int logins, int rated)
        {
            int pops = 0;
            for (int seed = 0; seed < 40; seed++)
            {
                Sim.Start("Loading", null, seed);
                PlayerPrefs.SetInt("LoginCount", logins);
                PlayerPrefs.SetInt("RatedInAppstore", rated);
                Engine.LoadLevel("MainMenu");
                Sim.WaitUntil(MenuOrRatingShown);
                if (Sim.Shown("RatingPopPanel")) pops++;
            }
            return pops;
        }
        // At one start in four, 40 starts expect about 10 pops; 4 to 20 allows for the seeds,
        // while 9 logins or an earlier rating must give none at all.
        Assert.InRange(Pops(10, 0), 4, 20);
        Assert.Equal(0, Pops(9, 0));
        Assert.Equal(0, Pops(10, 1));
    }

    [Fact]
    public void TermsAndPrivacyButtonsSwitchPanelsAndOpenPages()
    {
        StartMenu();
        // Reopening the terms from the menu shows them already accepted: the checkbox is checked
        // and the button reads "OK".
        Shell.Click("MainMenuPanel/ShowAgreement");
        Assert.True(Sim.Shown("TermsPopPanel/AcceptTerms"));
        Assert.True(MainMenuDirector.mInstance.acceptCheckbox.isChecked);
        Assert.Equal("OK", GameObject.Find("TermsPopPanel/AcceptTerms/Label").GetComponent<UILabel>().text);
        Shell.Click("TermsPopPanel/OpenPrivacyPolicy");
        Shell.Click("TermsPopPanel/OpenTermsOfUse");
        Assert.Contains("OpenURL http://www.velriza.com/en/privacy/index.html", Sim.output.ToString());
        Assert.Contains("OpenURL http://www.velriza.com/en/terms/termsofuse-sg.html", Sim.output.ToString());
        // Unchecking both disables the button and saves 0 for the toggle, whose default of 1 in
        // the read shows the write happened.
        Shell.Click("TermsPopPanel/AgreeCheckbox");
        Assert.False(MainMenuDirector.mInstance.acceptBtn.isEnabled);
        Assert.Equal(0, PlayerPrefs.GetInt("GDPRToggleStatus", 1));
        Shell.Click("TermsPopPanel/AgreeCheckbox");
        Shell.Click("TermsPopPanel/AcceptTerms");
        Assert.False(Sim.Shown("TermsPopPanel"));
        Assert.True(Sim.Shown("MainMenuPanel"));

        Shell.Click("MainMenuPanel/PrivacyData");
        Assert.False(Sim.Shown("MainMenuPanel"));
        Shell.Click("PrivacyDataPanel/CheckUnityData");
        Assert.Contains("OpenURL https://unity3d.com/legal/privacy-policy", Sim.output.ToString());
        Shell.Click("PrivacyDataPanel/CheckGameData");
        Assert.True(Sim.Shown("GameDataPanel"));
        Assert.False(Sim.Shown("PrivacyDataPanel"));
        Shell.Click("GameDataPanel/CloseCheckGameData");
        Assert.True(Sim.Shown("PrivacyDataPanel"));
        Shell.Click("PrivacyDataPanel/ClosePrivacyData");
        Assert.True(Sim.Shown("MainMenuPanel"));
        Assert.False(Sim.Shown("PrivacyDataPanel"));
    }

    [Fact]
    public void DeleteGameDataErasesEverythingAndReloadsMainMenu()
    {
        StartMenu();
        // A known privacy version is stored first so that its erasure shows the delete reached all
        // prefs.
        PlayerPrefs.SetString("GDPRVersion", "1");
        MainMenuDirector before = MainMenuDirector.mInstance;
        Shell.Click("MainMenuPanel/PrivacyData");
        Shell.Click("PrivacyDataPanel/CheckGameData");
        Shell.Click("GameDataPanel/DeleteGameData");
        Sim.Run(0.1f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // A different director instance proves the scene really reloaded, not just switched
        // panels.
        Assert.NotSame(before, MainMenuDirector.mInstance);
        Assert.Equal("", PlayerPrefs.GetString("GDPRVersion"));
        // After the wipe, the reload runs as a first launch again and writes OldUser 0, as in the
        // first-launch test.
        Assert.Equal(0, PlayerPrefs.GetInt("OldUser", 1));
    }

    [Fact]
    public void RatingButtonsRecordTheChoiceAndGoBackToTheMenu()
    {
        foreach (string button in new[] { "RatingNow", "RemindLater", "NeverRemind" })
        {
            StartMenu();
            // The rating popup is forced open by hand, because at start-up it only shows for some
            // seeds.
            MainMenuDirector.mInstance.MainMenuPanel.SetActive(false);
            MainMenuDirector.mInstance.RatingPopPanel.SetActive(true);
            Shell.Click("RatingPopPanel/" + button);
            Assert.True(Sim.Shown("MainMenuPanel"));
            Assert.False(Sim.Shown("RatingPopPanel"));
            // Only "RemindLater" leaves the rated flag unset; only "RatingNow" opens the store
            // page.
            Assert.Equal(button != "RemindLater", UserDataController.HasRatedInAppstore());
            Assert.Equal(button == "RatingNow", Sim.output.ToString().Contains("OpenURL https://itunes.apple.com/us/app/survival-games-mine-mini-game/id779245518"));
        }
    }

    [Fact]
    public void RecommendationButtonsGoBackToTheMenuAndDownloadOpensThePage()
    {
        foreach (string button in new[] { "Download", "Close" })
        {
            Sim.Start("MainMenu");
            Shell.Click("RecommendPopPanel/" + button);
            Assert.True(Sim.Shown("MainMenuPanel"));
            Assert.False(Sim.Shown("RecommendPopPanel"));
            // "Download" both saves DownloadRecommend as 1 and opens the page; "Close" does
            // neither.
            Assert.Equal(button == "Download", PlayerPrefs.GetInt("DownloadRecommend") == 1);
            Assert.Equal(button == "Download", Sim.output.ToString().Contains("OpenURL https://itunes.apple.com/us/app/cops-n-robbers-jail-break/id996802374"));
        }
    }
}
