/*
 * Drives one AI soldier. It picks a target, spawns an aimed BulletEnemy at random frame intervals,
 * takes damage, flees once when its blood lands in a band, and is removed two seconds after a
 * death animation. In Kill mode Update always targets the player. In Team mode it targets an
 * opponent chosen by a random index, or sometimes the player. BulletEnemy calls ReceiveDamage,
 * setAnotherTarget and the wall-hit counter methods. decreaseBlood is a second damage path that
 * also credits the player with a kill and one coin.
 */
using UnityEngine;
using System.Collections;
using System;

public class enemyLogic : MonoBehaviour {

	/// <summary>
	/// Holds whichever unit woke most recently, so when several units exist it refers to only one
	/// of them. OnDestroy clears it only if it still points to this unit.
	/// </summary>
	public static enemyLogic mInstance;

	public Transform firePoint;
	public Transform bullet;
	public int blood;
	public Transform target; // who is your enemy?
	public Transform muzzleFlash;
	public Transform enemyAnimation;
	private bool bDead = false;
	public bool bEscape=false;
	/// <summary>
	/// When false, Team-mode Update keeps the current target until it becomes null;
	/// setAnotherTarget clears this flag.
	/// </summary>
	private bool bFindNewTarget = true;
	/// <summary>
	/// Set to 1 after the first escape frame, so a hiding spot is chosen only once.
	/// </summary>
	private int ctrl=0;
	private bool bTargetIsPlayer=false;
	/// <summary>
	/// Index into the opposing team's array, or 100 to mean the human player.
	/// </summary>
	private int intRandomNum=0;
	private AudioSource audioEnemyDie;
	private AudioSource audioBulletHit;
	private AudioSource audioBotFire;

	/// <summary>
	/// One [min, max) firing interval in frames per unit type; row 4 serves both Friend clones.
	/// </summary>
	int[][]shootRate;
	private float attackDistance = 15.0f; 

	/// <summary>
	/// Counts wall hits by this unit's bullets; BulletEnemy resets it when it reaches 15.
	/// </summary>
	private int shootWallNum=0;
	private Transform LauncherBullet;
	private bool lastTargetReached;


	 void Awake ()
	{
		shootWallNum=0;
		mInstance = this;
		
		// These scene objects and the Audio child must exist at Awake, or GetComponent is called
		// on null and throws.
		audioEnemyDie = GameObject.Find("EnemyDieAudio").GetComponent<AudioSource>();
		audioBulletHit = GameObject.Find("BulletHitAudio").GetComponent<AudioSource>();
		audioBotFire = transform.Find("Audio").GetComponent<AudioSource>();
		if (gameObject.name=="Enemy4(Clone)")
		{
			// Only Enemy4 has this launcher round, which onfire hides briefly after each shot.
			LauncherBullet = transform.Find("EnemyAnimation/1_3/qiang_5_bullet");
		}
		lastTargetReached = false;
		Init();
		
		
	}
	public void OnDestroy(){
		if (mInstance == this){
			mInstance = null;
		}
	}

	void Init ()
	{
		shootRate = new int[5][];
		for (int i = 0; i < 5; i++) {
			shootRate[i] = new int[2];
		}
		
		shootRate[0][0] = 25;
		shootRate[0][1] = 31;
		
		shootRate[1][0] = 22;
		shootRate[1][1] = 28;
		
		shootRate[2][0] = 38;
		shootRate[2][1] = 41;
		
		shootRate[3][0] = 57;
		shootRate[3][1] = 63;
		
		shootRate[4][0] = 32;
		shootRate[4][1] = 50;
		
	}

	 void Start ()
	{
		firePoint = transform.Find("FirePoint");
		muzzleFlash = transform.Find("FirePoint/MuzzleFlash");
		enemyAnimation = transform.Find("EnemyAnimation");

		blood = 100;
		// In Team mode the first target index is drawn here; Update turns it into a transform
		// through RefreshTeamTarget.
		if (Game.mInstance.gameMode == Game.Mode.Team)
		{
			if ("EnemyTag" == transform.tag)
			{
				setFriendRandomNum();
			}else if ("FriendTag" == transform.tag)
			{
				setEnemyRandomNum();
			}
		}

	}

	public void AddShootWallNum(int num)
	{
		shootWallNum += num;
	}

	public int GetShootWallNum()
	{
		return shootWallNum;
	}

	public void ResetShootWallNum()
	{
		shootWallNum = 0;
	}
	public int getBlood(){
		return blood;
	}

	// Update is called once per frame
	void Update () {
		if (Game.mInstance!=null && Game.mInstance.PauseState)
		{
			return;
		}
		if (bDead)
		{
			return;
		}
		if (!bEscape)
		{
			if (Game.mInstance.gameMode == Game.Mode.Kill)
			{
				// Kill mode looks up the player again every frame, so every unit chases the player.
				target = GameObject.Find("ExampleCharacter/PlayerPosition").GetComponent<Transform>();
			}else if (Game.mInstance.gameMode == Game.Mode.Team)
			{
				// While the player is dead, every frame redraws the index and forces a refresh, so
				// targets keep changing.
				if (PlayerLogic.mInstance.bDied)
				{
					bTargetIsPlayer = false;
					bFindNewTarget=true;
					if ("EnemyTag" == transform.tag)
					{
						setFriendRandomNum();
					}else if ("FriendTag" == transform.tag)
					{
						setEnemyRandomNum();
					}
				}
				
				if (!bTargetIsPlayer)
				{
					if (bFindNewTarget)
					{
						RefreshTeamTarget();
					}else
					{
						if (null ==target)
						{
							RefreshTeamTarget();
						}
					}
				}else
				{
					target = GameObject.Find("ExampleCharacter/PlayerPosition").GetComponent<Transform>();
				}
			}
			
		}else
		{
			// While escaping, the hiding spot is drawn on the first escape frame only; later
			// frames keep that target.
			if (0 == ctrl)
			{        
				RefreshHidePosition();
			} 
			ctrl = 1;
		}
		float dist=0;
		// A null or destroyed target makes this throw; the frame is then skipped, so the unit
		// neither aims nor fires.
		try
		{
			dist = Vector3.Distance(gameObject.transform.position,target.position);
		}catch(Exception e){
			return;
		}
		
		Quaternion tarRot;

		Transform enemyLogicFireTran = transform.Find("EnemyAnimation/1_3");
		Transform firePoint = transform.Find("FirePoint");
		if ((null !=target)&&(target.name == "PlayerPosition"))
		{
			// Both branches compute the same direction, from the fire point to the 1_3 child, and
			// ease the 1_3 child toward it at 2.5 × frame time.
			tarRot = Quaternion.LookRotation(transform.Find("EnemyAnimation/1_3").position - firePoint.position);
			enemyLogicFireTran.rotation = Quaternion.Slerp(enemyLogicFireTran.rotation, tarRot, Time.deltaTime * 2.5f);
			
		}else
		{
			tarRot = Quaternion.LookRotation(transform.Find("EnemyAnimation/1_3").position - firePoint.position);
			enemyLogicFireTran.rotation = Quaternion.Slerp(enemyLogicFireTran.rotation, tarRot, Time.deltaTime * 2.5f);
		}
		// A new interval is drawn every frame. For example, Enemy1 draws 25–30 and fires when
		// frameCount is a multiple of it, such as frame 60 with an interval of 30.
		int num = getRangePowerRange();
		if (Time.frameCount % num == 0)
		{
			enemyAnimation.GetComponent<Animation>().Stop("walkway");
			playAudioBotFire();
			onfire();
		}
		enemyAnimation.GetComponent<Animation>().Play("walkway");


	}

	public void playAudioBotFire()
	{
		audioBotFire.Play();
	}

	public int  getRangePowerRange()
	{
		// A unit name not in the switch fires every 60 frames.
		int num = 60;
		switch(gameObject.name)
		{
		case "Enemy1(Clone)":
			num = UnityEngine.Random.Range(shootRate[0][0],shootRate[0][1]);
			break;
		case "Enemy2(Clone)":
			num = UnityEngine.Random.Range(shootRate[1][0],shootRate[1][1]);
			break;
		case "Enemy3(Clone)":
			num = UnityEngine.Random.Range(shootRate[2][0],shootRate[2][1]);
			break;
		case "Enemy4(Clone)":
			num = UnityEngine.Random.Range(shootRate[3][0],shootRate[3][1]);
			break;
		case "Friend(Clone)":
			num = UnityEngine.Random.Range(shootRate[4][0],shootRate[4][1]);
			break;
		case "Friend2(Clone)":
			num = UnityEngine.Random.Range(shootRate[4][0],shootRate[4][1]);
			break;
		}
		return num;
	}
	/// <summary>
	/// Starts from EscapePosition1 and keeps the nearest point tagged EscapePositionTag. The
	/// distance to the current best is recomputed at each step.
	/// </summary>
	public void RefreshCloseHidePosition()
	{
		target = GameObject.Find("EscapePositionBloodMap/EscapePosition1").GetComponent<Transform>();
		GameObject[] positions =  GameObject.FindGameObjectsWithTag("EscapePositionTag");
		foreach (GameObject position in positions)
		{
			float dist = Vector3.Distance(gameObject.transform.position,target.transform.position);
			float dist1 = Vector3.Distance(gameObject.transform.position,position.transform.position);
			if (dist1 < dist)
			{
				target = position.GetComponent<Transform>();
			}
		}
	}

	public void RefreshHidePosition()
	{
		// Integer Random.Range(1,9) returns 1–8, so the default case is never reached. Each case
		// needs its named child to exist.
		switch(UnityEngine.Random.Range(1,9)){
		case 1:
			target = GameObject.Find("EscapePositionBloodMap/EscapePosition1").GetComponent<Transform>();
			break;
		case 2:
			target = GameObject.Find("EscapePositionBloodMap/EscapePosition2").GetComponent<Transform>();
			break;
		case 3:
			target = GameObject.Find("EscapePositionBloodMap/EscapePosition3").GetComponent<Transform>();
			break;
		case 4:
			target = GameObject.Find("EscapePositionBloodMap/EscapePosition4").GetComponent<Transform>();
			break;
		case 5:
			target = GameObject.Find("EscapePositionBloodMap/EscapePosition5").GetComponent<Transform>();
			break;
		case 6:
			target = GameObject.Find("EscapePositionBloodMap/EscapePosition6").GetComponent<Transform>();
			break;
		case 7:
			target = GameObject.Find("EscapePositionBloodMap/EscapePosition7").GetComponent<Transform>();
			break;
		case 8:
			target = GameObject.Find("EscapePositionBloodMap/EscapePosition8").GetComponent<Transform>();
			break;
		default:
			target = GameObject.Find("EscapePositionBloodMap/EscapePosition1").GetComponent<Transform>();
			break;
		}
	}

	public void RefreshRandomTeamTarget()
	{
		if ("EnemyTag" == transform.tag)
		{
			GameObject[] teams =  GameObject.FindGameObjectsWithTag("FriendTag");
			// If the opposing team is empty, the unit is left with no target.
			int i = UnityEngine.Random.Range(0,teams.Length);
			target = teams.Length > 0 ? teams[i].transform.Find("TargetPosition") : null;
		}else if ("FriendTag" == transform.tag)
		{
			GameObject[] teams =  GameObject.FindGameObjectsWithTag("EnemyTag");
			int i = UnityEngine.Random.Range(0,teams.Length);
			target = teams.Length > 0 ? teams[i].transform.Find("TargetPosition") : null;
		}
	}

	void setFriendRandomNum()
	{
		GameObject[] teams =  GameObject.FindGameObjectsWithTag("FriendTag");
		intRandomNum = UnityEngine.Random.Range(0,teams.Length);
		//attempt to hit human player
		int numt = UnityEngine.Random.Range(0,3);
		// On a one-in-three draw the index becomes 100, which RefreshTeamTarget treats as the
		// player.
		if (0 == numt)
		{
			intRandomNum = 100;
		}

	}
	void setEnemyRandomNum()
	{
		GameObject[] teams =  GameObject.FindGameObjectsWithTag("EnemyTag");
		intRandomNum = UnityEngine.Random.Range(0,teams.Length);
	} 

	
	

	/// <summary>
	/// Turns intRandomNum into the chosen opponent's TargetPosition child. If the index is out of
	/// range because that team has shrunk, it redraws once and tries again; an empty team leaves no
	/// target.
	/// </summary>
	public void RefreshTeamTarget()
	{
		if ("EnemyTag" == transform.tag)
		{
			GameObject[] teams =  GameObject.FindGameObjectsWithTag("FriendTag");
			if (100 == intRandomNum)
			{
				target = GameObject.Find("ExampleCharacter/PlayerPosition").GetComponent<Transform>();
			}else
			{

				try
				{
					target = teams[intRandomNum].transform.Find("TargetPosition");
				}catch(Exception e){
					setFriendRandomNum();
					if (100 == intRandomNum)
					{
						target = GameObject.Find("ExampleCharacter/PlayerPosition").GetComponent<Transform>();
					}else
					{
						target = teams.Length > 0 ? teams[intRandomNum].transform.Find("TargetPosition") : null;
					}
					
				}
				
			}

			
			
		}else if ("FriendTag" == transform.tag)
		{
			GameObject[] teams =  GameObject.FindGameObjectsWithTag("EnemyTag");

			try
			{
				target = teams[intRandomNum].transform.Find("TargetPosition");
			}catch(Exception e){
				setEnemyRandomNum();
				target = teams.Length > 0 ? teams[intRandomNum].transform.Find("TargetPosition") : null;
			}

		}
	}

	/// <summary>
	/// Picks the nearest opponent, skipping any at exactly this unit's position. For enemies, it
	/// switches to the player if the player is closer still.
	/// </summary>
	public void RefreshTeamTarget_old()
	{
		if ("EnemyTag" == transform.tag)
		{
			GameObject[] teams =  GameObject.FindGameObjectsWithTag("FriendTag");
			foreach (GameObject team in teams)
			{
				target = team.transform.Find("TargetPosition");
				break;
			}
			Transform pa;
			pa = GameObject.Find("ExampleCharacter/PlayerPosition").GetComponent<Transform>();
			
			foreach (GameObject team in teams)
			{
				if (team.transform.position == gameObject.transform.position)
				{
					continue;
				}
				float dist = Vector3.Distance(gameObject.transform.position,target.transform.position);
				
				float dist1 = Vector3.Distance(gameObject.transform.position,team.transform.position);
				if (dist1 < dist)
				{
					target = team.transform.Find("TargetPosition");
				}
			}
			
			float dist2 = Vector3.Distance(gameObject.transform.position,target.transform.position);
			float dist3 = Vector3.Distance(gameObject.transform.position,pa.position);
			if (dist3 < dist2)
			{
				
				target = pa;
			}
		}else if ("FriendTag" == transform.tag)
		{
			GameObject[] teams =  GameObject.FindGameObjectsWithTag("EnemyTag");
			foreach (GameObject team in teams)
			{
				target = team.transform.Find("TargetPosition");
				break;
			}
			
			foreach (GameObject team in teams)
			{
				float dist = Vector3.Distance(gameObject.transform.position,target.transform.position);
				
				float dist1 = Vector3.Distance(gameObject.transform.position,team.transform.position);
				if (dist1 < dist)
				{
					target = team.transform.Find("TargetPosition");
				}
			}
			
		}
	}
	
	/// <summary>
	/// Starts at the player and moves to any nearer EnemyTag unit. It then keeps the player if the
	/// player is closer than that result.
	/// </summary>
	public void RefreshKillTarget()
	{
		target = GameObject.Find("ExampleCharacter/PlayerPosition").GetComponent<Transform>();
		Transform pa;
		pa = GameObject.Find("ExampleCharacter/PlayerPosition").GetComponent<Transform>();
		
		GameObject[] teams =  GameObject.FindGameObjectsWithTag("EnemyTag");
		
		foreach (GameObject team in teams)
		{
			if (team.transform.position == gameObject.transform.position)
			{
				continue;
			}
			float dist = Vector3.Distance(gameObject.transform.position,target.transform.position);
			
			float dist1 = Vector3.Distance(gameObject.transform.position,team.transform.position);
			if (dist1 < dist)
			{
				target = team.transform.Find("TargetPosition");
			}
		}
		
		float dist2 = Vector3.Distance(gameObject.transform.position,target.transform.position);
		float dist3 = Vector3.Distance(gameObject.transform.position,pa.position);
		if (dist3 < dist2)
		{
			
			target = pa;
		}
		
		
	}

	/// <summary>
	/// Hides the launcher round, and a coroutine shows it again one second later.
	/// </summary>
	void hideLauncherBulletForEnmey()
	{
		LauncherBullet.GetComponent<Renderer>().enabled = false;
		StartCoroutine(waitForDisplayGunLanucher(1));
	}
	
	IEnumerator waitForDisplayGunLanucher(int seconds)
	{
		yield return new WaitForSeconds(seconds);
		LauncherBullet.GetComponent<Renderer>().enabled = true;
	}
	void onfire()
	{
		Transform enemyLogicFirePoint = transform.Find("FirePoint");
		Vector3 pos = enemyLogicFirePoint.position;
		
		// The bullet spawns with the fire point's rotation. The setters run before the bullet's
		// Start, which then turns it to face the target.
		Transform enemyBullet = Instantiate(bullet, pos, enemyLogicFirePoint.rotation) as Transform;
		enemyBullet.GetComponent<BulletEnemy>().SetTarget(target.gameObject);
		enemyBullet.GetComponent<BulletEnemy>().SetParent(transform.tag);
		enemyBullet.GetComponent<BulletEnemy>().SetParentGameObject(gameObject);
		
		Quaternion tarRot;
		Transform enemyLogicFireTran = transform.Find("EnemyAnimation/1_3");
		Transform firePoint = transform.Find("FirePoint");
		if (target.name == "PlayerPosition")
		{
			Vector3 aimDirection = transform.Find("EnemyAnimation/1_3").position - firePoint.position;
			// Raises the direction by 0.2 on y, then snaps the 1_3 child to it instantly.
			aimDirection.y += 0.2f;
			tarRot = Quaternion.LookRotation(aimDirection);
			enemyLogicFireTran.rotation = tarRot;
			
		}else
		{
			Vector3 aimDirection = transform.Find("EnemyAnimation/1_3").position - firePoint.position;
			aimDirection.y += 0.2f ;
			tarRot = Quaternion.LookRotation(aimDirection);
			enemyLogicFireTran.rotation = tarRot;
		}
		
		
		if (muzzleFlash) {
			StartCoroutine(muzzleFlashEffect());
		}
		if (gameObject.name == "Enemy4(Clone)")
		{
			hideLauncherBulletForEnmey();
			
		}
	}
	
	/// <summary>
	/// Shows the muzzle flash for 0.04 seconds on each shot.
	/// </summary>
	IEnumerator muzzleFlashEffect()
	{
		muzzleFlash.GetComponent<Renderer>().enabled = true;
		yield return new WaitForSeconds(0.04f);
		muzzleFlash.GetComponent<Renderer>().enabled = false;
	}

	/// <summary>
	/// If go has no TargetPosition child, target becomes null, and Team-mode Update then calls
	/// RefreshTeamTarget.
	/// </summary>
	public void setAnotherTarget(GameObject go)
	{
		target = go.transform.Find("TargetPosition");
		bFindNewTarget = false;
	}

	/// <summary>
	/// The flee band of 75–85 is checked only right after this hit. For example, 100 minus 20 gives
	/// 80 and sets bEscape, while 100 minus 30 gives 70 and skips it. At zero or below, the team
	/// kill counter and the player's kill count go up. Hits after that are ignored because blood is
	/// no longer positive.
	/// </summary>
	public void ReceiveDamage(int damageBlood)
	{
		if (blood>0)
		{
			blood -= damageBlood;
			if ((blood>=75) && (blood<=85))
			{
				bEscape = true;
			}
			if (blood <=0)
			{
				
				if (transform.tag == "FriendTag")
				{
					Game.mInstance.EnemyKillWeNumInTeamMode++;
				}else if (transform.tag == "EnemyTag")
				{
					Game.mInstance.WeKillEnemyNumInTeamMode++;
				}
				
				bDead = true;
				PlayerLogic.mInstance.addKilledNum();
				enemyAnimation.GetComponent<Animation>().wrapMode = WrapMode.Once;
				enemyAnimation.GetComponent<Animation>().Play("dead");
				StartCoroutine(waitForSecondsToDestory(2));
			}
		}
	}
	

	/// <summary>
	/// Works like ReceiveDamage, but with a 45–55 flee band and hit and death audio. On death it
	/// credits IKillEnemyNum and one coin.
	/// </summary>
	public void decreaseBlood(int nblood){
		if (blood>0)
		{
			playBulletHitAudio();
			blood -= nblood;
			if ((blood>=45) && (blood<=55))
			{
				bEscape = true;
			}
			if (blood <=0)
			{
				Game.mInstance.IKillEnemyNum++;
				UserDataKit.AddCoins(1);
				Game.mInstance.WeKillEnemyNumInTeamMode++;
				
				bDead = true;
				enemyAnimation.GetComponent<Animation>().wrapMode = WrapMode.Once;
				enemyAnimation.GetComponent<Animation>().Play("dead");
				
				playEnemyDieAudio();
				
				StartCoroutine(waitForSecondsToDestory(2));
			}
		}
	}

	public void playEnemyDieAudio()
	{
		audioEnemyDie.Play();
	}

	public void playBulletHitAudio()
	{
		audioBulletHit.Play();
	}

	public void setTargetIsPlayer(bool btarget)
	{
		bTargetIsPlayer = btarget;
	}

	/// <summary>
	/// Gives the dead animation time to play before the object is removed.
	/// </summary>
	IEnumerator waitForSecondsToDestory(int seconds)
	{
		yield return new WaitForSeconds(seconds);
		Destroy(gameObject);
	}
}
