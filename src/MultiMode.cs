/*
 * How CNRMultiplayerManager reaches the other players: the Photon cloud, or the local plug-in.
 */
public enum MultiMode
{
    PhotonCloudOnline,
    OwnServerLocalhost,
}
