// The Store scene: the objects UIStoreDirector finds by name or holds in fields, a button for each
// store action, the purchase buttons, the status label and the role model with its skin materials.
using UnityEngine;

public static partial class Scenes
{
    private static void Store()
    {
        // Called first so a store started directly still gets the ad object.
        AdNetwork();
        GameObject camera = Obj("Main Camera");
        // The camera is tagged MainCamera, the tag Unity's Camera.main looks for, and it is given
        // a real Camera component.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Obj("Purchaser").AddComponent<Purchaser>();
        UIStoreDirector store = Obj("UIStoreDirector").AddComponent<UIStoreDirector>();
        // Both scroll-view cameras are bare objects held only in director fields.
        store.scrollViewCamera = Obj("ScrollViewCamera");
        store.coinScrollViewCamera = Obj("CoinScrollViewCamera");
        store.rootPanel = Obj("StoreRoot");
        PageButton("Image Button(SkinPage)", store.rootPanel, UIStoreBtnEvent.ButtonName.SkinPage, "ProfileInfo");
        PageButton("Image Button(CoinPage)", store.rootPanel, UIStoreBtnEvent.ButtonName.CoinPage, "CoinPageBtn");
        // Of the three page buttons, only the equip page button is kept in a field; the other two
        // are reached by their names.
        store.equipPageBtn = PageButton("Image Button(EquipPage)", store.rootPanel, UIStoreBtnEvent.ButtonName.EquipPage, "ThemePageBtn");
        Obj("Sprite (ToolBlackStrip)", store.rootPanel).AddComponent<UISprite>().spriteName = "ToolBlackStrip";
        Obj("View UI", store.rootPanel);
        store.removeAdsTip = Label("RemoveAdsTip", store.rootPanel, "Any purchase removes the ads").gameObject;
        // The status label starts empty, and the status component sits on the same object as the
        // label.
        Label("PurchaseStatus", store.rootPanel, "").gameObject.AddComponent<PuchaseStausLabel>();

        // The skin page is created active while the equip page below is inactive, so the skin page
        // is the one shown first.
        store.skinPagePanel = Obj("SkinPagePanel", store.rootPanel);
        store.skinDisNameLabel = Label("SkinName", store.skinPagePanel, "");
        store.skinPriceLabel = Label("SkinPrice", store.skinPagePanel, "");
        store.skinLockSprite = Obj("SkinLock", store.skinPagePanel);
        store.skinLockSprite.AddComponent<UISprite>().spriteName = "Lock";
        Button<UIStoreBtnEvent>(store.skinPagePanel, UIStoreBtnEvent.ButtonName.LeftSkin, "<");
        Button<UIStoreBtnEvent>(store.skinPagePanel, UIStoreBtnEvent.ButtonName.RightSkin, ">");
        // With a null caption, the unlock button's text lives in a child named Label, held as
        // skinSetUnlockLabel and starting empty.
        store.setUnlockBtn = Button<UIStoreBtnEvent>(store.skinPagePanel, UIStoreBtnEvent.ButtonName.SkinSetUnlock, null).AddComponent<UIImageButton>();
        store.skinSetUnlockLabel = Label("Label", store.setUnlockBtn.gameObject, "");
        store.exportSkinBtn = Button<UIStoreBtnEvent>(store.skinPagePanel, UIStoreBtnEvent.ButtonName.ExportSkin, "Export skin").AddComponent<UIImageButton>();
        Button<UIStoreBtnEvent>(store.skinPagePanel, UIStoreBtnEvent.ButtonName.SkinUpload, "Upload skin");

        GameObject coins = Obj("Panel(Coins)", store.rootPanel);
        Obj("View UI(Coins)", store.rootPanel);
        string[] coinPacks = { "1000", "2100", "3150", "5300", "11000", "22400" };
        for (int i = 0; i < coinPacks.Length; i++)
            Button<PurchaserButtonEvent>(coins, PurchaserButtonEvent.ButtonName.Item1 + i, coinPacks[i] + " coins");
        Button<PurchaserButtonEvent>(coins, PurchaserButtonEvent.ButtonName.restore, "Restore purchases");
        store.themeSantaBuyBtn = Button<PurchaserButtonEvent>(coins, PurchaserButtonEvent.ButtonName.themepacksanta, "Christmas theme").AddComponent<UIImageButton>();
        // The Christmas theme button keeps a UIImageButton in a director field and shows the
        // ThemeSanta sprite on a child object.
        Obj("Sprite", store.themeSantaBuyBtn.gameObject).AddComponent<UISprite>().spriteName = "ThemeSanta";
        Button<PurchaserButtonEvent>(coins, PurchaserButtonEvent.ButtonName.themepackpirate, "Pirate theme");
        Button<PurchaserButtonEvent>(coins, PurchaserButtonEvent.ButtonName.Store_PotionpackBig, "18 sprint potions");
        Button<PurchaserButtonEvent>(coins, PurchaserButtonEvent.ButtonName.Store_PotionpackSmall, "5 sprint potions");
        store.themeNumLabel = Label("PotionNum", coins, "");

        store.equipPagePanel = Obj("EquipPagePanel", store.rootPanel, false);
        // The two arrays are built in the same order, so index 0 pairs ThemeNormal with
        // theme_normal and index 1 pairs ThemeChristmas with theme_christmas.
        store.themeAll = new[] { CRThemeType.ThemeNormal, CRThemeType.ThemeChristmas };
        store.themeTextrueArray = new[] { new Texture2D { name = "theme_normal" }, new Texture2D { name = "theme_christmas" } };
        store.themeTextrue = Obj("ThemeTexture", store.equipPagePanel);
        store.themeTextrue.AddComponent<UITexture>();
        Button<UIStoreBtnEvent>(store.equipPagePanel, UIStoreBtnEvent.ButtonName.LeftPack, "<");
        Button<UIStoreBtnEvent>(store.equipPagePanel, UIStoreBtnEvent.ButtonName.RightPack, ">");
        store.unlockThemeBtn = Button<UIStoreBtnEvent>(store.equipPagePanel, UIStoreBtnEvent.ButtonName.UnlockTheme, "Unlock theme");
        Button<UIStoreBtnEvent>(store.equipPagePanel, UIStoreBtnEvent.ButtonName.EquipTheme, "Equip");
        store.equippedSprite = Obj("EquippedSprite", store.equipPagePanel).AddComponent<UISprite>();
        store.equippedSprite.spriteName = "Equipped";

        // The upgrade tips panel has two empty labels and three image buttons with no event
        // component; none of them is held in a field, so they can only be reached by their names.
        GameObject upgradeTips = Obj("Panel(UpgradeTips)");
        Label("Label(Tips)", upgradeTips, "");
        Label("Label(TipsPrice)", upgradeTips, "");
        foreach (string name in new[] { "Image Button(GetCoins)", "Image Button(Cancel)", "Image Button(Continue)" })
            Obj(name, upgradeTips).AddComponent<UIImageButton>();

        // The skin tip panel starts inactive and mixes a purchase button with two store buttons.
        store.skinTipPanel = Obj("SkinTipPanel", null, false);
        store.skinTipLabel = Label("Label", store.skinTipPanel, "");
        Button<PurchaserButtonEvent>(store.skinTipPanel, PurchaserButtonEvent.ButtonName.skinpack, "Unlock all skins");
        Button<UIStoreBtnEvent>(store.skinTipPanel, UIStoreBtnEvent.ButtonName.GetCoins, "Get coins");
        Button<UIStoreBtnEvent>(store.skinTipPanel, UIStoreBtnEvent.ButtonName.CloseSkinTip, "Close");
        // The two tip windows are placed 340 units above and 340 units below the origin.
        Obj("Panel(TipsWindowTop)").transform.localPosition = new Vector3(0, 340f, 0);
        Obj("Panel(TipsWindowBottom)").transform.localPosition = new Vector3(0, -340f, 0);
        // The web-view close button is made at the root and deactivated only after its
        // UIImageButton is added, so the director's field still references it while it is hidden.
        store.closeWebViewBtn = Button<UIStoreBtnEvent>(null, UIStoreBtnEvent.ButtonName.CloseWebView, "Close web view").AddComponent<UIImageButton>();
        store.closeWebViewBtn.gameObject.SetActive(false);

        store.roleModel = Obj("RoleModel");
        store.roleModel.AddComponent<UIStoreFingerEvent>();
        GameObject[] body = new GameObject[6];
        // Six parts named Body1 to Body6, each with a MeshRenderer, are created under the role
        // model and then copied into the six body fields.
        for (int i = 0; i < body.Length; i++) (body[i] = Obj("Body" + (i + 1), store.roleModel)).AddComponent<MeshRenderer>();
        store.body1 = body[0]; store.body2 = body[1]; store.body3 = body[2]; store.body4 = body[3]; store.body5 = body[4]; store.body6 = body[5];
        // This writes into hatSkin and bodySkin by index, so both arrays must already hold at
        // least 20 slots; for example i = 0 gives hat_1 and body_1.
        for (int i = 0; i < 20; i++)
        {
            store.hatSkin[i] = new Material("hat_" + (i + 1));
            store.bodySkin[i] = new Material("body_" + (i + 1));
        }
        Obj("AdMobAdsController").AddComponent<AdMobAdsController>();
    }

    /// <summary>
    /// A page button shows the same sprite name as its normalSprite and on its Sprite child; its
    /// action is set directly rather than through Button, so the object keeps the name given.
    /// </summary>
    private static GameObject PageButton(string name, GameObject parent, UIStoreBtnEvent.ButtonName action, string sprite)
    {
        GameObject button = Obj(name, parent);
        button.AddComponent<UIImageButton>().normalSprite = sprite;
        button.AddComponent<UIStoreBtnEvent>().buttonName = action;
        Obj("Sprite", button).AddComponent<UISprite>().spriteName = sprite;
        return button;
    }
}
