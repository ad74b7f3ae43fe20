/*
 * Handles the recommendation pop-up. Both buttons return to the main menu panel, and Download also
 * records the choice and opens a store page. MainMenuDirector.mInstance must be set when a button
 * is clicked.
 */
using UnityEngine;

public class RecommendPopButtonEvent : MonoBehaviour
{
    public enum ButtonName
    {
        Nil,
        Download,
        Close,
    }

    public RecommendPopButtonEvent.ButtonName buttonName;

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
        // A disabled component ignores clicks.
        if (!base.enabled)
        {
            return;
        }

        // A Nil buttonName matches no case and does nothing.
        switch (buttonName)
        {
            case RecommendPopButtonEvent.ButtonName.Download:
                MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
                MainMenuDirector.mInstance.RecommendPopPanel.SetActive(false);
                UserDataController.VerifyDownloadRecommend();
                Application.OpenURL("https://itunes.apple.com/us/app/cops-n-robbers-jail-break/id996802374?l=zh&ls=1&mt=8");
                break;
            case RecommendPopButtonEvent.ButtonName.Close:
                MainMenuDirector.mInstance.MainMenuPanel.SetActive(true);
                MainMenuDirector.mInstance.RecommendPopPanel.SetActive(false);
                break;
        }
    }
}
