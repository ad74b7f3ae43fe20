/*
 * The match's game-over screen: it opens when the local robber dies (CRGameOverEvent) or when the
 * round's result is decided, and shows win or lose; a death also hides the controls, which shows
 * the Change view button. Each frame it also takes the result the local player's team has reached
 * (CRMultiplayerManager.updateWinOrLoseState).
 */
using UnityEngine;

public class UIMenuDirectorExt : MonoBehaviour
{
    public static UIMenuDirectorExt mInstance;

    public GameObject gameOverPanel;
    public UILabel resultLabel;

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

    public void CRGameOverEvent(CR_GAME_OVER_DECISION decision)
    {
        Debug.Log("Game over: " + decision);
        gameOverPanel.SetActive(true);
        resultLabel.text = "You were killed!";
        UICRSceneDirector.mInstance.SetControlPanelActive(false);
    }

    private void Update()
    {
        CRMultiplayerManager manager = CRMultiplayerManager.mInstance;
        if (manager == null || manager.myPlayerInfo.mConnnectStatus != CRConnectStatus.InGame && manager.myPlayerInfo.mConnnectStatus != CRConnectStatus.EndGame)
        {
            return;
        }
        manager.updateWinOrLoseState();
        if (manager.myPlayerInfo.mWinOrLose == CR_WIN_OR_LOSE.WIN)
        {
            gameOverPanel.SetActive(true);
            resultLabel.text = "You win!";
        }
        else if (manager.myPlayerInfo.mWinOrLose == CR_WIN_OR_LOSE.LOSE)
        {
            gameOverPanel.SetActive(true);
            resultLabel.text = "You lose!";
        }
    }
}
