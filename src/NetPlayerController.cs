/*
 * Drives the on-screen copy of another player from a PlayerInfo handed in through SetMyInfo. Each
 * Update copies weapon, aim, body heading, status and position from that record onto transforms.
 * It then picks animations by comparing this frame's status with the last one, and tells the
 * WeaponManager child which weapon to show and when to fire. mOldStatus and mOldWeapon are written
 * at the very end of Update, so the next frame can detect transitions such as dying or reviving.
 */
using UnityEngine;

public class NetPlayerController : MonoBehaviour {
	public Transform bodyTransform;
	public Transform gunTransform;
	public WeaponType mOldWeapon = WeaponType.Deagle;
	public WeaponType mCurWeapon = WeaponType.Deagle;
	public Quaternion baseRotation;
	public Transform AnimationObject;
	public Transform handAnimationObject;

  public PlayerStatus mOldStatus = PlayerStatus.idle;
  public PlayerStatus mCurStatus = PlayerStatus.idle;

	public PlayerInfo pInfo;
	GameObject goIsOnfireOnline;
	public Transform synFirePoint;
	public GameObject myWeaponManager;
	public void SetBodyRotation(Quaternion rotate){
		// Turns the root by the gap between the body's current yaw and the target yaw minus 90
		// degrees, so the body child ends at the wanted heading. Example: root 10, body 40, target
		// 160 gives a root yaw of 10-40+160-90=40.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x,transform.eulerAngles.y - bodyTransform.eulerAngles.y+rotate.eulerAngles.y-90f,transform.eulerAngles.z);
	}
	public void SetPosition(Vector3 pos){
		// Moves the root so that bodyTransform lands on pos, 0.233 higher. A dead player's
		// position stays unchanged.
		if(CNRMultiplayerManager.mInstance.multiplayerMode == MultiMode.PhotonCloudOnline){
			if(mCurStatus == PlayerStatus.dead){
				transform.position = new Vector3(transform.position.x, transform.position.y , transform.position.z);
			}else{
				// In Photon mode the player snaps straight to the synced position every frame.
				transform.position = new Vector3 (transform.position.x-bodyTransform.position.x+pos.x , transform.position.y-bodyTransform.position.y+pos.y+0.233f , transform.position.z-bodyTransform.position.z+pos.z);
			}
		}else{
			if(mCurStatus == PlayerStatus.dead){
				transform.position = new Vector3(transform.position.x, transform.position.y , transform.position.z);
			}else if(mOldStatus == PlayerStatus.dead && mCurStatus != PlayerStatus.dead){
				// On revival the player snaps to the new spot rather than gliding from where it
				// died.
				transform.position = new Vector3 (transform.position.x-bodyTransform.position.x+pos.x , transform.position.y-bodyTransform.position.y+pos.y+0.233f , transform.position.z-bodyTransform.position.z+pos.z);
			}else{
				Vector3 newPos = new Vector3 (transform.position.x-bodyTransform.position.x+pos.x , transform.position.y-bodyTransform.position.y+pos.y+0.233f , transform.position.z-bodyTransform.position.z+pos.z);
				// The lerp covers deltaTime*8 of the gap each frame. Example: at 60 fps that is
				// about 0.13 of the remaining distance.
				transform.position = Vector3.Lerp(transform.position,newPos,Time.deltaTime * 8f);
			}
		}
		
	}
	public void SetGunRotation(Quaternion rotate){
		// Only the gun's pitch is synced, and it is negated; yaw and roll keep their current
		// values.
		gunTransform.eulerAngles = new Vector3(-rotate.eulerAngles.x,gunTransform.eulerAngles.y,gunTransform.eulerAngles.z);
	}
	public void SetWeaponType(WeaponType wType){
		mCurWeapon = wType;
	}
	public void SetPlayerStatus(PlayerStatus status){
		mCurStatus = status;
	}
	public void SetMyInfo(PlayerInfo pI){
		pInfo = pI;
	}
	/// <summary>
	/// Order matters. Rotations are skipped while the status before this update is dead.
	/// SetPosition runs after SetPlayerStatus, so it sees the new status alongside last frame's
	/// mOldStatus.
	/// </summary>
	public void UpdateMySelf(){
		SetWeaponType(pInfo.mWeaponType);
		if(mCurStatus != PlayerStatus.dead){
			SetGunRotation(pInfo.mGunRotation);
			SetBodyRotation(pInfo.mBodyRotation);
		}
		SetPlayerStatus(pInfo.mStatus);
		SetPosition(pInfo.mPosition);
	}
	public void OnDamaged(int damage){
		string[] myselfId = new string[1];
		myselfId [0] = pInfo.mId;
		// Sends the damage only to the peer whose id this avatar carries, as "localId@damage".
		// Example: "p7@25".
		CNRMultiplayerManager.mInstance.sendMessageToPeersAdapt (myselfId,"ExampleCharacter","PlayerDamageStrOnline",CNRMultiplayerManager.mInstance.myPlayerInfo.mId+'@'+damage.ToString(),false);
	}
  public Quaternion handDefaultRotation;
	void Awake(){
		// Keeps the hand rig's grandparent local rotation so the death pose can be built from it.
		handDefaultRotation = handAnimationObject.parent.parent.transform.localRotation;
		goIsOnfireOnline = GameObject.Find ("IsFireOnline");
		goIsOnfireOnline.GetComponent<Renderer> ().enabled = false;
		pInfo = new PlayerInfo();
		// When no WeaponManager is assigned in the Inspector, the child named "WeaponManager" is
		// used and given the tag and gun levels. The levels are joined as
		// MP5KA4_STW25_Deagle_M87T, for example "1_1_1_1".
		if(myWeaponManager == null){
			myWeaponManager = transform.Find ("WeaponManager").gameObject;
			myWeaponManager.SendMessage ("SetMyTag",pInfo.mId,SendMessageOptions.DontRequireReceiver);
			myWeaponManager.SendMessage("SetGunLv",pInfo.mGunLv_MP5KA4.ToString()+'_'+pInfo.mGunLv_STW25.ToString()+'_'+pInfo.mGunLv_Deagle.ToString()+'_'+pInfo.mGunLv_M87T.ToString(),SendMessageOptions.DontRequireReceiver);
		}
	}
	// Use this for initialization
	void Start () {
		baseRotation = gunTransform.rotation;
		// Sent again here so that a WeaponManager assigned in the Inspector, which skips the block
		// in Awake, still receives the tag and gun levels.
		myWeaponManager.SendMessage ("SetMyTag",pInfo.mId,SendMessageOptions.DontRequireReceiver);
		myWeaponManager.SendMessage("SetGunLv",pInfo.mGunLv_MP5KA4.ToString()+'_'+pInfo.mGunLv_STW25.ToString()+'_'+pInfo.mGunLv_Deagle.ToString()+'_'+pInfo.mGunLv_M87T.ToString(),SendMessageOptions.DontRequireReceiver);
	}
	
	// Update is called once per frame
	void Update () {
		UpdateMySelf ();
		// The tag is resent every 16 frames, so an id that arrives later through SetMyInfo reaches
		// the weapon manager.
		if(Time.frameCount % 16 == 0){
			myWeaponManager.SendMessage ("SetMyTag",pInfo.mId,SendMessageOptions.DontRequireReceiver);
		}
		// The walk animation also plays while firing or knifing.
		if (mCurStatus == PlayerStatus.walk || mCurStatus == PlayerStatus.fire || mCurStatus == PlayerStatus.knifeFire) {
			AnimationObject.GetComponent<Animation>().Play("walkway");
		}
		if(mCurStatus == PlayerStatus.knifeFire){
			handAnimationObject.GetComponent<Animation>().Play("Fire_dao_1");
		}


		// Runs only on the frame the player turns dead: animations restart into the death pose,
		// the hand rig is turned to match the body, and the death sound plays once.
		if(mOldStatus != PlayerStatus.dead && mCurStatus == PlayerStatus.dead){
			AnimationObject.GetComponent<Animation>().Stop();
			handAnimationObject.GetComponent<Animation>().Stop();
			
			AnimationObject.GetComponent<Animation>().Play("dead");
      //hand rotate
      handAnimationObject.parent.parent.transform.rotation = handDefaultRotation * transform.rotation;
			handAnimationObject.GetComponent<Animation>().Play("dead");
			
			GetComponent<AudioSource> ().Play();
		}
		// Runs only on the frame the player leaves the dead state, playing the get-up animations.
		if(mOldStatus == PlayerStatus.dead && mCurStatus != PlayerStatus.dead){
			AnimationObject.GetComponent<Animation>().Stop();
			handAnimationObject.GetComponent<Animation>().Stop();
			AnimationObject.GetComponent<Animation>().Play("pushuphand");
			handAnimationObject.GetComponent<Animation>().Play("deadtoalive");
		}
		// Fires on every frame whose synced status is fire, not just when that status first
		// appears.
		if (pInfo.mStatus == PlayerStatus.fire) {
			onFire();
		}
		switchWeapon (mCurWeapon);
		mOldWeapon = mCurWeapon;
		SynLocalFirePointPos ();
		// This must stay last: every transition check above compares against the previous frame's
		// status.
		mOldStatus = mCurStatus;
	}
	void switchWeapon(WeaponType mWeaponTag){
		
		// Maps each weapon to the WeaponManager's slot number; any weapon not listed falls back to
		// slot 0, the same as Deagle.
		int handle = 0;
		switch (mWeaponTag) {
		case WeaponType.Deagle:handle = 0;break;
		case WeaponType.M67:handle = 1;break;
		case WeaponType.M87T:handle = 3;break;
		case WeaponType.MP5KA4:handle = 4;break;
		case WeaponType.RPG:handle = 5;break;
		case WeaponType.STW_25:handle = 2;break;
		case WeaponType.BallisticKnife:handle = 6;break;
        case WeaponType.AWP:handle = 7;break;
		default :handle = 0;break;
		
		}
		myWeaponManager.SendMessage ("SwitchWeaponOnline", handle,SendMessageOptions.DontRequireReceiver);
	}

	void onFire(){
		gameObject.BroadcastMessage ("FireOnline",SendMessageOptions.DontRequireReceiver);
	}
	void SynLocalFirePointPos(){
		synFirePoint.position = pInfo.mFirePointPos;
	}
}
