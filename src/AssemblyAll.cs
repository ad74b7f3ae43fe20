using System;
public enum AdroidActivityResultCodes {
    /// <summary>
    /// These match the Android Activity result codes. Success is -1, and the default 0 means
    /// cancelled.
    /// </summary>
    RESULT_OK = -1,
    RESULT_CANCELED = 0,
    RESULT_FIRST_USER = 1,
}
/// <summary>
/// Months are zero-based. A calendar month number from 1 to 12 needs 1 subtracted, so March, month
/// 3, is 2.
/// </summary>
public enum AndroidMonth {
    JANUARY = 0,
    FEBRUARY = 1,
    MARCH = 2,
    APRIL = 3,
    MAY = 4,
    JUNE = 5,
    JULY = 6,
    AUGUST = 7,
    SEPTEMBER = 8,
    OCTOBER = 9,
    NOVEMBER = 10,
    DECEMBER = 11,
}
public enum CRActionStatus {
    Idle,
    Walk,
    IdleAttack,
    WalkAttack,
    Jump,
    Onladder,
    SitDown,
    Crouch,
    PushUp,
    Dance,
    Happy,
    Hug,
    SitDownComplete,
    CrouchComplete,
    PushupComplete,
    HugComplete,
    IdleAttackComplete,
    WalkAttackComplete,
}
public enum CRConnectStatus {
    /// <summary>
    /// Numbering starts at 1, so an unset field holding 0 matches no member. The values are the
    /// same as ConnectStatus, one for one.
    /// </summary>
    Nil = 1,
    /// Player in room scene
    ConnectedToServer,
    /// Player Selected robber/cop + See each other action animation
    Ready,
    WaitForOtherPlayers,
    InGame,
    EndGame,
    /// Disconnect but ready to reconnect
    DisconnectedToServer,
}
public enum CRDoorID {
    DoorID1 = 0,
    DoorID2,
    DoorID3,
    DoorID4,
    DoorID5,
    DoorID6,
    DoorID7,
    DoorID8,
    DoorID9,
    DoorID10,
    DoorID11,
    DoorID12,
    DoorID13,
    DoorID14,
    DoorID15,
    DoorID16,
    DoorID17,
    DoorID18,
    DoorID19,
    DoorID20,
    DoorID21,
    DoorID22,
    DoorID23,
    DoorID24,
    DoorID25,
    /// <summary>
    /// DoorID25 has the value 24, so DoorID2_3 takes the next free value, 25, and collides with no
    /// other door.
    /// </summary>
    DoorID2_3 = 25,
    /// <summary>
    /// 255 is the largest byte value and lies outside the 0 to 25 door range.
    /// </summary>
    DoorIDNULL = 255,
}
public enum CRDoorState {
    DoorOpen,
    DoorClose,
}
public enum CRDoorValveState {
    DoorValveDown,
    DoorValveUp,
}
public enum CRGameState {
    InGame,
    Gameruning = InGame,
    GamePause,
    GameOver,
}
public enum CRHandheldStatus {
    Hand,
    Club,
    Sword,
    Bow,
    Ladder,
    Valve,
}
public enum CRLadderID {
    LadderID1,
    LadderID2,
    LadderID3,
    LadderID4,
    LadderID5,
    LadderID6,
    LadderID7,
    LadderID8,
    LadderID9,
    LadderID10,
}
public enum CRLifeState {
    Live,
    Died,
    /// <summary>
    /// Null is 2, not 0, so an unset value reads as Live.
    /// </summary>
    Null,
}
public enum CRMultiMode {
    /// use photon wifi network
    LocalWiFi,
    LocalMultiPlayer = LocalWiFi,
    /// use photon cloud network
    PhotonCloudOnline,
}
public enum CRPlayerType {
    PlayerCop,
    PlayerRobber,
}
public enum CRPropBoxID {
    PropBoxID1,
    PropBoxID2,
    PropBoxID3,
    PropBoxID4,
    PropBoxID5,
    PropBoxID6,
    PropBoxID7,
    PropBoxID8,
    PropBoxID9,
    PropBoxID10,
    PropBoxID11,
    PropBoxID12,
    PropBoxID13,
    PropBoxID14,
    PropBoxID15,
    PropBoxID16,
    PropChestBoxID1,
    PropChestBoxID2,
    PropChestBoxID3,
    PropChestBoxID4,
    PropChestBoxID5,
    PropChestBoxID6,
    PropChestBoxID7,
    PropChestBoxID8,
    PropChestBoxID9,
    PropChestBoxID10,
    PropChestBoxID11,
    PropChestBoxID12,
    PropChestBoxID13,
    PropChestBoxID14,
    PropChestBoxID15,
    PropChestBoxID16,
    PropChestBoxID17,
    PropChestBoxID18,
    PropChestBoxID19,
    PropChestBoxID20,
    PropChestBoxID21,
    PropChestBoxID22,
    PropChestBoxID23,
    PropChestBoxID24,
    PropChestBoxID25,
    PropChestBoxID26,
    PropChestBoxID27,
    PropChestBoxID28,
    PropChestBoxID29,
    PropChestBoxID30,
    PropChestBoxID31,
    PropChestBoxID32,
    PropChestBoxID33,
    PropChestBoxID34,
    PropChestBoxID35,
    PropChestBoxID36,
    PropChestBoxID37,
    PropChestBoxID38,
    PropChestBoxID39,
    PropChestBoxID40,
    PropChestBoxID41,
    PropChestBoxID42,
    PropChestBoxID43,
    PropChestBoxID44,
    PropChestBoxID45,
    PropChestBoxID46,
    PropChestBoxID47,
    PropChestBoxID48,
    PropChestBoxID49,
    PropChestBoxID50,
    PropChestBoxID51,
    PropChestBoxID52,
    PropChestBoxID53,
    PropChestBoxID54,
    PropChestBoxID55,
    PropChestBoxID56,
    PropChestBoxID57,
    PropChestBoxID58,
    PropChestBoxID59,
    PropChestBoxID60,
    /// <summary>
    /// These restart at 100 and are distinct from the chests above. PropChestBoxID1 is 16, but
    /// PropChestBoxID01 is 100.
    /// </summary>
    PropChestBoxID01 = 100,
    PropChestBoxID02,
    PropChestBoxID03,
    PropChestBoxID04,
    PropChestBoxID05,
}
public enum CRPropState {
    PropInGround,
    PropInPlayer,
    PropInWall,
    PropNotInUse = 255,
}
public enum CRPropType {
    /// <summary>
    /// The first six members match CRHandheldStatus by value, from Hand 0 to Valve 5. Reordering
    /// either enum breaks that pairing.
    /// </summary>
    PropHand,
    PropClub,
    PropSword,
    PropBow,
    PropLadder,
    PropValve,
    /// <summary>
    /// Foods start at 20 and armor at 31, so they never overlap the handheld values 0 to 5.
    /// </summary>
    PropFood1 = 20,
    PropFood2,
    PropArmorLv1 = 31,
}
public enum CRRobberType {
    RobberType1,
    RobberType2,
    RobberType3,
    RobberType4,
}
/// <summary>
/// In a default value, proptype is PropHand (0), PropNum is 0, PropIconName is null and
/// PropSelected is false.
/// </summary>
public struct CRSTProp {
    public CRPropType proptype;
    public int PropNum;
    public string PropIconName;
    public bool PropSelected;
}
public enum CRServerOrClient {
    Server,
    Client,
}
public enum CRSurvivalStatus {
    /// initial state
    Alive = 1,
    Dead,
}
public enum CRTeamLogo {
    TeamLogo_0 = 0,
    TeamLogo_1,
    TeamLogo_2,
    TeamLogo_3,
}
public enum CRTeamType {
    /// <summary>
    /// Nil is 0, so an unset team reads as Nil. This differs from CRPlayerType, where 0 is
    /// PlayerCop.
    /// </summary>
    Nil,
    Cop,
    Robber,
}
public enum CRThemeType {
    ThemeNormal,
    ThemeDefault = ThemeNormal,
    ThemeChristmas,
}
public enum CRValveID {
    ValveID1 = 0,
    ValveID2,
    ValveID3,
    ValveID4,
    ValveID5,
    ValveID6,
    ValveID7,
    ValveID8,
    ValveID9,
    ValveID10,
    ValveID11,
    ValveID12,
    ValveID13,
    ValveID14,
    ValveID15,
    ValveID16,
    ValveID17,
    ValveID18,
    ValveID19,
    ValveID20,
    ValveID21,
    ValveID22,
    ValveID23,
    ValveID24,
    ValveID25,
    /// <summary>
    /// ValveID25 is 24, so ValveID2_3 at 25 stays unique.
    /// </summary>
    ValveID2_3 = 25,
    /// <summary>
    /// Prop valves mirror the plain valves 50 higher. For example, ValveID3 is 2 and ValvePropID3
    /// is 52, and ValvePropID2_3 at 75 pairs with ValveID2_3 at 25.
    /// </summary>
    ValvePropID1 = 50,
    ValvePropID2,
    ValvePropID3,
    ValvePropID4,
    ValvePropID5,
    ValvePropID6,
    ValvePropID7,
    ValvePropID8,
    ValvePropID9,
    ValvePropID10,
    ValvePropID11,
    ValvePropID12,
    ValvePropID13,
    ValvePropID14,
    ValvePropID15,
    ValvePropID16,
    ValvePropID17,
    ValvePropID18,
    ValvePropID19,
    ValvePropID20,
    ValvePropID21,
    ValvePropID22,
    ValvePropID23,
    ValvePropID24,
    ValvePropID25,
    ValvePropID2_3 = 75,
    ValveIDNULL = 255,
}
public enum ConnectStatus {
    /// <summary>
    /// Numbering starts at 1, so 0 is not a named state. These members have the same values as
    /// CRConnectStatus.
    /// </summary>
    Nil = 1,
    ConnectedToServer,
    Ready,
    WaitForOtherPlayers,
    InGame,
    EndGame,
    DisconnectedToServer,
}
/// <summary>
/// This enumeration represents the different connection states
/// a _NetworkPeer passes when connecting to a server (see field
/// _NetworkPeer.connectionStateDetailed) or disconnecting from one.
/// Some states are only briefly set, until a certain action has
/// completed (e.g. any of the "initializing" values).
/// The states roughly cover two fields:
/// a high level network state and a low level network peer state.
/// You should not think of the states as "steps", since some
/// states can be skipped, while others are only set temporarily.
/// </summary>
public enum ConnectionState {
    /// We are not connected right now.
    Disconnected,
    /// This client is connecting to the server.
    Connecting,
    /// Summary state of "being connected".
    Connected,
    /// The client is disconnecting from the server (a server may also appear to close the connection).
    Disconnecting,
    /// We called network initialization and wait for it to complete.
    InitializingApplication,
}
/// <summary>Describes the causes for disconnects that PUN can detect.</summary>
public enum DisconnectCause {
    /// Some internal exception caused the socket code to fail. This may happen if you attempt to connect locally but the server is not availble.
    ExceptionOnConnect = 1023,
    /// This client detected that the server's responses are not received in due time.
    TimeoutDisconnect = 1040,
    /// Exception in the reveive-loop. This is often a problem at the socket level. The connection could not be used anymore.
    InternalReceiveException = 1039,
    /// The server disconnected this client.
    DisconnectByServer = 1041,
    /// Server's Logic no longer allows this client (leave the game).
    DisconnectByServerLogic = 1043,
    DisconnectByServerUserLimit = 1042,
    /// Container for any exception. This helps to separate specific error codes from those based on exceptions.
    Exception = 1026,
}
public enum FightingStatisticsTag {
    /// <summary>
    /// The tags start at 1, and each number is given explicitly.
    /// </summary>
    tTotalKillInWorldwideMultiplayer = 1,
    tTotalKillInLocalWifiMultiplayer = 2,
    tTotalHeadshotKill = 3,
    tTotalTwoKill = 4,
    tTotalFourKill = 5,
    tTotalSixKill = 6,
    tTotalEightKill = 7,
    tTotalGoldLikeKill = 8,
    tMaxDeadOneRound = 9,
    tTotalStrongholdModeVictory = 10,
    tLevelUp = 11,
}
public enum GADBannerSize {
    /// <summary>
    /// Sizes start at 1, so 0 is not a size.
    /// </summary>
    BANNER = 1,
    SMART_BANNER = 2,
    FULL_BANNER = 3,
    LEADERBOARD = 4,
    MEDIUM_RECTANGLE = 5,
}
public enum GADInAppResolution {
    RESOLUTION_SUCCESS,
    RESOLUTION_FAILURE,
    RESOLUTION_INVALID_PRODUCT,
    RESOLUTION_CANCELLED,
}
/// <summary>
/// This is the top level of the item tags. GItemIdTag_2_N splits category N, and GItemIdTag_3_N_M
/// lists the items under subcategory M of category N. For example, AK47 is Weapon 1, then Rifle 3,
/// then AK47 1. Every level starts at 1.
/// </summary>
public enum GItemIdTag_1 {
    Weapon = 1,
    Armor = 2,
    tGunParts = 3,
    tGameAid = 4,
    tInGameItem = 5,
    tGameModeUnlock = 6,
    Decoration = 7,
}
public enum GItemIdTag_2_1 {
    Knife = 1,
    Pistol = 2,
    Rifle = 3,
    ShotGun = 4,
    SubmachineGun = 5,
    SniperRifle = 6,
    MachineGun = 7,
    Bazooka = 8,
    Thrown = 9,
}
public enum GItemIdTag_2_2 {
    tBodyArmor = 1,
    tHeadArmor = 2,
}
public enum GItemIdTag_2_3 {
    tGunPartMaterial = 1,
    tGunPartTips = 2,
    tGunPartSight = 3,
    tGunPartWrench = 4,
    tGunPartClip = 5,
}
/// <summary>
/// The member lists of GItemIdTag_2_4, GItemIdTag_2_5 and GItemIdTag_2_6 are identical. Change them
/// together.
/// </summary>
public enum GItemIdTag_2_4 {
    tBase = 1,
    tInBattleMode,
    tInDefendMode,
    tInDeathMatchMode,
    tInGunCraftMode,
    tInShootTrainingMode,
    tInCasinoMode,
}
public enum GItemIdTag_2_5 {
    tBase = 1,
    tInBattleMode,
    tInDefendMode,
    tInDeathMatchMode,
    tInGunCraftMode,
    tInShootTrainingMode,
    tInCasinoMode,
}
public enum GItemIdTag_2_6 {
    tBase = 1,
    tInBattleMode,
    tInDefendMode,
    tInDeathMatchMode,
    tInGunCraftMode,
    tInShootTrainingMode,
    tInCasinoMode,
}
public enum GItemIdTag_2_7 {
    Skin = 1,
    Cape = 2,
    Glass = 3,
}
public enum GItemIdTag_3_1_1 {
    BallisticKnife = 1,
}
public enum GItemIdTag_3_1_2 {
    DesertEagle = 1,
    GLOCK21,
    tPistol_3,
    tPistol_4,
    tPistol_5,
    tPistol_6,
}
public enum GItemIdTag_3_1_3 {
    AK47 = 1,
    M4,
    G36K,
    tRifle_4,
    tRifle_5,
    tRifle_6,
    tRifle_7,
}
public enum GItemIdTag_3_1_4 {
    M87T = 1,
    tShotGun_2,
    tShotGun_3,
}
public enum GItemIdTag_3_1_5 {
    MP5KA5 = 1,
    UZI,
    tSubmachineGun_3,
    tSubmachineGun_4,
}
public enum GItemIdTag_3_1_6 {
    AWP = 1,
    tSniperRifle_2,
    tSniperRifle_3,
}
public enum GItemIdTag_3_1_7 {
    M249 = 1,
    tMachineGun_2,
    tMachineGun_3,
}
public enum GItemIdTag_3_1_8 {
    RPG = 1,
    tBazooka_2,
    tBazooka_3,
}
public enum GItemIdTag_3_1_9 {
    M67 = 1,
    MilkBomb,
    tThrown_3,
}
public enum GItemIdTag_3_2_1 {
    tBodyArmor_1 = 1,
    tBodyArmor_2,
    tBodyArmor_3,
    tBodyArmor_4,
    tBodyArmor_5,
    tBodyArmor_6,
    tBodyArmor_7,
    tBodyArmor_8,
}
public enum GItemIdTag_3_2_2 {
    tHeadArmor_1 = 1,
    tHeadArmor_2,
    tHeadArmor_3,
    tHeadArmor_4,
    tHeadArmor_5,
    tHeadArmor_6,
}
public enum GItemIdTag_3_3_1 {
    tGunPartMaterial_1 = 1,
    tGunPartMaterial_2,
    tGunPartMaterial_3,
    tGunPartMaterial_4,
    tGunPartMaterial_5,
    tGunPartMaterial_6,
    tGunPartMaterial_7,
    tGunPartMaterial_8,
    tGunPartMaterial_9,
    tGunPartMaterial_10,
    tGunPartMaterial_11,
    tGunPartMaterial_12,
    tGunPartMaterial_13,
    tGunPartMaterial_14,
    tGunPartMaterial_15,
    tGunPartMaterial_16,
}
public enum GItemIdTag_3_3_2 {
    tGunPartTips_1 = 1,
    tGunPartTips_2,
    tGunPartTips_3,
    tGunPartTips_4,
    tGunPartTips_5,
    tGunPartTips_6,
    tGunPartTips_7,
    tGunPartTips_8,
    tGunPartTips_9,
    tGunPartTips_10,
    tGunPartTips_11,
    tGunPartTips_12,
}
public enum GItemIdTag_3_3_3 {
    tGunPartSight_1 = 1,
    tGunPartSight_2,
    tGunPartSight_3,
    tGunPartSight_4,
    tGunPartSight_5,
    tGunPartSight_6,
    tGunPartSight_7,
    tGunPartSight_8,
    tGunPartSight_9,
    tGunPartSight_10,
}
public enum GItemIdTag_3_3_4 {
    tGunPartWrench_1 = 1,
    tGunPartWrench_2,
    tGunPartWrench_3,
    tGunPartWrench_4,
    tGunPartWrench_5,
    tGunPartWrench_6,
    tGunPartWrench_7,
    tGunPartWrench_8,
    tGunPartWrench_9,
    tGunPartWrench_10,
}
public enum GItemIdTag_3_3_5 {
    tGunPartClip_1 = 1,
    tGunPartClip_2,
    tGunPartClip_3,
    tGunPartClip_4,
    tGunPartClip_5,
    tGunPartClip_6,
    tGunPartClip_7,
    tGunPartClip_8,
}
public enum GItemIdTag_3_4_1 {
    /// <summary>
    /// This sits under GItemIdTag_2_4.tBase, value 1.
    /// </summary>
    tBaseWeaponCarryLimit_1 = 1,
    tBaseWeaponCarryLimit_2,
    tBaseWeaponCarryLimit_3,
    tBaseWeaponCarryLimit_4,
    tBaseWeaponCarryLimit_5,
    tBaseWeaponCarryLimit_6,
}
public enum GItemIdTag_3_4_2 {
    /// <summary>
    /// This sits under GItemIdTag_2_4.tInBattleMode, value 2.
    /// </summary>
    tBattlePropsCarryLimit_1 = 1,
    tBattlePropsCarryLimit_2,
    tBattlePropsCarryLimit_3,
    tBattlePropsCarryLimit_4,
    tBattlePropsCarryLimit_5,
    tBattlePropsCarryLimit_6,
}
