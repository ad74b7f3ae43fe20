/*
 * Each time the menu is enabled, shows or hides the Everyplay button and its video tip, and
 * creates the Everyplay controller from a prefab if it does not exist yet.
 */
using UnityEngine;

public partial class MainMenuDirector : MonoBehaviour {

    public GameObject moregame;
    public GameObject kamcordShowBtn;
    public GameObject videoTipsImg;

	void OnEnable () {
		if (!Everyplay.IsSupported()) {
			kamcordShowBtn.gameObject.SetActive(false);
		}
		else {
			kamcordShowBtn.gameObject.SetActive(true);
			if (EveryplayController.mInstance == null) { // 初始化Everyplay
				GameObject controllerObj = Instantiate(Resources.Load("EveryplayControllerPrefab")) as GameObject;
				videoTipsImg.gameObject.SetActive(false);
			}
			else {  // 不是第一次
				// The tip stays on for a recording that has stopped but has not been uploaded.
				if (EveryplayController.mInstance.isRecordingFinished) { // 当录制完成时显示提示
					videoTipsImg.gameObject.SetActive(true);
				}
				else {
					videoTipsImg.gameObject.SetActive(false);
				}
			}
		}
	}

	public void EveryplayBtnPressed() {
		if (EveryplayController.mInstance != null) {
			EveryplayController.mInstance.ShowEveryplayBtnPressed();
		}
	}
}
