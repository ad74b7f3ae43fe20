/*
 * One player's synced state. The local player's copy sits on its object and is written by CRPlayer
 * every frame; the other players' copies are made with new and filled from the records they send.
 * A record is every field joined by '_' (names lose their underscores in the menu), id first. On a
 * remote avatar, UpdateMySelf copies a record in and moves, animates and arms the avatar.
 */
using System.Globalization;
using UnityEngine;

public class CRPlayerInfo : MonoBehaviour
{
    public string mId = "null";
    public string mNickName = string.Empty;
    public CRConnectStatus mConnnectStatus = CRConnectStatus.Nil;
    public CRTeamType mTeam = CRTeamType.Nil;
    public CRSurvivalStatus mStatus = CRSurvivalStatus.Alive;
    public CRServerOrClient mServerOrClient = CRServerOrClient.Client;
    public int mWinOrLose = 255;
    public float mGameRoundTime = 0.0f;
    public Vector3 mPosition = Vector3.zero;
    public Quaternion mBodyRotation = Quaternion.identity;
    public int mHp = 100;
    public CRHandheldStatus mWeaponType = CRHandheldStatus.Hand;
    public CRActionStatus mActionStatus = CRActionStatus.Idle;
    public CRThemeType mThemeType = CRThemeType.ThemeNormal;
    public string mSkinName = string.Empty;
    public CRTeamLogo mTeamLogo = CRTeamLogo.TeamLogo_0;

    public CRPlayerInfo()
    {
    }

    public CRPlayerInfo(string id)
    {
        mId = id;
    }

    //======================================================

    public string ParsePlayerInfoToString()
    {
        return string.Join("_", mId, mNickName, (int)mConnnectStatus, (int)mTeam, (int)mStatus, (int)mServerOrClient, mWinOrLose,
            mGameRoundTime.ToString("R", CultureInfo.InvariantCulture), mPosition.ToString("F3"), mBodyRotation.ToString("F3"), mHp, (int)mWeaponType,
            (int)mActionStatus, (int)mThemeType, mSkinName, (int)mTeamLogo);
    }

    public static string ParsePlayerIdFromString(string str)
    {
        return str.Split('_')[0];
    }

    public void ParseStringToPlayerInfo(string str)
    {
        string[] f = str.Split('_');
        mId = f[0];
        mNickName = f[1];
        mConnnectStatus = (CRConnectStatus)int.Parse(f[2]);
        mTeam = (CRTeamType)int.Parse(f[3]);
        mStatus = (CRSurvivalStatus)int.Parse(f[4]);
        mServerOrClient = (CRServerOrClient)int.Parse(f[5]);
        mWinOrLose = int.Parse(f[6]);
        mGameRoundTime = float.Parse(f[7], CultureInfo.InvariantCulture);
        float[] p = Numbers(f[8]);
        mPosition = new Vector3(p[0], p[1], p[2]);
        float[] r = Numbers(f[9]);
        mBodyRotation = new Quaternion(r[0], r[1], r[2], r[3]);
        mHp = int.Parse(f[10]);
        mWeaponType = (CRHandheldStatus)int.Parse(f[11]);
        mActionStatus = (CRActionStatus)int.Parse(f[12]);
        mThemeType = (CRThemeType)int.Parse(f[13]);
        mSkinName = f[14];
        mTeamLogo = (CRTeamLogo)int.Parse(f[15]);
    }

    /// <summary>
    /// "(1.0, 2.0, 3.0)" as its numbers.
    /// </summary>
    private static float[] Numbers(string vector)
    {
        string[] parts = vector.Trim('(', ')').Split(',');
        float[] numbers = new float[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            numbers[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
        }
        return numbers;
    }

    /// <summary>
    /// Takes a remote player's record: the avatar moves there, plays the action's animation and
    /// holds the item in hand.
    /// </summary>
    public void UpdateMySelf(CRPlayerInfo info)
    {
        ParseStringToPlayerInfo(info.ParsePlayerInfoToString());
        transform.position = mPosition;
        transform.rotation = mBodyRotation;
        Animation anim = GetComponent<Animation>();
        if (anim != null)
        {
            anim.Play(mActionStatus.ToString());
        }
        CRMillorPlayerWeaponSelect weaponSelect = GetComponentInChildren<CRMillorPlayerWeaponSelect>();
        if (weaponSelect != null)
        {
            weaponSelect.weaponSelectName = mWeaponType.ToString().ToLower();
        }
    }
}
