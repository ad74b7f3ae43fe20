/*
 * Runs the local player's current weapon, picked by WeaponType. Awake and Start find the player,
 * the cameras, the sounds, the arm animation and the arrow label, and give the chosen type its
 * canAim/canFire flags. LateUpdate reads the shared fire input once per press and sends it to that
 * type's attack method. Melee attacks wait out a per-weapon cooldown kept in lastShot. They cast a
 * short ray from the screen centre along the Direction object's forward axis, then either send
 * role-scaled damage to the player that was hit or ask for a prop box to open. The bow fires on a
 * schedule kept in nextFireTime, spends arrows and spawns a short-lived arrow; PlayerDie and
 * PlayerRebirth set the flag that LateUpdate checks before any attack.
 */
using System.Collections;
using UnityEngine;

public class CRWeaponScript : MonoBehaviour
{
	public string weaponName = string.Empty;

	/// <summary>
	/// Starts at -10 so the first attack passes the cooldown check at once: with fireRate 0.5 the
	/// bar is -9.5, below any game time.
	/// </summary>
	private float lastShot = -10f;

    /// <summary>
    /// Private and created here, so the sword's damage and fireRate are always the Sword class
    /// defaults; the other weapon objects below work the same way.
    /// </summary>
    private Sword sword = new Sword();
	public bool aimed;

	public bool fire;

	public bool canAim;

	/// <summary>
	/// LateUpdate checks this together with canFire before every attack.
	/// </summary>
	public bool isReload;

	public bool noBullets;

	public bool Recoil;

	/// <summary>
	/// Every attack path needs this true. Each *Awake method and selectWeapon set it;
	/// deselectWeapon clears it.
	/// </summary>
	public bool canFire;

	public bool singleFire;

    private Bow bow = new Bow ();
    private Club club = new Club ();
    private Hand hand = new Hand ();
    private Ladder ladder = new Ladder ();
    private Valve valve = new Valve ();

	private GameObject player;

	private CharacterController controller;

	private Camera cam;

	public CRAimVariable Aim;

    /// <summary>
    /// Role multipliers applied to base damage. Example: a robber's sword hit on a cop is 24 * 0.2
    /// = 4.8, which damageOnline sends as 4.
    /// </summary>
    private float copToRobberDamageRate = 1;
    private float robberToRobberDamageRate = 0.5f;
    private float robberToCopDamageRate = 0.2f;

	/// <summary>
	/// Set by PlayerDie and cleared by PlayerRebirth; while it is true, LateUpdate starts no
	/// attack.
	/// </summary>
	private bool playerDieFlag = false;

	private GameObject mainCamera;

	private RaycastHit hit;

	private float defaultFov;

	private float defaultBobbingAmount;

	private Vector3 defaultPosition;

	private float currentFov;

	private Vector3 currentPosition;

    /// <summary>
    /// Moved to the centre of the near plane before each melee attack; arrows spawn at its position
    /// and rotation.
    /// </summary>
    public Transform firePoint;

    /// <summary>
    /// Game time at which the next arrow is due. bowFIre advances it by bow.reloadTime for each
    /// arrow shot.
    /// </summary>
    private float nextFireTime;

    private GameObject managerObject;

    public weaponType WeaponType;

    /// <summary>
    /// Start and LateUpdate compare WeaponType with each value to choose the setup and attack
    /// methods. Only one value can match, so exactly one weapon is active.
    /// </summary>
    public enum weaponType
    {
        SWORD,
        BOW,
        CLUB,
        HAND,
        LADDER,
        VALVE
    }

    // For bow
    public AudioClip Attack;
    public GameObject arrow;
    /// <summary>
    /// Shown in Update only while the weapon is the bow, and hidden otherwise.
    /// </summary>
    private UILabel arrowLabel;

    public AudioClip bowAttack;

    //CRSmooth movement
    private CRSmoothMov SmoothMovement = new CRSmoothMov();

    //CRrotation reality
    public CRRotationReal RotRealism;
    private float currentAnglex;
    private float currentAngley;
    private float m;
    private Vector3 DefaultPos;
    private Quaternion camDefaultRotation;
    private Quaternion camPos;

    //camera recoil variables
    CRcameraRecoil CameraRecoil = new CRcameraRecoil();

    /// <summary>
    /// The forward axis of this scene object is the ray direction for every attack, melee and bow.
    /// </summary>
    private GameObject goDirection;

    private Animation attackAnimation;

    /// <summary>
    /// Played only when a robber hits another robber.
    /// </summary>
    private AudioSource hitEnemy;


    /// <summary>
    /// Each lookup must find its object. A failed find leaves the field null, and the first later
    /// use throws.
    /// </summary>
    private void Awake()
	{
		player = GameObject.FindWithTag("Player");
		controller = player.GetComponent<CharacterController>();
		mainCamera = GameObject.Find("Main Camera");
        goDirection = GameObject.Find("ExampleCharacter/LookObject/Main Camera/Weapon Camera/Direction");
	}

	/// <summary>
	/// Caches the hit sound, the arm animation, the camera's starting rotation and field of view,
	/// and this object's local position. It then starts the idle animation, hides the arrow label
	/// and runs the setup for the selected weapon type.
	/// </summary>
	private void Start()
	{
        hitEnemy = GameObject.Find("BulletHitAudio").GetComponent<AudioSource>();
        attackAnimation = transform.Find("handother1/handright1").GetComponent<Animation>();
        attackAnimation.Play("Idle_1");
        camDefaultRotation = mainCamera.transform.localRotation;
        defaultFov = mainCamera.GetComponent<Camera>().fieldOfView;
        defaultPosition = transform.localPosition;
        arrowLabel = GameObject.Find("arrowAmount").GetComponent<UILabel>();
        arrowLabel.enabled = false;
        if (WeaponType == weaponType.SWORD)
        {
            swordAwake();
        }
        if (WeaponType == weaponType.BOW)
        {
            bowAwake();
        }
        if (WeaponType == weaponType.CLUB)
        {
            clubAwake();
        }
        if (WeaponType == weaponType.HAND)
        {
            handAwake();
        }
        if (WeaponType == weaponType.LADDER)
        {
            ladderAwake();
        }
        if (WeaponType == weaponType.VALVE)
        {
            valveAwake();
        }
	}

	private void Update()
	{
        // Skips everything while time is stopped, so bow firing and label updates pause as well.
        if (Time.timeScale < 0.01)
        {
            return;
        }

		Aiming();

		RotationRealism();

		SmoothMove();

		if (Recoil)
		{
		}

        // For the bow, firing also runs here each frame through the fire field, and the label
        // shows the arrows left. Example: with 87 arrows it reads "87 | 100".
        if (WeaponType == weaponType.BOW)
        {
            bowFixedUpdate();
            arrowLabel.enabled = true;
            arrowLabel.text = bow.ammoCount.ToString() + " | 100";
        }
        else
        {
            arrowLabel.enabled = false;
        }
	}

    private void LateUpdate()
    {
        if (Time.timeScale < 0.01)
        {
            return;
        }
        // Attacks only on a pending fire press while alive. Each attack method applies its own
        // cooldown, so a press that lands during a cooldown does nothing.
        if (CRInput.mInstance.m_bFire && !playerDieFlag)
        {
            // Sword
            if (WeaponType == weaponType.SWORD)
            {
                if (canFire && !isReload)
                {
                    swordOneShot();
                 }
            }
            if (WeaponType == weaponType.BOW)
            {
                if (canFire && !isReload)
                {
                    bowFIre();
                }
            }
            if (WeaponType == weaponType.CLUB)
            {
                if (canFire && !isReload)
                {
                    clubOneShot();
                }
            }
            if (WeaponType == weaponType.HAND)
            {
                if (canFire && !isReload)
                {
                    handOneShot();
                }
            }
            if (WeaponType == weaponType.LADDER)
            {
                if (canFire && !isReload)
                {
                    ladderOneShot();
                }
            }
            if (WeaponType == weaponType.VALVE)
            {
                if (canFire && !isReload)
                {
                    valveOneShot();
                }
            }

            // Clearing the shared flag makes one press produce at most one attack attempt. Without
            // this line, every frame would try to attack again.
            CRInput.mInstance.m_bFire = false;
        }
    }

    /// <summary>
    /// ScreenToWorldPoint at half the screen size, with depth equal to the near clip plane, gives
    /// the world point at the screen centre on that plane. Screen.width / 2 is integer division:
    /// 1920x1080 gives (960, 540).
    /// </summary>
    private void firePointSetup()
    {
        Vector3 bulletOriginPoint = mainCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3((Screen.width / 2), (Screen.height / 2), mainCamera.GetComponent<Camera>().nearClipPlane));
        firePoint.position = bulletOriginPoint;
    }

    
    private void swordAwake()
    {
        canAim = false;
        canFire = true;
    }

    /// <summary>
    /// Attacks only when fireRate seconds have passed since lastShot. With lastShot 3.0 and
    /// fireRate 0.5, the next swing can come after 3.5. It plays the swing sound and animation,
    /// then casts a 6-unit ray.
    /// </summary>
    private void swordOneShot()
    {
        if (Time.time > sword.fireRate + lastShot)
        {
            firePointSetup();
            GetComponent<AudioSource>().clip = Attack;
            GetComponent<AudioSource>().Play();
            attackAnimation.Play("Attack_1");
            RaycastHit hit;
            Vector3 point2 = firePoint.rotation.eulerAngles;
            Vector3 bulletOriginPoint = mainCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3((Screen.width / 2), (Screen.height / 2), mainCamera.GetComponent<Camera>().nearClipPlane));
            Vector3 realDirection = goDirection.transform.TransformDirection(Vector3.forward);
            if (Physics.Raycast(bulletOriginPoint, realDirection, out hit, 6.0f))
            {
                // A cop target takes damage only from a robber; a cop hitting a cop does nothing
                // here.
                if (hit.collider.gameObject.tag.Equals("Cop") && CRPlayer.mInstance.m_Playertype.Equals(CRPlayerType.PlayerRobber))
                {
                    float floatdamage = sword.damage*robberToCopDamageRate;
                    string idString = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
                    damageOnline(idString, floatdamage);
                }
                if (hit.collider.gameObject.tag.Equals("Robber"))
                {
                    if (CRPlayer.mInstance.m_Playertype.Equals(CRPlayerType.PlayerRobber))   
                    {
                        // Worked number: base 24 is randomised to 19.2–28.8, halved, then scaled
                        // by hunger/100 with a floor of 0.2. Hunger 50 gives 4.8–7.2, sent as 4–7.
                        // Hunger 10 uses the floor, giving about 1.9–2.9, sent as 1 or 2.
                        float floatdamage = UnityEngine.Random.Range(0.8f*sword.damage,1.2f*sword.damage)*robberToRobberDamageRate * Mathf.Max(CRPlayer.mInstance.m_Hunger / 100f, 0.2f);
                        string idString = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
                        damageOnline(idString, floatdamage);
                        hitEnemy.Play();
                    }
                    if (CRPlayer.mInstance.m_Playertype.Equals(CRPlayerType.PlayerCop))
                    {
                        // A cop hitting a robber deals the full base damage: 24 * 1 = 24.
                        float floatdamage = sword.damage * copToRobberDamageRate;
                        string idString = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
                        damageOnline(idString, floatdamage);
                    }
                }
                // Any collider on layer 18 is treated as a prop box, and its CRPropBox id is
                // passed to the sync event. The object must carry that component.
                if (hit.collider.gameObject.layer.Equals(18))
                {
                    CRSynEvent.mInstance.GenProbBoxOpenEvent(hit.collider.gameObject.GetComponent<CRPropBox>().PropBoxID);
                }

            }
            // Set whether or not the ray hit, so a miss also starts the cooldown.
            lastShot = Time.time;
        }
    }

    /// <summary>
    /// Truncates the damage toward zero, so 4.8 becomes 4 and anything below 1 becomes 0. It then
    /// sends "senderId@damage" to the single target player's "ExampleCharacter" object through the
    /// multiplayer manager.
    /// </summary>
    private void damageOnline(string id, float floatdamage)
    {
        string[] targetID = new string[1];
        targetID[0] = id;
        int damage = (int)floatdamage;
        CRMultiplayerManager.mInstance.sendMessageToPeersAdapt(targetID, "ExampleCharacter", "DamageToPlayerStrOnline", CRMultiplayerManager.mInstance.myPlayerInfo.mId + '@' + damage.ToString(), false);
    }

    private void bowAwake()
    {
        canAim = true;
        canFire = true;
    }

    /// <summary>
    /// Called from Update every frame for the bow, so the bow also fires while the public fire
    /// field is true, apart from the LateUpdate input path.
    /// </summary>
    private void bowFixedUpdate()
    {
        if (fire && !isReload)
        {
            bowFIre();
        }
        else
        {
        }
    }

    /// <summary>
    /// Nothing fires when no arrows are left or firing is off. When the schedule has fallen more
    /// than reloadTime behind, it restarts just before now, so a long pause cannot build up a
    /// burst. Example: idle until time 20 with nextFireTime 10.5 and reloadTime 0.5; since 19.5
    /// &gt; 10.5 it resets to about 19.98, fires once, and the next arrow is due near 20.48.
    /// </summary>
    private void bowFIre()
    {
        if (bow.ammoCount == 0 || !canFire)
        {
            return;
        }

        if (Time.time - bow.reloadTime > nextFireTime)
        {
            nextFireTime = Time.time - Time.deltaTime;
        }

        // Fires every arrow whose time has come, one reloadTime apart, and stops early if the
        // arrows run out during the loop.
        while (nextFireTime < Time.time && bow.ammoCount > 0)
        {
            bowOneShot();
            nextFireTime += bow.reloadTime;
        }
    }

    /// <summary>
    /// Resolves the hit at once with a 30-unit ray, while the visible arrow appears 0.3 s later
    /// from initArrow and plays no part in damage. With the default shotDelay of 0, the reload
    /// sound plays after the shot instead of before it.
    /// </summary>
    private void bowOneShot()
    {
        if (bow.shotDelay > 0f)
        {
            if (aimed && Aim.playAnimation)
            {
            }
            if (!aimed)
            {
            }
            bowReload();
        }
        attackAnimation.Play("BowAttack");
        StartCoroutine(initArrow(0.3f));


        RaycastHit hit;  
        Vector3 point2 = firePoint.rotation.eulerAngles;
        Vector3 bulletOriginPoint = mainCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3((Screen.width / 2), (Screen.height / 2), mainCamera.GetComponent<Camera>().nearClipPlane));
        Vector3 realDirection = goDirection.transform.TransformDirection(Vector3.forward);

        if (Physics.Raycast(bulletOriginPoint, realDirection, out hit, 30.0f))
        {
            if (hit.collider.gameObject.tag.Equals("Cop") && CRPlayer.mInstance.m_Playertype.Equals(CRPlayerType.PlayerRobber))
            {
                float floatdamage = bow.damage*robberToCopDamageRate;
                string idString = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
                damageOnline(idString, floatdamage);
            }
            if (hit.collider.gameObject.tag.Equals("Robber"))
            {
                if (CRPlayer.mInstance.m_Playertype.Equals(CRPlayerType.PlayerRobber))
                {
                    // Bow example: base 40 gives 32–48, halved to 16–24 at full hunger (100), and
                    // scaled down by lower hunger to a floor of 0.2.
                    float floatdamage = UnityEngine.Random.Range(0.8f*bow.damage, 1.2f*bow.damage) * robberToRobberDamageRate * Mathf.Max(CRPlayer.mInstance.m_Hunger / 100f, 0.2f);
                    string idString = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
                    damageOnline(idString, floatdamage);
                    hitEnemy.Play();
                }
                if (CRPlayer.mInstance.m_Playertype.Equals(CRPlayerType.PlayerCop))
                {
                    float floatdamage = bow.damage * copToRobberDamageRate;
                    string idString = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
                    damageOnline(idString, floatdamage);
                }
            }
            if (hit.collider.gameObject.layer.Equals(18))
            {
                CRSynEvent.mInstance.GenProbBoxOpenEvent(hit.collider.gameObject.GetComponent<CRPropBox>().PropBoxID);
            }

        }
        lastShot = Time.time;

        // An arrow is used up only when the manager's mEDoorOpenOrClose equals 1; at any other
        // value, shots leave ammoCount unchanged.
        if (CRMultiplayerManager.mInstance.mEDoorOpenOrClose == 1)
        {
            bow.ammoCount--;
        }
        if (bow.shotDelay == 0f)
        {
            if (aimed && Aim.playAnimation)
            {
            }
            if (!aimed)
            {
            }
            // The reload sound plays only while arrows remain, so the last arrow ends without it.
            if (bow.ammoCount > 0)
            {
                bowReload();
            }
        }
    }

    /// <summary>
    /// Clears aimed and plays the bow's reload clip on the shared AudioSource, which replaces any
    /// clip that is playing.
    /// </summary>
    private void bowReload()
    {
        isReload = true;
        aimed = false;
        GetComponent<AudioSource>().clip = bow.reloadSound;
        GetComponent<AudioSource>().Play();
        isReload = false;
    }

    private void clubAwake()
    {
        canAim = false;
        canFire = true;
    }

    /// <summary>
    /// Same flow as the sword, with a 6-unit ray. Here robber-on-robber damage has no hunger
    /// factor: base 30 gives 24–36, halved to 12–18, sent as 12–18.
    /// </summary>
    private void clubOneShot()
    {
        if (Time.time > club.fireRate + lastShot)
        {
            firePointSetup();
            GetComponent<AudioSource>().clip = Attack;
            GetComponent<AudioSource>().Play();
            attackAnimation.Play("Attack_1");
            RaycastHit hit;
            Vector3 point2 = firePoint.rotation.eulerAngles;
            Vector3 bulletOriginPoint = mainCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3((Screen.width / 2), (Screen.height / 2), mainCamera.GetComponent<Camera>().nearClipPlane));
            Vector3 realDirection = goDirection.transform.TransformDirection(Vector3.forward);
            if (Physics.Raycast(bulletOriginPoint, realDirection, out hit, 6.0f))
            {
                if (hit.collider.gameObject.tag.Equals("Cop") && CRPlayer.mInstance.m_Playertype.Equals(CRPlayerType.PlayerRobber))
                {
                    float floatdamage = club.damage*robberToCopDamageRate;
                    string idString = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
                    damageOnline(idString, floatdamage);
                }
                if (hit.collider.gameObject.tag.Equals("Robber"))
                {
                    if (CRPlayer.mInstance.m_Playertype.Equals(CRPlayerType.PlayerRobber))
                    {
                        float floatdamage = UnityEngine.Random.Range(0.8f*club.damage,1.2f*club.damage)*robberToRobberDamageRate;
                        string idString = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
                        damageOnline(idString, floatdamage);
                        hitEnemy.Play();
                    }
                    if (CRPlayer.mInstance.m_Playertype.Equals(CRPlayerType.PlayerCop))
                    {
                        float floatdamage = club.damage * copToRobberDamageRate;
                        string idString = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
                        damageOnline(idString, floatdamage);
                    }
                }
                if (hit.collider.gameObject.layer.Equals(18))
                {
                    CRSynEvent.mInstance.GenProbBoxOpenEvent(hit.collider.gameObject.GetComponent<CRPropBox>().PropBoxID);
                }

            }
            lastShot = Time.time;
        }
    }

    private void handAwake()
    {
        canAim = false;
        canFire = true;
    }

    /// <summary>
    /// Bare-hand attack: 0.4 s cooldown, the "Attack" animation and the shortest reach (3 units).
    /// Robber-on-robber damage at full hunger is 4–6 before truncation.
    /// </summary>
    private void handOneShot()
    {
        if (Time.time > hand.fireRate + lastShot)
        {
            firePointSetup();
            GetComponent<AudioSource>().clip = Attack;
            GetComponent<AudioSource>().Play();
            attackAnimation.Play("Attack");
            RaycastHit hit;
            Vector3 point2 = firePoint.rotation.eulerAngles;
            Vector3 bulletOriginPoint = mainCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3((Screen.width / 2), (Screen.height / 2), mainCamera.GetComponent<Camera>().nearClipPlane));
            Vector3 realDirection = goDirection.transform.TransformDirection(Vector3.forward);
            if (Physics.Raycast(bulletOriginPoint, realDirection, out hit, 3.0f))
            {
                if (hit.collider.gameObject.tag.Equals("Cop") && CRPlayer.mInstance.m_Playertype.Equals(CRPlayerType.PlayerRobber))
                {
                    float floatdamage = hand.damage*robberToCopDamageRate;
                    string idString = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
                    damageOnline(idString, floatdamage);
                }
                if (hit.collider.gameObject.tag.Equals("Robber"))
                {
                    if (CRPlayer.mInstance.m_Playertype.Equals(CRPlayerType.PlayerRobber))
                    {
                        float floatdamage = UnityEngine.Random.Range(0.8f*hand.damage,1.2f*hand.damage)*robberToRobberDamageRate * Mathf.Max(CRPlayer.mInstance.m_Hunger / 100f, 0.2f);
                        string idString = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
                        damageOnline(idString, floatdamage);
                        hitEnemy.Play();
                    }
                    if (CRPlayer.mInstance.m_Playertype.Equals(CRPlayerType.PlayerCop))
                    {
                        float floatdamage = hand.damage * copToRobberDamageRate;
                        string idString = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
                        damageOnline(idString, floatdamage);
                    }
                }
                if (hit.collider.gameObject.layer.Equals(18))
                {
                    CRSynEvent.mInstance.GenProbBoxOpenEvent(hit.collider.gameObject.GetComponent<CRPropBox>().PropBoxID);
                }

            }
            lastShot = Time.time;
        }
    }

    private void ladderAwake()
    {
        canAim = false;
        canFire = true;
    }

    /// <summary>
    /// Ladder attack: 0.6 s cooldown and a 4-unit reach. Base 18 gives 7.2–10.8 robber-on-robber at
    /// full hunger.
    /// </summary>
    private void ladderOneShot()
    {
        if (Time.time > ladder.fireRate + lastShot)
        {
            firePointSetup();
            GetComponent<AudioSource>().clip = Attack;
            GetComponent<AudioSource>().Play();
            attackAnimation.Play("Attack_1");
            RaycastHit hit;
            Vector3 point2 = firePoint.rotation.eulerAngles;
            Vector3 bulletOriginPoint = mainCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3((Screen.width / 2), (Screen.height / 2), mainCamera.GetComponent<Camera>().nearClipPlane));
            Vector3 realDirection = goDirection.transform.TransformDirection(Vector3.forward);
            if (Physics.Raycast(bulletOriginPoint, realDirection, out hit, 4.0f))
            {
                if (hit.collider.gameObject.tag.Equals("Cop") && CRPlayer.mInstance.m_Playertype.Equals(CRPlayerType.PlayerRobber))
                {
                    float floatdamage = ladder.damage*robberToCopDamageRate;
                    string idString = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
                    damageOnline(idString, floatdamage);
                }
                if (hit.collider.gameObject.tag.Equals("Robber"))
                {
                    if (CRPlayer.mInstance.m_Playertype.Equals(CRPlayerType.PlayerRobber))   
                    {
                        float floatdamage = UnityEngine.Random.Range(0.8f*ladder.damage,1.2f*ladder.damage)*robberToRobberDamageRate * Mathf.Max(CRPlayer.mInstance.m_Hunger / 100f, 0.2f);
                        string idString = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
                        damageOnline(idString, floatdamage);
                        hitEnemy.Play();
                    }
                    if (CRPlayer.mInstance.m_Playertype.Equals(CRPlayerType.PlayerCop))
                    {
                        float floatdamage = ladder.damage * copToRobberDamageRate;
                        string idString = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
                        damageOnline(idString, floatdamage);
                    }
                }
                if (hit.collider.gameObject.layer.Equals(18))
                {
                    CRSynEvent.mInstance.GenProbBoxOpenEvent(hit.collider.gameObject.GetComponent<CRPropBox>().PropBoxID);
                }

            }
            lastShot = Time.time;
        }
    }

    private void valveAwake()
    {
        canAim = false;
        canFire = true;
    }


    /// <summary>
    /// Valve attack: 0.5 s cooldown and a 5-unit reach. The base of 24 matches the sword, so the
    /// damage numbers match the sword's.
    /// </summary>
    private void valveOneShot()
    {
        if (Time.time > valve.fireRate + lastShot)
        {
            firePointSetup();
            GetComponent<AudioSource>().clip = Attack;
            GetComponent<AudioSource>().Play();
            attackAnimation.Play("Attack_1");
            RaycastHit hit;
            Vector3 point2 = firePoint.rotation.eulerAngles;
            Vector3 bulletOriginPoint = mainCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3((Screen.width / 2), (Screen.height / 2), mainCamera.GetComponent<Camera>().nearClipPlane));
            Vector3 realDirection = goDirection.transform.TransformDirection(Vector3.forward);
            if (Physics.Raycast(bulletOriginPoint, realDirection, out hit, 5.0f))
            {
                if (hit.collider.gameObject.tag.Equals("Cop") && CRPlayer.mInstance.m_Playertype.Equals(CRPlayerType.PlayerRobber))
                {
                    float floatdamage = valve.damage*robberToCopDamageRate;
                    string idString = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
                    damageOnline(idString, floatdamage);
                }
                if (hit.collider.gameObject.tag.Equals("Robber"))
                {
                    if (CRPlayer.mInstance.m_Playertype.Equals(CRPlayerType.PlayerRobber))
                    {
                        float floatdamage = UnityEngine.Random.Range(0.8f*valve.damage,1.2f*valve.damage)*robberToRobberDamageRate * Mathf.Max(CRPlayer.mInstance.m_Hunger / 100f, 0.2f);
                        string idString = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
                        damageOnline(idString, floatdamage);
                        hitEnemy.Play();
                    }
                    if (CRPlayer.mInstance.m_Playertype.Equals(CRPlayerType.PlayerCop))
                    {
                        float floatdamage = valve.damage * copToRobberDamageRate;
                        string idString = hit.collider.gameObject.GetComponent<CRPlayerInfo>().mId;
                        damageOnline(idString, floatdamage);
                    }
                }
                if (hit.collider.gameObject.layer.Equals(18))
                {
                    CRSynEvent.mInstance.GenProbBoxOpenEvent(hit.collider.gameObject.GetComponent<CRPropBox>().PropBoxID);
                }

            }
            lastShot = Time.time;
        }
    }

	public class CRAimVariable
	{
		public Vector3 aimPosition = Vector3.zero;

		public float aimBobbingAmount;

		public float smoothTime = 5f;

		public float toFov = 45f;

		public bool playAnimation;
	}

	/// <summary>
	/// fireRate is the fewest seconds between attacks, and damage is the base before the role and
	/// hunger multipliers.
	/// </summary>
	public class Sword
	{
		public Transform bullet;

		public AudioClip fireSound;

        public float fireRate = 0.5f;

		public float delayTime;

		public float damage = 24f;
	}

	/// <summary>
	/// reloadTime sets the spacing between arrows in bowFIre. initialSpeed is the arrow's speed
	/// along this object's forward axis. ammoCount starts at 100, the same number the label shows
	/// as the maximum.
	/// </summary>
	public class Bow
	{
		public AudioClip fireSound;

		public AudioClip reloadSound;

		public float shotDelay;

		public float initialSpeed = 20f;

		public float waitBeforeReload = 0.5f;

		public float reloadTime = 0.5f;

		public int ammoCount = 100;

		public float damage = 40f;
	}

	public class Club
	{
		public Transform bullet;

		public AudioClip fireSound;

        public float fireRate = 0.5f;

		public float delayTime;

		public float damage = 30f;
	}

	public class Hand
	{
		public Transform bullet;

		public AudioClip fireSound;

        public float fireRate = 0.4f;

		public float delayTime;

		public float damage = 10f;
	}

	public class Ladder
	{
		public Transform bullet;

		public AudioClip fireSound;

        public float fireRate = 0.6f;

		public float delayTime;

		public float damage = 18f;
	}

	public class Valve
	{
		public Transform bullet;

		public AudioClip fireSound;

        public float fireRate = 0.5f;

		public float delayTime;

		public float damage = 24f;
	}

    private void Aiming()
    {
    }

    private void RotationRealism()
    {
    }

    private void SmoothMove()
    {
    }

	/// <summary>
	/// Turns firing back on and drops aim, so LateUpdate and bowFIre act on fire input again.
	/// </summary>
	private void selectWeapon()
	{
		canFire = true;
		aimed = false;
	}

	/// <summary>
	/// Turns off firing and aiming, so the attack paths ignore input until selectWeapon runs.
	/// </summary>
	private void deselectWeapon()
	{
		aimed = false;
		isReload = false;
		canFire = false;
		canAim = false;
		isReload = false;
	}

	private void PlayerDie()
	{
		this.playerDieFlag = true;
	}

	private void PlayerRebirth()
	{
		this.playerDieFlag = false;
	}

    /// <summary>
    /// Waits for the delay, then spawns the arrow at firePoint and sets its velocity along this
    /// object's world forward at initialSpeed. It plays the bow sound and destroys the arrow after
    /// 0.5 s, by which time it has flown about 10 units at speed 20. The arrow prefab must have a
    /// Rigidbody.
    /// </summary>
    IEnumerator initArrow(float time)
    {
        yield return new WaitForSeconds(time);
        GameObject instantiatedArrow = Instantiate(arrow, firePoint.position, firePoint.rotation);
        instantiatedArrow.GetComponent<Rigidbody>().velocity = transform.TransformDirection(new Vector3(0, 0, bow.initialSpeed));
        GetComponent<AudioSource>().clip = bowAttack;
        GetComponent<AudioSource>().Play();
        Destroy(instantiatedArrow, 0.5f);
    }



        /// <summary>
        /// Settings holders that are only constructed in this class; none of their values are read
        /// here.
        /// </summary>
        public class CRSmoothMov
    {

        public float maxAmount = 0.5F;
        public float Smooth = 3F;

    }


    public class CRRotationReal
    {

        public float RotationAmplitude = 2F;
        public float smooth = 7F;

    }


    public class CRcameraRecoil
    {

        public float smooth = 3;
        public float recoilPower = 0.5F;
        public float shakeAmount = 6F;

    }



}
