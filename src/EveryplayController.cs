/*
 * Bridges Everyplay recording events to flags the menus read, and turns UI button presses into
 * Everyplay calls. Start subscribes four handlers and OnDestroy removes them. The handlers set
 * isRecording and isRecordingFinished, which MainMenuDirector and UICRSceneDirector read through
 * the static mInstance. A stopped recording stays flagged as finished until an upload completes,
 * so until then the show button replays it instead of opening the Everyplay view.
 */
using UnityEngine;

public class EveryplayController : MonoBehaviour {

    /// <summary>
    /// Set only by the first instance to wake; other scripts null-check it to learn whether the
    /// controller exists yet.
    /// </summary>
    public static EveryplayController mInstance;
    /// <summary>
    /// Cached from the FaceCam permission callback, so FaceCameraSet asks for permission only while
    /// this is false.
    /// </summary>
    private bool recordingPermissionGranted = false;

    private GameObject debugMessage;

    /// <summary>
    /// True from a stop until an upload completes or a new recording starts.
    /// </summary>
    public bool isRecordingFinished;
    public bool isRecording;

	void Awake () {
	    if (mInstance == null) {
            mInstance = this;
        }

        // Keeps the controller and its event subscriptions alive across scene loads.
        DontDestroyOnLoad(gameObject);
	}
	
    void Start() {
        Everyplay.FaceCamRecordingPermission += CheckFaceCamRecordingPermission;
        Everyplay.RecordingStarted += RecordingStarted;
        Everyplay.RecordingStopped += RecordingStopped;
        Everyplay.UploadDidComplete += UploadDidComplete;
    }

    void OnDestroy() {
        Everyplay.FaceCamRecordingPermission -= CheckFaceCamRecordingPermission;
        Everyplay.RecordingStarted -= RecordingStarted;
        Everyplay.RecordingStopped -= RecordingStopped;
        Everyplay.UploadDidComplete -= UploadDidComplete;
    }

	// Update is called once per frame
	void Update () {
	
	}

    private void CheckFaceCamRecordingPermission(bool granted) {
        Debug.Log("11111111111111 granted = " + granted);
        recordingPermissionGranted = granted;
        // The label is created at most once; on a later denial debugMessage is already set, so no
        // second label is added.
        if(!granted && !debugMessage) {

            debugMessage = new GameObject("FaceCamDebugMessage",typeof(GUIText));
            // GUIText uses viewport coordinates, so 0.5, 0.5 places the label at the screen
            // centre.
            debugMessage.transform.position = new Vector3(0.5f,0.5f,0.0f);

            if(debugMessage != null) {

                GUIText guiText = debugMessage.GetComponent<GUIText>();

                if(guiText) {
                    guiText.text = "Microphone access denied. FaceCam requires access to the microphone.\nPlease enable Microphone access from Settings / Privacy / Microphone.";
                    guiText.alignment = TextAlignment.Center;
                    guiText.anchor = TextAnchor.MiddleCenter;
                }

            }

        }
    }

    #region recording

    private void RecordingStarted() {
        isRecording = true;             
        isRecordingFinished = false;
    }

    private void RecordingStopped() {   
        isRecording = false;
        isRecordingFinished = true;     
        Everyplay.SetMetadata("score", 1);
    }

    public void FaceCameraSet(bool needOpen) {   
        if(needOpen) {   
            if(!recordingPermissionGranted) {        
                Everyplay.FaceCamRequestRecordingPermission();
            }
        }
        else {  
            if(Everyplay.FaceCamIsSessionRunning()) {
                Everyplay.FaceCamStopSession();
            }
        }
    }
    public void RecordingBtnPressed() {
        if(isRecording) {
            Everyplay.StopRecording();
        } else {
            // A FaceCam session is started before each recording if none is running.
            if(!Everyplay.FaceCamIsSessionRunning()) {
                Everyplay.FaceCamStartSession();
            }
            Everyplay.StartRecording();
        }
    }

    /// <summary>
    /// Clearing the flag makes the show button open the Everyplay view again and hides the menu's
    /// video tip.
    /// </summary>
    private void UploadDidComplete(int videoId) {   // 上传完毕
        isRecordingFinished = false;
        if (MainMenuDirector.mInstance != null) {
            MainMenuDirector.mInstance.videoTipsImg.gameObject.SetActive(false);
        }
    }

    public void ShowEveryplayBtnPressed() {
        if (isRecordingFinished) {
            Everyplay.PlayLastRecording();
        }
        else {
            Everyplay.Show();
        }
    }
    #endregion
}
