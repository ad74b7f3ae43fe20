/*
 * The health bar over an avatar: it turns to face the camera it is watched through.
 */
using UnityEngine;

public class CRBloodBar : MonoBehaviour
{
    public Transform looktTarget;

    private void Update()
    {
        if (looktTarget != null)
        {
            transform.rotation = looktTarget.rotation;
        }
    }
}
