using UnityEngine;

public class RamdonInterstisials : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //ramdon interstisials show
    void OnEnable()
    {
        if (Application.loadedLevelName.Equals("MainMenu"))
        {

            HeyzapManager.mInstance.ShowInterstitialAd(20);


        }
        else if (Application.loadedLevelName.Equals("MultiplayerSelect"))
        {

            HeyzapManager.mInstance.ShowInterstitialAd(50);
        }
        else
        {
            HeyzapManager.mInstance.ShowInterstitialAd(50);
        }
    }

}
