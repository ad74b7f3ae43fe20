using UnityEngine;

public partial class MainMenuDirector : MonoBehaviour {

    public static MainMenuDirector mInstance;

    public GameObject MainMenuPanel;
    public GameObject RatingPopPanel;
    public GameObject RecommendPopPanel;
    public GameObject TermsPopPanel;

    public GameObject AcceptLabel;
    public GameObject moregame;
    public GameObject kamcordShowBtn;
    public GameObject videoTipsImg;

	void Awake () {
        mInstance = this;
	}
	
	void Start () {
	    // On first launch the main menu stays hidden behind the terms popup, and the user is
	    // marked as not old.
	    if (UserDataController.IsFirstUseApp()) { 
            mInstance.MainMenuPanel.SetActive(false);   // 关闭主菜单
            mInstance.TermsPopPanel.SetActive(true);    
            UserDataController.SetOldUser(false);       // 标记为新用户
        }

        else {
            if (UserDataController.GetOldUser()) {      // 老用户不显示广告
                UserDataController.SetAdMob(false);
            }
            else { // 新用户(安装后非首次)
                
            }
        }

		if (!Everyplay.IsSupported()) {
			kamcordShowBtn.gameObject.SetActive(false);
		}
		else {
			kamcordShowBtn.gameObject.SetActive(true);
			// The controller is built from the prefab only once and persists. Later menu visits
			// reuse it and show the tip while a recording awaits upload.
			if (EveryplayController.mInstance == null) { // 初始化Everyplay
				GameObject controllerObj = Instantiate(Resources.Load("EveryplayControllerPrefab")) as GameObject;
				videoTipsImg.gameObject.SetActive(false);
			}
			else {  // 不是第一次
				if (EveryplayController.mInstance.isRecordingFinished) { // 当录制完成时显示提示
					videoTipsImg.gameObject.SetActive(true);
				}
				else {
					videoTipsImg.gameObject.SetActive(false);
				}
			}
		}
		        
	}

    /// <summary>
    /// mInstance is cleared on disable, so callers must check it for null.
    /// </summary>
    void OnDisable() {
        mInstance = null;
    }

	void Update () {
	}

	public void EveryplayBtnPressed() {
		if (EveryplayController.mInstance != null) {
			EveryplayController.mInstance.ShowEveryplayBtnPressed();
		}
	}
}
