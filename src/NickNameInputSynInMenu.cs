/*
 * Loads the saved nickname into this label, then every frame strips underscores. When the result
 * differs from GrowthManagerKit's stored name, it saves it there.
 */
using UnityEngine;

public class NickNameInputSynInMenu : MonoBehaviour {
	UILabel myLabel;
	// Use this for initialization
	void Start () {
		myLabel = gameObject.GetComponent<UILabel>();
		myLabel.text = UserDataController.GetMyNickName ();
	}
	
	// Update is called once per frame
	void Update () {
		string[] strTab = myLabel.text.Split('_');
		if(strTab.Length>0){
			myLabel.text = string.Empty;
			for(int i=0;i<strTab.Length;i++){
				myLabel.text +=strTab[i];
			}
		}
			// Reading the name back after saving makes the label show whatever GrowthManagerKit
			// actually stored.
			if(myLabel.text != GrowthManagerKit.GetMyNickName()){
				GrowthManagerKit.SetMyNickName(myLabel.text);
                myLabel.text = GrowthManagerKit.GetMyNickName();
			}
	}
}
