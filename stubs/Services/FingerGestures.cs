// Stand-in for the FingerGestures input library: its static gesture events; the host's drag input
// raises drag begin, move and end.
using UnityEngine;

public static class FingerGestures
{
    public enum SwipeDirection { Right, Left, Up, Down }

    public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
    public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
    public delegate void FingerDragBeginEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 startPos);
    public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
    public delegate void FingerDragEndEventHandler(int fingerIndex, Vector2 fingerPos);
    public delegate void FingerSwipeEventHandler(int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);
    public delegate void FingerTapEventHandler(int fingerIndex, Vector2 fingerPos, int tapCount);
    public delegate void FingerStationaryEventHandler(int fingerIndex, Vector2 fingerPos, float elapsedTime);

    public static event FingerDownEventHandler OnFingerDown, OnFingerStationaryBegin, OnFingerLongPress;
    public static event FingerUpEventHandler OnFingerUp;
    public static event FingerDragBeginEventHandler OnFingerDragBegin;
    public static event FingerDragMoveEventHandler OnFingerDragMove;
    public static event FingerDragEndEventHandler OnFingerDragEnd;
    public static event FingerSwipeEventHandler OnFingerSwipe;
    public static event FingerTapEventHandler OnFingerTap;
    public static event FingerStationaryEventHandler OnFingerStationary, OnFingerStationaryEnd;

    /// <summary>One finger pressed at from, dragged to to and lifted.</summary>
    public static void Drag(Vector2 from, Vector2 to)
    {
        // The whole gesture is raised within one call, with no frames between down, move and up,
        // and timeHeldDown is always 0; the library spreads these events over the frames of a real
        // drag.
        OnFingerDown?.Invoke(0, from);
        OnFingerDragBegin?.Invoke(0, from, from);
        OnFingerDragMove?.Invoke(0, to, new Vector2(to.x - from.x, to.y - from.y));
        OnFingerDragEnd?.Invoke(0, to);
        OnFingerUp?.Invoke(0, to, 0f);
    }
}
