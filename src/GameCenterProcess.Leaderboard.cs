using UnityEngine;

public partial class GameCenterProcess : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GameCenterBinding.authenticateLocalPlayer();
    }
	
	// Update is called once per frame
	void Update () {
        // Reports the victory count once, on the 128th frame. Capping at 250 keeps count from
        // reaching 128 again or overflowing.
        count++;
        if (count == 128 ) {
           
            GameCenterBinding.reportScore(UserDataController.GetVictoryRoundNum(), "com.nortator.survivalgames.victorynum");
        }
        if (count > 250) {
            count = 250;
        }
	}
}
