/*
 * Shows the ammo label and the current weapon icon, and works out from the ammo text whether the
 * fire button may shoot. JoyStickController reads noClips through the static mInstance and refuses
 * to fire while it is true. The label and sprite are looked up in Start; receiveBullets and
 * receiveGunName then update them.
 */
using UnityEngine;
using System;
#pragma warning disable 168

public class NGUI : MonoBehaviour
{
	public static NGUI mInstance;
	public string curWeapon = "Deagle";
	private GameObject go;
	private UISprite goGunName;
	public bool noClips;
	
	void Awake()
	{
		mInstance = this;
	}

	void OnDestroy()
	{
		if (mInstance == this)
		{
			mInstance = null;
		}
	}
		
	// Use this for initialization
	void Start ()
	{
		if(GameObject.Find("Bullets") != null)
		{
			go = GameObject.Find("Bullets");
		}
		
		if(GameObject.Find("SwitchButtonBackground") != null)
		{
			goGunName = GameObject.Find("SwitchButtonBackground").GetComponent<UISprite>();
			
			goGunName.spriteName = "Deagle";
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void receiveBullets(string strbullets)
	{
		if(this.go != null)
		{
			go.GetComponent<UILabel>().text = strbullets;
		}
		
		// Text with "|" is parsed from its first space-separated token; for "12 | 60", 12 is left,
		// so noClips is false. "NA" never blocks firing. Any other text is read as a plain number,
		// and 0 or less blocks firing.
		if(strbullets.Contains("|"))
		{
			int Magazine_Left = int.Parse(strbullets.Split(' ')[0]);
			if(Magazine_Left > 0)
			{
				noClips = false;
			} 
			else
			{
				noClips = true;
			}
		}
		else if(strbullets == "NA")
		{
			noClips = false;
		}
		else
		{
			if(int.Parse(strbullets) > 0)
			{
				noClips = false;
			}
			else
			{
				noClips = true;
			}
		}
	}
	
	void receiveGunName(string strGunName)
	{
		curWeapon = strGunName;
		
		// Most names map to a sprite of the same name, but "STW-25" shows "M79" and "Blaser R93"
		// shows "AWP". An unknown name still updates curWeapon but keeps the old sprite.
		switch(strGunName)
		{
		case "Deagle":
			goGunName.spriteName = "Deagle";
			break;
		case "M67":
			goGunName.spriteName = "M67";
			break;
		case "STW-25":
			goGunName.spriteName = "M79";
			break;
		case "M87T":
			goGunName.spriteName = "M87T";
			break;
		case "MP5KA4":
			goGunName.spriteName = "MP5KA4";
			break;
		case "RPG":
			goGunName.spriteName = "RPG";
			break;
		case "BallisticKnife":
			goGunName.spriteName = "BallisticKnife";
			break;
		case "Blaser R93":
			goGunName.spriteName = "AWP";
			break;
		}
	}
}
