/*
 * A player's result: 0 win, 1 lose (255, in the int fields that hold it, is undecided).
 */
public enum CRLoseOrWin
{
    Win = 0,
    Lose = 1,
}
