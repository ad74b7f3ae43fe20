using UnityEngine;

public class GameCenterProcess : MonoBehaviour {

	private int count ; 
	
	void OnAwake()
	{

	}

}
