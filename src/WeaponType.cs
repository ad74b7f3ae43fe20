/*
 * The guns of the FreeRun matches, in the order of the remote weapon manager's slots (0 to 7).
 */
public enum WeaponType
{
    Deagle,
    M67,
    STW_25,
    M87T,
    MP5KA4,
    RPG,
    BallisticKnife,
    AWP,
}
