/*
 * Holds one player's synced state and turns it to and from a text record of 18 fields separated by
 * underscores. PlayerInfoToString writes the fields in a fixed order, and StringToPlayerInfo reads
 * them back by position. Vectors and quaternions travel as their ToString text with three decimals
 * and are read back by ParseTuple, whatever the device's number format. Any malformed record
 * yields null rather than a half-filled object.
 */
using System.Globalization;
using UnityEngine;

public class PlayerInfo{
	public int mHp;
	public WeaponType mWeaponType = WeaponType.Deagle;
	public PlayerStatus mStatus = PlayerStatus.idle;
	public Vector3 mPosition;
	public Quaternion mBodyRotation;
	public Quaternion mGunRotation;
	/// <summary>
	/// Defaults to the literal text "null", not a null reference.
	/// </summary>
	public string mId = "null";
	public TeamType mTeam;
	public ConnectStatus mConnnectStatus = ConnectStatus.Nil;
	public string mNickName = "PlayerX";
  public Vector3 mFirePointPos;
	public int mKillNum;
	public int mDeadNum;
	public float mGameRoundTime;
	public int mGunLv_MP5KA4 = 1;
	public int mGunLv_STW25 = 1;
	public int mGunLv_Deagle = 1;
	public int mGunLv_M87T = 1;
    public PlayerInfo(){

	}
	public PlayerInfo(string id){
		mId = id;
	}
	public PlayerInfo(string id,string nickName){
		mId = id;
		mNickName = nickName;
	}
	public static string PlayerInfoToString(PlayerInfo info){
		string str = string.Empty;
		// Field order is the wire format: 0 hp, 1 weapon, 2 status, 3 position, 4 body rotation, 5
		// gun rotation, 6 id, 7 team, 8 connect status, 9 nickname, 10 fire point, 11 kills, 12
		// deaths, 13 round time, 14-17 gun levels. An underscore inside the id or nickname would
		// change the field count.
		str += info.mHp.ToString()+'_'+((int)info.mWeaponType).ToString()+'_'+((int)info.mStatus).ToString()+'_'+info.mPosition.ToString("F3")+'_'+info.mBodyRotation.ToString("F3")
			+'_'+info.mGunRotation.ToString("F3")+'_'+info.mId+'_'+((int)info.mTeam).ToString()+'_'+((int)info.mConnnectStatus).ToString()+'_'+info.mNickName+'_'+info.mFirePointPos.ToString("F3")
			+'_'+info.mKillNum.ToString()+'_'+info.mDeadNum.ToString()+'_'+info.mGameRoundTime.ToString(CultureInfo.InvariantCulture)
			+'_'+info.mGunLv_MP5KA4.ToString()+'_'+info.mGunLv_STW25.ToString()+'_'+info.mGunLv_Deagle.ToString()+'_'+info.mGunLv_M87T.ToString(); 
		return str;
	}
	public static PlayerInfo StringToPlayerInfo(string str){
		string[] strTab = str.Split('_');
        // Anything other than exactly 18 parts is rejected, including a record whose name contains
        // an underscore.
        if (strTab.Length != 18)
        {
            return null;
        }
		int hp, weaponType, status, team, connectStatus, killNum, deadNum, lvMP5KA4, lvSTW25, lvDeagle, lvM87T;
		float gameRoundTime;
		// Any parsed integer is cast to its enum below without a range check.
		if (!int.TryParse(strTab[0], out hp) || !int.TryParse(strTab[1], out weaponType) || !int.TryParse(strTab[2], out status)
			|| !int.TryParse(strTab[7], out team) || !int.TryParse(strTab[8], out connectStatus)
			|| !int.TryParse(strTab[11], out killNum) || !int.TryParse(strTab[12], out deadNum)
			|| !float.TryParse(strTab[13], NumberStyles.Float, CultureInfo.InvariantCulture, out gameRoundTime)
			|| !int.TryParse(strTab[14], out lvMP5KA4) || !int.TryParse(strTab[15], out lvSTW25)
			|| !int.TryParse(strTab[16], out lvDeagle) || !int.TryParse(strTab[17], out lvM87T))
		{
			return null;
		}
		// Position and fire point need three numbers; the two rotations need four, in x, y, z, w
		// order.
		float[] tStrPositionTab = ParseTuple(strTab[3], 3);
		float[] tStrBodyRotationTab = ParseTuple(strTab[4], 4);
		float[] tStrGunRotationTab = ParseTuple(strTab[5], 4);
		float[] tPointTab = ParseTuple(strTab[10], 3);
		if (tStrPositionTab == null || tStrBodyRotationTab == null || tStrGunRotationTab == null || tPointTab == null)
		{
			return null;
		}
		PlayerInfo info = new PlayerInfo();
		info.mHp = hp;
		info.mWeaponType = (WeaponType)weaponType;
		info.mStatus = (PlayerStatus)status;
		info.mPosition = new Vector3(tStrPositionTab[0],tStrPositionTab[1],tStrPositionTab[2]);
		info.mBodyRotation = new Quaternion(tStrBodyRotationTab[0],tStrBodyRotationTab[1],tStrBodyRotationTab[2],tStrBodyRotationTab[3]);
		info.mGunRotation = new Quaternion(tStrGunRotationTab[0],tStrGunRotationTab[1],tStrGunRotationTab[2],tStrGunRotationTab[3]);
		info.mId = strTab[6];
		info.mTeam = (TeamType)team;
		info.mConnnectStatus = (ConnectStatus)connectStatus;
		info.mNickName = strTab[9];
		info.mFirePointPos = new Vector3(tPointTab[0],tPointTab[1],tPointTab[2]);
        info.mKillNum = killNum;
        info.mDeadNum = deadNum;
        info.mGameRoundTime = gameRoundTime;
        info.mGunLv_MP5KA4 = lvMP5KA4;
        info.mGunLv_STW25 = lvSTW25;
        info.mGunLv_Deagle = lvDeagle;
        info.mGunLv_M87T = lvM87T;
		return info;
	}
	private static float[] ParseTuple(string str, int count){
		// Example: "(1.0, 2.5, -3.0)" becomes "1.0", " 2.5", " -3.0". Leading spaces are accepted
		// by float.TryParse.
		string[] openTab = str.Split('(');
		if (openTab.Length < 2)
		{
			return null;
		}
		string[] partTab = openTab[1].Split(')')[0].Split(',');
		// Extra components beyond count are ignored; too few gives null.
		if (partTab.Length < count)
		{
			return null;
		}
		float[] values = new float[count];
		for (int i = 0; i < count; i++)
		{
			if (!float.TryParse(partTab[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
			{
				return null;
			}
		}
		return values;
	}
}
