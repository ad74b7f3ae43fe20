/*
 * Loads the nickname from the multiplayer manager into this label, then every frame strips
 * underscores and writes the result back to the manager.
 */
using UnityEngine;

public class NickNameInputSyn : MonoBehaviour {
	UILabel myLabel;
	// Use this for initialization
	void Start () {
		myLabel = gameObject.GetComponent<UILabel>();
		myLabel.text = CNRMultiplayerManager.mInstance.GetMyNickName ();
	}
	
	// Update is called once per frame
	void Update () {
		// Underscore is PlayerInfo's field separator, so it is removed from the name. Split always
		// returns at least one part, so the label is rebuilt on every frame.
		string[] strTab = myLabel.text.Split('_');
		if(strTab.Length>0){
			myLabel.text = string.Empty;
			for(int i=0;i<strTab.Length;i++){
				myLabel.text +=strTab[i];
			}
		}
		CNRMultiplayerManager.mInstance.SetMyNickName(myLabel.text);
	}
}
