/*
 * On a screen exactly 2436 pixels wide, Start replaces this object's scale with scaleSizeX and
 * scaleSizeY.
 */
using UnityEngine;

public class IphoneXUIAdaptCenterNode : MonoBehaviour
{
    public float scaleSizeX = 1f;
    public float scaleSizeY = 1f;


    // Use this for initialization
    private void Start()
    {
        if (Screen.width == 2436)
        {
            gameObject.transform.localScale = new Vector3(scaleSizeX, scaleSizeY, 1);
        }
    }
}
