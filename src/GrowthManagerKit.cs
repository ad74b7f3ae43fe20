/*
 * The player's progression: coins, nickname and room name. Each value has one store, shared with
 * UserDataKit and UserDataController.
 */
using UnityEngine;

public class GrowthManagerKit
{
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
