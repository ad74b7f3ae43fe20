/*
 * Routes clicks on the more-games screen to UIMoreGameDirector.mInstance, with one director method
 * for each buttonName value; Nil does nothing. Unlike the other button scripts here, it does not
 * check whether the component is enabled. The director must be in the scene, since it clears
 * mInstance when destroyed.
 */
using UnityEngine;

public class UIMoreGameBtnEvent : MonoBehaviour
{
    public enum ButtonName
    {
        Nil,
        MainMenu,
        DownloadCNRFps,
        SendEmail,
        DownloadJailBreak,
        DownloadSkyHunting,
        DownloadBlockForce,
        DownloadCNRFPS2,
        DownloadCNRJB2,
        DownloadPocketMine,
        TW,
        FB,
    }

    public UIMoreGameBtnEvent.ButtonName buttonName;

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
        // Each case only forwards the call, so adding a button needs an enum value, a case here
        // and a matching director method.
        switch (buttonName)
        {
            case UIMoreGameBtnEvent.ButtonName.MainMenu:
                UIMoreGameDirector.mInstance.MainMenuBtnPressed();
                break;
            case UIMoreGameBtnEvent.ButtonName.DownloadCNRFps:
                UIMoreGameDirector.mInstance.DownloadCNRFpsBtnPressed();
                break;
            case UIMoreGameBtnEvent.ButtonName.SendEmail:
                UIMoreGameDirector.mInstance.SendEmailBtnPressed();
                break;
            case UIMoreGameBtnEvent.ButtonName.DownloadJailBreak:
                UIMoreGameDirector.mInstance.DownloadJailBreakBtnPressed();
                break;
            case UIMoreGameBtnEvent.ButtonName.DownloadSkyHunting:
                UIMoreGameDirector.mInstance.DownloadSkyHuntingBtnPressed();
                break;
            case UIMoreGameBtnEvent.ButtonName.DownloadBlockForce:
                UIMoreGameDirector.mInstance.DownloadBlockForceBtnPressed();
                break;
            case UIMoreGameBtnEvent.ButtonName.DownloadCNRFPS2:
                UIMoreGameDirector.mInstance.DownloadCNRFPS2BtnPressed();
                break;
            case UIMoreGameBtnEvent.ButtonName.DownloadCNRJB2:
                UIMoreGameDirector.mInstance.DownloadCNRJB2BtnPressed();
                break;
            case UIMoreGameBtnEvent.ButtonName.DownloadPocketMine:
                UIMoreGameDirector.mInstance.DownloadPocketMineBtnPressed();
                break;
            case UIMoreGameBtnEvent.ButtonName.TW:
                UIMoreGameDirector.mInstance.TWLINK();
                break;
            case UIMoreGameBtnEvent.ButtonName.FB:
                UIMoreGameDirector.mInstance.FBLINK();
                break;
            default:
                break;
        }
    }
}
