// Stand-in for the AdMob plug-in (GoogleMobileAd): initialisation, targeting, banners and the
// interstitial keep their state and print what the ad network would show; no ad is fetched.
// The month and banner size are the game's own enums (AndroidMonth, GADBannerSize), taken as Enum.
using System;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;

public enum GoogleGender { Unknown, Male, Female }

public interface GoogleMobileAdBanner
{
    int id { get; }
    void Show();
    void Hide();
    void Refresh();
}

public static class GoogleMobileAd
{
    private sealed class Banner : GoogleMobileAdBanner
    {
        private readonly string where;

        public Banner(int id, string where) { this.id = id; this.where = where; }

        public int id { get; }

        public void Show() { Debug.Log("AdMob: banner " + id + " shown " + where); }

        public void Hide() { Debug.Log("AdMob: banner " + id + " hidden"); }

        public void Refresh() { Debug.Log("AdMob: banner " + id + " refreshed"); }
    }

    private static readonly Dictionary<int, Banner> banners = new Dictionary<int, Banner>();
    private static int lastBannerId;
    private static bool isInterstitialLoaded;

    public static void Init() { Debug.Log("AdMob: initialised"); }

    public static void SetGender(GoogleGender gender) { }

    public static void AddKeyword(string keyword) { }

    public static void SetBirthday(int year, Enum month, int day) { }

    public static void TagForChildDirectedTreatment(bool isChildDirected) { }

    public static GoogleMobileAdBanner CreateAdBanner(int x, int y, Enum size) { return Create(size + " at (" + x + ", " + y + ")"); }

    public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, Enum size) { return Create(size + " at " + anchor); }

    private static GoogleMobileAdBanner Create(string where)
    {
        Banner banner = new Banner(++lastBannerId, where);
        banners[banner.id] = banner;
        Debug.Log("AdMob: banner " + banner.id + " created, " + where);
        return banner;
    }

    public static void DestroyBanner(int id)
    {
        if (banners.Remove(id)) Debug.Log("AdMob: banner " + id + " destroyed");
    }

    public static void LoadInterstitialAd()
    {
        isInterstitialLoaded = true;
        Debug.Log("AdMob: interstitial loaded");
    }

    public static void ShowInterstitialAd()
    {
        if (!isInterstitialLoaded) return;
        isInterstitialLoaded = false;
        Debug.Log("AdMob: interstitial shown");
    }

    /// <summary>Loads an interstitial and shows it once loaded.</summary>
    public static void StartInterstitialAd()
    {
        LoadInterstitialAd();
        ShowInterstitialAd();
    }
}
