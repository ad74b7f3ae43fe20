/*
 * Drives the in-match HUD through a static instance set in Awake. Sprint potions follow a two-step
 * cycle: OpenOnePotionBtnPressed spends one stored potion and arms canUsingSprintPotion, then
 * UsingPotionBtnPressed raises the static OnRun event and starts a 300-second overlay that Update
 * drains. Update also broadcasts an arena death match countdown once per second after
 * ArenaDeathMatchCounter starts it, and refreshes the two food buttons from CRPlayer about every
 * second. The class also switches control panels for spectator mode and shows the team logo.
 */
using UnityEngine;
using System.Collections;


public partial class UICRSceneDirector : MonoBehaviour {

    public static UICRSceneDirector mInstance; 

    #region 奔跑药水变量

    public UIImageButton usingPotionBtn;
    public UIImageButton openPotionBtn;
    public UISprite usingPotionFrontSprite;
    public UILabel potionNumLabel;


    public AudioClip[] potionClips;  //0:press the wrong button;1:click the open btn;2:click the use btn

    
    /// <summary>
    /// Cached copy of the stored potion count, refreshed from GrowthManagerKit in Start and after
    /// each opened potion.
    /// </summary>
    private int             curSprintPotionNum;
    /// <summary>
    /// Seconds elapsed in the 300-second potion overlay; reset to zero when a potion is used or
    /// opened.
    /// </summary>
    private float           originTime;
    /// <summary>
    /// True between opening a potion and using it; while true, Update keeps the open button
    /// disabled and the overlay hidden.
    /// </summary>
    private bool            canUsingSprintPotion;
    
    //press the wrong button       
    public GameObject tapUsePotionTip;       //如果没有开启药水就按使用，给个提示
    public GameObject tapOpenPotionTip;    //如果没有药水就按打开，给个提示
    //tip animation    
    private bool      isTapTipAnimating ;   //提示动画的状态参数

    

    #endregion

    #region Game Control
    public GameObject controlPanel;
    public GameObject commandPanel;
    public UIImageButton changeViewBtn;
    /// <summary>
    /// Static, so subscribers register on the class rather than the instance; GenRunEvent raises it
    /// only when someone has subscribed.
    /// </summary>
    public static event RunEventHandler OnRun;

    public void GenRunEvent()
    {
        if (OnRun != null)
            OnRun();
    }
    public delegate void RunEventHandler();

    public static event ChangeViewEventHandler OnChangeView;
    public void GenChangeViewEvent()
    {
        if (OnChangeView != null)
            OnChangeView();
    }
    public delegate void ChangeViewEventHandler();
    #endregion


    #region ArenaDeathMatchCounter
    /// <summary>
    /// Seconds left to announce; Update stops broadcasting once it reaches zero.
    /// </summary>
    private int iCounterCount;
    private float fTime;
    public GameObject isShowMsgTextBtn;

    #endregion

    #region Food
    public UIImageButton[] foodBtn = new UIImageButton[2];
    /// <summary>
    /// Food counts seen at the last refresh; UpdateFoodBtns redraws a button only when the live
    /// count differs.
    /// </summary>
    private int[] preFoodNum = new int[2];
    private float foodTime;
    #endregion

    #region TeamLogo
    public UISprite teamLogoSprite;
    #endregion

    #region 奔跑药水按钮响应事件
    /// <summary>
    /// 开始打开一个奔跑药水事件
    /// </summary>
    public void OpenOnePotionBtnPressed()
    {
		// When UseOneSprintPotion returns false, the wrong-button sound plays and the open tip
		// shows for one second.
		if (GrowthManagerKit.UseOneSprintPotion())
		{
            GetComponent<AudioSource>().PlayOneShot(potionClips[1]);
            // 更新药水数量
            curSprintPotionNum = GrowthManagerKit.GetCurSprintPotionNum();

            if (curSprintPotionNum >= 0)
            {
                potionNumLabel.text = curSprintPotionNum.ToString();
            }
            else
            {
                Debug.Log("CurSprintPotionNum < 0 Error");
            }
            
            //更新按钮的遮盖
            usingPotionFrontSprite.alpha = 0.0f;
            openPotionBtn.GetComponent<UIImageButton>().isEnabled = false;
            
            // Arms the use button; Update now holds the open button disabled until
            // UsingPotionBtnPressed clears this flag.
            canUsingSprintPotion = true;
		}
		else
		{
            GetComponent<AudioSource>().PlayOneShot(potionClips[0]);
            tapOpenPotionTip.SetActive(true);


            StartCoroutine(HideTapOpenPotionTip(1.0f));
		}
    }

    /// <summary>
    /// 开始使用一个奔跑药水事件
    /// </summary>
    public void UsingPotionBtnPressed()
    {
        if (canUsingSprintPotion )
        {
            GetComponent<AudioSource>().PlayOneShot(potionClips[2]);

            // 计时器开始计时，随着计时器的计时，药水的效果进行衰退
            originTime                           = 0.0f;            
            // Re-enables opening and shows a full overlay, which Update then drains over 300
            // seconds once the flag below is false.
            openPotionBtn.GetComponent<UIImageButton>().isEnabled      = true;
            usingPotionFrontSprite.GetComponent<UISprite>().fillAmount = 1.0f;
            usingPotionFrontSprite.alpha         = 1.0f;
            
            canUsingSprintPotion                 = false;
            
            GenRunEvent();
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(potionClips[0]);
            tapUsePotionTip.SetActive(true);
            StartCoroutine(HideTapUsePotionTip(1.0f));
        }
    }

    /// <summary>
    /// Called each frame while no potion is open; the fill is 1 - originTime / 300, so after 150
    /// seconds the overlay is half full, and at 300 seconds the timer resets, the overlay is hidden
    /// and opening is allowed again.
    /// </summary>
    void SetUsingPotionFrontSpriteFillAmount()
    {
        if (originTime < 300f)
        {
            originTime += Time.deltaTime;
            usingPotionFrontSprite.GetComponent<UISprite>().fillAmount = 1.0f - originTime / 300f;
        }
        else
        {
            originTime = 0.0f;
            openPotionBtn.GetComponent<UIImageButton>().isEnabled = true;
            usingPotionFrontSprite.alpha = 0.0f ;
            
            canUsingSprintPotion = false;
        }
    }
    #endregion

    #region Food
    public void FoodBtnPressed(int index)
    {
        // Starts as PropFood1, so index 1 and any index other than 2 both eat the first food.
        CRPropType type = CRPropType.PropFood1;
        switch (index)
        {
            case 1:
                type = CRPropType.PropFood1;
                break;
            case 2:
                type = CRPropType.PropFood2;
                break;
            default:
                break;
        }

        Debug.Log("CRPropType type " + index);
        CRPlayer.mInstance.EatFood(type);
    }
    #endregion

    #region 系统Togo
    void Awake ()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        mInstance = null;
    }

	// Use this for initialization
	void Start ()
	{
        //偿试拿到药水数量，如果没有，创建一个PlayerPref
        curSprintPotionNum = GrowthManagerKit.GetCurSprintPotionNum();

        if (curSprintPotionNum >= 0)
        {
            potionNumLabel.text = curSprintPotionNum.ToString();
        }
        else
        {
            Debug.Log("CurSprintPotionNum < 0 Error");
        }

        InitFoodBtns();
        UpdateTeamLogo(CRTeamLogo.TeamLogo_0);
	}
	
	// Update is called once per frame
	void Update () {
	
        if (!canUsingSprintPotion)
        {
            SetUsingPotionFrontSpriteFillAmount();
        }
        else
        {
            originTime = 0.0f;
            openPotionBtn.GetComponent<UIImageButton>().isEnabled      = false;
            usingPotionFrontSprite.alpha         = 0.0f;            
        }

        //匆匆计数显示消息
        //1秒钟更新
        if (iCounterCount > 0)
        {
            // ArenaDeathMatchCounter sets fTime to 1, so the first message goes out on the next
            // frame; with a start of 3 the messages count 3, 2 and 1 roughly a second apart, then
            // stop.
            if (fTime >= 1)
            {
                CRMultiplayerManager.mInstance.BroadcastMessageOnline(iCounterCount.ToString() + " seconds until arena death match!");
                iCounterCount--;
                fTime = 0;
                
            }
            else
            {
                fTime += Time.deltaTime;
            }
        }


        //Food
        if(foodTime > 1)
        {
            // Refreshes the food buttons once foodTime passes one second, then restarts the timer.
            foodTime = 0;
            UpdateFoodBtns();
        }
        else
        {
            foodTime += Time.deltaTime;
        }
	}

    #region Food
    private void InitFoodBtns()
    {
        // When the food array is non-empty, indices 0 and 1 are read, so it needs at least two
        // entries; each button shows the food icon and count or is hidden when the count is zero.
        int m = CRPlayer.mInstance.m_STPropFoods.Length;

        if (m > 0)
        {
            for (int i = 0; i < 2; i++)
            {
                preFoodNum[i] = CRPlayer.mInstance.m_STPropFoods[i].PropNum;
                if (CRPlayer.mInstance.m_STPropFoods[i].PropNum > 0)//临时设置
                {
                    foodBtn[i].GetComponent<UIImageButton>().normalSprite = CRPlayer.mInstance.m_STPropFoods[i].PropIconName;
                    foodBtn[i].GetComponentInChildren<UISprite>().spriteName = CRPlayer.mInstance.m_STPropFoods[i].PropIconName;
                    foodBtn[i].GetComponentInChildren<UILabel>().text = CRPlayer.mInstance.m_STPropFoods[i].PropNum.ToString();
                }
                else
                {
                    foodBtn[i].gameObject.SetActive(false);
                }
            }
        }
    }

    private void UpdateFoodBtns()
    {
        for (int i = 0; i < 2; i++)
        {          
            // An empty slot hides its button; a changed non-zero count shows it again with the
            // current icon and count; an unchanged count does nothing.
            if (CRPlayer.mInstance.m_STPropFoods[i].PropNum == 0)
            {
                preFoodNum[i] = 0;
                foodBtn[i].gameObject.SetActive(false);
            }
            else if (preFoodNum[i] != CRPlayer.mInstance.m_STPropFoods[i].PropNum)
            {
                preFoodNum[i] = CRPlayer.mInstance.m_STPropFoods[i].PropNum;
                foodBtn[i].gameObject.SetActive(true);
                foodBtn[i].GetComponent<UIImageButton>().normalSprite = CRPlayer.mInstance.m_STPropFoods[i].PropIconName;
                foodBtn[i].GetComponentInChildren<UISprite>().spriteName = CRPlayer.mInstance.m_STPropFoods[i].PropIconName;
                foodBtn[i].GetComponentInChildren<UILabel>().text = CRPlayer.mInstance.m_STPropFoods[i].PropNum.ToString();
            }
            
        }
    }
    #endregion

    public void ShowTapTip()
    {
        tapUsePotionTip.SetActive(true);
    }
    public void HideTapTip()
    {
        tapUsePotionTip.SetActive(false);
    }

    /// <summary>
    /// Started with a one-second delay by OpenOnePotionBtnPressed to hide the tip it showed.
    /// </summary>
    IEnumerator HideTapOpenPotionTip(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        tapOpenPotionTip.SetActive(false);
    }

    IEnumerator HideTapUsePotionTip(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        tapUsePotionTip.SetActive(false);
    }
    #region Game Control
    /// <summary>
    /// true shows the control and command panels and hides the change-view button; false does the
    /// reverse and posts a spectator-mode message. Missing references are logged and skipped.
    /// </summary>
    public void SetControlPanelActive(bool bTemp)
    {
        if (controlPanel != null)
        {
            controlPanel.SetActive(bTemp);
        }
        else
        {
            Debug.Log("controlPanel == null");
        }

        if (commandPanel != null)
        {
            commandPanel.SetActive(bTemp);
        }
        else
        {
            Debug.Log("commandPanel == null");
        }

        if (changeViewBtn != null)
        {
            changeViewBtn.gameObject.SetActive(!bTemp);
            if (!bTemp)
            {
                CRMultiplayerManager.mInstance.mMessageList.Add("You are now in the Spectator Mode.");
            }
        }
        else
        {
            Debug.Log("changeViewBtn == null");
        }
    }

    #endregion

    #region
    /// <summary>
    /// Starts the countdown that Update broadcasts, and sets UIMenuDirector to show chat text.
    /// </summary>
    public void ArenaDeathMatchCounter(int iTemp)
    {
        Debug.Log("ArenaDeathMatchCounter");
        iCounterCount = iTemp;
        fTime = 1.0f;
        UIMenuDirector.mInstance.PushChatTextEvent(false);
        UIMenuDirector.mInstance.isShowChatText = true;
        
    }
    #endregion

    #region TeamLogo
    /// <summary>
    /// Each team value sets the sprite of the same name and calls MarkAsChanged; any other value
    /// leaves the logo as it is.
    /// </summary>
    public void UpdateTeamLogo(CRTeamLogo teamType)
    {
        switch (teamType)
        {
            case CRTeamLogo.TeamLogo_0:
                teamLogoSprite.spriteName = "TeamLogo_0";
                teamLogoSprite.MarkAsChanged();
                break;
            case CRTeamLogo.TeamLogo_1:
                teamLogoSprite.spriteName = "TeamLogo_1";
                teamLogoSprite.MarkAsChanged();
                break;
            case CRTeamLogo.TeamLogo_2:
                teamLogoSprite.spriteName = "TeamLogo_2";
                teamLogoSprite.MarkAsChanged();
                break;
            case CRTeamLogo.TeamLogo_3:
                teamLogoSprite.spriteName = "TeamLogo_3";
                teamLogoSprite.MarkAsChanged();
                break;
            default:
                break;
        }
    }
    #endregion

    #endregion


}
