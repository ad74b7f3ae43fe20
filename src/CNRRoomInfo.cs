/*
 * Shows one entry of the room list. On the first frame after a room is assigned, it fills the map
 * name, room name and map sprite from the room's "map" custom property. After that it refreshes
 * the player count against the room's maximum every frame and shows the not-joinable marker while
 * the room is closed. Clicking an open room hands it to MultiplayerSelectDirector to join.
 */
using UnityEngine;

public class CNRRoomInfo : MonoBehaviour
{
	public RoomInfo mRoomInfo ;

	public bool toBeDestroyed = false ;


	public bool hasBeenSetted = false ;

	public bool isOpen = true;

	public string mapName ;
	public string roomName;
    public int playerCount;

	public UILabel mapNameLabel; 
	public UILabel PlayerNumberLabel;
	public UILabel roomNameLabel;
	public UISprite mapLogoSprite;

	public GameObject notJoinableLogo;

	public UIButton selfButton;

	private CNRRoomInfo( RoomInfo room) {
		mRoomInfo = room;
	}

	/// <summary>
	/// Scene names other than the two known ones hit the default branch and are returned unchanged,
	/// so the label shows the raw scene name.
	/// </summary>
	public string GetRealmapName( string sceneName ){
		switch (sceneName) {
		case "CRScene1_1":
		{
			return "Survival Island";
		}
		case "CRScene2_1":
		{
			return "Death Maze";
		}
		default:
		{
			break;
		}
		}
		return sceneName;
	}
	public string GetRealmapSpriteName( string sceneName ){
		switch (sceneName) {
		case "CRScene1_1":
		{
			return "map_1";
		}
		case "CRScene2_1":
		{
			return "map_2";
		}
		default:
		{
			break;
		}
		}
		return sceneName;
	}

	void Start()
	{
		gameObject.GetComponent<UIDragCamera>().draggableCamera = GameObject.Find("View Camera").GetComponent<UIDraggableCamera>();
	}

	void Update ()
	{
		// hasBeenSetted makes these labels be written only once, while the player count and open
		// state below are rewritten every frame.
		if ( mRoomInfo != null && hasBeenSetted == false ) {
			mapNameLabel.text = GetRealmapName((string)mRoomInfo.customProperties ["map"]) ;
			roomNameLabel.text = mRoomInfo.name;
			mapLogoSprite.spriteName = GetRealmapSpriteName((string)mRoomInfo.customProperties ["map"]);
			mapLogoSprite.MarkAsChanged();
			hasBeenSetted = true;
		}

		PlayerNumberLabel.text = "" + playerCount + "/" + mRoomInfo.maxPlayers;
		if ( mRoomInfo.open == false ) {
			notJoinableLogo.SetActive( true );
		} else {
			notJoinableLogo.SetActive( false );
		}
	}

	private void OnClick()
	{
		if (!enabled) {
			return;
		}
		if ( mRoomInfo.open ) {
			MultiplayerSelectDirector.mInstance.WWJoinRoomNStart( mRoomInfo );
		}
	}
	
}
