// Stand-in for the ad network behind the game's HeyzapManager: it keeps the banner shown or hidden
// and shows an interstitial at a percent chance, printing each. No ad is fetched.
using UnityEngine;

public class HeyzapManager : MonoBehaviour
{
    public static HeyzapManager mInstance;

    public bool isBannerShown;

    private void Awake()
    {
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy()
    {
        if (mInstance == this) mInstance = null;
    }

    public void ShowBannerAd()
    {
        isBannerShown = true;
        Debug.Log("Ad: banner shown");
    }

    public void HideBannerAd()
    {
        if (isBannerShown) Debug.Log("Ad: banner hidden");
        isBannerShown = false;
    }

    public void ShowInterstitialAd(int rate)
    {
        if (Random.Range(0, 100) < rate) Debug.Log("Ad: interstitial shown");
    }

    public override string Describe() { return isBannerShown ? "banner ad shown" : "banner ad hidden"; }
}
