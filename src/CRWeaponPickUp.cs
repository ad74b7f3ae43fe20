/*
 * Turns the player's prop counts into weapons and carries out use-key actions. Each frame, Update
 * scans CRPlayer.mInstance.m_STProps and takes the first prop type with a nonzero count whose flag
 * is still clear, looks it up by name in playerWeapons, appends it to weapManager.allWeapons and
 * selects it. When CRInput reports the use key, a 3-unit ray from the screen centre picks the
 * action: knock on a valve (layer 15), fit the held valve (layer 16), place the held ladder (layer
 * 17), or throw the held item as a new physics object while mEDoorOpenOrClose is 1. Each use that
 * spends a prop decrements its count and sends a CRSynEvent so the other players see it, and at
 * zero the weapon drops back to allWeapons[0]. The per-type flags tie pickup and use together:
 * they are set when a weapon is granted and cleared when its count runs out.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Needs a CharacterController and an AudioSource on its own GameObject, a child at LookObject/Main
/// Camera/Weapon Camera/Direction, and a scene object tagged WeaponManager. Awake reads the
/// controller's height at once, so that component must be present before the first frame.
/// </summary>
public class CRWeaponPickUp : MonoBehaviour
{

    /// <summary>
    /// Chosen per instance through pickUpStyle. The pickup steps in Update act only when the style
    /// is Add.
    /// </summary>
    public enum PickUpStyle
    {
        Replace, // remove the old weapon and replace it with the new one
        Add // add the new weapon without removing the old ones
    };

    public PickUpStyle pickUpStyle;
    /// <summary>
    /// Spawn pose for thrown items: each thrown object starts at this transform's position and is
    /// pushed along its negative up axis.
    /// </summary>
    public Transform spawnObject;
    private string weapName;
    private GameObject weaponToThrow;
    /// <summary>
    /// newWeapon is filled by a name lookup during pickup. oldWeapon is filled by a name lookup
    /// when a count reaches zero, and it is the entry removed from the manager.
    /// </summary>
    private CRWeaponScript newWeapon, oldWeapon;
    private GameObject WeaponToPick;
    private CRWeaponManager weapManager;
    private int pickAmmoMultiply = 1;
    private float color;
    private string text;
    private CharacterController controller;
    private float prevHeight;
    /// <summary>
    /// Raised at the start of each pickup and lowered once the weapon has been added or found
    /// already present.
    /// </summary>
    private bool pickWeaponFlag;

    private GameObject UIRoot;
    private Camera cam;
    /// <summary>
    /// Force for thrown props, applied once through AddForce with the default ForceMode. The
    /// resulting speed therefore also depends on the prefab's Rigidbody mass.
    /// </summary>
    public float throwForce = 150.0f;
    RaycastHit hitForCheck;
    private Vector3 tempPosForCheck;
    private Vector3 fwdForCheck;

    GameObject jidi;
    private RaycastHit hit;
    private AudioSource toosAudioSource;

    /// <summary>
    /// One flag per prop type, true while that type's weapon has been granted for the current
    /// stock. Update grants a weapon only when its flag is false and its count is nonzero, and the
    /// use code clears the flag when the count falls to zero, so a new pickup after running out
    /// grants the weapon again.
    /// </summary>
    private bool swordFlag = false;
    private bool bowFlag = false;
    private bool clubFlag = false;
    private bool ladderFlag = false;
    private bool handFlag = false;
    private bool valveFlag = false;

    private int reserveAmmoLimit = 3;
    public List<GameObject> weapons = new List<GameObject>();
    /// <summary>
    /// Pool that pickup and spending search by weaponName ("sword", "bow", "club", "ladder",
    /// "valve"). Its entries are added to weapManager.allWeapons on pickup and removed from it when
    /// spent.
    /// </summary>
    public List<CRWeaponScript> playerWeapons = new List<CRWeaponScript>();
    private List<string> actionsList = new List<string>();
    private List<float> timer = new List<float>();
    private int actionsToDisplay = 5;
    private float messageTimeOut = 5.0f; // how long does the action messsage on screen survive?

    /// <summary>
    /// Reset every frame and set after one weapon is granted, so the scan breaks at the next slot.
    /// This allows only one grant per frame. Example: if a sword slot and a later bow slot both
    /// become nonzero, the sword is granted this frame and the bow on the next.
    /// </summary>
    bool onceTime = false;
    /// <summary>
    /// Prefabs spawned by throwing. The Christmas variants are used when GrowthManagerKit reports
    /// ThemeChristmas; ladder and valve have a single prefab for every theme.
    /// </summary>
    public GameObject sword, swordChristmas, bow, bowChristmas, club, clubChristmas, ladder, valve;
    GameObject mainCamera;

    /// <summary>
    /// Played through this object's AudioSource when a layer-15 valve is knocked.
    /// </summary>
    public AudioClip doorSound;
    Transform weaponCameraDirection;
    /// <summary>
    /// Hold the weapon name being granted or spent. The lookups in playerWeapons compare them with
    /// Equals, so they must match weaponName exactly, including case.
    /// </summary>
    string pickWeaponName = string.Empty;
    string throwWeaponName = string.Empty;

    GameObject tempGo1, tempGo2;
    /// <summary>
    /// Caches scene and component references before the first Update. prevHeight is seeded from the
    /// controller so the first frame sees no height change.
    /// </summary>
    void Awake()
    {
        toosAudioSource = GetComponent<AudioSource>();

        // GetComponent is chained onto FindWithTag, so a scene with no WeaponManager-tagged object
        // throws here.
        weapManager = GameObject.FindWithTag("WeaponManager").GetComponent<CRWeaponManager>();
        controller = GetComponent<CharacterController>();
        prevHeight = controller.height;
        UIRoot = GameObject.Find("UIRoot");
        jidi = GameObject.Find("jidi");


        mainCamera = GameObject.Find("Main Camera");
        // Update resolves this same path again when it aims the use ray.
        weaponCameraDirection = transform.Find("LookObject/Main Camera/Weapon Camera/Direction");

    }

    /// <summary>
    /// Runs pickup first and the use key second. An early return from pickup skips the use key for
    /// that frame.
    /// </summary>
    void Update()
    {

        // A change in controller height clears WeaponToPick and records the new height, so the
        // check fires once per change.
        if (prevHeight != controller.height)
        {
            WeaponToPick = null;
            prevHeight = controller.height;
        }

        // Cleared each frame so this frame's scan can grant one weapon.
        onceTime = false;

        // Scans the prop slots in array order. PropNum is the player's held count for the slot's
        // proptype.
        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
        {
            if (onceTime)
            {
                break;
            }
            // Zero counts are skipped, so an empty slot never grants a weapon and a spent type
            // stays out until its count rises again.
            if (CRPlayer.mInstance.m_STProps[i].PropNum != 0)
            {
                // Sword grant. The flag check stops the sword being added again on later frames
                // while its count stays above zero.
                if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropSword && !swordFlag)
                {
                    onceTime = true;
                    swordFlag = true;
                    pickWeaponFlag = true;
                    pickWeaponName = "sword";
                    // Always true at this point, because the flag was set just above.
                    if (pickWeaponFlag)
                    {
                        // Linear search by name; if several entries share the name, the last one
                        // wins.
                        for (int j = 0; j < playerWeapons.Count; j++)
                        {
                            if (pickWeaponName.Equals(playerWeapons[j].weaponName))
                            {
                                newWeapon = playerWeapons[j];
                            }
                        }

                        if (pickUpStyle == PickUpStyle.Add)
                        {
                            // Already owned: the flag is lowered and Update returns at once, so
                            // the use key is not checked this frame. m_bUse is cleared only inside
                            // its own branch, so a pending press is handled on the next frame.
                            if (weapManager.allWeapons.Contains(newWeapon))
                            {
                                pickWeaponFlag = false;
                                return;
                            }
                            weapManager.allWeapons.Add(newWeapon);
                            // Switches from the current selection to the newly appended entry,
                            // then sets index to match. Example: allWeapons with 2 entries grows
                            // to 3 after the Add, so SwitchWeapons targets allWeapons[2] and index
                            // becomes 2.
                            weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[weapManager.allWeapons.Count - 1].gameObject);
                            weapManager.index = weapManager.allWeapons.Count - 1;

                            pickWeaponFlag = false;
                            // Cleared so the next grant starts from an empty name.
                            pickWeaponName = string.Empty;
                        }
                    }
                }
                // Bow grant, with the same steps as the sword but using bowFlag and the name
                // "bow".
                if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropBow && !bowFlag)
                {
                    onceTime = true;
                    bowFlag = true;
                    pickWeaponFlag = true;
                    pickWeaponName = "bow";
                    if (pickWeaponFlag)
                    {
                        for (int j = 0; j < playerWeapons.Count; j++)
                        {
                            if (pickWeaponName.Equals(playerWeapons[j].weaponName))
                            {
                                newWeapon = playerWeapons[j];
                            }
                        }

                        if (pickUpStyle == PickUpStyle.Add)
                        {
                            // Same early return as the sword case; use-key handling waits for the
                            // next frame.
                            if (weapManager.allWeapons.Contains(newWeapon))
                            {
                                pickWeaponFlag = false;
                                return;
                            }
                            weapManager.allWeapons.Add(newWeapon);
                            // Selects the appended bow; index becomes the last position, for
                            // example 3 when the list now holds 4 entries.
                            weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[weapManager.allWeapons.Count - 1].gameObject);
                            weapManager.index = weapManager.allWeapons.Count - 1;

                            pickWeaponFlag = false;
                            pickWeaponName = string.Empty;
                        }
                    }
                }

                // Club grant, with the same steps using clubFlag and the name "club".
                if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropClub && !clubFlag)
                {
                    onceTime = true;
                    clubFlag = true;
                    pickWeaponFlag = true;
                    pickWeaponName = "club";

                    if (pickWeaponFlag)
                    {
                        for (int j = 0; j < playerWeapons.Count; j++)
                        {
                            if (pickWeaponName.Equals(playerWeapons[j].weaponName))
                            {
                                newWeapon = playerWeapons[j];
                            }
                        }

                        if (pickUpStyle == PickUpStyle.Add)
                        {
                            // Same early return when the club is already owned.
                            if (weapManager.allWeapons.Contains(newWeapon))
                            {
                                pickWeaponFlag = false;
                                return;
                            }
                            weapManager.allWeapons.Add(newWeapon);
                            // Selects the appended club and points index at it.
                            weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[weapManager.allWeapons.Count - 1].gameObject);
                            weapManager.index = weapManager.allWeapons.Count - 1;

                            pickWeaponFlag = false;
                            pickWeaponName = string.Empty;
                        }
                    }
                }
                // Ladder grant, with the same steps using ladderFlag and the name "ladder".
                if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropLadder && !ladderFlag)
                {
                    onceTime = true;
                    ladderFlag = true;
                    pickWeaponFlag = true;
                    pickWeaponName = "ladder";
                    if (pickWeaponFlag)
                    {
                        for (int j = 0; j < playerWeapons.Count; j++)
                        {
                            if (pickWeaponName.Equals(playerWeapons[j].weaponName))
                            {
                                newWeapon = playerWeapons[j];
                            }
                        }

                        if (pickUpStyle == PickUpStyle.Add)
                        {
                            // Same early return when the ladder is already owned.
                            if (weapManager.allWeapons.Contains(newWeapon))
                            {
                                pickWeaponFlag = false;
                                return;
                            }
                            weapManager.allWeapons.Add(newWeapon);
                            // Selects the appended ladder so the next use-key press can place or
                            // throw it.
                            weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[weapManager.allWeapons.Count - 1].gameObject);
                            weapManager.index = weapManager.allWeapons.Count - 1;

                            pickWeaponFlag = false;
                            pickWeaponName = string.Empty;
                        }
                    }
                }
                // Valve grant, with the same steps using valveFlag and the name "valve".
                if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropValve && !valveFlag)
                {
                    onceTime = true;
                    valveFlag = true;
                    pickWeaponFlag = true;
                    pickWeaponName = "valve";
                    if (pickWeaponFlag)
                    {
                        for (int j = 0; j < playerWeapons.Count; j++)
                        {
                            if (pickWeaponName.Equals(playerWeapons[j].weaponName))
                            {
                                newWeapon = playerWeapons[j];
                            }
                        }

                        if (pickUpStyle == PickUpStyle.Add)
                        {
                            // Same early return when the valve is already owned.
                            if (weapManager.allWeapons.Contains(newWeapon))
                            {
                                pickWeaponFlag = false;
                                return;
                            }
                            weapManager.allWeapons.Add(newWeapon);
                            // Selects the appended valve so the next use-key press can fit or
                            // throw it.
                            weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[weapManager.allWeapons.Count - 1].gameObject);
                            weapManager.index = weapManager.allWeapons.Count - 1;

                            pickWeaponFlag = false;
                            pickWeaponName = string.Empty;
                        }
                    }
                }
            }
        }

        // Use-key handling. The flag is cleared first, so one press acts once even when it spends
        // a prop and changes the selected weapon.
        if (CRInput.mInstance.m_bUse)
        {
            CRInput.mInstance.m_bUse = false;


            RaycastHit hit;

            // Point on the near clip plane at the screen centre. Screen.width / 2 is integer
            // division: 1920x1080 gives (960, 540), and an odd width such as 1281 gives 640.
            Vector3 middlePos = mainCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, mainCamera.GetComponent<Camera>().nearClipPlane));
            // The ray follows the forward axis of the Direction child, not the camera's own
            // forward.
            Vector3 fwd = transform.Find("LookObject/Main Camera/Weapon Camera/Direction").TransformDirection(Vector3.forward);
            // Only colliders within 3 units count. A miss goes to the throw branch at the end of
            // the method.
            if (Physics.Raycast(middlePos, fwd, out hit, 3f))
            {
                //判断击中的物体使用的Layer
                int layer = hit.collider.gameObject.layer;

                // Layer 15 is a knock: it works with any weapon and spends nothing. The valve ID
                // comes from a CRValve on the hit object or one of its children.
                if (layer == 15)
                {
                    CRSynEvent.mInstance.GenValveKnockEvent(hit.collider.gameObject.GetComponentInChildren<CRValve>().m_ValveID);
                    GetComponent<AudioSource>().clip = doorSound;
                    GetComponent<AudioSource>().Play();
                }
                else if (layer == 16)
                {
                    // Layer 16 fits a valve, but only when a valve is held. With any other weapon
                    // this hit does nothing and does not fall through to throwing.
                    if (weapManager.SelectedWeapon.weaponName.Equals("valve"))
                    {
                        throwWeaponName = "valve";
                        // Tells the other players that the valve with this ID is enabled, then
                        // spends one valve below.
                        CRSynEvent.mInstance.GenValveEnableEvent(hit.collider.gameObject.GetComponentInChildren<CRValve>().m_ValveID);
                        // Every slot of type PropValve is decremented. When a count reaches zero,
                        // the valve weapon leaves the manager.
                        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
                        {
                            if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropValve)
                            {
                                CRPlayer.mInstance.m_STProps[i].PropNum--;
                                if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
                                {
                                    valveFlag = false;
                                    for (int j = 0; j < playerWeapons.Count; j++)
                                    {
                                        // Finds the valve entry to remove by name; the last match
                                        // wins.
                                        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
                                        {
                                            oldWeapon = playerWeapons[j];
                                        }
                                    }

                                    // Selection moves to allWeapons[0] before the valve is
                                    // removed, so the manager switches away while the valve is
                                    // still in the list. index 0 then matches that selection.
                                    weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[0].gameObject);
                                    weapManager.allWeapons.Remove(oldWeapon);
                                    weapManager.index = 0;

                                }
                            }
                        }
                    }
                }
                else if (layer == 17)
                {
                    // Layer 17 places a ladder, but only when a ladder is held. The CRLadder must
                    // sit on the hit collider's own GameObject, not a child.
                    if (weapManager.SelectedWeapon.weaponName.Equals("ladder"))
                    {
                        throwWeaponName = "ladder";

                        CRSynEvent.mInstance.GenLadderEnableEvent(hit.collider.gameObject.GetComponent<CRLadder>().m_LadderID);

                        // Also updates the local copy: its state becomes PropInWall and its
                        // MeshRenderer is shown.
                        hit.collider.gameObject.GetComponent<CRProp>().m_Propstate = CRPropState.PropInWall;
                        hit.collider.gameObject.GetComponent<MeshRenderer>().enabled = true;
                        // Spends one ladder. At zero, ladderFlag clears so a later pickup grants
                        // the ladder again.
                        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
                        {
                            if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropLadder)
                            {
                                CRPlayer.mInstance.m_STProps[i].PropNum--;
                                if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
                                {
                                    ladderFlag = false;
                                    for (int j = 0; j < playerWeapons.Count; j++)
                                    {
                                        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
                                        {
                                            oldWeapon = playerWeapons[j];
                                        }
                                    }
                                    // Same order as for the valve: switch to allWeapons[0], remove
                                    // the ladder, then set index 0.
                                    weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[0].gameObject);
                                    weapManager.allWeapons.Remove(oldWeapon);
                                    weapManager.index = 0;
                                }
                            }
                        }
                    }
                }
                else if (CRMultiplayerManager.mInstance.mEDoorOpenOrClose == 1)
                {
                    // Each weapon check below is a separate if that reads SelectedWeapon afresh,
                    // after an earlier block may already have switched it to allWeapons[0].
                    if (weapManager.SelectedWeapon.weaponName.Equals("sword"))
                    {
                        throwWeaponName = "sword";

                        // The prefab follows the current theme. Only ThemeDefault and
                        // ThemeChristmas spawn an object.
                        if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeDefault)
                        {
                            // Spawned at spawnObject's pose and pushed along its negative up axis
                            // by throwForce. PropInGround marks it as lying in the world, and
                            // GenPropCreateEvent announces it to the other players.
                            GameObject newGo = (GameObject)Instantiate(sword, spawnObject.position, spawnObject.rotation);
                            newGo.GetComponent<Rigidbody>().AddForce(-spawnObject.transform.up * throwForce);
                            newGo.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
                            CRSynEvent.mInstance.GenPropCreateEvent(newGo.GetComponent<CRProp>()); 
                        }
                        else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeChristmas)
                        {
                            GameObject newGo = (GameObject)Instantiate(swordChristmas, spawnObject.position, spawnObject.rotation);
                            newGo.GetComponent<Rigidbody>().AddForce(-spawnObject.transform.up * throwForce);
                            newGo.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
                            CRSynEvent.mInstance.GenPropCreateEvent(newGo.GetComponent<CRProp>());
                        }
                        // One sword is spent per throw. At zero, swordFlag clears and the sword is
                        // removed from the manager.
                        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
                        {
                            if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropSword)
                            {
                                CRPlayer.mInstance.m_STProps[i].PropNum--;
                                if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
                                {
                                    swordFlag = false;
                                    for (int j = 0; j < playerWeapons.Count; j++)
                                    {
                                        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
                                        {
                                            oldWeapon = playerWeapons[j];
                                        }
                                    }

                                    // Falls back to the first weapon in the manager, then removes
                                    // the spent sword.
                                    weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[0].gameObject);
                                    weapManager.allWeapons.Remove(oldWeapon);
                                    weapManager.index = 0;

                                }
                            }
                        }
                    }
                    // Bow throw, using the same spawn, announce and spend steps as the sword.
                    if (weapManager.SelectedWeapon.weaponName.Equals("bow"))
                    {
                        throwWeaponName = "bow";

                        if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeDefault)
                        {
                            GameObject newGo = (GameObject)Instantiate(bow, spawnObject.position, spawnObject.rotation);
                            newGo.GetComponent<Rigidbody>().AddForce(-spawnObject.transform.up * throwForce);
                            newGo.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
                            CRSynEvent.mInstance.GenPropCreateEvent(newGo.GetComponent<CRProp>());
                        }
                        else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeChristmas)
                        {
                            GameObject newGo = (GameObject)Instantiate(bowChristmas, spawnObject.position, spawnObject.rotation);
                            newGo.GetComponent<Rigidbody>().AddForce(-spawnObject.transform.up * throwForce);
                            newGo.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
                            CRSynEvent.mInstance.GenPropCreateEvent(newGo.GetComponent<CRProp>());
                        }
                        // One bow is spent. At zero, bowFlag clears and the bow leaves the
                        // manager.
                        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
                        {
                            if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropBow)
                            {
                                CRPlayer.mInstance.m_STProps[i].PropNum--;
                                if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
                                {
                                    bowFlag = false;
                                    for (int j = 0; j < playerWeapons.Count; j++)
                                    {
                                        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
                                        {
                                            oldWeapon = playerWeapons[j];
                                        }
                                    }

                                    weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[0].gameObject);
                                    weapManager.allWeapons.Remove(oldWeapon);
                                    weapManager.index = 0;

                                }
                            }
                        }
                    }
                    // Club throw, using the same spawn, announce and spend steps.
                    if (weapManager.SelectedWeapon.weaponName.Equals("club"))
                    {
                        throwWeaponName = "club";

                        if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeDefault)
                        {
                            GameObject newGo = (GameObject)Instantiate(club, spawnObject.position, spawnObject.rotation);
                            newGo.GetComponent<Rigidbody>().AddForce(-spawnObject.transform.up * throwForce);
                            newGo.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
                            CRSynEvent.mInstance.GenPropCreateEvent(newGo.GetComponent<CRProp>());
                        }
                        else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeChristmas)
                        {
                            GameObject newGo = (GameObject)Instantiate(clubChristmas, spawnObject.position, spawnObject.rotation);
                            newGo.GetComponent<Rigidbody>().AddForce(-spawnObject.transform.up * throwForce);
                            newGo.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
                            CRSynEvent.mInstance.GenPropCreateEvent(newGo.GetComponent<CRProp>());
                        }
                        // One club is spent. At zero, clubFlag clears and the club leaves the
                        // manager.
                        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
                        {
                            if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropClub)
                            {
                                CRPlayer.mInstance.m_STProps[i].PropNum--;
                                if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
                                {
                                    clubFlag = false;
                                    for (int j = 0; j < playerWeapons.Count; j++)
                                    {
                                        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
                                        {
                                            oldWeapon = playerWeapons[j];
                                        }
                                    }

                                    weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[0].gameObject);
                                    weapManager.allWeapons.Remove(oldWeapon);
                                    weapManager.index = 0;

                                }
                            }
                        }
                    }
                    // Ladder and valve have no themed prefab, so they spawn whatever the theme.
                    if (weapManager.SelectedWeapon.weaponName.Equals("ladder"))
                    {
                        throwWeaponName = "ladder";

                        GameObject newGo = (GameObject)Instantiate(ladder, spawnObject.position, spawnObject.rotation);
                        newGo.GetComponent<Rigidbody>().AddForce(-spawnObject.transform.up * throwForce);
                        newGo.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
                        CRSynEvent.mInstance.GenPropCreateEvent(newGo.GetComponent<CRProp>());

                        // One ladder is spent. At zero, the ladder leaves the manager and
                        // selection returns to allWeapons[0].
                        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
                        {
                            if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropLadder)
                            {
                                CRPlayer.mInstance.m_STProps[i].PropNum--;
                                if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
                                {
                                    ladderFlag = false;
                                    for (int j = 0; j < playerWeapons.Count; j++)
                                    {
                                        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
                                        {
                                            oldWeapon = playerWeapons[j];
                                        }
                                    }

                                    weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[0].gameObject);
                                    weapManager.allWeapons.Remove(oldWeapon);
                                    weapManager.index = 0;

                                }
                            }
                        }
                    }
                    // Valve throw, with a single prefab and the same announce and spend steps.
                    if (weapManager.SelectedWeapon.weaponName.Equals("valve"))
                    {
                        throwWeaponName = "valve";

                        GameObject newGo = (GameObject)Instantiate(valve, spawnObject.position, spawnObject.rotation);
                        newGo.GetComponent<Rigidbody>().AddForce(-spawnObject.transform.up * throwForce);
                        newGo.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
                        CRSynEvent.mInstance.GenPropCreateEvent(newGo.GetComponent<CRProp>());

                        // One valve is spent. At zero, valveFlag clears and the valve leaves the
                        // manager.
                        for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
                        {
                            if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropValve)
                            {
                                CRPlayer.mInstance.m_STProps[i].PropNum--;
                                if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
                                {
                                    valveFlag = false;
                                    for (int j = 0; j < playerWeapons.Count; j++)
                                    {
                                        if (throwWeaponName.Equals(playerWeapons[j].weaponName))
                                        {
                                            oldWeapon = playerWeapons[j];
                                        }
                                    }
                                    weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[0].gameObject);
                                    weapManager.allWeapons.Remove(oldWeapon);
                                    weapManager.index = 0;

                                }
                            }
                        }
                    }
                }
            }
            else if (CRMultiplayerManager.mInstance.mEDoorOpenOrClose == 1)
            {
                // Sword throw when nothing was hit; same themed spawn and force as in the hit
                // branch.
                if (weapManager.SelectedWeapon.weaponName.Equals("sword"))
                {
                    throwWeaponName = "sword";
                    if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeDefault)
                    {
                        GameObject newGo = (GameObject)Instantiate(sword, spawnObject.position, spawnObject.rotation);
                        newGo.GetComponent<Rigidbody>().AddForce(-spawnObject.transform.up * throwForce);
                        newGo.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
                        CRSynEvent.mInstance.GenPropCreateEvent(newGo.GetComponent<CRProp>());
                    }
                    else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeChristmas)
                    {
                        GameObject newGo = (GameObject)Instantiate(swordChristmas, spawnObject.position, spawnObject.rotation);
                        newGo.GetComponent<Rigidbody>().AddForce(-spawnObject.transform.up * throwForce);
                        newGo.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
                        CRSynEvent.mInstance.GenPropCreateEvent(newGo.GetComponent<CRProp>());
                    }

                    // Spends one sword. At zero, selection goes to allWeapons[0] before the sword
                    // is removed.
                    for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
                    {
                        if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropSword)
                        {
                            CRPlayer.mInstance.m_STProps[i].PropNum--;
                            if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
                            {
                                swordFlag = false;
                                for (int j = 0; j < playerWeapons.Count; j++)
                                {
                                    if (throwWeaponName.Equals(playerWeapons[j].weaponName))
                                    {
                                        oldWeapon = playerWeapons[j];
                                    }
                                }
                                weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[0].gameObject);
                                weapManager.allWeapons.Remove(oldWeapon);
                                weapManager.index = 0;

                            }
                        }
                    }
                }
                // Bow throw when nothing was hit.
                if (weapManager.SelectedWeapon.weaponName.Equals("bow"))
                {
                    throwWeaponName = "bow";
                    if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeDefault)
                    {
                        GameObject newGo = (GameObject)Instantiate(bow, spawnObject.position, spawnObject.rotation);
                        newGo.GetComponent<Rigidbody>().AddForce(-spawnObject.transform.up * throwForce);
                        newGo.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
                        CRSynEvent.mInstance.GenPropCreateEvent(newGo.GetComponent<CRProp>());
                    }
                    else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeChristmas)
                    {
                        GameObject newGo = (GameObject)Instantiate(bowChristmas, spawnObject.position, spawnObject.rotation);
                        newGo.GetComponent<Rigidbody>().AddForce(-spawnObject.transform.up * throwForce);
                        newGo.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
                        CRSynEvent.mInstance.GenPropCreateEvent(newGo.GetComponent<CRProp>());
                    }

                    // Spends one bow. At zero, the bow is removed after selection moves to
                    // allWeapons[0].
                    for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
                    {
                        if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropBow)
                        {
                            CRPlayer.mInstance.m_STProps[i].PropNum--;
                            if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
                            {
                                bowFlag = false;
                                for (int j = 0; j < playerWeapons.Count; j++)
                                {
                                    if (throwWeaponName.Equals(playerWeapons[j].weaponName))
                                    {
                                        oldWeapon = playerWeapons[j];
                                    }
                                }

                                weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[0].gameObject);
                                weapManager.allWeapons.Remove(oldWeapon);
                                weapManager.index = 0;

                            }
                        }
                    }
                }
                // Club throw when nothing was hit.
                if (weapManager.SelectedWeapon.weaponName.Equals("club"))
                {
                    throwWeaponName = "club";
                    if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeDefault)
                    {
                        GameObject newGo = (GameObject)Instantiate(club, spawnObject.position, spawnObject.rotation);
                        newGo.GetComponent<Rigidbody>().AddForce(-spawnObject.transform.up * throwForce);
                        newGo.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
                        CRSynEvent.mInstance.GenPropCreateEvent(newGo.GetComponent<CRProp>());
                    }
                    else if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeChristmas)
                    {
                        GameObject newGo = (GameObject)Instantiate(clubChristmas, spawnObject.position, spawnObject.rotation);
                        newGo.GetComponent<Rigidbody>().AddForce(-spawnObject.transform.up * throwForce);
                        newGo.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
                        CRSynEvent.mInstance.GenPropCreateEvent(newGo.GetComponent<CRProp>());
                    }

                    // Spends one club. At zero, the club is removed after selection moves to
                    // allWeapons[0].
                    for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
                    {
                        if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropClub)
                        {
                            CRPlayer.mInstance.m_STProps[i].PropNum--;
                            if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
                            {
                                clubFlag = false;
                                for (int j = 0; j < playerWeapons.Count; j++)
                                {
                                    if (throwWeaponName.Equals(playerWeapons[j].weaponName))
                                    {
                                        oldWeapon = playerWeapons[j];
                                    }
                                }
                                weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[0].gameObject);
                                weapManager.allWeapons.Remove(oldWeapon);
                                weapManager.index = 0;

                            }
                        }
                    }
                }
                // Ladder throw when nothing was hit.
                if (weapManager.SelectedWeapon.weaponName.Equals("ladder"))
                {
                    throwWeaponName = "ladder";

                    // Here the ladder takes the player's rotation (transform.rotation), while the
                    // ladder thrown after a hit takes spawnObject's rotation.
                    GameObject newGo = (GameObject)Instantiate(ladder, spawnObject.position, transform.rotation);
                    newGo.GetComponent<Rigidbody>().AddForce(-spawnObject.transform.up * throwForce);
                    newGo.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
                    CRSynEvent.mInstance.GenPropCreateEvent(newGo.GetComponent<CRProp>());

                    // Spends one ladder. At zero, ladderFlag clears and the ladder leaves the
                    // manager.
                    for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
                    {
                        if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropLadder)
                        {
                            CRPlayer.mInstance.m_STProps[i].PropNum--;
                            if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
                            {
                                ladderFlag = false;
                                for (int j = 0; j < playerWeapons.Count; j++)
                                {
                                    if (throwWeaponName.Equals(playerWeapons[j].weaponName))
                                    {
                                        oldWeapon = playerWeapons[j];
                                    }
                                }
                                weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[0].gameObject);
                                weapManager.allWeapons.Remove(oldWeapon);
                                weapManager.index = 0;

                            }
                        }
                    }
                }
                // Valve throw when nothing was hit.
                if (weapManager.SelectedWeapon.weaponName.Equals("valve"))
                {
                    throwWeaponName = "valve";

                    GameObject newGo = (GameObject)Instantiate(valve, spawnObject.position, spawnObject.rotation);
                    newGo.GetComponent<Rigidbody>().AddForce(-spawnObject.transform.up * throwForce);
                    newGo.GetComponent<CRProp>().m_Propstate = CRPropState.PropInGround;
                    CRSynEvent.mInstance.GenPropCreateEvent(newGo.GetComponent<CRProp>());

                    // Spends one valve. At zero, valveFlag clears so a later pickup can grant it
                    // again.
                    for (int i = 0; i < CRPlayer.mInstance.m_STProps.Length; i++)
                    {
                        if (CRPlayer.mInstance.m_STProps[i].proptype == CRPropType.PropValve)
                        {
                            CRPlayer.mInstance.m_STProps[i].PropNum--;
                            if (CRPlayer.mInstance.m_STProps[i].PropNum == 0)
                            {
                                valveFlag = false;
                                for (int j = 0; j < playerWeapons.Count; j++)
                                {
                                    if (throwWeaponName.Equals(playerWeapons[j].weaponName))
                                    {
                                        oldWeapon = playerWeapons[j];
                                    }
                                }
                                // Switches to the first weapon, removes the spent valve and sets
                                // index 0 so the index matches the new selection.
                                weapManager.SwitchWeapons(weapManager.SelectedWeapon.gameObject, weapManager.allWeapons[0].gameObject);
                                weapManager.allWeapons.Remove(oldWeapon);
                                weapManager.index = 0;

                            }
                        }
                    }
                }
            }
        }
    }
}
