/*
 * The player's progression: coins, skins, themes, sprint potions, nickname and room name, kept in
 * PlayerPrefs. Each value has one store, shared with UserDataKit and UserDataController. The 20
 * skins are listed in the order of the store's material arrays; "Skin_1".."Skin_20" hold their
 * unlock flags (the skin pack sets them all), and Skin_1 is always unlocked.
 */
using UnityEngine;

public class GrowthManagerKit
{
    private static readonly string[] skinDisplayNames = {
        "Survivor", "Hunter", "Miner", "Soldier", "Ninja", "Pirate", "Cowboy", "Knight", "Doctor", "Chef",
        "Farmer", "Diver", "Pilot", "Robot", "Zombie", "Santa", "Elf", "Mummy", "Alien", "King",
    };

    private const int skinPrice = 1000;

    private const int defaultSprintPotionNum = 3;

    //======================================================

    public static string[] GetAllSkinNameList()
    {
        string[] names = new string[skinDisplayNames.Length];
        for (int i = 0; i < names.Length; i++)
        {
            names[i] = "Skin_" + (i + 1);
        }
        return names;
    }

    public static GSkinItemInfo GetSkinItemInfoByName(string skinName)
    {
        GSkinItemInfo info = new GSkinItemInfo();
        info.mName = skinName;
        info.mNameDisplay = skinDisplayNames[int.Parse(skinName.Substring(5)) - 1];
        info.mPrice = skinPrice;
        info.mIsEnabled = skinName == "Skin_1" || PlayerPrefs.GetInt(skinName, 0) == 1;
        return info;
    }

    public static GSkinItemInfo GetCurSettedSkinInfo()
    {
        return GetSkinItemInfoByName(PlayerPrefs.GetString("CurSettedSkin", "Skin_1"));
    }

    /// <summary>
    /// Equips an unlocked skin; a locked one is refused.
    /// </summary>
    public static bool SetCurSettedSkin(string skinName)
    {
        if (!GetSkinItemInfoByName(skinName).mIsEnabled)
        {
            return false;
        }
        PlayerPrefs.SetString("CurSettedSkin", skinName);
        return true;
    }

    //======================================================

    public static CRThemeType GetCurTheme()
    {
        return (CRThemeType)PlayerPrefs.GetInt("CurTheme", (int)CRThemeType.ThemeNormal);
    }

    public static void SetCurTheme(CRThemeType theme)
    {
        PlayerPrefs.SetInt("CurTheme", (int)theme);
    }

    /// <summary>
    /// The normal theme is always unlocked; the others once bought ("Theme_" + name set to 1).
    /// </summary>
    public static bool IsThemeUnlocked(CRThemeType theme)
    {
        return theme == CRThemeType.ThemeNormal || PlayerPrefs.GetInt("Theme_" + theme, 0) == 1;
    }

    //======================================================

    /// <summary>
    /// If there is no stock saved yet, the starting stock is saved first.
    /// </summary>
    public static int GetCurSprintPotionNum()
    {
        if (PlayerPrefs.GetInt("SprintPotionNum", -1) == -1)
        {
            PlayerPrefs.SetInt("SprintPotionNum", defaultSprintPotionNum);
        }
        int num = PlayerPrefs.GetInt("SprintPotionNum", 0);
        if (num < 0)
        {
            Debug.LogError("Sprint potion stock is negative: " + num);
        }
        return num;
    }

    /// <summary>
    /// Takes one potion from the stock; false when there is none.
    /// </summary>
    public static bool UseOneSprintPotion()
    {
        int num = GetCurSprintPotionNum();
        if (num <= 0)
        {
            return false;
        }
        PlayerPrefs.SetInt("SprintPotionNum", num - 1);
        return true;
    }

    public static void AddCurSprintPotionNum(int num)
    {
        PlayerPrefs.SetInt("SprintPotionNum", GetCurSprintPotionNum() + num);
    }

    //======================================================

    public static void AddCoins(int num)
    {
        UserDataKit.AddCoins(num);
    }

    //======================================================

    public static string GetMyNickName()
    {
        return UserDataController.GetMyNickName();
    }

    public static void SetMyNickName(string nickName)
    {
        PlayerPrefs.SetString("LocalMultiplayerNickName", nickName);
    }

    public static string GetMyRoomName()
    {
        return UserDataController.GetMyRoomName();
    }

    public static void SetMyRoomName(string roomName)
    {
        UserDataController.SetMyRoomName(roomName);
    }
}
