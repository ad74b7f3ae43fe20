using UnityEngine;

/// <summary>
/// Scene-wide entry point for the more-games actions, reached through mInstance.
/// </summary>
public class UIMoreGameDirector : MonoBehaviour
{
	public static UIMoreGameDirector mInstance;

	private void Awake()
	{
		// If several instances exist, the last one to wake wins.
		mInstance = this;
	}

	private void OnDestroy()
	{
		// Clear only when it still points here, so destroying an older instance never wipes a
		// newer one's reference.
		if (mInstance == this)
		{
			mInstance = null;
		}
	}

	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}

	public void MainMenuBtnPressed()
	{
		// Loading another scene destroys this object, and OnDestroy then clears mInstance.
		Application.LoadLevel("MainMenu");
	}

	public void DownloadCNRFpsBtnPressed()
	{
		string url = "https://play.google.com/store/apps/details?id=com.nortator.minestrikenew";
		// Each link button hands its address to the operating system through OpenURL.
		Application.OpenURL(url);
	}

	public void DownloadJailBreakBtnPressed()
	{
		string url = "https://play.google.com/store/apps/details?id=com.nortator.copsnrobbersJB";
		Application.OpenURL(url);
	}

	public void DownloadSkyHuntingBtnPressed()
	{
        string url = "https://itunes.apple.com/us/app/skyblock-mine-mini-game-block/id849318487?ls=1&mt=8";
		Application.OpenURL(url);
	}

	// Pressed send mail button
	public void SendEmailBtnPressed()
	{
		// A mailto link opens the device's mail app with the subject filled in and an empty body.
		string email = "mailto:support@studio.example?subject=FromSurvivalGames&body=";
		Application.OpenURL(email);
	}
	public void DownloadBlockForceBtnPressed()
	{
		string url = "https://play.google.com/store/apps/details?id=com.velriza.gog";
		Application.OpenURL(url);

	}
	public void DownloadCNRFPS2BtnPressed()
	{
		string url = "https://play.google.com/store/apps/details?id=com.nortator.cnrjb2";
		Application.OpenURL(url);

	}
	public void TWLINK()
	{
		string url = "https://twitter.com/velriza";
		Application.OpenURL(url);

	}
	public void FBLINK()
	{
		string url = "https://www.facebook.com/Velriza/";
		Application.OpenURL(url);

	}

}
