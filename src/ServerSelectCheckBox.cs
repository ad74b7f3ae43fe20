/*
 * A click asks the parent to switch to this box's server. Every frame the box is ticked only while
 * the parent CNRConnectMenu's tCurServer equals mServertag.
 */
using UnityEngine;

public class ServerSelectCheckBox : MonoBehaviour {
	public WWServerList mServertag;
	void OnClick(){
		transform.parent.SendMessage("SwitchToServer",mServertag,SendMessageOptions.DontRequireReceiver);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The parent must carry a CNRConnectMenu component, or this lookup throws.
		if(transform.parent.GetComponent<CNRConnectMenu>().tCurServer == mServertag){
			transform.GetComponent<UICheckbox>().isChecked = true;
		}else{
			transform.GetComponent<UICheckbox>().isChecked = false;
		}
	}
}
