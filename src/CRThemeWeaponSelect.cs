/*
 * At start, reads the current theme from GrowthManagerKit and hides the renderers of the other
 * theme's bow, club and sword meshes under the first-person weapon manager, leaving the matching
 * set visible; Update does nothing.
 */
using UnityEngine;

public class CRThemeWeaponSelect : MonoBehaviour
{
    void Start()
    {
        // A theme other than these two hides nothing, so both mesh sets stay visible.
        if (GrowthManagerKit.GetCurTheme() == Enums.CRThemeType.ThemeNormal)
        {
            // Only the Renderer is disabled, so the hidden meshes keep their GameObjects and other
            // components active.
            this.transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Bow/handother1/handright1/bowChristmas").gameObject.GetComponent<Renderer>().enabled = false;
            this.transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Club/handother1/handright1/mugunChristmas").gameObject.GetComponent<Renderer>().enabled = false;
            this.transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Sword/handother1/handright1/jianChristmas").gameObject.GetComponent<Renderer>().enabled = false;
        }
        else if (GrowthManagerKit.GetCurTheme() == Enums.CRThemeType.ThemeChristmas)
        {
            this.transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Bow/handother1/handright1/bow").gameObject.GetComponent<Renderer>().enabled = false;
            this.transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Club/handother1/handright1/mugun").gameObject.GetComponent<Renderer>().enabled = false;
            this.transform.Find("LookObject/Main Camera/Weapon Camera/WeaponManager/Sword/handother1/handright1/jian").gameObject.GetComponent<Renderer>().enabled = false;
        }
    }

    void Update()
	{
		
	}
}
