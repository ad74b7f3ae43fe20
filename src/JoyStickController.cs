/*
 * Moves the player each frame from the on-screen analog stick and decides the PlayerLogic status
 * from touches on the fire button. Firing holds its status for 0.235 seconds, so walk or idle
 * cannot override it right away. Nothing moves while Game is paused or the player is dead, but the
 * fire hold keeps counting down. The camera used for hit tests on touches is chosen in Awake from
 * the level name.
 */
using System;
using UnityEngine;
#pragma warning disable 168
#pragma warning disable 414

public class JoyStickController : MonoBehaviour
{
	public float moveSpeed = 7;
	
	public float fireRate;
	CharacterController charactercontroller;
	
	int ctrlBulletNum = 0;
	
	AudioSource audioFootStep;
	
	Camera cam;
	
	private float fireStatusHoldTimeCount = 0.0f;

	void StartFireStatusDelayHolding()
	{
		// Set on every frame a fire touch lands. Walk and idle are only applied once this has
		// counted down to 0.
		fireStatusHoldTimeCount = 0.235f;
	}

	void CutDownFireStatusDelayTimeCount(float timeTicket)
	{
		fireStatusHoldTimeCount -= timeTicket;

		// Clamped at 0 so the "<= 0" checks in Update stay true once the hold expires.
		if (fireStatusHoldTimeCount <= 0)
		{
			fireStatusHoldTimeCount = 0;
		}
	}
	
	public void Awake()
	{
		audioFootStep = GameObject.Find("PlayerFoot").GetComponent<AudioSource>();
		
		if (Application.loadedLevelName == "FreeRun3" ||
			Application.loadedLevelName == "FreeRun4" ||
			Application.loadedLevelName == "FreeRun5" ||
			Application.loadedLevelName == "FreeRun6" ||
			Application.loadedLevelName == "FreeRun7" ||
			Application.loadedLevelName == "FreeRun8" ||
			Application.loadedLevelName == "FreeRun9" ||
			Application.loadedLevelName == "FreeRun10") 
		{
			cam = GameObject.Find("InGameMenu-Local/Camera").GetComponent<Camera>();
		}
		
		if (Application.loadedLevelName == "FreeRun3_1" ||
			Application.loadedLevelName == "FreeRun4_1" ||
			Application.loadedLevelName == "FreeRun5_1" ||
			Application.loadedLevelName == "FreeRun6_1" ||
			Application.loadedLevelName == "FreeRun7_1" ||
			Application.loadedLevelName == "FreeRun8_1" ||
			Application.loadedLevelName == "FreeRun9_1" ||
			Application.loadedLevelName == "FreeRun10_1") 
		{
			cam = GameObject.Find("InGameMenu-Online/Camera").GetComponent<Camera>();
		}
		
		if (Application.loadedLevelName == "FreeRun" ||
		    Application.loadedLevelName == "FreeRun2") 
		{
			cam = GameObject.Find("InGameMenu/Camera").GetComponent<Camera>();
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		charactercontroller = GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update ()
	{		
		// Runs before the pause and death checks, so the hold still counts down while input is
		// blocked.
		CutDownFireStatusDelayTimeCount(Time.deltaTime);

		if (Game.mInstance != null)
		{
			if (Game.mInstance.PauseState)
			{
				return;
			}
		}
		
		if (PlayerLogic.mInstance != null)
		{
			if (PlayerLogic.mInstance.bDied)
			{
				return;
			}
		}
		
		VCAnalogJoystickBase analogJoyStick = VCAnalogJoystickBase.GetInstance("stick");
	
		if(analogJoyStick != null)
		{
			Vector3 moveDirection = transform.TransformDirection(new Vector3(analogJoyStick.AxisX, 0, analogJoyStick.AxisY));
			// The direction is normalized, then scaled by the larger axis magnitude. For example,
			// axes (0.3, 0.8) give 7 * 0.8 = 5.6 units per second in the stick's direction.
			moveDirection.Normalize();
			
			Vector2 resultSpeed = new Vector2(Mathf.Abs(analogJoyStick.AxisX),Mathf.Abs(analogJoyStick.AxisY));
			if (resultSpeed.y > resultSpeed.x)
			{
				moveDirection *= this.moveSpeed * resultSpeed.y;
			}
			else
			{
				moveDirection *= this.moveSpeed * resultSpeed.x;
			}
			
			// CharacterController.Move takes a displacement, so speed is scaled by frame time
			// here.
			moveDirection *= Time.deltaTime;
			
			if (moveDirection != Vector3.zero)
			{
				// A footstep plays once every 12 frames while moving.
				if (Time.frameCount % 12 == 0)
				{
					playFootStepAudio();
				}
			}
			else
			{

			}
			
			//next,detect fire?
			bool bFired = false;
			
			for(int i = 0;i < Input.touchCount;i++)
			{
				if( (Input.GetTouch(i).phase == TouchPhase.Began) || (Input.GetTouch(i).phase == TouchPhase.Stationary) || (Input.GetTouch(i).phase == TouchPhase.Moved))
				{
					RaycastHit hit;
					const float maxRaycast = 18.0f;
					// The ray starts from the UI camera and reaches 18 units. A hit only counts as
					// firing if the object is named FireButton and NGUI reports ammo left.
					Ray ray = cam.ScreenPointToRay(Input.GetTouch(i).position);
					bool isCollider = Physics.Raycast(ray,out hit,maxRaycast);
					if (isCollider)
					{
						if(hit.collider.gameObject.name.Equals("FireButton") && !NGUI.mInstance.noClips)
						{
							WeaponType type = PlayerLogic.mInstance.mWeaponType;
							switch(type)
							{
							case WeaponType.BallisticKnife:
								PlayerLogic.mInstance.mStatus = PlayerStatus.knifeFire;
								break;
							default:
								PlayerLogic.mInstance.mStatus = PlayerStatus.fire;
								break;
							}
							
							StartFireStatusDelayHolding();

							bFired = true;
							
							break;
						}
					}
				}
			}
			
			// Order sets priority: fire beats walk, and walk beats idle. If the stick is still and
			// a finger is down without firing, the previous status stays.
			if(!bFired && (moveDirection != Vector3.zero) && (fireStatusHoldTimeCount <= 0))
			{
				PlayerLogic.mInstance.mStatus = PlayerStatus.walk;
			}
			
			if ((Input.touchCount <= 0) && (fireStatusHoldTimeCount <= 0))
			{
				PlayerLogic.mInstance.mStatus = PlayerStatus.idle;
			}
			
			if (!charactercontroller.isGrounded)
			{
				// When the player is airborne, gravity scaled by frame time is added to this frame's
				// displacement.
				moveDirection += Physics.gravity * Time.deltaTime;
			}
			
			charactercontroller.Move(moveDirection);
		}
	}
	
	public void playFootStepAudio()
	{
		audioFootStep.Play();
	}
}
