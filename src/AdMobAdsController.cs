using System;
using UnityEngine;

public class AdMobAdsController : MonoBehaviour
{
	private const string MY_BANNERS_AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000";

	private const string MY_INTERSTISIALS_AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000";

	/// <summary>
	/// Awake sets this and OnDestroy clears it, so other code reaches the live controller through
	/// this field; if several instances exist, the last one to wake replaces it.
	/// </summary>
	public static AdMobAdsController mInstance;
    private GoogleMobileAdBanner banner1;
    private GoogleMobileAdBanner banner2;

	/// <summary>
	/// Set true by OnInterstisialsLoaded and reset to false by OnInterstisialsOpen.
	/// </summary>
	private bool IsInterstisialsAdReady;

	private void Awake()
	{
		AdMobAdsController.mInstance = this;
	}

	private void OnDestroy()
	{
        B1Destroy();
		AdMobAdsController.mInstance = null;
	}

	private void Start()
	{
		// When GetAdMob() is false, Start returns before Init, so neither the SDK setup nor the UI
		// adjustments below happen.
		if (!UserDataController.GetAdMob())
		{
			return;
		}
		GoogleMobileAd.Init();
		
		GoogleMobileAd.SetGender(GoogleGender.Male);
		GoogleMobileAd.AddKeyword("game");
		GoogleMobileAd.SetBirthday(2010, AndroidMonth.MARCH, 18);
        GoogleMobileAd.TagForChildDirectedTreatment(false);
		// Both directors are null-checked because either may be missing from the current scene.
		if (UIMenuDirector.mInstance != null) {
			UIMenuDirector.mInstance.MovePositionForBanner();
		}
		
		if(UIStoreDirector.mInstance!= null) {
			UIStoreDirector.mInstance.RemoveTipSetting();
		} 
	}

	public void StartInterstitialAd()
	{
		GoogleMobileAd.StartInterstitialAd();
	}

	private void LoadInterstitialAd()
	{
		GoogleMobileAd.LoadInterstitialAd();
	}

	private void ShowInterstitialAd()
	{
		GoogleMobileAd.ShowInterstitialAd();
	}

	private void CreateBannerCustomPos()
	{
		this.banner1 = GoogleMobileAd.CreateAdBanner(300,100,GADBannerSize.SMART_BANNER);
	}

	private void CreateBannerUpperLeft()
	{
		this.banner1 = GoogleMobileAd.CreateAdBanner(TextAnchor.UpperLeft, GADBannerSize.SMART_BANNER);
	}

	private void CreateBannerUpperCneter()
	{
		this.banner1 = GoogleMobileAd.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.BANNER);
	}

	public void CreateBannerBottomCenter()
	{
        // A banner is created only when none exists, so repeated calls keep the current one;
        // B1Destroy resets the field to allow a new one.
        if(banner1 == null) {
            // For example, a 2560-pixel-wide screen gets LEADERBOARD, while 1920 or exactly 2400
            // gets BANNER.
            if (Screen.width > 2400) {
                banner1 = GoogleMobileAd.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.LEADERBOARD);
            }
            else {
                banner1 = GoogleMobileAd.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER);
            }
        }
	}

	private void B1Hide()
	{
		this.banner1.Hide();
	}

	private void B1Show()
	{
		this.banner1.Show();
	}

	private void B1Refresh()
	{
		this.banner1.Refresh();
	}

	private void B1Destroy()
	{
        if (banner1 != null) {
            GoogleMobileAd.DestroyBanner(banner1.id);
        }
		// The field is cleared even when no banner existed, so it is always null after this runs.
		banner1 = null;
	}

	private void OnInterstisialsLoaded()
	{
		this.IsInterstisialsAdReady = true;
	}

	private void OnInterstisialsOpen()
	{
		this.IsInterstisialsAdReady = false;
	}

	public void ShowBanner()
	{
		if (!UserDataController.GetAdMob())
		{
			return;
		}
		// With a menu director present, the banner is shown only outside chat; with no director it
		// is always shown.
		if (UIMenuDirector.mInstance != null) {
			if (!UIMenuDirector.mInstance.isChat) {
				B1Show();
                Debug.Log("chatshow");
			}
		}
		else {
            Debug.Log("nomarl");
            B1Show();
		}
	}

	public void HideBanner()
	{
		if (!UserDataController.GetAdMob())
		{
			return;
		}
		this.B1Hide();
	}

	public void ShowInterstisials(int rate)
	{
		// Range(0, 1000) on ints yields 0 to 999, so rate is per mille: 250 shows about a quarter
		// of the time, 0 never, and 1000 or more always, provided GetAdMob() is true.
		if (UnityEngine.Random.Range(0, 1000) < rate && UserDataController.GetAdMob())
		{
			this.StartInterstitialAd();
		}
	}
}
