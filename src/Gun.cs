/*
 * Hides a weapon model found by name and, when the count passed in is above 1, shows it again
 * after a short delay. The launcher model comes back after 2 seconds and the grenade after 0.5
 * seconds; with a count of 1 or less the model stays hidden. The objects are looked up again on
 * every call and stored in fields that the coroutines later use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#pragma warning disable 168
#pragma warning disable 414

public class Gun : MonoBehaviour
{		
	public GameObject qiang_5_1;
	public GameObject qiang_6;
	
	void Awake ()
	{		
		
	}
	
	void OnDestroy()
	{
		
	}
	
	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}
	
	void RPGLanucherEffect(int i)
	{
		qiang_5_1 = GameObject.Find("qiang_5_1");
		qiang_5_1.GetComponent<Renderer>().enabled = false;
		
		if(i > 1)
		{
			StartCoroutine(waitForDisplayGunLanucher(2));			
		}
	}
	
	void GrenadeEffect(int i)
	{
		qiang_6 = GameObject.Find("qiang_6");
		qiang_6.GetComponent<Renderer>().enabled = false;
		
		if(i > 1)
		{
			StartCoroutine(waitForDisplayGrenade(0.5f));			
		}
	}
	
	IEnumerator waitForDisplayGunLanucher(int seconds)
	{
		yield return new WaitForSeconds(seconds);
		qiang_5_1.GetComponent<Renderer>().enabled = true;
	}
	
	IEnumerator waitForDisplayGrenade(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		qiang_6.GetComponent<Renderer>().enabled = true;
	}
}
