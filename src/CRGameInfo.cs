/*
 * Keeps the scene's valves, ladders, prop boxes, doors and dropped props in lists, and turns their
 * state into one text snapshot and back. Awake fills the fixed lists from named scene objects and
 * publishes the instance through mInstance, so it must run before either snapshot method is
 * called. The snapshot is seven '@'-separated sections in a fixed order, each a '_'-separated list
 * whose entries follow list order, so sender and receiver must build their lists from the same
 * scene. Restoring destroys dropped props that are missing from the snapshot, moves those that
 * match by m_DynamicIndex and instantiates the rest from the prefab fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;


public class CRGameInfo : MonoBehaviour {
    /// <summary>
    /// Set in Awake to the instance that woke last; other scripts reach the lists and snapshot
    /// methods through it.
    /// </summary>
    public static CRGameInfo mInstance;

    /// <summary>
    /// Dropped props now in the world; they are matched across snapshots by m_DynamicIndex, not by
    /// list position, and ParseStringToGameInfo adds and removes entries to follow the snapshot.
    /// </summary>
    public List<CRProp> props = new List<CRProp>();
    /// <summary>
    /// Awake replaces any inspector value with the CRValve children of Skookum-house1, all marked
    /// visible.
    /// </summary>
    public List<CRValve> staticValves; // in house
    /// <summary>
    /// Filled in Awake from the children of ValveStaticBox, all starting hidden.
    /// </summary>
    public List<CRValve> dynamicValves;// out of house
    public List<CRLadder> dynamicLadders; // out of house
    public List<CRPropBox> probBoxs;
    public List<CRDoor> doors;
    /// <summary>
    /// Sent as the seventh snapshot section and overwritten from it on restore, so a receiving
    /// client continues from the sender's counter.
    /// </summary>
    public int PropDynamicIndexCount = 0; //只增，保证物体DynameIndex的唯一性

    /// <summary>
    /// Prefabs instantiated per CRPropType; the club, sword and bow may be replaced by the themed
    /// versions below in Init.
    /// </summary>
    public GameObject goPropClub;
    public GameObject goPropSword;
    public GameObject goPropBow;
    public GameObject goPropLadder;
    public GameObject goPropValve;
    public GameObject goPropFood1;
    public GameObject goPropFood2;
    public GameObject goPropArmorLv1;

    /// <summary>
    /// Only used if Init runs under the Christmas theme, and only for props instantiated after
    /// that.
    /// </summary>
    public GameObject goChritmasPropClub;    
    public GameObject goChritmasPropSword;
    public GameObject goChritmasPropBow;

    /// <summary>
    /// Props created before this call keep the ordinary models, and nothing in this class swaps the
    /// ordinary prefabs back.
    /// </summary>
    private void Init()
    {
        if (GrowthManagerKit.GetCurTheme() == CRThemeType.ThemeChristmas)
        {
            goPropClub = goChritmasPropClub;
            goPropSword = goChritmasPropSword;
            goPropBow = goChritmasPropBow;
        }
    }

    /// <summary>
    /// Instantiates the prefab for the type at pos with no rotation and returns its CRProp. It
    /// neither adds the prop to props nor sets m_DynamicIndex, so the caller must do both for the
    /// prop to appear in snapshots and to be matched on other clients.
    /// </summary>
    public CRProp CreateAPropObj(CRPropType type,Vector3 pos)
    {
        GameObject go = null;
        switch (type)
        {
            case CRPropType.PropClub:
                go = GameObject.Instantiate(goPropClub, pos, Quaternion.identity) as GameObject;
                break;
            case CRPropType.PropSword:
                go = GameObject.Instantiate(goPropSword, pos, Quaternion.identity) as GameObject;
                break;
            case CRPropType.PropBow:
                go = GameObject.Instantiate(goPropBow, pos, Quaternion.identity) as GameObject;
                break;
            case CRPropType.PropLadder:
                go = GameObject.Instantiate(goPropLadder, pos, Quaternion.identity) as GameObject;
                break;
            case CRPropType.PropValve:
                go = GameObject.Instantiate(goPropValve, pos, Quaternion.identity) as GameObject;
                break;
            case CRPropType.PropFood1:
                go = GameObject.Instantiate(goPropFood1, pos, Quaternion.identity) as GameObject;
                break;
            case CRPropType.PropFood2:
                go = GameObject.Instantiate(goPropFood2, pos, Quaternion.identity) as GameObject;
                break;
            case CRPropType.PropArmorLv1:
                go = GameObject.Instantiate(goPropArmorLv1, pos, Quaternion.identity) as GameObject;
                break;
            default:
                break;
        }
        
        return go.GetComponent<CRProp>();
    }

    /// <summary>
    /// Flags are written into the snapshot as 1 or 0.
    /// </summary>
    public int BoolToInt(bool b)
    {
        if (b)
        {
            return 1;
        }
        else
        {
            return 0;
        }

    }

    /// <summary>
    /// Only exactly 1 gives true; 0, 2 or any negative value gives false.
    /// </summary>
    public bool IntToBool(int i)
    {
        if (i == 1)
        {
            return true;
        }
       
        return false;
    }
    
    void Awake()
    {
        mInstance = this;
        Init();

        // GameObject.Find returns null when no object has this name, and the
        // GetComponentsInChildren call then throws, leaving the later lists unset.
        staticValves =new List<CRValve>(GameObject.Find("Skookum-house1").GetComponentsInChildren < CRValve>());
        foreach (var item in staticValves)
        {
            item.isVisible = true;
        }

        // The snapshot later carries each valve's visibility, so these starting values matter only
        // until a snapshot is applied.
        dynamicValves = new List<CRValve>(GameObject.Find("ValveStaticBox").GetComponentsInChildren<CRValve>());
        foreach (var item in dynamicValves)
        {
            item.isVisible = false;
        }

        probBoxs = new List<CRPropBox>(GameObject.Find("PropBoxs").GetComponentsInChildren<CRPropBox>());
      
        dynamicLadders = new List<CRLadder>(GameObject.Find("LadderStaticBox").GetComponentsInChildren<CRLadder>());
       
        // The slash makes Find look for a child named doors under Skookum-house1.
        doors = new List<CRDoor>(GameObject.Find("Skookum-house1/doors").GetComponentsInChildren<CRDoor>());

    }
    /// <summary>
    /// Parse the game status data for storing.  
    /// </summary>
    /// <returns>Story game status string</returns>
    public string ParseGameInfoToString()
    {
        string resultString = string.Empty;
        string valveInHouseString = string.Empty;
        string valveOutOfHouseString = string.Empty;
        string ladderString = string.Empty;
        string propBoxString = string.Empty;
        string doorString =string.Empty;
        string dropPropString = string.Empty;
        string propDynamicIndexString = string.Empty;
       
        // Entries are joined by '_' with no trailing separator: count is the number written so
        // far, so no separator follows the last one. Two in-house valves with states 2 and 0, the
        // first visible and the second hidden, give "2&1_0&0".
        int count = 0;
        foreach (var valve in staticValves)
        {
            count++;
            valveInHouseString += ((int)valve.m_Doorvalvestate).ToString() + '&' + BoolToInt(valve.isVisible).ToString();
            if (count < staticValves.Count)
            {
                valveInHouseString += '_';
            }
           
        }
        count = 0;
        foreach (var valve in dynamicValves)
        {
            count++;
            valveOutOfHouseString += ((int)valve.m_Doorvalvestate).ToString() + '&' + BoolToInt(valve.isVisible).ToString();
            if (count < dynamicValves.Count)
            {
                valveOutOfHouseString += '_';
            }

        }
        count = 0;
        foreach (var ladder in dynamicLadders)
        {
            count++;
            ladderString += BoolToInt(ladder.isVisible).ToString();
            if (count < dynamicLadders.Count)
            {
                ladderString += '_';
            }
        }
        count = 0;
        // Prop boxes and doors store only their enum value as an integer, one per entry.
        foreach (var propBox in probBoxs)
        {
            count++;
            propBoxString += ((int)propBox.PropBoxLifeState).ToString();
            if (count < probBoxs.Count)
            {
                propBoxString += '_';
            }
           
        }
        count = 0;

        foreach (var door in doors)
        {
            count++;
            doorString += ((int)door.m_Doorstate).ToString();
            if (count < doors.Count)
            {
                doorString += '_';
            }
        }
        count = 0;
        // Each dropped prop becomes index&position&type&rotation using the Vector3 and Quaternion
        // ToString text with three decimals, for example "3&(1.000, 0.500, 2.000)&2&(0.000, 0.000, 0.000, 1.000)";
        // ParseStringToGameInfo cuts these apart at the parentheses and commas.
        for (count = 0; count < props.Count; count++)
        {
            dropPropString += props[count].m_DynamicIndex.ToString() + '&' + props[count].transform.position.ToString("F3") + '&' + ((int)props[count].m_Proptype).ToString() + '&' + props[count].transform.rotation.ToString("F3");
            if (count < props.Count-1)
            {
                dropPropString += '_';
            }
        }


        propDynamicIndexString = PropDynamicIndexCount.ToString();


        // An empty list yields an empty section, so there are always seven sections: one in-house
        // valve, two outside valves, one ladder, two boxes, one door, no dropped props and counter
        // 5 give "1&1@0&0_0&0@1@0_0@0@@5".
        resultString = valveInHouseString + '@' + valveOutOfHouseString + '@' + ladderString + '@' + propBoxString + '@' + doorString + '@' + dropPropString + '@' + propDynamicIndexString; 
        return resultString; 
    }

    /// <summary>
    /// Fixed objects are updated by their position in the list, so each section needs at least as
    /// many entries as its list; extra entries are ignored, and a short or non-numeric section
    /// throws partway through. Dropped props are then reconciled by m_DynamicIndex in two passes,
    /// removal first, and the counter is copied last.
    /// </summary>
    public void ParseStringToGameInfo(string str)
    {
    
        // With fewer than seven sections, the indexing below throws before any state has changed.
        string[] firstSplit = str.Split('@');
       

        string valveInHouseString = firstSplit[0];
        string valveOutOfHouseString = firstSplit[1];
        string ladderString = firstSplit[2];
        string propBoxString = firstSplit[3];
        string doorString = firstSplit[4];
        string dropPropString = firstSplit[5];
        string propDynamicIndexString = firstSplit[6];

    
        
        string[] valveInHouseSplit = valveInHouseString.Split('_');
        string[] valveOutOfHouseSplit = valveOutOfHouseString.Split('_');
        string[] ladderSplit = ladderString.Split('_');
        string[] propBoxSplit = propBoxString.Split('_');
        string[] doorSplit = doorString.Split('_');
        // Only the dropped-prop section drops empty entries: with no props it is an empty string,
        // which would otherwise split into one empty entry and fail int.Parse below. The fixed
        // sections can keep that entry because an empty list never reads it.
        string[] dynamicPropSplit = dropPropString.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);

        int count=0;
   
        string[] valveSplitStr;
        foreach (var valve in staticValves)
        {
            valveSplitStr = valveInHouseSplit[count].Split('&');
            // A cast from int to an enum does not check the value, so any parsed number is stored
            // as is.
            valve.m_Doorvalvestate = (CRDoorValveState)int.Parse(valveSplitStr[0]);
            valve.isVisible = IntToBool(int.Parse(valveSplitStr[1]));
            count++;
           
        }
        count = 0;
        foreach (var valve in dynamicValves)
        {
            valveSplitStr = valveOutOfHouseSplit[count].Split('&');
            valve.m_Doorvalvestate = (CRDoorValveState)int.Parse(valveSplitStr[0]);
            valve.isVisible = IntToBool(int.Parse(valveSplitStr[1]));
            count++;          
        }
        count = 0;
        foreach (var ladder in dynamicLadders)
        {

            ladder.isVisible = IntToBool(int.Parse(ladderSplit[count]));
            count++;
        }
        count = 0;
        foreach (var propBox in probBoxs)
        {

            propBox.PropBoxLifeState = (CRLifeState)int.Parse(propBoxSplit[count]);
            count++;

        }
        count = 0;
        foreach (var door in doors)
        {

            door.m_Doorstate = (CRDoorState)int.Parse(doorSplit[count]);
            count++;
        }
        // First pass: collect the list positions of props whose m_DynamicIndex appears in no
        // snapshot entry.
        List<int> wantToDestoryIndex = new List<int>();
        for (int i = 0; i < props.Count;i++ )
        {
            bool absent = true;
            for (int j = 0; j < dynamicPropSplit.Length; j++)
            {
                
                valveSplitStr = dynamicPropSplit[j].Split('&');
                if (int.Parse(valveSplitStr[0]) == props[i].m_DynamicIndex)
                {
                    absent = false;
                    break;
                }
               

                
            }
            if (absent)
            {
                wantToDestoryIndex.Add(i);
            }
        }
        // Removing from the highest position down keeps the lower collected positions pointing at
        // the same props; positions [1, 3] are handled as 3, then 1.
        wantToDestoryIndex.Reverse();
        foreach (var item in wantToDestoryIndex)
        {
            // A failure on one prop is logged and the loop moves on to the rest. Unity's Destroy
            // takes effect at the end of the frame, but the prop is already out of the list.
            try
            {
               
                GameObject go = props[item].gameObject;
                props.Remove(props[item]);
                GameObject.Destroy(go);
            }
            catch (Exception e)
            {
                Debug.Log("<<<< Exception at destory prop!");
            }
            
        }
        wantToDestoryIndex.Clear();
        // Second pass: for each snapshot entry, move the prop with the same index, or spawn one if
        // none exists.
        for (int j= 0; j < dynamicPropSplit.Length; j++)
        {
            bool found = false;
          

            valveSplitStr = dynamicPropSplit[j].Split('&');
            for(int i= 0; i < props.Count; i++)
            {
                if (int.Parse(valveSplitStr[0]) == props[i].m_DynamicIndex)
                {
                    found = true;
                    // Cutting at '(' and ')' and splitting on ',' turns "(1.0, 0.5, 2.0)" into
                    // "1.0", " 0.5" and " 2.0"; float.Parse accepts the leading spaces and reads
                    // them in the invariant format, whatever the device's.
                    string[] valve = valveSplitStr[1].Split('(')[1].Split(')')[0].Split(',');


                    string[] valves = valveSplitStr[3].Split('(')[1].Split(')')[0].Split(',');
                    // The four parts come in ToString order x, y, z, w, which is also the
                    // constructor's parameter order.
                    props[i].transform.rotation = new Quaternion(float.Parse(valves[0], CultureInfo.InvariantCulture), float.Parse(valves[1], CultureInfo.InvariantCulture), float.Parse(valves[2], CultureInfo.InvariantCulture), float.Parse(valves[3], CultureInfo.InvariantCulture));
                    props[i].transform.position = new Vector3(float.Parse(valve[0], CultureInfo.InvariantCulture), float.Parse(valve[1], CultureInfo.InvariantCulture), float.Parse(valve[2], CultureInfo.InvariantCulture));

           
                    break;
                }
               
            }
            if (!found)
            {
               
                // A new prop is placed at the stored position with identity rotation; field 2
                // chooses the prefab.
                string[] valve = valveSplitStr[1].Split('(')[1].Split(')')[0].Split(',');
                Vector3 v = new Vector3(float.Parse(valve[0], CultureInfo.InvariantCulture), float.Parse(valve[1], CultureInfo.InvariantCulture), float.Parse(valve[2], CultureInfo.InvariantCulture));
                CRPropType proptype = (CRPropType)int.Parse(valveSplitStr[2]);


                GameObject go = null;
                switch (proptype)
                {
                    case CRPropType.PropClub:
                        go = GameObject.Instantiate(goPropClub, v, Quaternion.identity) as GameObject;
                        break;
                    case CRPropType.PropSword:
                        go = GameObject.Instantiate(goPropSword, v, Quaternion.identity) as GameObject;
                        break;
                    case CRPropType.PropBow:
                        go = GameObject.Instantiate(goPropBow, v, Quaternion.identity) as GameObject;
                        break;
                    case CRPropType.PropLadder:
                        go = GameObject.Instantiate(goPropLadder, v, Quaternion.identity) as GameObject;
                        break;
                    case CRPropType.PropValve:
                        go = GameObject.Instantiate(goPropValve, v, Quaternion.identity) as GameObject;
                        break;
                    case CRPropType.PropFood1:
                        go = GameObject.Instantiate(goPropFood1, v, Quaternion.identity) as GameObject;
                        break;
                    case CRPropType.PropFood2:
                        go = GameObject.Instantiate(goPropFood2, v, Quaternion.identity) as GameObject;
                        break;
                    case CRPropType.PropArmorLv1:
                        go = GameObject.Instantiate(goPropArmorLv1, v, Quaternion.identity) as GameObject;
                        break;

                    default:
                        break;
                }
                // A type number with no case leaves go null, so that entry spawns nothing and is
                // not added.
                if(go != null)
                {  
                    // The prop keeps the sender's index, so the next snapshot matches it instead
                    // of spawning it again.
                    go.GetComponent<CRProp>().m_DynamicIndex = int.Parse(valveSplitStr[0]);
                    props.Add(go.GetComponent<CRProp>());
                }
          
            }

        }

        // Copied last, after all prop changes, from the seventh section.
        PropDynamicIndexCount = int.Parse(propDynamicIndexString);
        
    }
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
