/*
 * The in-match menu. Awake publishes the instance; isChat is true while the chat is open, and
 * MovePositionForBanner lifts the menu to leave room for a banner at the bottom of the screen.
 * GenCRStartEvent raises the start event of the lobby's Start button; the chat label shows the
 * match's latest messages, and PushChatTextEvent shows or hides them. The FreeRun menu's buttons
 * raise the mode, pause, resume, restart, menu and chat events that Game handles.
 */
using UnityEngine;

public class UIMenuDirector : MonoBehaviour
{
    public static UIMenuDirector mInstance;

    public bool isChat = false;

    public bool isShowChatText = true;

    /// <summary>
    /// Shows the match's latest messages while isShowChatText is on.
    /// </summary>
    public UILabel chatLabel;

    private const int shownMessageNum = 3;

    /// <summary>
    /// The chat box whose text the send button posts.
    /// </summary>
    public UILabel chatInput;

    public enum SceneModTag { SceneModTag_1 = 1, SceneModTag_2, SceneModTag_3, SceneModTag_4, SceneModTag_5, SceneModTag_6 }

    public delegate void CRStartEventHandler();
    public static event CRStartEventHandler OnCRStart;

    public delegate void ModSelectEventHandler(SceneModTag sTag);
    public static event ModSelectEventHandler OnModSelect;

    public delegate void GameEventHandler();
    public static event GameEventHandler OnGamePaused;
    public static event GameEventHandler OnGameResume;
    public static event GameEventHandler OnGameRestart;
    public static event GameEventHandler OnGameMenu;

    public delegate void SendMsgEventHandler(string msg);
    public static event SendMsgEventHandler OnSendMsg;

    /// <summary>
    /// Height of a banner in the menu's units.
    /// </summary>
    private float bannerHeight = 50f;

    private void Awake()
    {
        mInstance = this;
    }

    private void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    private void Update()
    {
        System.Collections.Generic.List<string> messages = CRMultiplayerManager.mInstance != null ? CRMultiplayerManager.mInstance.mMessageList
            : CNRMultiplayerManager.mInstance != null ? CNRMultiplayerManager.mInstance.mMessageList : null;
        if (chatLabel == null || messages == null)
        {
            return;
        }
        chatLabel.enabled = isShowChatText;
        int first = System.Math.Max(0, messages.Count - shownMessageNum);
        chatLabel.text = string.Join(" / ", messages.GetRange(first, messages.Count - first));
    }

    //======================================================

    public void MovePositionForBanner()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, bannerHeight, transform.localPosition.z);
    }

    public void GenCRStartEvent()
    {
        if (OnCRStart != null)
            OnCRStart();
    }

    public void PushChatTextEvent(bool isShow)
    {
        isShowChatText = isShow;
    }

    public void GenModSelectEvent(SceneModTag sTag)
    {
        if (OnModSelect != null)
            OnModSelect(sTag);
    }

    public void GenGamePausedEvent()
    {
        if (OnGamePaused != null)
            OnGamePaused();
    }

    public void GenGameResumeEvent()
    {
        if (OnGameResume != null)
            OnGameResume();
    }

    public void GenGameRestartEvent()
    {
        if (OnGameRestart != null)
            OnGameRestart();
    }

    /// <summary>
    /// Leaves the match for the main menu.
    /// </summary>
    public void GenGameMenuEvent()
    {
        if (OnGameMenu != null)
            OnGameMenu();
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Posts the chat box's text and empties it.
    /// </summary>
    public void GenSendMsgEvent()
    {
        if (OnSendMsg != null && chatInput.text.Length > 0)
            OnSendMsg(chatInput.text);
        chatInput.text = string.Empty;
    }
}
