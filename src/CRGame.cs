/*
 * The match's state: running until paused or over. The server opens the entrance door once the
 * start roof opens (entranceDoorDelay seconds into the round); from then on hits count.
 */
using UnityEngine;

public class CRGame : MonoBehaviour
{
    public static CRGame mInstance;

    public CRGameState m_Gamestate = CRGameState.Gameruning;

    public float entranceDoorDelay = 30f;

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
        CRMultiplayerManager manager = CRMultiplayerManager.mInstance;
        if (manager != null && manager.myPlayerInfo.mServerOrClient == CRServerOrClient.Server && manager.mEDoorOpenOrClose == 0
            && manager.mGameRoundTimeRest < CRMultiplayerManager.CR_MAX_GAME_ROUND_TIME - entranceDoorDelay)
        {
            manager.SetEntranceDoorState(true);
        }
    }
}
