/*
 * Stores animation state names (Idle, Reload, Fire, TakeIn, TakeOut), fire and take-in/out speeds
 * of 1, a PlayThis name and two model references; its Awake body is empty.
 */
using UnityEngine;
using System;

public class CRWeaponAnimation:MonoBehaviour
{

    //动画
    private String Idle = "Idle";
    private String Reload = "Reload";
    private String Shoot = "Fire";
    private String TakeIn = "TakeIn";
    private String TakeOut = "TakeOut";

    //动画速度
    private float FireAnimationSpeed = 1f;
    private float TakeInOutSpeed = 1f;

    private String PlayThis;

    //第三人称手枪模型
    private GameObject pistolModel;
    //第三人称步枪模型
    private GameObject rifleModel;
	
    private void Awake()
    {
		 
		 
		 
    }
}
