/*
 * Moves a fired bullet straight ahead and applies random damage when it enters a trigger. The
 * firing unit calls SetTarget, SetParent and SetParentGameObject right after Instantiate, before
 * this bullet's Start runs, so Start can face the target and damage can be chosen from the
 * shooter's object name. A hit on the player, on an opposing unit, or on a City wall destroys the
 * bullet; otherwise it destroys itself after 20 seconds.
 */
using UnityEngine;

public class BulletEnemy : MonoBehaviour {

	private GameObject theTarget;
	private GameObject theParentGameObject;
	/// <summary>
	/// Remaining lifetime in seconds; Update subtracts frame time from it.
	/// </summary>
	private float life=20;
	private string theParent=string.Empty;

	public Transform bloodParticleEffect;
	/// <summary>
	/// One [min, max) damage pair per unit type for Random.Range: rows 0–3 are the Enemy1–Enemy4
	/// clones and row 4 is the Friend clone.
	/// </summary>
	int [][] shootPowerRange;

	void Init ()
	{
		shootPowerRange = new int[5][];
		for (int i = 0; i < 5; i++) {
			shootPowerRange[i] = new int[2];
		}

		shootPowerRange[0][0] = 15;
		shootPowerRange[0][1] = 26;

		shootPowerRange[1][0] = 10;
		shootPowerRange[1][1] = 21;

		shootPowerRange[2][0] = 30;
		shootPowerRange[2][1] = 41;
		
		shootPowerRange[3][0] = 51;
		shootPowerRange[3][1] = 100;

		shootPowerRange[4][0] = 20;
		shootPowerRange[4][1] = 51;

	}
	void Awake ()
	{
		Init();
	}

	// Use this for initialization
	void Start () {
	
		if (theTarget!=null)
		{
			transform.LookAt(theTarget.transform.position,transform.up); 
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Moves 20 units per second along local forward, the direction Start set toward the
		// target.
		transform.Translate(0,0,20*Time.deltaTime); 

		life -=1*Time.deltaTime;	
		if (life<0)
		{
			Destroy(gameObject);
		}

	}

	public void SetTarget(GameObject newTarget)
	{
		theTarget = newTarget;								   		
	}

	public void SetParent(string strParent)
	{
		theParent = strParent;
	}

	public void SetParentGameObject(GameObject go)
	{
		theParentGameObject = go;
	}
	
	/// <summary>
	/// Integer Random.Range excludes the max, so Enemy1 deals 15–25 and Enemy4 deals 51–99. Any
	/// other shooter name, or a destroyed shooter, deals the fixed 25.
	/// </summary>
	int getRandomDamage()
	{
		int shootPower = 25;
		if (theParentGameObject == null)
			return shootPower;
		switch(theParentGameObject.name)
		{
			case "Enemy1(Clone)":
			shootPower = Random.Range(shootPowerRange[0][0],shootPowerRange[0][1]);
				break;
			case "Enemy2(Clone)":
			shootPower = Random.Range(shootPowerRange[1][0],shootPowerRange[1][1]);
				break;
			case "Enemy3(Clone)":
			shootPower = Random.Range(shootPowerRange[2][0],shootPowerRange[2][1]);
				break;
			case "Enemy4(Clone)":
			shootPower = Random.Range(shootPowerRange[3][0],shootPowerRange[3][1]);
				break;

			case "Friend(Clone)":
			shootPower = Random.Range(shootPowerRange[4][0],shootPowerRange[4][1]);
				break;
				


		}
		return shootPower;
	}
	

	void OnTriggerEnter(Collider other)
	{
		int shootPower = getRandomDamage();

		if (other.gameObject.tag =="Player" && theParent != "FriendTag"){
			PlayerLogic.mInstance.PlayerDamage(shootPower);
			Destroy(gameObject);
		}else if (other.gameObject.tag =="EnemyTag"){
			// Enemy units are hurt only by Friend bullets, and only in Team mode; other bullets
			// keep flying without being destroyed.
			if (Game.mInstance.gameMode==Game.Mode.Team && theParent == "FriendTag" )
			{

				other.gameObject.GetComponent<enemyLogic>().ReceiveDamage(shootPower);
				// The victim switches its target to the shooter.
				other.gameObject.GetComponent<enemyLogic>().setAnotherTarget(theParentGameObject);
				Destroy(gameObject);
			}
		}else if (other.gameObject.tag =="FriendTag"){
			if (theParent == "EnemyTag" )
			{
				other.gameObject.GetComponent<enemyLogic>().ReceiveDamage(shootPower);
				other.gameObject.GetComponent<enemyLogic>().setAnotherTarget(theParentGameObject);
				Destroy(gameObject);
			}
		}else if (other.gameObject.tag =="City" ||other.gameObject.tag =="City2"){
			if (theParentGameObject != null)
			{
				// Counts wall hits for the shooter. On the 15th hit the shooter retargets to its
				// own TargetPosition and the count restarts.
				theParentGameObject.GetComponent<enemyLogic>().AddShootWallNum(1);
				if (theParentGameObject.GetComponent<enemyLogic>().GetShootWallNum()==15)
				{
					theParentGameObject.GetComponent<enemyLogic>().setAnotherTarget(theParentGameObject);
					theParentGameObject.GetComponent<enemyLogic>().ResetShootWallNum();
				}
			}

			Destroy(gameObject);
		}
	}
}
