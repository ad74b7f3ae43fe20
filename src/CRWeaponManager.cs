/*
 * Switches the first-person weapon among the entries of allWeapons. Awake hides every child and
 * every listed weapon, then activates allWeapons[index] with the take-in sound and the
 * selectWeapon message. Each unpaused frame, Update flags whichever of CRPlayer's six prop slots
 * matches the selected weapon's name. Then, if CRInput has a pending switch and the player is
 * alive, it swaps to the weapon named by CRInput's icon name. PlayerDie and PlayerRebirth toggle
 * the flag that blocks switching.
 */
using UnityEngine;
using System.Collections.Generic;

public class CRWeaponManager : MonoBehaviour
{

    //武器切换时间
    private float SwitchTime = 0.5f;

    //权值,标识选择的武器
    public int index;

    //当前武器
    public CRWeaponScript SelectedWeapon;
    //武器列表
    public List<CRWeaponScript> allWeapons = new List<CRWeaponScript>();

    //初始武器
    private GameObject defaultPrimaryWeap;
    //备用武器
    private GameObject defaultSecondaryWeap;

    //武器切换音效
    public AudioClip takeInAudio;
    //判断变量
    private bool canSwitch;


    private string iconName = string.Empty;
    private Camera cam;
    private RaycastHit hit;
    private GameObject UIRoot;

    //是否死亡
    bool playerDieFlag;
    //道具数据

    private CRSTProp m_Props;

    private void Awake()
    {

        m_Props = new CRSTProp();
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < allWeapons.Count; i++)
        {
            allWeapons[i].gameObject.SetActive(false);
        }
        // allWeapons must be non-empty, index must be within range, and an AudioSource must be on
        // this object, or this throws.
        TakeFirstWeapon(allWeapons[index].gameObject);
        UIRoot = GameObject.Find("UIRoot");
        
    }

    // Update is called once per frame

    private void Update()
    {
        //如果暂停游戏 不能切换
        if (Time.timeScale < 0.01)
        {
            // A timeScale below 0.01 counts as paused, so neither slot marking nor switching
            // happens.
            return;
        }



        SelectedWeapon = allWeapons[index];
        // Slots are cleared and re-marked every frame, so only the matching slots end up selected;
        // fists never mark a slot.
        for (int i = 0; i < 6; i++)
        {
            CRPlayer.mInstance.m_STProps[i].PropSelected = false;
            if (SelectedWeapon.weaponName == CRPlayer.mInstance.m_STProps[i].PropIconName && SelectedWeapon.weaponName != "hand")
            {
                CRPlayer.mInstance.m_STProps[i].PropSelected = true;
            }
        }
        // WEAPON SWITCHING
        if (allWeapons.Count < 2)
        {
            // With a single weapon, slot marking still runs but a switch request is never read.
            return;
        }
        //是否可以切换
        if (canSwitch && !playerDieFlag)
        {
            if (CRInput.mInstance.m_bSwitch)
            {
                // The request is consumed only here, so one made while dead stays pending and is
                // applied right after PlayerRebirth.
                CRInput.mInstance.m_bSwitch = false;
                iconName = CRInput.mInstance.m_PropIconName;
                for (int i = 0; i < allWeapons.Count; i++)
                {
                    // An icon name matching no weapon leaves index unchanged; choosing the current
                    // weapon only reassigns index, without replaying the sound.
                    if (allWeapons[i].weaponName.Equals(iconName))
                    {
                        if (i != index)
                        {
                            SwitchWeapons(allWeapons[index].gameObject, allWeapons[i].gameObject);
                        }
                        index = i;
                    }

                }
            }
           
        }
    }

    //第一次拿到武器
    void TakeFirstWeapon(GameObject nextWeapon)
    {
        GetComponent<AudioSource>().clip = takeInAudio;
        GetComponent<AudioSource>().Play();
        nextWeapon.SetActive(true);
        nextWeapon.SendMessage("selectWeapon");
        canSwitch = true;
    }


    public void SwitchWeapons(GameObject currentWeapon, GameObject nextWeapon)
    {
        canSwitch = false;

        // The outgoing weapon gets deselectWeapon only if it is active; either way it is
        // deactivated before the next weapon is shown.
        if (currentWeapon.active)
            currentWeapon.SendMessage("deselectWeapon");
        GetComponent<AudioSource>().clip = takeInAudio;
        GetComponent<AudioSource>().Play();
        currentWeapon.SetActive(false);

        nextWeapon.SetActive(true);

        nextWeapon.SendMessage("selectWeapon");
        canSwitch = true;
    }

    /// <summary>
    /// Sets the flag that makes Update skip switch requests until PlayerRebirth clears it.
    /// </summary>
    void PlayerDie()
    {
        playerDieFlag = true;
    }

    void PlayerRebirth()
    {
        playerDieFlag = false;
    }
}
