/*
 * Handles NGUI clicks on the rating, terms and privacy-data buttons. The buttonName set in the
 * inspector picks a branch that toggles panels held by MainMenuDirector.mInstance, updates stored
 * user flags or opens a web page. MainMenuDirector must therefore be alive in the scene whenever
 * one of these buttons is clicked.
 */
using UnityEngine;

public class RatingPopButtonEvent : MonoBehaviour
{
    public enum ButtonName
    {
        Nil,
        RatingNow,
        RemindLater,
        NeverRemind,
        AcceptTerms,
        ShowAgreement,
        AgreeCheckbox,
        PrivacyData,
        ClosePrivacyData,
        CheckUnityData,
        CheckGameData,
        CloseCheckGameData,
        DeleteGameData,
        OpenPrivacyPolicy,
        OpenTermsOfUse,
    }

    public RatingPopButtonEvent.ButtonName buttonName;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    //======================================================

    private void OnClick()
    {
        // A disabled component ignores clicks even when OnClick is still sent to it.
        if (!base.enabled)
        {
            return;
        }

        switch (buttonName)
        {
            case RatingPopButtonEvent.ButtonName.RatingNow:
                //to ratting
                if (!UserDataController.HasRatedInAppstore())
                {
                    UserDataController.VerifyAppstoreRating();
                }
                MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
                MainMenuDirector.mInstance.RatingPopPanel.SetActive(false);
                Application.OpenURL("https://itunes.apple.com/us/app/survival-games-mine-mini-game/id779245518?ls=1&mt=8");
                break;
            case RatingPopButtonEvent.ButtonName.RemindLater:
                MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
                MainMenuDirector.mInstance.RatingPopPanel.SetActive(false);
                break;
            case RatingPopButtonEvent.ButtonName.NeverRemind:
                //never remind again
                MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
                MainMenuDirector.mInstance.RatingPopPanel.SetActive(false);
                // Makes the same VerifyAppstoreRating call as RatingNow but opens no store page.
                UserDataController.VerifyAppstoreRating();
                break;
            case RatingPopButtonEvent.ButtonName.AcceptTerms:
                // Saves any new terms version, closes the terms panel and lets StartToHandle
                // choose between the rating pop-up and the main menu.
                MainMenuDirector.mInstance.GDPROkBtnPressed();
                break;
            case RatingPopButtonEvent.ButtonName.ShowAgreement:
                MainMenuDirector.mInstance.MainMenuPanel.SetActive(false);
                MainMenuDirector.mInstance.TermsPopPanel.SetActive(true);
                // Reopening the terms from the menu pre-ticks the checkbox, so the accept button
                // is enabled at once.
                MainMenuDirector.mInstance.acceptCheckbox.isChecked = true;
                MainMenuDirector.mInstance.acceptBtn.isEnabled = MainMenuDirector.mInstance.acceptCheckbox.isChecked;
                // When the agreement is reopened from the menu, the accept label reads OK instead.
                MainMenuDirector.mInstance.AcceptLabel.GetComponent<UILabel>().text = "OK";
                break;
            case RatingPopButtonEvent.ButtonName.AgreeCheckbox:
                MainMenuDirector.mInstance.acceptBtn.isEnabled = MainMenuDirector.mInstance.acceptCheckbox.isChecked;
                // NeedPopGDPRCanvas reads this stored state, so an unticked box brings the prompt
                // back on the next start even when the version is unchanged.
                UserDataController.SetGDPRToggleStatus(MainMenuDirector.mInstance.acceptCheckbox.isChecked);
                break;
            case RatingPopButtonEvent.ButtonName.PrivacyData:
                MainMenuDirector.mInstance.MainMenuPanel.SetActive(false);
                MainMenuDirector.mInstance.privacyDataPanel.SetActive(true);
                break;
            case RatingPopButtonEvent.ButtonName.ClosePrivacyData:
                MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
                MainMenuDirector.mInstance.privacyDataPanel.SetActive(false);
                break;
            case RatingPopButtonEvent.ButtonName.CheckUnityData:
                DataPrivacyUnityDirector.Instance.OpenDataPrivacyUrl();
                break;
            case RatingPopButtonEvent.ButtonName.CheckGameData:
                MainMenuDirector.mInstance.privacyDataPanel.SetActive(false);
                MainMenuDirector.mInstance.gameDataPanel.SetActive(true);
                break;
            case RatingPopButtonEvent.ButtonName.CloseCheckGameData:
                MainMenuDirector.mInstance.gameDataPanel.SetActive(false);
                MainMenuDirector.mInstance.privacyDataPanel.SetActive(true);
                break;
            case RatingPopButtonEvent.ButtonName.DeleteGameData:
                // Deletes every PlayerPrefs key, then reloads MainMenu so that scene starts again
                // from the cleared prefs.
                PlayerPrefs.DeleteAll();

                Application.LoadLevel("MainMenu");
                break;
            case RatingPopButtonEvent.ButtonName.OpenPrivacyPolicy:
                Application.OpenURL("http://www.velriza.com/en/privacy/index.html");
                break;
            case RatingPopButtonEvent.ButtonName.OpenTermsOfUse:
                Application.OpenURL("http://www.velriza.com/en/terms/termsofuse-sg.html");
                break;
            default:
                break;
        }
    }
}
