using UnityEngine;

/// <summary>
/// Button handler for the more-games screen. buttonName picks which UIMoreGameDirector action runs.
/// </summary>
public class UIMoreGameBtnEvent : MonoBehaviour
{
	/// <summary>
	/// Serialized as an integer, so keep member order fixed once buttons are configured.
	/// </summary>
	public enum ButtonName
	{
		Nil = 0,
		MainMenu,
		DownloadCNRFps,
		SendEmail,
		DownloadJailBreak,
		DownloadSkyHunting,
		DownloadBlockForce,
		DownloadCNRFPS2,
		TW,
		FB
	};

	public ButtonName buttonName;

	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void OnClick()
	{
		// Needs a UIMoreGameDirector in the scene, whose Awake sets mInstance. Without it, every
		// case except the default throws.
		switch (buttonName)
		{
			case ButtonName.MainMenu:
				{
					UIMoreGameDirector.mInstance.MainMenuBtnPressed();
					break;
				}
			case ButtonName.DownloadCNRFps:
				{
					UIMoreGameDirector.mInstance.DownloadCNRFpsBtnPressed();
					break;
				}
			case ButtonName.SendEmail:
				{
					UIMoreGameDirector.mInstance.SendEmailBtnPressed();
					break;
				}
			case ButtonName.DownloadJailBreak:
				{
					UIMoreGameDirector.mInstance.DownloadJailBreakBtnPressed();
					break;
				}
			case ButtonName.DownloadSkyHunting:
				{
					UIMoreGameDirector.mInstance.DownloadSkyHuntingBtnPressed();
					break;
				}
			case ButtonName.DownloadBlockForce:
				{
					UIMoreGameDirector.mInstance.DownloadBlockForceBtnPressed();
					break;
				}
			case ButtonName.DownloadCNRFPS2:
				{
					UIMoreGameDirector.mInstance.DownloadCNRFPS2BtnPressed();
					break;
				}
			case ButtonName.FB:
				{
					UIMoreGameDirector.mInstance.FBLINK();
					break;
				}
			case ButtonName.TW:
				{
					UIMoreGameDirector.mInstance.TWLINK();
					break;
				}
			default:
				{
					break;
				}

		}
	}
}
