/*
 * Which sub-screen the multiplayer-select screen opens on.
 */
public enum MultiplayerSelectSceneType
{
    Local,
    Worldwide,
}
