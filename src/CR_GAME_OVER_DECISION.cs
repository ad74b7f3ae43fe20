/*
 * Why the local player's game is over.
 */
public enum CR_GAME_OVER_DECISION
{
    DECISION_ROBBER_DIE,
}
