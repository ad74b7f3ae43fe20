/*
 * The panels of the world-wide sub-screen: the room list and room creation.
 */
public enum MSD_SubSceneInWorldWide
{
    RoomChoice,
    RoomCreate,
}
