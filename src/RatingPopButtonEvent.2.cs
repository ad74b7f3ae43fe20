using UnityEngine;

public class RatingPopButtonEvent : MonoBehaviour {
    public enum ButtonName {
        Nil,
        RatingNow,
        RemindLater,
        NeverRemind,
        AcceptTerms,
        ShowAgreement
    }

    public ButtonName buttonName;

    /// <summary>
    /// Every button except ShowAgreement closes its popup and brings back the main menu.
    /// </summary>
    void OnClick() {
        if (!enabled) {
            return;
        }

        switch (buttonName) {
            case ButtonName.RatingNow:     
                // The rating is verified only once.
                if (!UserDataController.HasRatedInAppstore()) {
                    UserDataController.VerifyAppstoreRating();
                }

                MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
                MainMenuDirector.mInstance.RatingPopPanel.SetActive(false);
                
                if (Unibiller.BillingPlatform == Unibill.Impl.BillingPlatform.AmazonAppstore) {
                    Application.OpenURL("https://itunes.apple.com/us/app/survival-games-mine-mini-game/idYOUR_APP_ID?ls=1&mt=8");
                }
                else {
                    Application.OpenURL("https://itunes.apple.com/us/app/survival-games-mine-mini-game/idYOUR_APP_ID?ls=1&mt=8");
                }
                break;
            case ButtonName.RemindLater:     
                MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
                MainMenuDirector.mInstance.RatingPopPanel.SetActive(false);
                break;
            case ButtonName.NeverRemind:     
                MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
                MainMenuDirector.mInstance.RatingPopPanel.SetActive(false);
                // Calls the same VerifyAppstoreRating as RatingNow, but opens no store page.
                UserDataController.VerifyAppstoreRating();
                break;
            case ButtonName.AcceptTerms:     
                MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
                MainMenuDirector.mInstance.TermsPopPanel.SetActive(false);
				// SetIsFirstUseApp pairs with the IsFirstUseApp check in MainMenuDirector.Start
				// that shows the terms.
				UserDataController.SetIsFirstUseApp();
                break;
            case ButtonName.ShowAgreement:     
                MainMenuDirector.mInstance.MainMenuPanel.SetActive(false);
                MainMenuDirector.mInstance.TermsPopPanel.SetActive(true);
                // When the agreement is reopened from the menu, the accept label reads OK instead.
                MainMenuDirector.mInstance.AcceptLabel.GetComponent<UILabel>().text = "OK";
                break;
            default:
                break;
        }
    } 
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
