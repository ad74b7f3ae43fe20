/*
 * The local player of the FreeRun matches, on "ExampleCharacter": blood, lives (PeopleNum), kills
 * and deaths, the gun in hand and what the player is doing. While JoyStickController holds the fire
 * status, the gun shoots from the fire point at its own rate: a bot it hits loses blood, another
 * player's avatar is sent the damage and its copy of the hp lowered, so the shot that ends it
 * counts the kill once. Ammo and the gun's name go to NGUI. A dead player comes back at a random
 * position after rebirthDelay seconds while lives are left (always in LocalOnline).
 */
using UnityEngine;

public class PlayerLogic : MonoBehaviour
{
    public static PlayerLogic mInstance;

    public int blood = 100;
    public int PeopleNum = 3;
    public int killedNum = 0;
    public int deadNum = 0;
    public bool bDied = false;

    public WeaponType mWeaponType = WeaponType.Deagle;
    public PlayerStatus mStatus = PlayerStatus.idle;
    public Transform mFirePoint;
    public Vector3 mFirePointPos;

    public Transform[] mRandomPositions;
    public float turnSpeed = 90f;
    public float rebirthDelay = 3f;

    /// <summary>
    /// Per WeaponType: the name NGUI knows, damage, seconds between shots, reach, and the rounds a
    /// magazine holds (0: each shot is a grenade or rocket counted alone; the knife has no ammo).
    /// </summary>
    private static readonly string[] gunNames = { "Deagle", "M67", "STW-25", "M87T", "MP5KA4", "RPG", "BallisticKnife", "Blaser R93" };
    private static readonly int[] damages = { 30, 100, 80, 40, 20, 100, 50, 100 };
    private static readonly float[] fireIntervals = { 0.5f, 1f, 1f, 0.3f, 0.1f, 2f, 0.5f, 1.5f };
    private static readonly float[] ranges = { 60f, 20f, 40f, 80f, 60f, 80f, 2f, 120f };
    private static readonly int[] magazineSizes = { 7, 0, 0, 8, 30, 0, 0, 5 };
    private int[] mClips = { 7, 5, 5, 8, 30, 5, 0, 5 };
    private int[] mSpares = { 35, 0, 0, 40, 120, 0, 0, 20 };
    private float fireTimeCount = 0f;

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    void Start()
    {
        SendGunToNGUI();
    }

    void Update()
    {
        if (mFirePoint != null)
        {
            mFirePointPos = mFirePoint.position;
        }
        if (bDied || (Game.mInstance != null && Game.mInstance.PauseState))
        {
            return;
        }
        transform.Rotate(0, Input.GetAxis("Turn") * turnSpeed * Time.deltaTime, 0, Space.Self);

        fireTimeCount -= Time.deltaTime;
        if ((mStatus == PlayerStatus.fire || mStatus == PlayerStatus.knifeFire) && fireTimeCount <= 0f)
        {
            Fire();
        }
    }

    void Fire()
    {
        int w = (int)mWeaponType;
        fireTimeCount = fireIntervals[w];
        if (mWeaponType != WeaponType.BallisticKnife)
        {
            if (mClips[w] <= 0)
            {
                return;
            }
            if (mWeaponType == WeaponType.M67)
            {
                gameObject.BroadcastMessage("GrenadeEffect", mClips[w], SendMessageOptions.DontRequireReceiver);
            }
            else if (mWeaponType == WeaponType.RPG || mWeaponType == WeaponType.STW_25)
            {
                gameObject.BroadcastMessage("RPGLanucherEffect", mClips[w], SendMessageOptions.DontRequireReceiver);
            }
            mClips[w]--;
            if (mClips[w] == 0 && magazineSizes[w] > 0)
            {
                mClips[w] = Mathf.Min(magazineSizes[w], mSpares[w]);
                mSpares[w] -= mClips[w];
            }
            SendGunToNGUI();
        }

        RaycastHit hit;
        Vector3 origin = mFirePoint != null ? mFirePoint.position : transform.position;
        if (!Physics.Raycast(origin, transform.forward, out hit, ranges[w]))
        {
            return;
        }
        GameObject target = hit.collider.gameObject;
        enemyLogic bot = target.GetComponent<enemyLogic>();
        if (target.tag == "EnemyTag" && bot != null)
        {
            bot.decreaseBlood(damages[w]);
        }
        NetPlayerController other = target.GetComponent<NetPlayerController>();
        if (other != null && CNRMultiplayerManager.mInstance != null && !CNRMultiplayerManager.mInstance.CheckIfInOneTeam(other.pInfo.mId))
        {
            if (other.pInfo.mHp > 0 && other.pInfo.mHp <= damages[w])
            {
                addKilledNum();
                CNRMultiplayerManager.mInstance.BroadcastKillEventMessageOnlineAdapt(other.pInfo.mId);
                if (CNRMultiplayerManager.mInstance.multiplayerMode == MultiMode.PhotonCloudOnline)
                {
                    CNRMultiplayerManager.mInstance.WorldwideMultiplayerKillDataAdd(1);
                }
                else
                {
                    CNRMultiplayerManager.mInstance.LocalMultiplayerKillDataAdd(1);
                }
            }
            other.OnDamaged(damages[w]);
            other.pInfo.mHp -= damages[w];
        }
    }

    void SendGunToNGUI()
    {
        if (NGUI.mInstance == null)
        {
            return;
        }
        int w = (int)mWeaponType;
        string bullets = mClips[w].ToString();
        if (mWeaponType == WeaponType.BallisticKnife)
        {
            bullets = "NA";
        }
        else if (magazineSizes[w] > 0)
        {
            bullets = mClips[w] + " | " + mSpares[w];
        }
        NGUI.mInstance.SendMessage("receiveGunName", gunNames[w]);
        NGUI.mInstance.SendMessage("receiveBullets", bullets);
    }

    //======================================================

    public void SwitchWeaponBtnPressed()
    {
        mWeaponType = (WeaponType)(((int)mWeaponType + 1) % gunNames.Length);
        SendGunToNGUI();
    }

    public void PlayerDamage(int damage)
    {
        if (bDied)
        {
            return;
        }
        blood -= damage;
        if (blood > 0)
        {
            return;
        }
        blood = 0;
        bDied = true;
        mStatus = PlayerStatus.dead;
        deadNum++;
        PeopleNum--;
        Debug.Log("You died, lives left: " + Mathf.Max(PeopleNum, 0));
        if (PeopleNum >= 0 || (Game.mInstance != null && Game.mInstance.gameMode == Game.Mode.LocalOnline))
        {
            Invoke("Rebirth", rebirthDelay);
        }
    }

    /// <summary>
    /// Damage sent by another player's client as "attackerId@damage".
    /// </summary>
    public void PlayerDamageStrOnline(string damageStr)
    {
        string[] parts = damageStr.Split('@');
        int damage;
        if (parts.Length == 2 && int.TryParse(parts[1], out damage))
        {
            PlayerDamage(damage);
        }
    }

    void Rebirth()
    {
        blood = 100;
        bDied = false;
        mStatus = PlayerStatus.idle;
        RandomPosition();
    }

    public void addKilledNum()
    {
        killedNum++;
    }

    public void RandomPosition()
    {
        if (mRandomPositions != null && mRandomPositions.Length > 0)
        {
            transform.position = mRandomPositions[Random.Range(0, mRandomPositions.Length)].position;
        }
    }
}
