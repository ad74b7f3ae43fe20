// Stand-in for the Game Center plug-in: sign-in and score reports are printed; no server is reached.
using UnityEngine;

public static class GameCenterBinding
{
    public static void authenticateLocalPlayer()
    {
        Debug.Log("Game Center: local player signed in");
    }

    public static void reportScore(long score, string leaderboardId)
    {
        Debug.Log("Game Center: score " + score + " reported to " + leaderboardId);
    }
}
