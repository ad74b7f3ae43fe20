/*
 * Shows connection quality as a sprite from "ping_0" to "ping_5", refreshed every 64th frame from
 * Photon's ping: 0 while disconnected, and a higher number for a lower ping.
 */
using UnityEngine;

/////////////////////////////////////////////////////////
//
//this scripts for show current ping on WW MSD
//
/////////////////////////////////////////////////////////
public class PhotonPingShow : MonoBehaviour
{
    UISprite pingSprite;
    const int DEFAULT_PING_VALUE = 1000;
    int pingNum = 0;
    /// <summary>
    /// Last measured ping; holds 1000 until the first connected sample.
    /// </summary>
    int pingValue = DEFAULT_PING_VALUE;

    /// <summary>
    /// Sampling every 64 frames avoids querying Photon and swapping the sprite on every frame.
    /// </summary>
    private const int IN_LEVLE_PING_SHOW_FRAME_INTERVAL = 64;

    // Use this for initialization
    void Start()
    {
        pingSprite = gameObject.GetComponent<UISprite>();      
    }

    // Update is called once per frame
    void Update()
    {
        if (0 == UnityEngine.Time.frameCount % IN_LEVLE_PING_SHOW_FRAME_INTERVAL)
        {
            if (!PhotonNetwork.connected)
            {
                pingNum = 0;
            }
            else
            {
                pingValue = PhotonNetwork.GetPing();
                // Bands: 500 and up gives 1, 300–499 gives 2, 200–299 gives 3, 100–199 gives 4,
                // below 100 gives 5; for example, 250 shows "ping_3".
                if (pingValue >= 500)
                {
                    pingNum = 1;
                }
                if (pingValue >= 300 && pingValue < 500)
                {
                    pingNum = 2;
                }
                if (pingValue >= 200 && pingValue < 300)
                {
                    pingNum = 3;
                }
                if (pingValue >= 100 && pingValue < 200)
                {
                    pingNum = 4;
                }
                if (pingValue < 100)
                {
                    pingNum = 5;
                }

            }

            //show ping with Sprite
            if (this.pingSprite != null)
            {
                // The sprite is reassigned only when the band changes.
                if (pingSprite.spriteName != "ping_" + pingNum.ToString())
                {
                    pingSprite.spriteName = "ping_" + pingNum.ToString();
                    pingSprite.MarkAsChanged();
                }
            }       
        }
    }
}
