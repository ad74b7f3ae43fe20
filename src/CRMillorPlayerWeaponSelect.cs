/*
 * Shows exactly one hand-held item on a player's third-person model, chosen first by role and then
 * by a string selection. Start uses pInfo's theme to pick either the normal or the Christmas
 * right-hand rig, hides the other rig, and caches that rig's six item objects. The player's tag
 * then sets the starting item: sword for "Cop" and fists for "Robber". Update polls
 * weaponSelectName each frame and, only when it differs from the last applied name, activates the
 * matching item and deactivates the other five. pInfo must be assigned before Start runs.
 */
using System;
using UnityEngine;
using Enums;

public class CRMillorPlayerWeaponSelect : MonoBehaviour
{
    /// <summary>
    /// Last selection name that Update acted on; comparing against it keeps the six SetActive calls
    /// from running every frame.
    /// </summary>
    private string tempWeaponName;
    //选项
    public string weaponSelectName = string.Empty;

    /// <summary>
    /// Read only in Start for its theme, so it must be set before that point.
    /// </summary>
    public CRPlayerInfo pInfo;
    
    //手枪
    private GameObject hand;
    //剑
    private GameObject sword;
    //弓
    private GameObject bow;
    //木棍
    private GameObject club;
    private GameObject ladder;
    //转轮
    private GameObject valve;

    //--------------------------------PRIVATE----------------------------
    private void Awake()
    {
    }

    void Start()
    {
        if (pInfo.mThemeType == CRThemeType.ThemeNormal)
        {
            // Only one rig stays active, so the hidden Christmas rig cannot show its items
            // alongside the normal rig's.
            this.transform.Find("Capsule/handother/handrightThemeChristmas").gameObject.SetActive(false);
            hand = this.transform.Find("Capsule/handother/handright/hand").gameObject;
            sword = this.transform.Find("Capsule/handother/handright/sword").gameObject;
            bow = this.transform.Find("Capsule/handother/handright/bow").gameObject;
            club = this.transform.Find("Capsule/handother/handright/club").gameObject;
            ladder = this.transform.Find("Capsule/handother/handright/ladder").gameObject;
            valve = this.transform.Find("Capsule/handother/handright/valve").gameObject;
        }
        else if (pInfo.mThemeType == CRThemeType.ThemeChristmas)
        {
            this.transform.Find("Capsule/handother/handright").gameObject.SetActive(false);
            hand = this.transform.Find("Capsule/handother/handrightThemeChristmas/hand").gameObject;
            sword = this.transform.Find("Capsule/handother/handrightThemeChristmas/sword").gameObject;
            bow = this.transform.Find("Capsule/handother/handrightThemeChristmas/bow").gameObject;
            club = this.transform.Find("Capsule/handother/handrightThemeChristmas/club").gameObject;
            ladder = this.transform.Find("Capsule/handother/handrightThemeChristmas/ladder").gameObject;
            valve = this.transform.Find("Capsule/handother/handrightThemeChristmas/valve").gameObject;
        }
        // A tag other than "Cop" or "Robber" leaves every item in its prefab state and
        // tempWeaponName null.
        if (this.gameObject.tag.Equals("Cop"))
        {
            sword.SetActive(true);
            hand.SetActive(false);
            bow.SetActive(false);
            club.SetActive(false);
            ladder.SetActive(false);
            valve.SetActive(false);
            // weaponSelectName is still empty here, so the first Update sees "" differ from
            // "sword", stores "" and falls to the default case, leaving the sword shown.
            tempWeaponName = "sword";
        }

        if (this.gameObject.tag.Equals("Robber"))
        {
            hand.SetActive(true);
            sword.SetActive(false);
            bow.SetActive(false);
            club.SetActive(false);
            ladder.SetActive(false);
            valve.SetActive(false);
            tempWeaponName = "hand";
        }

	}
	
	void Update ()
    {
        // Any difference counts, including a change to an unknown name, which is stored but
        // changes nothing visible.
        if (weaponSelectName != tempWeaponName)
        {
            tempWeaponName = weaponSelectName;
            switch (tempWeaponName)
            {
                case "hand":
                    {
                        hand.SetActive(true);
                        sword.SetActive(false);
                        bow.SetActive(false);
                        club.SetActive(false);
                        ladder.SetActive(false);
                        valve.SetActive(false);
                    }
                    break;
                case "sword":
                    {
                        hand.SetActive(false);
                        sword.SetActive(true);
                        bow.SetActive(false);
                        club.SetActive(false);
                        ladder.SetActive(false);
                        valve.SetActive(false);
                    }
                    break;
                case "bow":
                    {
                        hand.SetActive(false);
                        sword.SetActive(false);
                        bow.SetActive(true);
                        club.SetActive(false);
                        ladder.SetActive(false);
                        valve.SetActive(false);
                    }
                    break;
                case "club":
                    {
                        hand.SetActive(false);
                        sword.SetActive(false);
                        bow.SetActive(false);
                        club.SetActive(true);
                        ladder.SetActive(false);
                        valve.SetActive(false);
                    }
                    break;
                case "ladder":
                    {
                        hand.SetActive(false);
                        sword.SetActive(false);
                        bow.SetActive(false);
                        club.SetActive(false);
                        ladder.SetActive(true);
                        valve.SetActive(false);
                    }
                    break;
                case "valve":
                    {
                        hand.SetActive(false);
                        sword.SetActive(false);
                        bow.SetActive(false);
                        club.SetActive(false);
                        ladder.SetActive(false);
                        valve.SetActive(true);
                    }
                    break;
                // Names outside the six cases keep the current item showing; setting a known name
                // afterwards still triggers a switch, because tempWeaponName now holds the unknown
                // one.
                default:
                    break;


            }
        }



	}
}
