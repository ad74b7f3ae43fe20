/*
 * The in-match menu. Awake publishes the instance; isChat is true while the chat is open, and
 * MovePositionForBanner lifts the menu to leave room for a banner at the bottom of the screen.
 */
using UnityEngine;

public class UIMenuDirector : MonoBehaviour
{
    public static UIMenuDirector mInstance;

    public bool isChat = false;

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

    //======================================================

    public void MovePositionForBanner()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, bannerHeight, transform.localPosition.z);
    }
}
