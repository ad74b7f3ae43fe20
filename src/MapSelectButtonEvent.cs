/*
 * Dispatches clicks from the map-select and multiplayer screens by the buttonName set in the
 * inspector. Single-player maps set a loading label and load their scene directly. The guide is
 * shown or hidden by toggling two panels found by name and swapping their z positions, and its
 * pages cycle through mGuideTexture. Multiplayer actions are passed on to
 * MultiplayerSelectDirector.mInstance, which must exist when those buttons are clicked.
 */
using UnityEngine;

public class MapSelectButtonEvent : MonoBehaviour
{
    public enum ButtonName
    {
        Nil,
        FreeRun3,
        FreeRun4,
        Guide,
        GuideBack,
        GuidePre,
        GuideNext,
        ChoiceBack,
        LocalChoice,
        WorldWideChoice,
        LocalBack,
        WorldWideBack,
        WWJoin,
        WWCreate,
        WWRoomListBack,
        WWRoomCreateBack,
        WWMapPre,
        WWMapNext,
        WWMaxNumAdd,
        WWMaxNumSub,
        WWStart,
        LWFMapPre,
        LWFMapNext,
        LWFStart,
        WWMaxTimeAdd,
        WWMaxTimeSub
    }

    /// <summary>
    /// Page N, taken from a texture name of the form prefix_N, is shown from index N-1 here.
    /// </summary>
    public Texture2D[] mGuideTexture;

    public MapSelectButtonEvent.ButtonName buttonName;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    //======================================================

    private void OnClick()
    {
        // A disabled component ignores clicks.
        if (!base.enabled)
        {
            return;
        }

        switch (buttonName)
        {
            case MapSelectButtonEvent.ButtonName.FreeRun3:
                // Needs an active object named LoadingLabel with a UILabel; if Find returns null,
                // this line throws before LoadLevel runs.
                GameObject.Find("LoadingLabel").GetComponent<UILabel>().text = "Loading...";
                Application.LoadLevel("FreeRun3");
                break;
            case MapSelectButtonEvent.ButtonName.FreeRun4:
                GameObject.Find("LoadingLabel").GetComponent<UILabel>().text = "Loading...";
                Application.LoadLevel("FreeRun4");
                break;
            case MapSelectButtonEvent.ButtonName.Guide:
                // Enables the guide panel and sets its z to -1 while the select panel goes to z 1;
                // GuideBack swaps both settings back.
                GameObject.Find("Panel(Guide)").GetComponent<UIPanel>().enabled = true;
                GameObject.Find("Panel(Select)").GetComponent<UIPanel>().enabled = false;
                GameObject.Find("Panel(Guide)").transform.position = new Vector3(GameObject.Find("Panel(Guide)").transform.position.x, GameObject.Find("Panel(Guide)").transform.position.y, -1);
                GameObject.Find("Panel(Select)").transform.position = new Vector3(GameObject.Find("Panel(Select)").transform.position.x, GameObject.Find("Panel(Select)").transform.position.y, 1);
                break;
            case MapSelectButtonEvent.ButtonName.GuideBack:
                GameObject.Find("Panel(Guide)").GetComponent<UIPanel>().enabled = false;
                GameObject.Find("Panel(Select)").GetComponent<UIPanel>().enabled = true;
                GameObject.Find("Panel(Guide)").transform.position = new Vector3(GameObject.Find("Panel(Guide)").transform.position.x, GameObject.Find("Panel(Guide)").transform.position.y, 1);
                GameObject.Find("Panel(Select)").transform.position = new Vector3(GameObject.Find("Panel(Select)").transform.position.x, GameObject.Find("Panel(Select)").transform.position.y, -1);
                break;
            case MapSelectButtonEvent.ButtonName.ChoiceBack:
                MultiplayerSelectDirector.mInstance.ChoiceBack();
                break;
            case MapSelectButtonEvent.ButtonName.GuidePre:
                // The current page number is read back from the shown texture's name, as the part
                // after the first underscore; a name without one, or with a non-number there,
                // throws.
                string m_PreTmp = GameObject.Find("GuideTexture").GetComponent<UITexture>().mainTexture.name;
                int m_PreCont = int.Parse(m_PreTmp.Split('_')[1]);

                // Steps backwards over two pages; for example, a name ending _1 gives 1, which
                // becomes 2, so mGuideTexture[1] is shown.
                if (m_PreCont == 1)
                {
                    m_PreCont = 2;
                }
                else
                {
                    m_PreCont--;
                }

                GameObject.Find("GuideTexture").GetComponent<UITexture>().mainTexture = mGuideTexture[m_PreCont - 1];
                GameObject.Find("GuideTexture").GetComponent<UITexture>().MarkAsChanged();

                break;
            case MapSelectButtonEvent.ButtonName.GuideNext:
                string m_NextTmp = GameObject.Find("GuideTexture").GetComponent<UITexture>().mainTexture.name;
                int m_NextCont = int.Parse(m_NextTmp.Split('_')[1]);

                // Steps forwards over the same two pages, so with two pages Next and Pre both swap
                // 1 and 2.
                if (m_NextCont == 2)
                {
                    m_NextCont = 1;
                }
                else
                {
                    m_NextCont++;
                }

                GameObject.Find("GuideTexture").GetComponent<UITexture>().mainTexture = mGuideTexture[m_NextCont - 1];
                GameObject.Find("GuideTexture").GetComponent<UITexture>().MarkAsChanged();
                break;
            case MapSelectButtonEvent.ButtonName.LocalChoice:
                // Choosing Local or WorldWide switches the director's sub-scene, and the matching
                // Back buttons call its own back handlers.
                MultiplayerSelectDirector.mInstance.ToSubScene(MSD_SubScene.Local);
                break;
            case MapSelectButtonEvent.ButtonName.WorldWideChoice:
                MultiplayerSelectDirector.mInstance.ToSubScene(MSD_SubScene.WorldWide);
                break;
            case MapSelectButtonEvent.ButtonName.LocalBack:
                MultiplayerSelectDirector.mInstance.LocalBack();
                break;
            case MapSelectButtonEvent.ButtonName.WorldWideBack:
                MultiplayerSelectDirector.mInstance.WorldwideBack();
                break;
            case MapSelectButtonEvent.ButtonName.WWJoin:
                break;
            case MapSelectButtonEvent.ButtonName.WWRoomListBack:
                break;
            case MapSelectButtonEvent.ButtonName.WWRoomCreateBack:
                // Leaving room creation returns to the room-choice view inside the worldwide
                // screen.
                MultiplayerSelectDirector.mInstance.ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
                break;
            case MapSelectButtonEvent.ButtonName.WWMapPre:
                MultiplayerSelectDirector.mInstance.ToWWPreMap();
                break;
            case MapSelectButtonEvent.ButtonName.WWMapNext:
                MultiplayerSelectDirector.mInstance.ToWWNextMap();
                break;
            // Map, player-count and time changes are all delegated; this script keeps no state for
            // them.
            case MapSelectButtonEvent.ButtonName.WWMaxNumAdd:
                MultiplayerSelectDirector.mInstance.WWMaxPlayersAdd();
                break;
            case MapSelectButtonEvent.ButtonName.WWMaxNumSub:
                MultiplayerSelectDirector.mInstance.WWMaxPlayersSub();
                break;
            case MapSelectButtonEvent.ButtonName.WWMaxTimeAdd:
                MultiplayerSelectDirector.mInstance.WWMaxTimeAdd();
                break;
            case MapSelectButtonEvent.ButtonName.WWMaxTimeSub:
                MultiplayerSelectDirector.mInstance.WWMaxTimeSub();
                break;
            case MapSelectButtonEvent.ButtonName.WWStart:
                // Room creation and the game start are left to the director; no scene is loaded
                // here.
                MultiplayerSelectDirector.mInstance.WWCreateRoomNStart();
                break;
            case MapSelectButtonEvent.ButtonName.WWCreate:
                MultiplayerSelectDirector.mInstance.ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomCreate);
                break;
            case MapSelectButtonEvent.ButtonName.LWFMapPre:
                MultiplayerSelectDirector.mInstance.ToLWFPreMap();
                break;
            case MapSelectButtonEvent.ButtonName.LWFMapNext:
                MultiplayerSelectDirector.mInstance.ToLWFNextMap();
                break;
            case MapSelectButtonEvent.ButtonName.LWFStart:
                MultiplayerSelectDirector.mInstance.LWFStart();
                break;
            default:
                break;
        }
    }
}
