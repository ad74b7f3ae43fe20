/*
 * Turns a UI button click into a store action chosen in the inspector through buttonName. OnClick
 * maps each purchase value to a product id and passes it to Purchaser.mInstance.BuyItem, or calls
 * RestoredEvent for restore; Nil and unlisted values do nothing.
 */
using UnityEngine;

public class PurchaserButtonEvent : MonoBehaviour
{
    /// <summary>
    /// Item1 to Item6 map in order to the 1000, 2100, 3150, 5300, 11000 and 22400 coin bundles.
    /// </summary>
    public enum ButtonName
    {
        Nil,
        Item1,
        Item2,
        Item3,
        Item4,
        Item5,
        Item6,
        Store_PotionpackBig,
        Store_PotionpackSmall,
        themepacksanta,
        themepackpirate,
        restore,
        skinpack,
    }

    public ButtonName buttonName;

    /// <summary>
    /// Depends on Purchaser.mInstance being set by Purchaser's Awake before any click; a click on
    /// Item4, for example, buys com.survivalgames.coins5300.
    /// </summary>
    void OnClick()
    {
        switch (buttonName)
        {
            case ButtonName.Item1:
                Purchaser.mInstance.BuyItem("com.survivalgames.coins1000");
                break;
            case ButtonName.Item2:
                Purchaser.mInstance.BuyItem("com.survivalgames.coins2100");
                break;
            case ButtonName.Item3:
                Purchaser.mInstance.BuyItem("com.survivalgames.coins3150");
                break;
            case ButtonName.Item4:
                Purchaser.mInstance.BuyItem("com.survivalgames.coins5300");
                break;
            case ButtonName.Item5:
                Purchaser.mInstance.BuyItem("com.survivalgames.coins11000");
                break;
            case ButtonName.Item6:
                Purchaser.mInstance.BuyItem("com.survivalgames.coins22400");
                break;
            case ButtonName.Store_PotionpackBig:
                Purchaser.mInstance.BuyItem("com.survivalgames.potionpackbig");
                break;
            case ButtonName.Store_PotionpackSmall:
                Purchaser.mInstance.BuyItem("com.survivalgames.potionpacksmall");
                break;
            case ButtonName.themepacksanta:
                Purchaser.mInstance.BuyItem("com.survivalgames.themepacksanta");
                break;
            case ButtonName.themepackpirate:
                Purchaser.mInstance.BuyItem("com.survivalgames.themepackpirate");
                break;
            case ButtonName.skinpack:
                Purchaser.mInstance.BuyItem("com.survivalgames.skinpack");
                break;
            // Restore does not go through BuyItem, so the store status is not set to processing.
            case ButtonName.restore:
                Purchaser.mInstance.RestoredEvent();
                break;
            default:
                break;
        }
    }
}
