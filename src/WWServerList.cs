/*
 * The world-wide servers a player can choose.
 */
public enum WWServerList
{
    Asia,
    Europe,
    America,
}
