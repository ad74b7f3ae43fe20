/*
 * The player's coin balance, kept in PlayerPrefs.
 */
using UnityEngine;

public class UserDataKit
{
    public static void AddCoins(int num)
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + num);
        Debug.Log("Coins: " + PlayerPrefs.GetInt("Coins", 0));
    }
}
