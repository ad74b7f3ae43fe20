/*
 * Turns the object about its own Y axis at 2 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour {

	float rotateSpeed = 2;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(0,rotateSpeed*Time.deltaTime,0,Space.Self);
	
	}
}
