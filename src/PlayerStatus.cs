/*
 * What a FreeRun player is doing, as JoyStickController and PlayerLogic set it and
 * NetPlayerController shows it.
 */
public enum PlayerStatus
{
    idle,
    walk,
    fire,
    knifeFire,
    dead,
}
