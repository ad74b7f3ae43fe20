/*
 * Turns the object it is attached to around the Y axis as a finger drags across the screen. The
 * FingerGestures handlers are added in OnEnable and removed in OnDisable, so a disabled object
 * gets no events. Of the handlers, only drag begin and drag move do any work: drag begin stores
 * the start point, and each move turns the object by the horizontal distance since the last event.
 */
using UnityEngine;

public class UIStoreFingerEvent : MonoBehaviour
{
	Vector2 prePos;
	private void OnEnable() {
		// Simply add the handler we need
		FingerGestures.OnFingerDown += OnFingerDown;
		FingerGestures.OnFingerUp += OnFingerUp;
		FingerGestures.OnFingerDragBegin += OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += OnFingerDragEnd;
		FingerGestures.OnFingerSwipe += OnFingerSwipe;
		FingerGestures.OnFingerTap += OnFingerTap;
		FingerGestures.OnFingerStationaryBegin += OnFingerStationaryBegin;
		FingerGestures.OnFingerStationary += OnFingerStationary;
		FingerGestures.OnFingerStationaryEnd += OnFingerStationaryEnd;
		FingerGestures.OnFingerLongPress += OnFingerLongPress;
	}
	
	private void OnDisable() {
		// Simply remove the handler we need
		FingerGestures.OnFingerDown -= OnFingerDown;
		FingerGestures.OnFingerUp -= OnFingerUp;
		FingerGestures.OnFingerDragBegin -= OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= OnFingerDragEnd;
		FingerGestures.OnFingerSwipe -= OnFingerSwipe;
		FingerGestures.OnFingerTap -= OnFingerTap;
		FingerGestures.OnFingerStationaryBegin -= OnFingerStationaryBegin;
		FingerGestures.OnFingerStationary -= OnFingerStationary;
		FingerGestures.OnFingerStationaryEnd -= OnFingerStationaryEnd;
		FingerGestures.OnFingerLongPress -= OnFingerLongPress;
	}

	void OnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
	}
	
	void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
	}
	
	void OnFingerDragBegin( int fingerIndex, Vector2 fingerPos, Vector2 startPos )
	{
		prePos = fingerPos;
	}
	
	void OnFingerDragEnd( int fingerIndex, Vector2 fingerPos ) 
	{
	}
	
	/// <summary>
	/// Turns by half a degree per pixel of horizontal movement, with the sign reversed: a 40-pixel
	/// drag to the right turns the object by -20 degrees. prePos is updated after each move, so
	/// every event adds only the movement since the previous one.
	/// </summary>
	void OnFingerDragMove( int fingerIndex, Vector2 fingerPos, Vector2 delta )
	{
		transform.eulerAngles += new Vector3(0.0f, -(fingerPos.x-prePos.x)*0.5f, 0.0f);
		prePos = fingerPos;
	}
	
	void OnFingerSwipe( int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity )
	{
	}
	
	void OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
	}
	
	void OnFingerStationaryBegin(int fingerIndex, Vector2 fingerPos)
	{
	}
	
	void OnFingerStationary(int fingerIndex, Vector2 fingerPos, float elapsedTime)
	{
	}
	
	void OnFingerStationaryEnd(int fingerIndex, Vector2 fingerPos, float elapsedTime)
	{
	}
	
	void OnFingerLongPress(int fingerIndex, Vector2 fingerPos)
	{
	}
	
	/// <summary>
	/// Projects the screen point to the depth of this object's z distance from the main camera.
	/// </summary>
	private Vector3 GetWorldPos( Vector2 screenPos )
	{
		Camera cam = Camera.main;
		return cam.ScreenToWorldPoint( new Vector3(screenPos.x, screenPos.y, Mathf.Abs(transform.position.z - cam.transform.position.z)) );
	}
}
