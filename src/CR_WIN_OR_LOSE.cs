/*
 * The result codes as ints, the same values as CRLoseOrWin.
 */
public static class CR_WIN_OR_LOSE
{
    public const int WIN = (int)CRLoseOrWin.Win;
    public const int LOSE = (int)CRLoseOrWin.Lose;
}
