/*
 * Serves as the entry point for the more-games screen. Awake publishes this instance through
 * mInstance, and each public method either returns to the MainMenu scene or hands an external link
 * to Application.OpenURL.
 */
using UnityEngine;

public partial class UIMoreGameDirector : MonoBehaviour
{
    public static UIMoreGameDirector mInstance;

    private void Awake()
    {
        mInstance = this;
    }

    /// <summary>
    /// Clears mInstance only while it still points here, so a newer director registered in Awake is
    /// not wiped when an older one is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    //======================================================

    public void MainMenuBtnPressed()
    {
        Application.LoadLevel("MainMenu");
    }

    public void DownloadCNRFpsBtnPressed()
    {
        string url = "https://itunes.apple.com/app/apple-store/id686365571?pt=1504701&ct=SGMoreGame&mt=8";
        Application.OpenURL(url);
    }

    public void DownloadJailBreakBtnPressed()
    {
        string url = "https://itunes.apple.com/app/apple-store/id714086913?pt=1504701&ct=SGMoreGame&mt=8";
        Application.OpenURL(url);
    }

    public void DownloadSkyHuntingBtnPressed()
    {
        string url = "https://itunes.apple.com/app/apple-store/id849318487?pt=1504701&ct=SGMoreGame&mt=8";
        Application.OpenURL(url);
    }

    public void SendEmailBtnPressed()
    {
        // Opens the mail client through a mailto link with a fixed subject and an empty body.
        string url = ("mailto:joydofeedback@gmail.com?subject=FromSurvivalGames&body=");
        Application.OpenURL(url);
    }

    public void DownloadBlockForceBtnPressed()
    {
        string url = "https://itunes.apple.com/app/apple-store/id868654537?pt=2255502&ct=SGMoreGame&mt=8";
        Application.OpenURL(url);
    }

    public void DownloadCNRFPS2BtnPressed()
    {
        string url = "https://itunes.apple.com/app/cops-n-robbers-2-block-force/id931786467?mt=8";
        Application.OpenURL(url);
    }

    public void DownloadCNRJB2BtnPressed()
    {
        string url = "https://itunes.apple.com/us/app/cops-n-robbers-jail-break/id996802374?l=zh&ls=1&mt=8";
        Application.OpenURL(url);
    }

    public void DownloadPocketMineBtnPressed()
    {
        string url = "https://itunes.apple.com/app/apple-store/id1021178077?pt=2255502&ct=FromSGMoreGames&mt=8";
        Application.OpenURL(url);
    }
}
