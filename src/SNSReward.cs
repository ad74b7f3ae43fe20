/*
 * Hides a follow button whose reward has already been claimed; on the first click it stores the
 * claim in PlayerPrefs, opens the page and grants 300 coins.
 */
using UnityEngine;

public class SNSReward : MonoBehaviour
{	
	public enum ButtonName {
		Nil,
		Facebook,
		Twitter	
	}
	
	public ButtonName buttonName;
	void OnClick() {
        if (!enabled) {
            return;
        }

		switch(buttonName) {
			case ButtonName.Facebook:
				// The flag is written before the reward is given, so a later click or a later
				// Start sees 1 and grants nothing more.
				if (PlayerPrefs.GetInt("FollowFacebook", 0).Equals(0)) {
					PlayerPrefs.SetInt("FollowFacebook", 1);
					
					this.gameObject.SetActive(false);

					// 获得奖励
					Application.OpenURL("https://www.facebook.com/pages/Velriza/793167634062340");
					GrowthManagerKit.AddCoins(300);
				}
				break;
			
			case ButtonName.Twitter:
				if (PlayerPrefs.GetInt("FollowTwitter", 0).Equals(0)) {
					PlayerPrefs.SetInt("FollowTwitter", 1);
					
					this.gameObject.SetActive(false);
					// 获得奖励
					Application.OpenURL("https://twitter.com/velriza");
					GrowthManagerKit.AddCoins(300);
				}				
				break;
			// Nil does nothing on click or on start.
			default:
				break;
		}		
	}
	void Start () {
		switch(buttonName) {
			case ButtonName.Facebook:
				if (PlayerPrefs.GetInt("FollowFacebook", 0).Equals(1)) {
					this.gameObject.SetActive(false);
				}
				break;
			
			case ButtonName.Twitter:
                if (PlayerPrefs.GetInt("FollowTwitter", 0).Equals(1)) {
					this.gameObject.SetActive(false);
				}				
				break;
			default:
				break;
		}

	}
	
	void Update ()
	{
	}
}
