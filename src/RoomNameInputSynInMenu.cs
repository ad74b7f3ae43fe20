/*
 * Loads the saved room name into this label. Every frame it strips underscores, saves a changed
 * non-empty name through GrowthManagerKit and shows the stored value back.
 */
using UnityEngine;

public class RoomNameInputSynInMenu : MonoBehaviour {
	UILabel myLabel;
	// Use this for initialization
	void Start () {
		myLabel = gameObject.GetComponent<UILabel>();
		myLabel.text = UserDataController.GetMyRoomName ();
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
		// An empty label is never saved; it is refilled from the stored room name on the same
		// frame.
		if(myLabel.text != string.Empty){
			if(myLabel.text != GrowthManagerKit.GetMyRoomName()){
				GrowthManagerKit.SetMyRoomName(myLabel.text);
				myLabel.text = GrowthManagerKit.GetMyRoomName();
			}else{
				myLabel.text = GrowthManagerKit.GetMyRoomName();
			}
		}else{
			myLabel.text = GrowthManagerKit.GetMyRoomName();
		}
	}
}
