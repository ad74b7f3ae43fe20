/*
 * The in-match menu. Awake publishes the instance; isChat is true while the chat is open, and
 * MovePositionForBanner lifts the menu to leave room for a banner at the bottom of the screen.
 * GenCRStartEvent raises the start event of the lobby's Start button; the chat label shows the
 * match's latest messages, and PushChatTextEvent shows or hides them.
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

    public delegate void CRStartEventHandler();
    public static event CRStartEventHandler OnCRStart;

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
        if (chatLabel == null || CRMultiplayerManager.mInstance == null)
        {
            return;
        }
        chatLabel.enabled = isShowChatText;
        System.Collections.Generic.List<string> messages = CRMultiplayerManager.mInstance.mMessageList;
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
}
