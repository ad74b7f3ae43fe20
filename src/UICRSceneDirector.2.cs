using UnityEngine;
using System.Collections;

/// <summary>
/// In-match UI singleton for the sprint potion cooldown, food buttons, countdown broadcast, team
/// logo and recording indicator. mInstance is set in Awake and cleared in OnDestroy.
/// </summary>
public class UICRSceneDirector : MonoBehaviour {

    public delegate void RunEventHandler();
    /// <summary>
    /// These events are static, so subscribers outlive this instance and must remove themselves.
    /// </summary>
    public static event RunEventHandler OnRun;								
	
	public delegate void ChangeViewEventHandler();
    public static event ChangeViewEventHandler OnChangeView;

    public static UICRSceneDirector mInstance;

    public AudioClip[] potionClips;

    public void GenRunEvent() {
        if (OnRun != null) {
            OnRun();
        }
    }

	public void GenChangeViewEvent() {
		if (OnChangeView != null) {
			OnChangeView();
		}
	}

    #region ControlPanel
    public UIImageButton usingPotionBtn;
    public UIImageButton openPotionBtn;
    public UISprite usingPotionFrontSprite;
    public UILabel potionNumLabel;
    private int curSprintPotionNum;
    private float originTime;
    private bool canUsingSprintPotion = false;
    public GameObject tapUsePotionTip;
    public GameObject tapOpenPotionTip;
    private bool isTapTipAnimating = false;

    public GameObject controlPanel;
    public GameObject commandPanel;
    public UIImageButton changeViewBtn;

    /// <summary>
    /// Opening takes one potion from stock. On success the open button is disabled and the use
    /// button is armed until used.
    /// </summary>
    public void OpenOnePotionBtnPressed() {
        if (GrowthManagerKit.UseOneSprintPotion()) {
            audio.PlayOneShot(potionClips[1]);
            curSprintPotionNum = GrowthManagerKit.GetCurSprintPotionNum();
            if (curSprintPotionNum >= 0) {
                potionNumLabel.text = curSprintPotionNum.ToString();
            }
            else {
                Debug.Log("CurSprintPotionNum < 0 Error");
            }
            usingPotionFrontSprite.alpha = 0;
            openPotionBtn.GetComponent<UIImageButton>().isEnabled = false;
            canUsingSprintPotion = true;              
        }
        else {
            audio.PlayOneShot(potionClips[0]);
            tapOpenPotionTip.SetActive(true);
            StartCoroutine(HideTapOpenPotionTip(1));
        }
    }

    /// <summary>
    /// Using starts the 300 second cooldown: originTime goes back to 0, the overlay is full, and
    /// Run listeners are raised.
    /// </summary>
    public void UsingPotionBtnPressed() {
        if (canUsingSprintPotion) {
            audio.PlayOneShot(potionClips[2]);
            originTime = 0;
            openPotionBtn.GetComponent<UIImageButton>().isEnabled = true;
            usingPotionFrontSprite.GetComponent<UISprite>().fillAmount = 1;
            usingPotionFrontSprite.alpha = 1;
            canUsingSprintPotion = false;
            GenRunEvent();
        }
        else {
            audio.PlayOneShot(potionClips[0]);
            tapUsePotionTip.SetActive(true);
            StartCoroutine(HideTapUsePotionTip(1));
        }
    }
    
    /// <summary>
    /// Drains the overlay over 300 seconds of frame time. For example, after 75 s fillAmount is 1 -
    /// 75/300 = 0.75. At the end the potion is usable again without opening another.
    /// </summary>
    private void SetUsingPotionFrontSpriteFillAmount() {
        if (originTime < 300) {
            originTime += Time.deltaTime; 
            usingPotionFrontSprite.GetComponent<UISprite>().fillAmount = 1.0f - (float)(originTime / 300);
        }
        else {
            originTime = 0;
            openPotionBtn.GetComponent<UIImageButton>().isEnabled = false;
            usingPotionFrontSprite.alpha = 0;
            canUsingSprintPotion = true;
        }
    }

    /// <summary>
    /// Any index other than 2 falls back to PropFood1.
    /// </summary>
    public void FoodBtnPressed(int index) {
        CRPropType type = CRPropType.PropFood1;
        switch (index) {
            case 1:
                type = CRPropType.PropFood1;
                break;
            case 2:
                type = CRPropType.PropFood2;
                break;
        }
        Debug.Log("CRPropType type " + index);
        CRPlayer.mInstance.EatFood(type);
    }
    #endregion

    #region CommandPanel
    public UnityEngine.GameObject isShowMsgTextBtn;
    #endregion

    void Awake () {
        mInstance = this;
		
		// The recording indicator is polled every 0.7 s, not every frame.
		InvokeRepeating("RefreshEveryplayText", 0.7f, 0.7f);
	}

    void OnDestroy() {
        mInstance = null;
    }

    void Start () {
		
        if (Everyplay.IsSupported()) {
            everyplayToggleObj.SetActive(true);
        }
        else {
            everyplayToggleObj.SetActive(false);
        }

        curSprintPotionNum = GrowthManagerKit.GetCurSprintPotionNum();
        if (curSprintPotionNum >= 0) {
            potionNumLabel.text = curSprintPotionNum.ToString();
        }
        else {
            Debug.Log("CurSprintPotionNum < 0 Error");
        }

        InitFoodBtns();

        UpdateTeamLogo(CRTeamLogo.TeamLogo_0);
    }

    void Update() {
                
        // At startup the flag is false, so the first 300 s also run as a cooldown. While a potion
        // is ready, the timer stays at 0 and the open button stays disabled.
        if (!canUsingSprintPotion) {
            SetUsingPotionFrontSpriteFillAmount();
        }
        else {
            originTime = 0;
            openPotionBtn.GetComponent<UIImageButton>().isEnabled = false;
            usingPotionFrontSprite.alpha = 0;
        }

        // Sends one message per second. With 10, the messages run from "10 seconds" down to "1
        // seconds", and the first goes out on the next frame because fTime starts at 1.
        if (iCounterCount > 0) {
            if (fTime >= 1f) {
                CRMultiplayerManager.mInstance.BroadcastMessageOnline(iCounterCount.ToString()+" seconds until arena death match!");
                iCounterCount--;
                fTime = 0f;
            }
            else {
                fTime += Time.deltaTime;
            }
        }

        // Food counts are re-read about once a second.
        if (foodTime > 1.0f) {
            foodTime = 0f;
            UpdateFoodBtns();        
        } else {
            foodTime += Time.deltaTime;
        }
    }

    public UIImageButton[] foodBtn = new UIImageButton[2];
    private int[] preFoodNum = new int[2];

    /// <summary>
    /// When the array is not empty, it must hold at least two entries. When it is empty, the
    /// buttons stay as placed in the scene.
    /// </summary>
    private void InitFoodBtns() {
        int num = CRPlayer.mInstance.m_STPropFoods.Length;
        if (num > 0) {
            for (int i = 0; i < 2; i++) {
                preFoodNum[i] = CRPlayer.mInstance.m_STPropFoods[i].PropNum;
                if (CRPlayer.mInstance.m_STPropFoods[i].PropNum > 0) {
                    foodBtn[i].GetComponent<UIImageButton>().normalSprite = CRPlayer.mInstance.m_STPropFoods[i].PropIconName;
                                        
                    foodBtn[i].GetComponentInChildren<UISprite>().spriteName = CRPlayer.mInstance.m_STPropFoods[i].PropIconName;
                    foodBtn[i].GetComponentInChildren<UILabel>().text = CRPlayer.mInstance.m_STPropFoods[i].PropNum.ToString();                        
                }
                else {
                    foodBtn[i].gameObject.SetActive(false);
                }
            }
        }
    }

    private void UpdateFoodBtns() {
        for (int i = 0; i < 2; i++) {
            // A count of zero hides the button. A changed non-zero count shows it again with a
            // fresh icon and label, so food gained later brings the button back.
            if (CRPlayer.mInstance.m_STPropFoods[i].PropNum == 0) {
                preFoodNum[i] = 0;
                foodBtn[i].gameObject.SetActive(false);
            }
            else {            
                if (preFoodNum[i] != CRPlayer.mInstance.m_STPropFoods[i].PropNum) {
                    preFoodNum[i] = CRPlayer.mInstance.m_STPropFoods[i].PropNum;
                    foodBtn[i].gameObject.SetActive(true);
                    foodBtn[i].GetComponent<UIImageButton>().normalSprite = CRPlayer.mInstance.m_STPropFoods[i].PropIconName;

                    foodBtn[i].GetComponentInChildren<UISprite>().spriteName = CRPlayer.mInstance.m_STPropFoods[i].PropIconName;
                    foodBtn[i].GetComponentInChildren<UILabel>().text = CRPlayer.mInstance.m_STPropFoods[i].PropNum.ToString();                   
                }
            }
        }
    }

    public void ShowTapTip() {
        tapUsePotionTip.SetActive(true);
    }

    public void HideTapTip() {
        tapUsePotionTip.SetActive(false);
    }

    IEnumerator HideTapOpenPotionTip(float seconds) {
        yield return new WaitForSeconds(seconds);
        tapOpenPotionTip.SetActive(false);
    }

    IEnumerator HideTapUsePotionTip(float seconds) {
        yield return new WaitForSeconds(seconds);
        tapUsePotionTip.SetActive(false);
    }

    /// <summary>
    /// The control and command panels follow bTemp and the change-view button does the opposite.
    /// The spectator message is queued whenever the button exists, whatever bTemp is.
    /// </summary>
    public void SetControlPanelActive(bool bTemp) {

        if (controlPanel != null) {
            controlPanel.SetActive(bTemp);
        }
        else {
            Debug.Log("controlPanel == null");
        }
        
        if (commandPanel != null) {
            commandPanel.SetActive(bTemp);
        }
        else {
            Debug.Log("commandPanel == null");
        }
        
        if (changeViewBtn != null) {
            changeViewBtn.gameObject.SetActive(!bTemp);
            CRMultiplayerManager.mInstance.mMessageList.Add("You are now in the Spectator Mode.");
        }
        else {
            Debug.Log("changeViewBtn == null");
        }
    }

    private int iCounterCount = 0;
    private float fTime = 0;
    /// <summary>
    /// Starts the countdown from iTemp seconds. fTime = 1 makes the first broadcast fire on the
    /// next Update.
    /// </summary>
    public void ArenaDeathMatchCounter(int iTemp) {
        Debug.Log("ArenaDeathMatchCounter");
        iCounterCount = iTemp;
        fTime = 1f;
        UIMenuDirector.mInstance.PushChatTextEvent(false);
        UIMenuDirector.mInstance.isShowChatText = true;
    }

    public UISprite teamLogoSprite;
    /// <summary>
    /// Values other than the four logos leave the sprite unchanged. MarkAsChanged makes NGUI redraw
    /// the widget.
    /// </summary>
    public void UpdateTeamLogo(CRTeamLogo teamType) {
        switch (teamType) {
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
        }
    }

    float foodTime = 0f;


    public GameObject everyplayToggleObj;
    public GameObject everyplayText;

    /// <summary>
    /// Hides the toggle when Everyplay is unsupported or no controller exists. The activeSelf
    /// checks avoid repeated SetActive calls.
    /// </summary>
    private void RefreshEveryplayText() {
        if (Everyplay.IsSupported()) {
            if (EveryplayController.mInstance != null) {
                if (EveryplayController.mInstance.isRecording) {    // 正在录
                    if (!everyplayText.gameObject.activeSelf) {
                        everyplayText.gameObject.SetActive(true);
                    }
                }
                else {
                    if (everyplayText.gameObject.activeSelf) {
                        everyplayText.gameObject.SetActive(false);
                    }
                }
            }
            else {
                if (everyplayToggleObj.activeSelf) {
                    everyplayToggleObj.SetActive(false);
                }
            }
        }
        else {
            if (everyplayToggleObj.activeSelf) {
                everyplayToggleObj.SetActive(false);
            }
        }
    }
}
