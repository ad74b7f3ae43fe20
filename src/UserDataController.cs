/*
 * The user's stored flags and settings, kept in PlayerPrefs: first use and old user, the ads flag,
 * the accepted privacy version and its toggle, the login count (one login counted per start), the
 * rating and the recommended download, the nickname, the room settings (name, round time in
 * minutes, 15 to 60, and player limit, 3 to 16), the victories, the loading tips and the version.
 */
using UnityEngine;

public class UserDataController
{
    private static readonly string[] tips = {
        "Tip: robbers win when the last cop falls.",
        "Tip: cops win when the round time runs out.",
        "Tip: eat food before hunger drains your health.",
        "Tip: a sprint potion lets you outrun anyone for a while.",
        "Tip: open prop boxes for weapons and ladders.",
    };

    /// <summary>
    /// The first use of the class in a run counts one login.
    /// </summary>
    static UserDataController()
    {
        PlayerPrefs.SetInt("LoginCount", PlayerPrefs.GetInt("LoginCount", 0) + 1);
    }

    //======================================================

    public static bool IsFirstUseApp()
    {
        return PlayerPrefs.GetInt("IsFirstUseApp", 1) == 1;
    }

    public static void SetIsFirstUseApp()
    {
        PlayerPrefs.SetInt("IsFirstUseApp", 0);
    }

    /// <summary>
    /// Installs from before this flag existed count as old users.
    /// </summary>
    public static bool GetOldUser()
    {
        return PlayerPrefs.GetInt("OldUser", 1) == 1;
    }

    public static void SetOldUser(bool isOldUser)
    {
        PlayerPrefs.SetInt("OldUser", isOldUser ? 1 : 0);
    }

    /// <summary>
    /// True (ads on) until ads are removed.
    /// </summary>
    public static bool GetAdMob()
    {
        return PlayerPrefs.GetInt("AdMob", 1) == 1;
    }

    public static void SetAdMob(bool isAdMobOn)
    {
        PlayerPrefs.SetInt("AdMob", isAdMobOn ? 1 : 0);
    }

    //======================================================

    public static string GetGDPRVersion()
    {
        return PlayerPrefs.GetString("GDPRVersion", string.Empty);
    }

    public static void SetGDPRVersion(string version)
    {
        PlayerPrefs.SetString("GDPRVersion", version);
    }

    public static bool GetGDPRToggleStatus()
    {
        return PlayerPrefs.GetInt("GDPRToggleStatus", 0) == 1;
    }

    public static void SetGDPRToggleStatus(bool isOn)
    {
        PlayerPrefs.SetInt("GDPRToggleStatus", isOn ? 1 : 0);
    }

    //======================================================

    public static int GetLoginCount()
    {
        return PlayerPrefs.GetInt("LoginCount", 0);
    }

    public static bool HasRatedInAppstore()
    {
        return PlayerPrefs.GetInt("RatedInAppstore", 0) == 1;
    }

    public static void VerifyAppstoreRating()
    {
        PlayerPrefs.SetInt("RatedInAppstore", 1);
    }

    public static void VerifyDownloadRecommend()
    {
        PlayerPrefs.SetInt("DownloadRecommend", 1);
    }

    //======================================================

    public static string GetMyNickName()
    {
        return PlayerPrefs.GetString("LocalMultiplayerNickName", "New Player");
    }

    public static string GetMyRoomName()
    {
        return PlayerPrefs.GetString("MyRoomName", string.Empty);
    }

    public static void SetMyRoomName(string roomName)
    {
        PlayerPrefs.SetString("MyRoomName", roomName);
    }

    public static int GetRoundTimeSetting()
    {
        return PlayerPrefs.GetInt("RoundTimeSetting", 15);
    }

    public static void SetRoundTimeSetting(int minutes)
    {
        PlayerPrefs.SetInt("RoundTimeSetting", minutes);
    }

    public static int GetMyRoomWWMaxPlayers()
    {
        return PlayerPrefs.GetInt("MyRoomWWMaxPlayers", 16);
    }

    public static void SetMyRoomWWMaxPlayers(int maxPlayers)
    {
        PlayerPrefs.SetInt("MyRoomWWMaxPlayers", maxPlayers);
    }

    public static string GetRandomTips()
    {
        return tips[Random.Range(0, tips.Length)];
    }

    public static string GetStrVersion()
    {
        return "1.0";
    }

    public static int GetVictoryRoundNum()
    {
        return PlayerPrefs.GetInt("VictoryRoundNum", 0);
    }
}
