/*
 * What the local player's body is doing, as CRJoyStickController sets it.
 */
public enum playerActionState
{
    idle,
    walk,
    idleattack,
    walkattack,
    jump,
    onladder,
    sitDown,
    crouch,
    pushup,
    dance,
    happy,
    hug,
    sitDownComplete,
    crouchComplete,
    hugComplete,
    pushupComplete,
    idleattackComplete,
    walkattackComplete,
}
