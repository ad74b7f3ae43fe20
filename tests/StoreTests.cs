// Jobs 12 and 16-20: AdMob, the skin and theme carousels, the store pages, purchases through the
// billing stand-in (unpaid, or paid by the store below) and the status label, through the Store scene.
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Each test starts the Store scene fresh. Unless a test installs PaidStore, purchases go through
/// the default UnityPurchasing.store, which does not pay.
/// </summary>
public class StoreTests
{
    /// <summary>A store that takes the payment: the test's own switch to paid.</summary>
    private class PaidStore : UnityEngine.Purchasing.Store
    {
        /// <summary>
        /// Calls ProcessPurchase with the product straight away, so the purchase completes inside
        /// the click that asked for it.
        /// </summary>
        protected override void Purchase(IStoreListener buyer, Product product, bool isConfigured)
        {
            buyer.ProcessPurchase(new PurchaseEventArgs(product));
        }
    }

    private static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

    /// <summary>
    /// Loads the Store scene and runs three frames so the pages and model are set up.
    /// </summary>
    private static void StartStore()
    {
        Sim.Start("Store");
        Sim.Run(0.1f);
    }

    [Fact]
    public void TheSkinCarouselWrapsShowsLocksAndEquipsOnlyUnlockedSkins()
    {
        StartStore();
        // The default skin Survivor starts out equipped.
        Assert.Equal("Survivor", Text("SkinPagePanel/SkinName"));
        Assert.Equal("Equipped", Text("SkinPagePanel/SkinSetUnlock/Label"));
        // Left from the first skin wraps to the last one, King, and the model body takes material
        // body_20.
        Shell.Click("SkinPagePanel/LeftSkin");
        Assert.Equal("King", Text("SkinPagePanel/SkinName"));
        Assert.Equal("body_20", GameObject.Find("RoleModel/Body1").GetComponent<Renderer>().material.name);
        // Right twice from King wraps to the first skin and then the second, Hunter. It is locked,
        // so the label reads Unlock, the lock shows and export is disabled.
        Shell.Click("SkinPagePanel/RightSkin");
        Shell.Click("SkinPagePanel/RightSkin");
        Assert.Equal("Hunter", Text("SkinPagePanel/SkinName"));
        Assert.Equal("Unlock", Text("SkinPagePanel/SkinSetUnlock/Label"));
        Assert.True(Sim.Shown("SkinPagePanel/SkinLock"));
        Assert.False(UIStoreDirector.mInstance.exportSkinBtn.isEnabled);

        // Unlock on a locked skin opens the tip and hides the model. The equipped skin is still
        // Skin_1.
        Shell.Click("SkinPagePanel/SkinSetUnlock");
        Assert.Equal("Unlock all skins?", Text("SkinTipPanel/Label"));
        Assert.False(Sim.Shown("RoleModel"));
        Assert.Equal("Skin_1", GrowthManagerKit.GetCurSettedSkinInfo().mName);
        Sim.Run(0.5f);
        // After 15 frames the tip window has moved to y = 640 * 3 / 64 = 30.
        Assert.Equal(new Vector3(0, 640 * 3f / 64f, 0), GameObject.Find("Panel(TipsWindowTop)").transform.localPosition);
        Shell.Click("SkinTipPanel/CloseSkinTip");
        Assert.False(Sim.Shown("SkinTipPanel"));
        Assert.True(Sim.Shown("RoleModel"));

        // Setting the Skin_2 pref and reloading unlocks Hunter, so the same button now equips it
        // and the label reads Equipped.
        PlayerPrefs.SetInt("Skin_2", 1);
        Engine.LoadLevel("Store");
        Sim.Run(0.1f);
        Shell.Click("SkinPagePanel/RightSkin");
        Shell.Click("SkinPagePanel/SkinSetUnlock");
        Assert.Equal("Equipped", Text("SkinPagePanel/SkinSetUnlock/Label"));
        Assert.Equal("Skin_2", GrowthManagerKit.GetCurSettedSkinInfo().mName);
    }

    [Fact]
    public void PagesSwitchPanelsAndSprites()
    {
        StartStore();
        Assert.False(Sim.Shown("Panel(Coins)"));
        // Each page button shows its panel, hides the others and switches its own sprite to the _S
        // name while selected.
        Shell.Click("Image Button(CoinPage)");
        Assert.True(Sim.Shown("Panel(Coins)/Item1"));
        Assert.False(Sim.Shown("SkinPagePanel"));
        Assert.Equal("CoinPageBtn_S", GameObject.Find("Image Button(CoinPage)/Sprite").GetComponent<UISprite>().spriteName);
        Shell.Click("Image Button(SkinPage)");
        Assert.True(Sim.Shown("SkinPagePanel"));
        Assert.Equal("ProfileInfo_S", GameObject.Find("Image Button(SkinPage)").GetComponent<UIImageButton>().normalSprite);

        // The unlock button is hidden on the equipped normal theme. It shows on the locked one,
        // and pressing it opens the coins panel.
        UIStoreDirector.mInstance.EquipPageBtnPressed();
        Assert.True(Sim.Shown("EquipPagePanel"));
        Assert.False(Sim.Shown("EquipPagePanel/UnlockTheme"));
        Shell.Click("EquipPagePanel/RightPack");
        Shell.Click("EquipPagePanel/UnlockTheme");
        Assert.True(Sim.Shown("Panel(Coins)"));

        Shell.Click("SkinPagePanel/RightSkin");
        UIStoreDirector.mInstance.SkinPageBtnPressed();
        Shell.Click("SkinPagePanel/RightSkin");
        Shell.Click("SkinPagePanel/SkinSetUnlock");
        // Get Coins in the skin tip closes the tip and opens the coins panel.
        Shell.Click("SkinTipPanel/GetCoins");
        Assert.True(Sim.Shown("Panel(Coins)"));
        Assert.False(Sim.Shown("SkinTipPanel"));
    }

    [Fact]
    public void TheThemeCarouselWrapsAndEquipsTheTheme()
    {
        StartStore();
        UIStoreDirector.mInstance.EquipPageBtnPressed();
        // The default theme is normal. Left wraps to the locked Christmas theme, which shows the
        // unlock button and makes the equipped sprite transparent.
        Assert.Equal("theme_normal", GameObject.Find("EquipPagePanel/ThemeTexture").GetComponent<UITexture>().mainTexture.name);
        Shell.Click("EquipPagePanel/LeftPack");
        Assert.Equal("theme_christmas", GameObject.Find("EquipPagePanel/ThemeTexture").GetComponent<UITexture>().mainTexture.name);
        Assert.True(Sim.Shown("EquipPagePanel/UnlockTheme"));
        Assert.Equal(0f, UIStoreDirector.mInstance.equippedSprite.alpha);
        // Going back to the equipped theme hides unlock and makes the equipped sprite opaque
        // again.
        Shell.Click("EquipPagePanel/RightPack");
        Assert.False(Sim.Shown("EquipPagePanel/UnlockTheme"));
        Assert.Equal(1f, UIStoreDirector.mInstance.equippedSprite.alpha);

        // The pref unlocks Christmas. Right from normal wraps to it, and equipping it is kept
        // through a reload, with the buy button disabled.
        PlayerPrefs.SetInt("Theme_ThemeChristmas", 1);
        Shell.Click("EquipPagePanel/RightPack");
        Shell.Click("EquipPagePanel/EquipTheme");
        Assert.Equal(CRThemeType.ThemeChristmas, GrowthManagerKit.GetCurTheme());
        Engine.LoadLevel("Store");
        Sim.Run(0.1f);
        Assert.False(UIStoreDirector.mInstance.themeSantaBuyBtn.isEnabled);
        Assert.Equal("theme_christmas", UIStoreDirector.mInstance.themeTextrue.GetComponent<UITexture>().mainTexture.name);
    }

    [Fact]
    public void AnUnpaidPurchaseShowsTheFailureInRedForSixSecondsAndRestoreFindsNothing()
    {
        StartStore();
        Shell.Click("Image Button(CoinPage)");
        // The default store does not pay, so three frames later the status shows the failure text
        // with an empty reason in red, and no coins are added.
        Shell.Click("Panel(Coins)/Item1");
        Sim.Run(0.1f);
        UILabel status = GameObject.Find("StoreRoot/PurchaseStatus").GetComponent<UILabel>();
        Assert.Equal("Purchase failed : ", status.text);
        Assert.Equal(Color.red, status.color);
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        // After 6 s the status is cleared and set back to white.
        Sim.Run(6f);
        Assert.Equal("", status.text);
        Assert.Equal(Color.white, status.color);

        Shell.Click("Image Button(CoinPage)");
        // The theme pack also fails. PurchaseStaus is used as spelled.
        Shell.Click("Panel(Coins)/themepacksanta");
        Assert.Equal(UIStoreDirector.PurchaseStaus.Failed, UIStoreDirector.mInstance.purchaseStaus);
        // Restore prints a successful result but credits nothing.
        Shell.Click("Panel(Coins)/restore");
        Assert.Contains("success = True", Sim.output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void PaidPurchasesCreditCoinsPotionsAndSkinsAndRemoveTheAds()
    {
        // UnityPurchasing.store is static, so PaidStore goes in before the scene starts. The
        // finally block puts back a default store so later tests stay unpaid.
        UnityPurchasing.store = new PaidStore();
        try
        {
            StartStore();
            Assert.True(Sim.Shown("StoreRoot/RemoveAdsTip"));
            Shell.Click("Image Button(CoinPage)");
            Shell.Click("Panel(Coins)/Item1");
            Shell.Click("Panel(Coins)/Item6");
            // Item1 and Item6 together credit 23400 coins. The buys also turn ads off and hide the
            // remove-ads tip.
            Assert.Equal(23400, PlayerPrefs.GetInt("Coins"));
            Assert.False(UserDataController.GetAdMob());
            Assert.False(Sim.Shown("StoreRoot/RemoveAdsTip"));
            Sim.Run(0.1f);
            Assert.Equal("Purchase successful!", Text("StoreRoot/PurchaseStatus"));

            // The big potion pack sets the count label to " x 21", with a leading space.
            Shell.Click("Panel(Coins)/Store_PotionpackBig");
            Assert.Equal(" x 21", Text("Panel(Coins)/PotionNum"));

            UIStoreDirector.mInstance.SkinPageBtnPressed();
            Shell.Click("SkinPagePanel/RightSkin");
            Shell.Click("SkinPagePanel/SkinSetUnlock");
            // The skin pack closes the tip and unlocks more than the shown skin: the next skin
            // reads Set and Skin_20 is enabled.
            Shell.Click("SkinTipPanel/skinpack");
            Assert.False(Sim.Shown("SkinTipPanel"));
            Shell.Click("SkinPagePanel/RightSkin");
            Assert.Equal("Set", Text("SkinPagePanel/SkinSetUnlock/Label"));
            Assert.True(GrowthManagerKit.GetSkinItemInfoByName("Skin_20").mIsEnabled);
        }
        finally
        {
            UnityPurchasing.store = new UnityEngine.Purchasing.Store();
        }
    }

    [Fact]
    public void TheWebViewHidesTheStoreAndADragTurnsTheModel()
    {
        StartStore();
        // The upload web view hides StoreRoot. Closing it restores the store and removes its own
        // close button.
        Shell.Click("SkinPagePanel/SkinUpload");
        Assert.False(Sim.Shown("StoreRoot"));
        Shell.Click("CloseWebView");
        Assert.True(Sim.Shown("StoreRoot"));
        Assert.False(Sim.Shown("CloseWebView"));
        // Export is clicked only to check it runs without throwing.
        Shell.Click("SkinPagePanel/ExportSkin");

        // A drag of -40 turns the model's yaw to 20 degrees, which is half the distance with the
        // sign reversed: -40 * -0.5 = 20.
        Shell.Drag(-40);
        Assert.Equal(20f, GameObject.Find("RoleModel").transform.eulerAngles.y, 2);
    }

    [Fact]
    public void AdMobInitialisesBannersAndInterstitialsUnlessAdsAreRemoved()
    {
        StartStore();
        AdMobAdsController ads = AdMobAdsController.mInstance;
        Assert.Contains("AdMob: initialised", Sim.output.ToString());
        // A second create makes no banner 2, so at most one banner exists. Loading another level
        // destroys it.
        ads.CreateBannerBottomCenter();
        ads.CreateBannerBottomCenter();
        ads.ShowBanner();
        ads.HideBanner();
        ads.ShowInterstisials(1000);
        Assert.Contains("AdMob: banner 1 created, BANNER at LowerCenter", Sim.output.ToString());
        Assert.DoesNotContain("banner 2 created", Sim.output.ToString());
        Assert.Contains("AdMob: banner 1 shown", Sim.output.ToString());
        Assert.Contains("AdMob: banner 1 hidden", Sim.output.ToString());
        Assert.Contains("AdMob: interstitial shown", Sim.output.ToString());
        Engine.LoadLevel("MainMenu");
        Assert.Contains("AdMob: banner 1 destroyed", Sim.output.ToString());

        Sim.Start("Loading");
        // Ads are turned off after Loading and before Store starts. Nothing AdMob-related is
        // printed, not even initialisation, and the remove-ads tip stays hidden.
        UserDataController.SetAdMob(false);
        Engine.LoadLevel("Store");
        Sim.Run(0.1f);
        AdMobAdsController.mInstance.ShowInterstisials(1000);
        Assert.DoesNotContain("AdMob", Sim.output.ToString());
        Assert.False(Sim.Shown("StoreRoot/RemoveAdsTip"));
    }
}
