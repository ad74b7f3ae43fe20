/*
 * The teams of the FreeRun online match; Nil until a team is chosen.
 */
public enum TeamType
{
    Nil = 0,
    Cop,
    Robber,
}
