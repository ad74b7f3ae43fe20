/*
 * Runs the store screen: a skin carousel, a theme carousel, and the coin, skin and theme pages,
 * with GrowthManagerKit holding the saved skin, theme and unlock state. Start loads skin data with
 * GetSkinData, draws it with SetSkinData, sets up themes, finds scene objects by name and hides
 * the coin and upgrade panels. The skin buttons move curSkinId through a fixed range of 0 to 19
 * and redraw; equipping goes through GrowthManagerKit and then reloads. Unlock tips slide the top
 * and bottom tip windows in, and closing slides them back to ±340. The page buttons switch panels
 * and swap button sprites to show which page is selected.
 */
using UnityEngine;

public class UIStoreDirector: MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so other scripts can reach the live store screen.
	/// </summary>
	public static UIStoreDirector mInstance = null;
	
	public GameObject scrollViewCamera;
	public GameObject coinScrollViewCamera;
	
	private GameObject cionPanel;
	private GameObject scrollView;
	private GameObject upgradeTipsPanel;
	private GameObject cionScrollView;
	
	private GameObject coinPageBtn;
	private GameObject tipsLabel;
	private GameObject tipsPriceLabel;
	private GameObject getCoinsBtn;
	private GameObject cancelBtn;
	private GameObject continueBtn;
	private GameObject tipsWindowTop;
	private GameObject tipsWindowBottom;
	private GameObject toolPanelBg;

    #region store logic below here
    private string[] weaponNameList;
	
	public enum PurchaseStaus{
		Nil,
		Processing,
		Successful,
		Failed,
	}
	/// <summary>
	/// Set to Processing by BuyBtnPressed; the other values are left for code that handles the
	/// purchase result.
	/// </summary>
	public PurchaseStaus purchaseStaus = PurchaseStaus.Nil;
	public string purchaseError;
	public UILabel PotionPackLabel;
	

    public GameObject rootPanel;
	
	/// <summary>
	/// The skinIdx start here.
	/// </summary>
	#region body skin logic

	private const int skinNum = 20;
	
	private string[] skinNameList = new string[skinNum];
	/// <summary>
	/// Read once when the component is created, so a later change in screen size has no effect.
	/// With a 1280-pixel-high screen, 1280 * 3 / 64 = 60, and the tip windows slide to y = 60 and y
	/// = -60.
	/// </summary>
	private float deltaScreenHeight = Screen.height * 3f/64f;    
	
	public Material[] hatSkin = new Material[skinNum];
	public Material[] bodySkin = new Material[skinNum];
	
	public GSkinItemInfo[] gSkinItemInfo;
	GSkinItemInfo curSkinInfo;
	
	/// <summary>
	/// Index of the skin on show; skinUsingId is the index of the equipped skin. When the two are
	/// equal, SetSkinData shows "Equipped" and disables the button.
	/// </summary>
	int curSkinId = 0;
	int skinUsingId = 0;
	int oldCurSkinId = 0;
	
	public GameObject body1;
	public GameObject body2;
	public GameObject body3;
	public GameObject body4;
	public GameObject body5;
	public GameObject body6;
	
	public GameObject roleModel;
	
	public UILabel skinDisNameLabel;
	public UILabel skinPriceLabel;
	public UILabel skinSetUnlockLabel;
	
	public GameObject skinLockSprite;
	public UIImageButton setUnlockBtn;

	public GameObject skinTipPanel;
	public UILabel skinTipLabel;
	
	public GameObject skinPagePanel;
	
	private GameObject skinPageBtn;

	public UIImageButton exportSkinBtn;

	public UIImageButton closeWebViewBtn;
	
	
	/// <summary>
	/// Shows removeAdsTip when UserDataController.GetAdMob() is true and hides it otherwise. Start
	/// calls this after the rest of the screen is set up.
	/// </summary>
	public void RemoveTipSetting()
	{	
		if(!UserDataController.GetAdMob())
		{
			removeAdsTip.SetActive(false);
		}
		else
		{
			removeAdsTip.SetActive(true);
		}
	}
	public void ExportSkinBtnPressed()
	{
	}
	
	/// <summary>
	/// Hides the whole store UI and shows only the close button while the web view is open;
	/// CloseWebViewBtnPressed reverses both steps.
	/// </summary>
	public void SkinUploadBtnPressed()
	{
		ActivateWebView();
		rootPanel.SetActive(false);
		closeWebViewBtn.gameObject.SetActive(true);
	}
	
	public void CloseWebViewBtnPressed()
	{
		DeactivateWebView();
		rootPanel.SetActive(true);
		closeWebViewBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides an open skin tip and slides the tip windows back out to y = ±340. If the tip panel
	/// exists but is already hidden, it returns at once, so the tweens and the role model only
	/// change when a tip was open.
	/// </summary>
	public void CloseSkinTipBtnPressed()
	{
		Debug.Log ("CloseSkinTipBtnPressed");
		if(skinTipPanel!=null)
		{
			if(skinTipPanel.activeSelf)
			{
				skinTipPanel.SetActive(false);
			}
			else
				return;
		}
		if(roleModel!=null)
			roleModel.SetActive( true );
		
		if(tipsWindowTop!=null)
		{
			UITweener tempEvent = TweenPosition.Begin(tipsWindowTop, 0.2f, new Vector3(0,340f,0));
			tempEvent.method = UITweener.Method.EaseOut;
		}
		if(tipsWindowBottom!=null)
		{
			UITweener tempEvent = TweenPosition.Begin(tipsWindowBottom, 0.2f, new Vector3(0,-340f, 0));
			tempEvent.method = UITweener.Method.EaseOut;
		}
	}
	
	/// <summary>
	/// GetSkinData must run before SetSkinData so that the redraw uses the unlock flags and
	/// equipped index saved by the purchase.
	/// </summary>
	public void DoAfterBuySkinPackSuccess()
	{
		GetSkinData();
		CloseSkinTipBtnPressed();
		SetSkinData();
	}
	
	/// <summary>
	/// Wraps from 0 to 19. RightSkinBtnPressed does the reverse, from 19 to 0.
	/// </summary>
	public void LeftSkinBtnPressed()
	{
		curSkinId--;
		if(curSkinId<0)
		{
			curSkinId = skinNum-1;
		}
		SetSkinData();
	}
	
	public void RightSkinBtnPressed()
	{
		curSkinId++;
		if(curSkinId>(skinNum-1))
		{
			curSkinId = 0;
		}
		SetSkinData();
	}
	
	/// <summary>
	/// For a locked skin this opens the "Unlock all skins?" tip, hides the role model so it is not
	/// drawn over the tip, and slides the tip windows to ±deltaScreenHeight. For an unlocked skin
	/// it asks GrowthManagerKit to equip the skin by name. It reloads and redraws only if that call
	/// returns true.
	/// </summary>
	public void SkinSetUnlockBtnPressed()
	{
		bool isSet = false;
		
		if(!gSkinItemInfo[curSkinId].mIsEnabled)//unlock
		{
			if(roleModel!=null)
				roleModel.SetActive( false );
			if(skinTipPanel!=null)
				skinTipPanel.SetActive( true );
			
			if(tipsWindowTop!=null)
			{
				UITweener tempEvent = TweenPosition.Begin(tipsWindowTop, 0.2f, new Vector3(0,deltaScreenHeight,0));
				tempEvent.method = UITweener.Method.EaseOut;
			}
			if(tipsWindowBottom!=null)
			{
				UITweener tempEvent = TweenPosition.Begin(tipsWindowBottom, 0.2f, new Vector3(0,-deltaScreenHeight, 0));
				tempEvent.method = UITweener.Method.EaseOut;
			}
			if(skinTipLabel!=null)
			{
				skinTipLabel.text = "Unlock all skins?";
				skinTipLabel.color = Color.white;
			}
		}
		else //set skin
		{
			isSet = GrowthManagerKit.SetCurSettedSkin( skinNameList[curSkinId] );
			if(isSet)
			{
				skinUsingId = curSkinId;
				GetSkinData();
				SetSkinData();
			}
		}
	}
	
	/// <summary>
	/// coinPageBtn and skinPageBtn are only found in Start, so the page methods need Start to have
	/// run. An "_S" sprite marks the selected page button.
	/// </summary>
	public void SkinPageBtnPressed()
	{
		if(skinPagePanel!=null)
		{
			skinPagePanel.SetActive( true );
		}
		if(roleModel!=null)
			roleModel.SetActive( true );
		if( cionScrollView!=null )
			cionScrollView.SetActive(false);
		if( cionPanel!=null )
			cionPanel.SetActive(false);
		if( equipPagePanel!=null ) 
			equipPagePanel.SetActive(false);
		
		skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo_S";
		skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo_S";
		
		coinPageBtn.GetComponent<UIImageButton>().normalSprite = "CoinPageBtn";
		coinPageBtn.GetComponentInChildren<UISprite>().spriteName = "CoinPageBtn";
	}
	#endregion
	/// <summary>
	/// The skinIdx end here.
	/// </summary>
	
	
	public void CoinPageBtnPressed()
	{
		if(cionScrollView!=null)
			cionScrollView.SetActive(true);
		if(cionPanel!=null)
			cionPanel.SetActive(true);
		if( skinTipPanel!=null )
			skinTipPanel.SetActive(false);
		if( toolPanelBg!=null )
			toolPanelBg.SetActive(true);
		if( skinPagePanel!=null )
			skinPagePanel.SetActive(false);
		if( roleModel!=null )
			roleModel.SetActive(false);
		if( equipPagePanel!=null )
			equipPagePanel.SetActive(false);
		
		coinPageBtn.GetComponent<UIImageButton>().normalSprite = "CoinPageBtn_S";
		coinPageBtn.GetComponentInChildren<UISprite>().spriteName = "CoinPageBtn_S";
		
		skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo";
		skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo";
	}
	
	/// <summary>
	/// Only this method gives equipPageBtn its selected sprite. Start disables that button.
	/// </summary>
	public void EquipPageBtnPressed()
	{
		if( cionScrollView!=null )
			cionScrollView.SetActive(false);
		if( cionPanel!=null )
			cionPanel.SetActive(false);
		if( skinTipPanel!=null )
			skinTipPanel.SetActive(false);
		if( toolPanelBg!=null )
			toolPanelBg.SetActive(true);
		if( skinPagePanel!=null )
			skinPagePanel.SetActive(false);
		if(roleModel!=null)
			roleModel.SetActive( false );
		if( equipPagePanel!=null )
			equipPagePanel.SetActive(true);
		
		coinPageBtn.GetComponent<UIImageButton>().normalSprite = "CoinPageBtn";
		coinPageBtn.GetComponentInChildren<UISprite>().spriteName = "CoinPageBtn";
		
		skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo";
		skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo";
		
		equipPageBtn.GetComponent<UIImageButton>().normalSprite = "ThemePageBtn_S";
		equipPageBtn.GetComponentInChildren<UISprite>().spriteName = "ThemePageBtn_S";
	}

	/// <summary>
	/// Switches to the coin page and then slides the tip windows back out to ±340, the same
	/// positions CloseSkinTipBtnPressed uses.
	/// </summary>
	public void GetCoinsBtnPressed()
	{
		CoinPageBtnPressed();
		
		if(tipsWindowTop!=null)
		{
			UITweener tempEvent = TweenPosition.Begin(tipsWindowTop, 0.2f, new Vector3(0,340f,0));
			tempEvent.method = UITweener.Method.EaseOut;
		}
		if(tipsWindowBottom!=null)
		{
			UITweener tempEvent = TweenPosition.Begin(tipsWindowBottom, 0.2f, new Vector3(0,-340f, 0));
			tempEvent.method = UITweener.Method.EaseOut;
		}
	}
	
#region ThemeLogic below here
	
	/// <summary>
	/// ThemeIxd
	/// </summary>
	public GameObject themeTextrue;
	private const int themeNum = 2;
	
	public CRThemeType[] themeAll;
	
	public GameObject unlockThemeBtn;
	/// <summary>
	/// Textures are indexed by curThemeIndex, the same order GetThemeindex uses: ThemeNormal at 0
	/// and ThemeChristmas at 1.
	/// </summary>
	public Texture2D[] themeTextrueArray = new Texture2D[themeNum];
	public int curThemeIndex = 0;
	public UISprite equippedSprite;
	private CRThemeType curEquippedThemeType;
	
	public GameObject equipPagePanel;
	
	public GameObject equipPageBtn;
	
	public UIImageButton themeSantaBuyBtn;
	public UILabel themeNumLabel;

	public GameObject removeAdsTip;

	public void UnlockThemeBtnPressed()
	{
		CoinPageBtnPressed();
	}
	
	/// <summary>
	/// Stores the theme on show as the equipped theme, both here and in GrowthManagerKit, and shows
	/// the equipped mark.
	/// </summary>
	public void EquipThemeBtnPressed()
	{
		equippedSprite.alpha = 1.0f;
		curEquippedThemeType = themeAll[ curThemeIndex ];
		GrowthManagerKit.SetCurTheme( curEquippedThemeType );
	}
	
	public void BuyBtnPressed(UIStoreBtnEvent.ButtonName Item){
		purchaseStaus = PurchaseStaus.Processing;
	}

	/// <summary>
	/// Wraps from 0 to themeNum - 1 = 1, then shows that theme's texture. The unlock button appears
	/// only for a locked theme, and the equipped mark is opaque only when the theme on show is the
	/// equipped one. RightPackBtnPressed does the same in the other direction.
	/// </summary>
	public void LeftPackBtnPressed()
	{
		bool isUnlocked = true;
		curThemeIndex--;
		if(curThemeIndex<0)
		{
			curThemeIndex = themeNum-1;
		}
		themeTextrue.transform.GetComponent<UITexture>().mainTexture = themeTextrueArray[curThemeIndex];
		
		isUnlocked = GrowthManagerKit.IsThemeUnlocked( themeAll[curThemeIndex] );
		if(isUnlocked)
		{
			unlockThemeBtn.SetActive(false);
		}
		else
		{
			unlockThemeBtn.SetActive(true);
		}
		
		if(curEquippedThemeType==themeAll[curThemeIndex])
		{
			equippedSprite.alpha = 1.0f;
		}
		else
		{
			equippedSprite.alpha = 0.0f;
		}
	}
	
	public void RightPackBtnPressed()
	{
		bool isUnlocked = true;
		curThemeIndex++;
		if(curThemeIndex>(themeNum-1))
		{
			curThemeIndex = 0;
		}
		themeTextrue.transform.GetComponent<UITexture>().mainTexture = themeTextrueArray[curThemeIndex];
		
		isUnlocked = GrowthManagerKit.IsThemeUnlocked( themeAll[curThemeIndex] );
		if(isUnlocked)
		{
			unlockThemeBtn.SetActive(false);
		}
		else
		{
			unlockThemeBtn.SetActive(true);
		}
		
		if(curEquippedThemeType==themeAll[curThemeIndex])
		{
			equippedSprite.alpha = 1.0f;
		}
		else
		{
			equippedSprite.alpha = 0.0f;
		}
	}
	
#endregion 
#endregion

    #region Unity lifecycle

    /// <summary>
    /// Assigned in Awake so that mInstance is ready before any Start runs.
    /// </summary>
    void Awake()
    {
        mInstance = this;
    }

    /// <summary>
    /// Skin and theme setup comes before the GameObject.Find calls because it uses only fields set
    /// in the inspector.
    /// </summary>
    void Start()
    {
        GetSkinData();
		SetSkinData();

		InitThemeData();

		// The theme page button starts disabled, so EquipPageBtnPressed is only reached once other
		// code enables the button.
		equipPageBtn.GetComponent<UIImageButton>().isEnabled = false;
		
		cionScrollView = GameObject.Find("View UI(Coins)");
		cionPanel = GameObject.Find("Panel(Coins)");
		
		scrollView = GameObject.Find("View UI");
		
		upgradeTipsPanel = GameObject.Find("Panel(UpgradeTips)");
		
		coinPageBtn = GameObject.Find("Image Button(CoinPage)");
		skinPageBtn = GameObject.Find("Image Button(SkinPage)");
		tipsLabel = GameObject.Find("Label(Tips)");
		tipsPriceLabel = GameObject.Find("Label(TipsPrice)");
		getCoinsBtn = GameObject.Find("Image Button(GetCoins)");
		cancelBtn = GameObject.Find("Image Button(Cancel)");
		continueBtn = GameObject.Find("Image Button(Continue)");
		tipsWindowTop = GameObject.Find("Panel(TipsWindowTop)");
		tipsWindowBottom = GameObject.Find("Panel(TipsWindowBottom)");
		toolPanelBg = GameObject.Find("Sprite (ToolBlackStrip)");
		
		// Places the tip windows at world y = ±2.4 when the screen opens.
		if(tipsWindowTop!=null)
		{
			tipsWindowTop.transform.position = new Vector3(0,2.4f,0);
		}
		if(tipsWindowBottom!=null)
		{
			tipsWindowBottom.transform.position = new Vector3(0,-2.4f,0);
		}
		if(skinPageBtn!=null)
		{
			skinPageBtn.GetComponent<UIImageButton>().normalSprite = "ProfileInfo_S";
			skinPageBtn.GetComponentInChildren<UISprite>().spriteName = "ProfileInfo_S";
		}
		
		if(cionScrollView!=null)
			cionScrollView.SetActive(false);
		if(cionPanel!=null)
			cionPanel.SetActive(false);
		if(upgradeTipsPanel!=null)
			upgradeTipsPanel.SetActive(false);
		
		ScrollViewReposition();
        RemoveTipSetting();
    }

    void OnDestroy()
    {
        // Clears mInstance only if it still points to this object, so a newer instance is left in
        // place.
        if (mInstance == this)
        {
            mInstance = null;
        }
    }
    #endregion

    #region 功能方法
    void Update()
	{
	}
	
	/// <summary>
	/// Sets the coin camera to x = 0.99 and copies y and z from the main scroll view camera, so
	/// both views line up vertically.
	/// </summary>
	private void ScrollViewReposition()
	{
		coinScrollViewCamera.transform.position = new Vector3(0.99f, scrollViewCamera.transform.position.y, scrollViewCamera.transform.position.z);
	}
	

	
	
	
	
	/// <summary>
	/// Rebuilds gSkinItemInfo from the full skin name list. A skin whose display name matches the
	/// equipped skin sets both curSkinId and skinUsingId. With no match both keep their old values,
	/// and with an empty list the previous array is kept.
	/// </summary>
	private void GetSkinData()
	{
		curSkinInfo =  GrowthManagerKit.GetCurSettedSkinInfo();
		
		skinNameList = GrowthManagerKit.GetAllSkinNameList();
		if( skinNameList.Length>0 )
		{
			gSkinItemInfo = new GSkinItemInfo[ skinNameList.Length ];
			for(int i=0; i<skinNameList.Length; ++i)
			{
				gSkinItemInfo[i] = GrowthManagerKit.GetSkinItemInfoByName( skinNameList[i] );

                if ( gSkinItemInfo[i].mNameDisplay == curSkinInfo.mNameDisplay )
				{
					curSkinId = i;
					skinUsingId = i;
				}
			}
		}	
	}
	

	
	
	
	
	
	/// <summary>
	/// Shows the lock sprite and "Unlock" for a locked skin, or "Set" for an unlocked one. If the
	/// skin on show is the equipped one, the label is then changed to "Equipped" and the button is
	/// disabled. The export button is enabled only for unlocked skins.
	/// </summary>
	private void SetSkinData()
	{
		setMaterial(curSkinId);
		
		skinDisNameLabel.text = gSkinItemInfo[curSkinId].mNameDisplay;
		skinPriceLabel.text = gSkinItemInfo[curSkinId].mPrice.ToString();
		if( !gSkinItemInfo[curSkinId].mIsEnabled ) //locked
		{
			skinLockSprite.transform.GetComponent<UISprite>().alpha = 1.0f;
			skinSetUnlockLabel.text = "Unlock";
			
			exportSkinBtn.GetComponent<UIImageButton>().isEnabled = false;
		}
		else //unlocked
		{
			skinLockSprite.transform.GetComponent<UISprite>().alpha = 0.0f;
			skinSetUnlockLabel.text = "Set";
			
			exportSkinBtn.GetComponent<UIImageButton>().isEnabled = true;
		}
		if(curSkinId==skinUsingId)
		{
			setUnlockBtn.transform.GetComponent<UIImageButton>().isEnabled = false;
			skinSetUnlockLabel.text = "Equipped";
		}
		else
		{
			setUnlockBtn.transform.GetComponent<UIImageButton>().isEnabled = true;
		}
	}
	
	
	/// <summary>
	/// Gives all six body parts the same body material.
	/// </summary>
	private void ChangeMaterial(Material hatMat, Material bodyMat)
	{
		body1.transform.GetComponent<Renderer>().material = bodyMat;
		body2.transform.GetComponent<Renderer>().material = bodyMat;
		body3.transform.GetComponent<Renderer>().material = bodyMat;
		body4.transform.GetComponent<Renderer>().material = bodyMat;
		body5.transform.GetComponent<Renderer>().material = bodyMat;
		body6.transform.GetComponent<Renderer>().material = bodyMat;
	}
	
	
	
	 void setMaterial(int iTemp)
	{
		ChangeMaterial( hatSkin[iTemp], bodySkin[iTemp]);
	}
	
	private void ActivateWebView()
	{
	}
	
	private void DeactivateWebView()
    {
    }
	
	
	/// <summary>
	/// Theme Logic begin
	/// </summary>
	private void InitThemeData()
	{
		themeNumLabel.text = " x "+GrowthManagerKit.GetCurSprintPotionNum().ToString();
		
		curEquippedThemeType = GrowthManagerKit.GetCurTheme();
		curThemeIndex = GetThemeindex(curEquippedThemeType);
		themeTextrue.transform.GetComponent<UITexture>().mainTexture = themeTextrueArray[curThemeIndex];
		unlockThemeBtn.SetActive(false);
		if(GrowthManagerKit.IsThemeUnlocked(CRThemeType.ThemeChristmas))
		{
			themeSantaBuyBtn.GetComponent<UIImageButton>().isEnabled = false;
			mInstance.themeSantaBuyBtn.GetComponentInChildren<UISprite>().color = Color.white;
		}
	}
	
	/// <summary>
	/// Maps ThemeNormal to 0 and ThemeChristmas to 1; any other type falls back to 0.
	/// </summary>
	private int GetThemeindex( CRThemeType type )
	{
		int rt = 0;
		switch( type ) 
		{
			case CRThemeType.ThemeNormal:
				rt = 0;
				break;
			case CRThemeType.ThemeChristmas:	
				rt = 1;
				break;
			default:
				break;
		}
		return rt;
	}
	/// <summary>
	/// Theme Logic end
	/// </summary>
    #endregion
}
