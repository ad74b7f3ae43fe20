using UnityEngine;

public class ButtonScaleFix : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
        this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.parent.parent.localScale.y * this.gameObject.transform.localScale.y / this.gameObject.transform.parent.parent.localScale.x,
        this.gameObject.transform.localScale.y,
        this.gameObject.transform.localScale.z);
	}

}
