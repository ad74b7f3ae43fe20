/*
 * Routes a tap on a store button to the UIStoreDirector handler that matches the buttonName set on
 * this component. The director is reached through its static mInstance, so one must exist in the
 * scene before a button is tapped.
 */
using UnityEngine;

public class UIStoreBtnEvent : MonoBehaviour {

    /// <summary>
    /// Nil comes first, so it is the value an unset buttonName holds, and a tap on such a button
    /// does nothing.
    /// </summary>
    public enum ButtonName
    {
        Nil,
        LeftSkin,
        RightSkin,
        SkinSetUnlock,
        CloseSkinTip,
        SkinPage,
        CoinPage,
        EquipPage,
        GetCoins,
        LeftPack,
        RightPack,
        UnlockTheme,
        EquipTheme,
        ExportSkin,
        SkinUpload,
        CloseWebView,
    }

    public ButtonName buttonName;

    /// <summary>
    /// Runs when the object receives the OnClick message of a tap, and picks the director call by
    /// buttonName.
    /// </summary>
    void OnClick()
    {
        // Unity's SendMessage still reaches a disabled component, so this check is what makes a
        // disabled button ignore taps.
        if (!enabled)
        {
            return;
        }
        // Every case reads UIStoreDirector.mInstance at tap time; if it is null, the call throws a
        // NullReferenceException.
        switch (buttonName)
        {
            case ButtonName.LeftSkin:
                UIStoreDirector.mInstance.LeftSkinBtnPressed();
                break;
            case ButtonName.RightSkin:
                UIStoreDirector.mInstance.RightSkinBtnPressed();
                break;
            case ButtonName.SkinSetUnlock:
                UIStoreDirector.mInstance.SkinSetUnlockBtnPressed();
                break;
            case ButtonName.CloseSkinTip:
                UIStoreDirector.mInstance.CloseSkinTipBtnPressed();
                break;
            case ButtonName.SkinPage:
                UIStoreDirector.mInstance.SkinPageBtnPressed();
                break;
            case ButtonName.CoinPage:
                UIStoreDirector.mInstance.CoinPageBtnPressed();
                break;
            case ButtonName.EquipPage:
                UIStoreDirector.mInstance.EquipPageBtnPressed();
                break;
            case ButtonName.GetCoins:
                UIStoreDirector.mInstance.GetCoinsBtnPressed();
                break;
            case ButtonName.LeftPack:
                UIStoreDirector.mInstance.LeftPackBtnPressed();
                break;
            case ButtonName.RightPack:
                UIStoreDirector.mInstance.RightPackBtnPressed();
                break;
            case ButtonName.UnlockTheme:
                UIStoreDirector.mInstance.UnlockThemeBtnPressed();
                break;
            case ButtonName.EquipTheme:
                UIStoreDirector.mInstance.EquipThemeBtnPressed();
                break;
            case ButtonName.ExportSkin:
                UIStoreDirector.mInstance.ExportSkinBtnPressed();
                break;
            case ButtonName.SkinUpload:
                UIStoreDirector.mInstance.SkinUploadBtnPressed();
                break;
            case ButtonName.CloseWebView:
                UIStoreDirector.mInstance.CloseWebViewBtnPressed();
                break;
            case ButtonName.Nil:
                break;
            default:
                break;
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
}
