/*
 * The guns of another player's avatar in the FreeRun online match. NetPlayerController tells it
 * which gun is in hand (slot 0 to 7, the order of WeaponType) and when the player fires: the gun
 * in hand is shown, the others hidden, and a shot sounds at most every fireInterval seconds.
 */
using UnityEngine;

public class CNRWeaponManager : MonoBehaviour
{
    public GameObject[] weapons;
    public float fireInterval = 0.2f;

    private float nextShotTime = 0f;

    void SwitchWeaponOnline(int slot)
    {
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].SetActive(i == slot);
        }
    }

    void FireOnline()
    {
        if (Time.time >= nextShotTime)
        {
            GetComponent<AudioSource>().Play();
            nextShotTime = Time.time + fireInterval;
        }
    }
}
