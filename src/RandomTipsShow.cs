using UnityEngine;

/////////////////////////////////////////////////////////
//
//this scripts for show tips for loading MSD
//
/////////////////////////////////////////////////////////

public class RandomTipsShow : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
		// One tip is picked when the object starts and is not refreshed.
		gameObject.GetComponent<UILabel>().text = UserDataController.GetRandomTips();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
