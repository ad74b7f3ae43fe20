/*
 * Acts as a timed loading screen: Update adds up frame time and, after two seconds, hides the
 * banner ad and loads MainMenu. Unused assets are unloaded on entry and exit.
 */
using UnityEngine;

public class LoadingToMainMenu : MonoBehaviour
{
    private int count = 0;

    private float timeCount = 0;

    // Use this for initialization
    private void Start()
    {
        Resources.UnloadUnusedAssets();
    }

    private void OnDestroy()
    {
        Resources.UnloadUnusedAssets();
    }

    // Update is called once per frame
    private void Update()
    {
        count++;
        timeCount += Time.deltaTime;
        if (timeCount >= 2)
        {
            HeyzapManager.mInstance.HideBannerAd();
            Application.LoadLevel("MainMenu");
        }
    }
}
