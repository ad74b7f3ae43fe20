/*
 * Runs the local player in a cops-and-robbers match: health (m_Blood), hunger, armor, weapon and
 * food counts, and the player's death and match result. Each frame, Update advances the overlay
 * and damage timers and applies water, fall and area damage whatever the game state. While the
 * game is running it also syncs m_Propslist with m_STProps, applies hunger-based regeneration, and
 * either handles a death once or copies the player's state into CRPlayerInfo. The static mInstance
 * is set in Awake, so other scripts can reach the player, pick up props or deal damage through it.
 * Spawn moves, room locking and observer-camera switching are driven from elapsed round time and
 * frame counts read from CRMultiplayerManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// CRPlayer.
/// </summary>
public class CRPlayer : MonoBehaviour {
	/// <summary>
	/// The player instance.
	/// </summary>
	public static CRPlayer mInstance;
	
	/// <summary>
	/// The player lifestate.
	/// </summary>
	private CRLifeState m_Lifestate;
	
	/// <summary>
	/// The player type.
	/// </summary>
	public CRPlayerType m_Playertype;
	
	/// <summary>
	/// The health point of the player.
	/// </summary>
	private int m_Blood;
	
	/// <summary>
	/// The hunger of the player.
	/// </summary>
	public int m_Hunger;

	/// <summary>
	/// Seconds since hunger last dropped; Update resets it after 60 s for a cop and after 25 s for
	/// a robber.
	/// </summary>
	private float m_HungerTimeCount;
	
	/// <summary>
	/// The time count.
	/// </summary>
	private float m_TimeCount;

    /// <summary>
    /// Seconds since the last water damage tick; UpdateFallDamage uses it so water costs at most 5
    /// health per second.
    /// </summary>
    private float m_WaterBloodTimeCount;
	
	/// <summary>
	/// The player' s all weapons.
	/// </summary>
	public CRSTProp[] m_STProps;
	
	/// <summary>
	/// The player's all foods.
	/// </summary>
	public CRSTProp[] m_STPropFoods;
	
	/// <summary>
	/// The player's props' list
	/// </summary>
	public List<CRSTProp> m_Propslist;
	
	/// <summary>
	/// The player info.
	/// </summary>
	private CRPlayerInfo mPlayerInfo;

	private GameObject goweaponmanager;

	public AudioClip RobberCopDieVoice;

	public AudioClip BeAttackedAudio;

	public AudioClip BeAttackedbyFireAudio;

	/// <summary>
	/// How long, in seconds, a damage or heal overlay stays visible after it is triggered.
	/// </summary>
	private const float m_ShowTimeDelta = 0.1f;
	
	/// <summary>
	/// Starts above m_ShowTimeDelta, so the timer counts as expired from the start and
	/// BloodScreenShowEndChk only hides the overlay.
	/// </summary>
	private float m_ShowTimeCount = m_ShowTimeDelta+0.45f;

	private float m_ShowBloodAddTimeCount = m_ShowTimeDelta+0.45f;

	/// <summary>
	/// Its vertical velocity is what UpdateFallDamage uses to detect falling.
	/// </summary>
	public CharacterController controller;
	
	/// <summary>
	/// Time.time of the last frame that was not falling; a negative value makes the next such frame
	/// only restart the clock and deal no damage.
	/// </summary>
	public float lastFallTime;
	
	/// <summary>
	/// The previous frame's height; a frame counts as falling only if the height has changed since
	/// then.
	/// </summary>
	private float lastHeightPosition;
	
	/// <summary>
	/// Read once in Init and copied into the player info every frame.
	/// </summary>
	private CRThemeType m_ThemeType;
	
	/// <summary>
	/// Raised by UpdateSprintNum and capped there at 100.
	/// </summary>
	private int m_SprintNum;
	
	private float m_RestoreSprintNumTime;
	
	/// <summary>
	/// One-shot latch: set once the start roof's collider has been disabled.
	/// </summary>
	private bool m_bPositionFree;
	
	/// <summary>
	/// When false, the next UpdateSpawnBattlePosition teleports the player and sets it back to
	/// true; WaiftForStartBattle clears it.
	/// </summary>
	private bool m_bPositionBattle;
	
	/// <summary>
	/// One-shot latch, so the room is closed to new players only once.
	/// </summary>
	private bool m_bRoomNotJoinAble;
	
	private bool m_bRoomJoinAble;
	
	/// <summary>
	/// Latch that keeps the death-match countdown and its coroutine from starting more than once.
	/// </summary>
	private bool m_bDeathMatchTimeCountStart;
	
	private List<CRPlayerInfo> m_LivePlayerInfoList;
	
	/// <summary>
	/// Refetched from CRMultiplayerManager every time the observer camera changes.
	/// </summary>
	private List<GameObject> m_LivePlayerGameObjectList;
	
	/// <summary>
	/// Chooses the player to watch; it is taken modulo the list count, so it may exceed the list
	/// size.
	/// </summary>
	public int m_CameraIndex;
	
	public Transform m_mainCamera;

	/// <summary>
	/// Damage overlay, shown by RunBloodScreenShow and hidden by BloodScreenShowEndChk.
	/// </summary>
	public GameObject m_BloodScreenObj;
	
	/// <summary>
	/// Heal overlay, driven the same way by its own timer.
	/// </summary>
	public GameObject m_BloodAddScreenObj;

	private bool isInAnimaPool;
	
	private bool isInBonfire;
	
	/// <summary>
	/// This timer and the next one grow every frame, even outside their areas, so the first tick
	/// can land on the very frame the player enters.
	/// </summary>
	private float m_BonfireDamageTimeCount;
	
	private float m_AnimaPoolHealthTimeCount;

    private const float ARMOR_PROTECT_RATE_LV1=0.3f;

    /// <summary>
    /// Set to 100 by pickup code 31; each online hit takes 10 from it, and while it is above zero
    /// that hit deals 70% damage.
    /// </summary>
    public int m_ArmorValue;

	/// <summary>
	/// This array and WeaponIconNames are parallel: entry i of each fills m_STProps[i], and entry 0
	/// (hand) is the only weapon held at start.
	/// </summary>
	private static readonly CRPropType[] WeaponPropTypes = {
		CRPropType.PropHand, CRPropType.PropClub, CRPropType.PropSword,
		CRPropType.PropBow, CRPropType.PropLadder, CRPropType.PropValve
	};

	private static readonly string[] WeaponIconNames = {
		"hand", "club", "sword", "bow", "ladder", "valve"
	};

	/// <summary>
	/// Food slot i gets FoodPropTypes[i] and FoodIconNames[i]; EatFood and PickUpOneProp both find
	/// a food slot by subtracting 20 from a code.
	/// </summary>
	private static readonly CRPropType[] FoodPropTypes = {
		CRPropType.PropFood1, CRPropType.PropFood2
	};

	private static readonly string[] FoodIconNames = {
		"apple", "carrot"
	};

	/// <summary>
	/// Shows the damage overlay and restarts its timer; BloodScreenShowEndChk hides it once the
	/// timer passes m_ShowTimeDelta.
	/// </summary>
	public void RunBloodScreenShow(){
		this.m_BloodScreenObj.SetActive(true);
		m_ShowTimeCount = 0;
	}

	public void RunBloodAddScreenShow(){
		this.m_BloodAddScreenObj.SetActive(true);
		m_ShowBloodAddTimeCount = 0;
	}
    /// <summary>
    /// Each timer keeps growing while it is at or below 0.1 s and hides its overlay on a later
    /// frame. At 0.05 s per frame the count goes 0, 0.05, about 0.10, about 0.15, so the overlay
    /// lasts about four frames.
    /// </summary>
    public void BloodScreenShowEndChk(float deltaTime){
		if(this.m_ShowTimeCount <= m_ShowTimeDelta){
			this.m_ShowTimeCount += deltaTime;
		}else if(m_BloodScreenObj.activeSelf){
			this.m_BloodScreenObj.SetActive(false);
		}

		if(this.m_ShowBloodAddTimeCount <= m_ShowTimeDelta){
			this.m_ShowBloodAddTimeCount += deltaTime;
		}else if(m_BloodAddScreenObj.activeSelf){
			this.m_BloodAddScreenObj.SetActive(false);
		}
	}

	/// <summary>
	/// The pickup code arrives as text: 0–5 adds a weapon, 20–29 adds the food in slot code−20, 31
	/// refills armor, and any other or non-numeric code does nothing. For example, "21" adds one to
	/// food slot 1 (carrot).
	/// </summary>
	public void PickUpOneProp(string propType){
        int propint;
		if (!int.TryParse(propType, out propint)) {
			return;
		}

		if (propint >= 0 && propint < this.m_STProps.Length) {
			this.m_STProps [propint].PropNum++;
			Debug.Log("PickUpOneProp: add one m_STProps ");
		} else if (propint >= 20 && propint < 30) {
			int foodpropindex = propint - 20;
			if (foodpropindex >= this.m_STPropFoods.Length) {
				return;
			}
			this.m_STPropFoods [foodpropindex].PropNum++;
			Debug.Log("PickUpOneProp: add one m_STPropFoods ");
		} else if(propint == 31){
			this.m_ArmorValue = 100;
		}
	}
	
	/// <summary>
	/// mInstance points at whichever CRPlayer woke last.
	/// </summary>
	private void Awake(){
		mInstance = this;
		Init ();
	}
	
	private void OnDestroy(){
		// Clears the singleton only if it still refers to this object, so destroying an older
		// player does not wipe out a newer one.
		if(mInstance == this){
			mInstance = null;
		}
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	private void Init(){
		// The prop arrays and list must be created before PreInitProp, because it writes into them
		// and builds the list from them.
		mPlayerInfo = gameObject.GetComponent<CRPlayerInfo>();
		m_Lifestate = CRLifeState.Live;
		m_Playertype = CRPlayerType.PlayerRobber;
		m_STProps = new CRSTProp[6];
		m_STPropFoods = new CRSTProp[10];
		m_Propslist = new List<CRSTProp>();
		PreInitProp ();
		InitBlood ();
		m_Hunger = 100;
		m_HungerTimeCount = 0;
		m_TimeCount = 0;
		m_WaterBloodTimeCount = 0;
		controller = GetComponent<CharacterController>();
		lastFallTime = Time.time;
		lastHeightPosition = transform.position.y;
		m_ThemeType = GrowthManagerKit.GetCurTheme();
		m_SprintNum = 0;
		m_RestoreSprintNumTime=0f;
		m_bPositionFree = false;
		m_bPositionBattle = true;
		m_bRoomNotJoinAble=false;
		m_bRoomJoinAble=false;
		m_bDeathMatchTimeCountStart=false;
		m_CameraIndex = 0;
		m_mainCamera = transform.Find("LookObject/Main Camera");
        // If no overlay was assigned in the Inspector, it is looked up by name and hidden.
        if (m_BloodScreenObj==null){
		    m_BloodScreenObj = GameObject.Find("CRBloodScreen");
		    m_BloodScreenObj.SetActive(false);
        }
	}
	
	private void UnInit(){
		m_STProps = null;
		m_Propslist = null;
		m_STPropFoods = null;
	}
	
	
	
	private void Start(){
    }
	
	/// <summary>
	/// Maps each joystick action state one-to-one onto the network action status; a state with no
	/// case falls back to Idle.
	/// </summary>
	private CRActionStatus getActionStatus(){
		playerActionState state = GetComponent<CRJoyStickController>().actionState;
		CRActionStatus _ActionStatus = CRActionStatus.Idle;
		switch (state){
		case playerActionState.idle:
			_ActionStatus = CRActionStatus.Idle;
			break;
		case playerActionState.walk:
			_ActionStatus = CRActionStatus.Walk;
			break;
		case playerActionState.idleattack:
			_ActionStatus = CRActionStatus.IdleAttack;
			break;
		case playerActionState.walkattack:
			_ActionStatus = CRActionStatus.WalkAttack;
			break;
		case playerActionState.jump:
			_ActionStatus = CRActionStatus.Jump;
			break;
        case playerActionState.onladder:
			_ActionStatus = CRActionStatus.Onladder;
			break;
		case playerActionState.sitDown:
			_ActionStatus = CRActionStatus.SitDown;
			break;
		case playerActionState.crouch:
			_ActionStatus = CRActionStatus.Crouch;
			break;
		case playerActionState.pushup:
			_ActionStatus = CRActionStatus.PushUp;
			break;
		case playerActionState.dance:
			_ActionStatus = CRActionStatus.Dance;
			break;
		case playerActionState.happy:
			_ActionStatus = CRActionStatus.Happy;
			break;
		case playerActionState.hug:
			_ActionStatus = CRActionStatus.Hug;
			break;
		case playerActionState.sitDownComplete:
			_ActionStatus = CRActionStatus.SitDownComplete;
			break;
		case playerActionState.crouchComplete:
			_ActionStatus = CRActionStatus.CrouchComplete;
			break;
		case playerActionState.hugComplete:
			_ActionStatus = CRActionStatus.HugComplete;
			break;
		case playerActionState.pushupComplete:
			_ActionStatus = CRActionStatus.PushupComplete;
			break;
		case playerActionState.idleattackComplete:
			_ActionStatus = CRActionStatus.IdleAttackComplete;
			break;
		case playerActionState.walkattackComplete:
			_ActionStatus = CRActionStatus.WalkAttackComplete;
			break;
		default:
			break;
		}
		return _ActionStatus;
	}
	
	private CRHandheldStatus getWeaponType(){
		// The weapon manager is found by its hierarchy path on every call, and Update reaches this
		// once per frame through WirteToPlayerInfo.
		goweaponmanager = transform.Find ("LookObject/Main Camera/Weapon Camera/WeaponManager").gameObject;
		String weaponName = goweaponmanager.GetComponent<CRWeaponManager> ().SelectedWeapon.weaponName;
		CRHandheldStatus _Handheld = CRHandheldStatus.Hand;
		// The accepted names match WeaponIconNames; any other name is reported as Hand.
		switch (weaponName){
		case "hand":
			_Handheld = CRHandheldStatus.Hand;
			break;
		case "sword":
			_Handheld = CRHandheldStatus.Sword;
			break;
		case "bow":
			_Handheld = CRHandheldStatus.Bow;
			break;
		case "club":
			_Handheld = CRHandheldStatus.Club;
			break;
		case "ladder":
			_Handheld = CRHandheldStatus.Ladder;
			break;
		case "valve":
			_Handheld = CRHandheldStatus.Valve;
			break;
		default:
			_Handheld = CRHandheldStatus.Hand;
			break;
        }
		return _Handheld;
	}
	
	/// <summary>
	/// Wirtes to player info.
	/// </summary>
	private void WirteToPlayerInfo(){
		mPlayerInfo.mHp = m_Blood;
		mPlayerInfo.mWeaponType = getWeaponType();
		if(m_Lifestate == CRLifeState.Live){
			mPlayerInfo.mStatus = CRSurvivalStatus.Alive;
		}else if(m_Lifestate == CRLifeState.Died){
			mPlayerInfo.mStatus = CRSurvivalStatus.Dead;
		}
		mPlayerInfo.mPosition = transform.position;
		mPlayerInfo.mBodyRotation = transform.rotation;
		// Either team value sets m_Playertype to PlayerRobber; any other team value leaves it
		// unchanged.
		if(mPlayerInfo.mTeam == CRTeamType.Cop){
			m_Playertype = CRPlayerType.PlayerRobber;
		}else if(mPlayerInfo.mTeam == CRTeamType.Robber){
			m_Playertype = CRPlayerType.PlayerRobber;
		}
		mPlayerInfo.mActionStatus = getActionStatus ();
		mPlayerInfo.mThemeType = m_ThemeType;
	}
	
	/// <summary>
	/// Updates the sprint number.
	/// </summary>
	private void UpdateSprintNum(){
		// Every 3 s counted in m_RestoreSprintNumTime, one sprint is added, up to 100.
		if(m_RestoreSprintNumTime >= 3){
		   if(m_SprintNum < 100){
				m_SprintNum++;
			}
			m_RestoreSprintNumTime = 0;
		}
	}
	
	/// <summary>
	/// Updates the sepcial area effect.
	/// </summary>
	private void UpdateSepcialAreaEffect(float timeDelta){
		m_BonfireDamageTimeCount += timeDelta;
		m_AnimaPoolHealthTimeCount += timeDelta;
		if(isInAnimaPool){
			if(m_AnimaPoolHealthTimeCount >= 1f){
				if(m_Blood < 100){
					RunBloodAddScreenShow();
				}
				m_Blood = Math.Min(100, m_Blood + 5);
				m_AnimaPoolHealthTimeCount = 0;
			}
		}
        if(isInBonfire){
			if(m_BonfireDamageTimeCount >= 1f){
				// Below 5, a bonfire tick drops health to 0 with no sound and no overlay.
				if(m_Blood < 5){
					m_Blood = 0;
				}else{
					m_Blood -= 5;
					audio.PlayOneShot(BeAttackedbyFireAudio);
					RunBloodScreenShow();
				}
				m_BonfireDamageTimeCount= 0;
			}
		}
	}
	
	/// <summary>
	/// Updates the fall damage.
	/// </summary>
	private void UpdateFallDamage(){
		// Between heights −0.85 and −100 the player loses 5 health per second; below −100 no water
		// damage applies.
		if (transform.position.y <= -0.85f) {
			if(transform.position.y >= -100.0f && m_WaterBloodTimeCount >= 1f){
					if(m_Blood < 5){
						m_Blood = 0;
					}else{
						m_Blood -= 5;
						RunBloodScreenShow();
					}
					m_WaterBloodTimeCount = 0;
			}
	    }
		// A frame counts as falling only when the downward speed is over 9 and the height has
		// changed. Every other frame refreshes lastFallTime, so airTime is measured on the first
		// frame after a fall ends.
		bool falling = controller.velocity.y < -9.0f && lastHeightPosition != transform.position.y;
		if(!falling){
			if(lastFallTime < 0){
				lastFallTime = Time.time;
			}else{
				float airTime = Time.time - lastFallTime;
				// Damage is (int)(110 × airTime / 7) for falls longer than 0.5 s. A 1.4 s fall
				// costs (int)(110 × 0.2) = 22. Health may go below 0 here, and Update clamps it.
				if(airTime > 0.5){
					float bloodValue = airTime / 7;
					m_Blood -= (int)(110*bloodValue);
					audio.PlayOneShot(BeAttackedAudio);
					RunBloodScreenShow();
				}
				lastFallTime = Time.time;
			}
		}
		lastHeightPosition = transform.position.y;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update(){
		// Overlay timers, damage timers, fall damage and area effects all run before the
		// game-state check, so they also apply when the game is not running.
		BloodScreenShowEndChk(Time.deltaTime);
		this.m_WaterBloodTimeCount += Time.deltaTime;
		this.m_TimeCount += Time.deltaTime;
		this.m_HungerTimeCount += Time.deltaTime;
		UpdateFallDamage();
		UpdateSepcialAreaEffect(Time.deltaTime);
		if(CRGame.mInstance.m_Gamestate == CRGameState.Gameruning){
			if(m_Lifestate == CRLifeState.Live){
				// Keeps m_Propslist in step with the weapon counts, matching entries by icon name.
				// A held weapon replaces or adds its entry (hand is never added), and a weapon
				// with a count of zero has its entry removed.
				for(int i = 0; i < this.m_STProps.Length; ++i){
					if(this.m_STProps[i].PropNum > 0){
						bool exist = false;
						for(int j = 0; j < this.m_Propslist.Count; ++j){
							if(this.m_Propslist[j].PropIconName == this.m_STProps[i].PropIconName){
								this.m_Propslist[j] = this.m_STProps[i];
								exist = true;
								break;
							}
						}
						if(!exist && this.m_STProps[i].PropIconName != "hand"){
							this.m_Propslist.Add(this.m_STProps[i]);
						}
					}else{
						for(int k = 0; k < this.m_Propslist.Count; ++k){
							if(this.m_STProps[i].PropIconName == this.m_Propslist[k].PropIconName){
								this.m_Propslist.RemoveAt(k);
								break;
							}
						}
					}
				}
			}
			if(m_Playertype == CRPlayerType.PlayerCop){
				if(m_Lifestate == CRLifeState.Live){
					// Death is checked before regeneration, so a regeneration tick on the same
					// frame does not undo it.
					if(m_Blood <= 0){
						m_Lifestate = CRLifeState.Died;
					}
					// Every 10 s a cop regains (int)(10 × hunger / 100); at hunger 65 that is 6
					// health.
					if(m_TimeCount>= 10){
						this.m_Blood += (int)(10f*m_Hunger/100);
						this.m_TimeCount = 0;
						if(this.m_Blood >= 100){
							this.m_Blood = 100;
						}
					}
					if(this.m_HungerTimeCount >= 60){
						// A cop gets hungrier only while mEDoorOpenOrClose is 1, and hunger never
						// drops below 1.
						if(this.m_Hunger > 5 && CRMultiplayerManager.mInstance.mEDoorOpenOrClose == 1){
							this.m_Hunger -= 5;
						}
						this.m_HungerTimeCount = 0;
						if(m_Hunger < 1){
							this.m_Hunger = 1;
						}
					}
				}
			}else if(m_Playertype == CRPlayerType.PlayerRobber){
				if(m_Lifestate == CRLifeState.Live){
					if(m_Blood <= 0){
						m_Lifestate = CRLifeState.Died;
					}
					if(this.m_TimeCount >= 10){
						// A robber regains the same amount but loses 5 more at hunger 50 or lower.
						// At hunger 30 the net change is 3 − 5 = −2.
						this.m_Blood += (int)(10f*m_Hunger/100);
						if(this.m_Hunger <= 50){
							this.m_Blood -= 5;
						}
						this.m_TimeCount = 0;
						if(this.m_Blood >= 100){
							this.m_Blood = 100;
						}
					}
					// Every 25 s a robber's hunger drops by 5; at 5 or below it is set to 1.
					if(this.m_HungerTimeCount >= 25){
						if(this.m_Hunger > 5){
							this.m_Hunger -= 5;
						}else{
							this.m_Hunger = 1;
						}
						this.m_HungerTimeCount = 0;
						if(m_Hunger < 1){
							this.m_Hunger = 1;
						}
					}
				}
			}
			if(m_Blood <= 0){
				m_Blood = 0;
			}
			// Setting the state to Null inside both branches makes this death handling run only
			// once. Exceptions from prop spawning are swallowed, so the rest of the handling still
			// runs.
			if(this.m_Lifestate == CRLifeState.Died){
				if(m_Playertype == CRPlayerType.PlayerRobber){
					try {
						CRSpwanProp.mInstance.SpwanOneProp();
					}catch(Exception) {
					}
                    CRMultiplayerManager.mInstance.myPlayerInfo.mStatus = CRSurvivalStatus.Dead;
					CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose = CR_WIN_OR_LOSE.LOSE;
					UIMenuDirectorExt.mInstance.CRGameOverEvent(CR_GAME_OVER_DECISION.DECISION_ROBBER_DIE);
					this.transform.position = GameObject.Find("SpawnPosition/PositionDead").transform.position;
					m_Lifestate = CRLifeState.Null;
					this.audio.clip = RobberCopDieVoice;
					this.audio.Play();
					CRMultiplayerManager.mInstance.BroadcastMessageOnline(CRMultiplayerManager.mInstance.GetMyNickName() + " was killed!");
				}else if(m_Playertype == CRPlayerType.PlayerCop){
					try{
						CRSpwanProp.mInstance.SpwanOneProp();
					}catch(Exception) {
					}
                    CRMultiplayerManager.mInstance.SetRobberWinOrLoseState(true);
					CRMultiplayerManager.mInstance.SetCopWinOrLoseState(false);
					CRMultiplayerManager.mInstance.mWinOrLose = CR_WIN_OR_LOSE.LOSE;
					CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
					CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose = CR_WIN_OR_LOSE.LOSE;
					m_Lifestate = CRLifeState.Null;
					this.transform.position = GameObject.Find("SpawnPosition/PositionDeadCop").transform.position;
					this.audio.clip = RobberCopDieVoice;
					this.audio.Play();
				}
			}else{
				WirteToPlayerInfo();
			}
			
			UpdateSpawnFreePosition();
			UpdateSpawnBattlePosition();
			// Room status is checked every 20th frame, and while the player is not alive the
			// observer camera is refreshed every 50th frame.
			if (Time.frameCount % 20 == 0){
				UpdateRoomStatus();
			}
			if(m_Lifestate != CRLifeState.Live && Time.frameCount % 50 == 0){
				UpdateObserverCamera();
			}

        
            // With under 6 s of round left, this runs every frame: a surviving cop is marked as
            // the winner and a robber as the loser.
            if(CRMultiplayerManager.mInstance.mGameRoundTimeRest < 6f){
				if(m_Playertype == CRPlayerType.PlayerCop){
					CRMultiplayerManager.mInstance.SetRobberWinOrLoseState(false);
					CRMultiplayerManager.mInstance.SetCopWinOrLoseState(true);
					CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
					CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose = CR_WIN_OR_LOSE.WIN;
				}else if(m_Playertype == CRPlayerType.PlayerRobber){
					CRMultiplayerManager.mInstance.myPlayerInfo.mConnnectStatus = CRConnectStatus.EndGame;
					CRMultiplayerManager.mInstance.myPlayerInfo.mWinOrLose = CR_WIN_OR_LOSE.LOSE;
				}
			}
		}
	}
	
	/// <summary>
	/// Switches the view to a watched player's follow camera and turns off this player's own
	/// cameras. With 3 players and m_CameraIndex 5, index 5 % 3 = 2 is watched. An empty list
	/// returns early and leaves the cameras unchanged.
	/// </summary>
	public void ChangeObserverCamera(){
		m_LivePlayerGameObjectList = CRMultiplayerManager.mInstance.GetTmpPlayerInfoGameObjectList();
		if(this.m_LivePlayerGameObjectList.Count == 0){
			return;
		}
		int index = (m_CameraIndex)%this.m_LivePlayerGameObjectList.Count;
		this.m_mainCamera.GetComponent<Camera>().enabled = false;
		this.m_mainCamera.GetComponent<AudioListener>().enabled = false;
		this.m_mainCamera.transform.Find("Weapon Camera").GetComponent<Camera>().enabled = false;
		this.m_LivePlayerGameObjectList[index].transform.Find("FollowCamera").GetComponent<Camera>().enabled = true;
		this.m_LivePlayerGameObjectList[index].transform.Find("FollowCamera").GetComponent<AudioListener>().enabled = true;
		// The watched player's own bar, name and team logo are hidden, since the view comes from
		// their camera.
		this.m_LivePlayerGameObjectList[index].transform.Find("BloodBar/blood").GetComponent<MeshRenderer>().enabled = false;
       	this.m_LivePlayerGameObjectList[index].transform.Find("BloodBar/Name").GetComponent<MeshRenderer>().enabled = false;
       	this.m_LivePlayerGameObjectList[index].transform.Find("BloodBar/TeamLogo").GetComponent<MeshRenderer>().enabled = false;
		
		for(int i = 0; i < this.m_LivePlayerGameObjectList.Count; ++i){
			if(i != index){
				// The other players' health bars turn to face the watched player's camera, and their
				// cameras and listeners go off.
				this.m_LivePlayerGameObjectList[i].transform.Find("BloodBar").GetComponent<CRBloodBar>().looktTarget = m_LivePlayerGameObjectList[index].transform.Find("FollowCamera");
				this.m_LivePlayerGameObjectList[i].transform.Find("FollowCamera").GetComponent<Camera>().enabled = false;
				this.m_LivePlayerGameObjectList[i].transform.Find("FollowCamera").GetComponent<AudioListener>().enabled = false;
			}
		}
		// The control panel is hidden while watching another player.
		UICRSceneDirector.mInstance.SetControlPanelActive(false);
	}
	
	public void ChangeObserverIndexAndCamera(int indexResult){
		// Stores the new index and applies it at once.
		m_CameraIndex = indexResult;
		ChangeObserverCamera();
	}
	
	public void UpdateRoomStatus(){
		// Once 120 s of the round have passed, the room is marked not joinable; the latch makes
		// this happen only once.
		if(!m_bRoomNotJoinAble && CRMultiplayerManager.mInstance.mGameRoundTimeRest < (CRMultiplayerManager.CR_MAX_GAME_ROUND_TIME-120f)){
			CRMultiplayerManager.mInstance.SetRoomJoinableStatus(false);
			m_bRoomNotJoinAble = true;
		}
	}
	
	
	/// <summary>
	/// Turns every follow camera and listener off and shows every bar and name before enabling the
	/// watched player's camera. As a result, exactly one follow camera stays on.
	/// </summary>
	public void UpdateObserverCamera(){
		m_LivePlayerGameObjectList = CRMultiplayerManager.mInstance.GetTmpPlayerInfoGameObjectList();
		if(m_LivePlayerGameObjectList.Count > 0){
			int index = m_CameraIndex%this.m_LivePlayerGameObjectList.Count;
			this.m_mainCamera.GetComponent<Camera>().enabled = false;
			this.m_mainCamera.GetComponent<AudioListener>().enabled = false;
			this.m_mainCamera.transform.Find("Weapon Camera").GetComponent<Camera>().enabled = false;
			for(int i = 0; i < this.m_LivePlayerGameObjectList.Count; ++i){
				if(i != index){
					this.m_LivePlayerGameObjectList[i].transform.Find("BloodBar").GetComponent<CRBloodBar>().looktTarget = m_LivePlayerGameObjectList[index].transform.Find("FollowCamera");
				}
				this.m_LivePlayerGameObjectList[i].transform.Find("FollowCamera").GetComponent<AudioListener>().enabled = false;
				this.m_LivePlayerGameObjectList[i].transform.Find("FollowCamera").GetComponent<Camera>().enabled = false;
				this.m_LivePlayerGameObjectList[i].transform.Find("BloodBar/blood").GetComponent<MeshRenderer>().enabled = true;
				this.m_LivePlayerGameObjectList[i].transform.Find("BloodBar/Name").GetComponent<MeshRenderer>().enabled = true;
			}
			this.m_LivePlayerGameObjectList[index].transform.Find("FollowCamera").GetComponent<AudioListener>().enabled = true;
			this.m_LivePlayerGameObjectList[index].transform.Find("FollowCamera").GetComponent<Camera>().enabled = true;
			this.m_LivePlayerGameObjectList[index].transform.Find("BloodBar/blood").GetComponent<MeshRenderer>().enabled = false;
	       	this.m_LivePlayerGameObjectList[index].transform.Find("BloodBar/Name").GetComponent<MeshRenderer>().enabled = false;
	       	this.m_LivePlayerGameObjectList[index].transform.Find("BloodBar/TeamLogo").GetComponent<MeshRenderer>().enabled = false;
			for(int i = 0; i < this.m_LivePlayerGameObjectList.Count; ++i){
				if(i != index){
					this.m_LivePlayerGameObjectList[i].transform.Find("BloodBar").GetComponent<CRBloodBar>().looktTarget = m_LivePlayerGameObjectList[index].transform.Find("FollowCamera");
				}
			}
		}
	}
	
	/// <summary>
	/// Twenty seconds after the countdown starts, it clears m_bPositionBattle so the next frame
	/// teleports the player to the battle position.
	/// </summary>
	private IEnumerator WaiftForStartBattle(){
		yield return new WaitForSeconds(20f);
		m_bPositionBattle = false;
	}
	
	private void UpdateSpawnBattlePosition(){
		if(!m_bDeathMatchTimeCountStart){
			// The death match starts when at most one player is alive and at least 600 s of the
			// round have passed, comparing truncated whole seconds. It also starts once 320 s or
			// less of the round remain.
			if(CRMultiplayerManager.mInstance.GetTmpLivePlayerInfoList().Count <= 1 && 
				(int)CRMultiplayerManager.mInstance.mGameRoundTimeRest <= ((int)CRMultiplayerManager.CR_MAX_GAME_ROUND_TIME-(60*10))){
				m_bDeathMatchTimeCountStart = true;
			}
			if(CRMultiplayerManager.mInstance.mGameRoundTimeRest <= (60*5+20)){
				m_bDeathMatchTimeCountStart = true;
			}
			if(m_bDeathMatchTimeCountStart){
				// Only the server shows the 20 s countdown, but every client starts the coroutine.
				if(CRMultiplayerManager.mInstance.myPlayerInfo.mServerOrClient == CR_SERVER_OR_CLIENT.SERVER){
					UICRSceneDirector.mInstance.ArenaDeathMatchCounter(20);
				}
				StartCoroutine(WaiftForStartBattle());
	    	}
		}
		if(!m_bPositionBattle){
			this.transform.position = CRSpwan.mInstance.GetSpawnRobberBattlePosition();
			m_bPositionBattle = true;
		}
	}
	
	
	private void UpdateSpawnFreePosition(){
		// Thirty seconds into the round, the start roof's collider is disabled once, so players
		// can leave.
		if(!this.m_bPositionFree && CRMultiplayerManager.mInstance.mGameRoundTimeRest < (CRMultiplayerManager.CR_MAX_GAME_ROUND_TIME-30f)){
			GameObject.Find("StartRoof/Roof").transform.GetComponent<BoxCollider>().enabled = false;
			this.m_bPositionFree = true;
		}
	}
	
	/// <summary>
	/// Damages to player.
	/// </summary>
	/// <param name='blood'>
	/// Blood.
	/// </param>
	public void DamageToPlayer(int blood){
		m_Blood -= blood;
	}

	/// <summary>
	/// To the player be damaged.
	/// </summary>
	/// <param name='damageInfo'>
	/// The attacker name and the damage amount, separated by '@'.
	/// </param>
	public void DamageToPlayerStrOnline(string damageInfo){
		if(CRGame.mInstance.m_Gamestate == CRGameState.Gameruning){
         
			if(string.IsNullOrEmpty(damageInfo)){
				return;
			}
			string[] damageStrs = damageInfo.Split('@');
			if(damageStrs.Length < 2){
				return;
			}
			int damageAmount;
			if(!int.TryParse(damageStrs[1], out damageAmount) || damageAmount < 0){
				return;
			}
			string attackerName = damageStrs[0];

			if(CRMultiplayerManager.mInstance.mEDoorOpenOrClose == 1){
				if(m_ArmorValue > 0){
					// Armor loses 10 per hit, down to 0, and the hit that empties it is still
					// reduced. Integer math rounds down: 25 damage becomes 25 × 70 / 100 = 17.
					m_ArmorValue = Math.Max(m_ArmorValue - 10, 0);
					m_Blood -= damageAmount * 70 / 100;
				}else{
					m_Blood -= damageAmount;
				}
				RunBloodScreenShow();
				audio.PlayOneShot(BeAttackedAudio);
            }
			
		}
	}
	
	public void AddOneKill(string killTargetId){
	}
	
	public int getBlood(){
		return m_Blood;
	}
	
	public void setBlood(int blood){
		m_Blood = blood;
	}
	
	public CRLifeState getLifeState(){
		return m_Lifestate;
	}
	
	public void setLiftState(CRLifeState lifestate){
		m_Lifestate = lifestate;
	}
	
	public CRPlayerInfo getPlayerInfo(){
		return mPlayerInfo;
	}
	
	/// <summary>
	/// Weapons are reset before the list is rebuilt, because the list is built from the weapon
	/// counts.
	/// </summary>
	public void PreInitProp(){
		InitWeaponProps();
		InitPropsListAndFoods();
	}
	
	public void InitProp(){
		// Both player types reset weapons the same way; any other type skips the weapon reset but
		// still rebuilds the list and the foods.
		if(m_Playertype == CRPlayerType.PlayerCop){
			InitWeaponProps();
		}else if(m_Playertype == CRPlayerType.PlayerRobber){
			InitWeaponProps();
		}
		InitPropsListAndFoods();
	}

	/// <summary>
	/// Fills only the first six weapon slots: hand starts with 1 and the others with 0.
	/// </summary>
	private void InitWeaponProps(){
		for(int i = 0; i < WeaponPropTypes.Length; ++i)
		{
			m_STProps[i].proptype = WeaponPropTypes[i];
			m_STProps[i].PropNum = (i==0?1:0);
			m_STProps[i].PropIconName = WeaponIconNames[i];
			m_STProps[i].PropSelected = false;
		}
	}

	/// <summary>
	/// Right after InitWeaponProps only hand has a count, and hand is excluded, so the list ends up
	/// empty.
	/// </summary>
	private void InitPropsListAndFoods(){
		m_Propslist.Clear();
		for(int i = 0; i < this.m_STProps.Length; ++i)
		{
			if(this.m_STProps[i].PropNum > 0 && this.m_STProps[i].PropIconName != "hand"){
				this.m_Propslist.Add(this.m_STProps[i]);
			}
		}
		
		// Only the first two of the ten food slots get a type and name, and their counts are reset
		// to 0.
		for(int i = 0; i < FoodPropTypes.Length; ++i)
		{
			m_STPropFoods[i].proptype = FoodPropTypes[i];
			m_STPropFoods[i].PropNum = 0;
			m_STPropFoods[i].PropIconName = FoodIconNames[i];
			m_STPropFoods[i].PropSelected = false;
		}
	}
	
	public void EatFood(CRPropType proptype){
		// The food slot is the prop type's numeric value minus 20. A count of zero means nothing
		// is eaten and hunger stays the same.
		int index = (int)proptype - 20;
		if(this.m_STPropFoods[index].PropNum > 0){
			this.m_STPropFoods[index].PropNum--;
			switch (proptype){
			case CRPropType.PropFood1:
					this.m_Hunger += 35 ;
					break;
			case CRPropType.PropFood2:
					this.m_Hunger += 25 ;
					break;
			default:
				break;
			}
			// Hunger is capped at 100; at 80, an apple (+35) gives 115, which becomes 100.
			if(m_Hunger>=100){
				this.m_Hunger = 100 ;
			}
		}
	}
	
	private void InitBlood(){
		m_Blood = 100;
	}
	
	public CRThemeType GetThemeType(){
		return m_ThemeType;
	}
	
	public int GetSprintNum(){
		return m_SprintNum;
	}
	
	public void SetSprintNum(int sprintnum){
		m_SprintNum = sprintnum;
	}
	
	private void OnTriggerEnter(Collider collider){
		// Entering a tagged area sets the heal or fire flag, or starts the area's sound on loop;
		// OnTriggerExit clears the flag or stops the sound.
		if(collider.tag == "AnimaPoolHealthArea"){
            isInAnimaPool = true;
		}else if(collider.tag == "BonfireDamageArea"){
            isInBonfire = true;
		}else if(collider.tag == "EnvironmentSoundEffect"){
            collider.transform.GetComponent<AudioSource>().loop = true;
			collider.transform.GetComponent<AudioSource>().Play();
		}
	}
	
	private void OnTriggerExit(Collider collider){
		if(collider.tag == "AnimaPoolHealthArea"){
            isInAnimaPool = false;
		}else if(collider.tag == "BonfireDamageArea"){
            isInBonfire = false;
		}else if(collider.tag == "EnvironmentSoundEffect"){
            collider.transform.GetComponent<AudioSource>().loop = false;
			collider.transform.GetComponent<AudioSource>().Stop();
		}
	}
	
}
