/*
 * The sub-screens of the multiplayer-select screen.
 */
public enum MSD_SubScene
{
    Choice,
    Local,
    WorldWide,
    Loading,
}
