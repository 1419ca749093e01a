/*
 * Shared enums, delegates and interfaces for the game: numeric action codes, UI view and message
 * box kinds, bullet, weapon and sound identifiers, connection and HTTP callback contracts, a state
 * interface and spline path callbacks. Most members carry explicit values, and those values, not
 * the names, are what survive any cast to or from int, so renumbering a member changes every
 * stored or exchanged number that uses it. The types hold no state and call nothing themselves;
 * other classes implement the interfaces and supply methods that match the delegates.
 */
using UnityEngine;

public enum ActiveStatus
{
    StartActive = 0,
    StopActive = 1,
    DeleteActive = 2,
}

/// <summary>
/// Action codes are grouped by thousands: 1000s for rank add and select, 2000s for state, rank
/// lists, regions and user records, 3000s for DanMu, 4000s for activities, and 5000s for orders,
/// login and online rewards, messages, monthly cards and red packets; Heartbeat stands alone at 1.
/// </summary>
public enum ActionType
{
    Heartbeat = 1,
    RankAdd = 1000,
    RankSelect = 1001,
    UpdateState = 2001,
    GetRankList = 2002,
    GetRankReward = 2003,
    RegisterUser = 2004,
    ModifyUserInf = 2005,
    GetRankListNew = 2006,
    GetRegion = 2007,
    GetDanMuList = 3001,
    GetDanMuStateList = 3002,
    PickOneDanMu = 3003,
    SendDanMu = 3004,
    GetDanMuReward = 3005,
    CreateOrModifyActivity = 4001,
    GetCurActivityInf = 4002,
    ChangeCurActivity = 4003,
    GetActivityData = 4004,
    GetOnePiece = 4005,
    GetActivityReward = 4006,
    GetOrderKey = 5001,
    VerifyOrder = 5002,
    GetLoginReward = 5003,
    GetOnlineReward = 5004,
    GetGiftBag = 5005,
    AddUserComment = 5006,
    AddSysMsg = 5007,
    GetSysMsg = 5008,
    ConfirmOrder = 5009,
    GetBackOrder = 5010,
    GetTokenCode = 5011,
    BuyMonthlyCard = 5012,
    CreateOrModifyRedPacket = 5013,
    GetRedPacketState = 5014,
    SignUpRedPacket = 5015,
}

public enum BGMusicType
{
    MainMenu = 0,
    Scene1 = 1,
    Scene2 = 2,
}

/// <summary>
/// Declaration order does not set values here: BU14_DanMuPao is listed last but equals 14, so
/// Enum.GetValues, which sorts by value, returns it between BU13 and BU20.
/// </summary>
public enum BulletType
{
    None = 0,
    BU01_BLAST_CANNON = 1,
    BU02_TWO_CANNON = 2,
    BU03_THREE_CANNON = 3,
    BU04_POUND_CANNON = 4,
    BU05_MOONTOOTH_CANNON = 5,
    BU06_SUBMACHINE_CANNON = 6,
    BU07_EX_POUND_CANNON = 7,
    BU08_EX_MOONTOOTH_CANNON = 8,
    BU09_LIGHTNING_CANNON = 9,
    BU10_REALLYAIR_CANNON = 10,
    BU11_ROCKET_CANNON = 11,
    BU12_LASER_CANNON = 12,
    BU13_SPITFIRE_CANNON = 13,
    BU20_TwoControl_Cannon = 20,
    BU30_Skill_ChongFengEx = 30,
    BU14_DanMuPao = 14,
}

public enum CannonState
{
    NONE = 0,
    NORMAL = 1,
    CANNOTROTATE = 2,
    DoubleCannon = 3,
    Click = 4,
}

public enum CatchNetCheckType
{
    None = 0,
}

/// <summary>
/// Success is 0 and every failure code is negative, so a sign check separates them.
/// </summary>
internal enum ErrorCode
{
    Success = 0,
    ConnectError = -1,
    TimeOutError = -2,
}

public enum eOrientationMode
{
    NODE = 0,
    TANGENT = 1,
}

public enum eWrapMode
{
    ONCE = 0,
    LOOP = 1,
}

public enum FishBookState
{
    ENUM_STATE_1STARACHEIVED = 1,
}

public enum FishControlType
{
    eFCT_Base = 0,
    eFCT_Swarm = 1,
    eFCT_SwarmSlow2 = 2,
    eFCT_SwarmFast3 = 3,
    eFCT_Line = 4,
    eFCT_Group = 5,
}

public enum FontsEffectType
{
    None = 0,
    Font_CRI = 1,
}

public enum FriendType
{
    NormalFriend = 0,
    GoodFriend = 1,
}

public enum GetRatioType
{
    NENER = 0,
    EAT = 1,
    SEND = 2,
    NONE = 3,
}

public delegate void GoldOnTargetReachedDelegate(float value, int count);

public enum HaiDaoChuanState
{
    Normal = 0,
    RunToFind = 1,
    CanBeAchieved = 2,
}

/// <summary>
/// Contract for a connection's lifecycle: three notifications for connect, failed connect and
/// disconnect, plus OnServerMessage, which receives a server message as a raw byte array.
/// </summary>
public interface IClientListener
{
    void OnConnected();
    void OnConnectFailed();
    void OnDisconnected();
    void OnServerMessage(byte[] data);
}

/// <summary>
/// TryParse splits one received buffer into a PackageHead and the remaining body bytes, and its
/// bool reports whether the split succeeded; C# requires both out values to be assigned even on
/// failure.
/// </summary>
public interface IHeadFormater
{
    bool TryParse(byte[] data, out PackageHead head, out byte[] bodyBytes);
}

public interface IHttpCallback
{
    void OnHttpRespond(HttpPackage package);
}

/// <summary>
/// A state exposes the StateMgr it belongs to and four hooks: entry, exit, per-update work and a
/// click handler that receives an integer tag.
/// </summary>
public interface IState
{
    StateMgr Manager
    {
        get;
    }
    void OnInit();
    void OnExit();
    void OnUpdate();
    void ClickEvent(int tag);
}

public enum IconType
{
    IT_None = 0,
    IT_Diamond = 1,
    IT_Gold = 2,
    IT_Star = 3,
    IT_Up = 4,
    IT_Down = 5,
}

public enum MessageBoxType
{
    None = 0,
    MB_ExitMsgBox = 1,
    MB_InfoMsgBox = 2,
    MB_RecommendedBuyDiamondBox = 3,
    MB_RecommendedBuyGoldBox = 4,
    Mb_BuyWeaponBox = 5,
    MB_ReturnRewardBox = 6,
    MB_EvritraBox = 7,
    MB_BuyGift = 8,
    MB_LuckyRewardBox = 9,
    MB_PreferentialBox = 10,
    MB_ForceExitMsgBox = 11,
    MB_LenovoBox = 12,
}

public delegate void MsgConfirmDelegate();

public delegate void NetPushCallback(SocketPackage package);

public enum NetworkType
{
    Http = 0,
    Socket = 1,
}

public delegate void OnFishControlEndCallback(string controlName);

public delegate void onBulletGetScore(int score);

/// <summary>
/// Path callbacks receive the node's index together with the SplineNode itself, so a handler can
/// act on the node's position in the path without searching for it.
/// </summary>
public delegate void OnNodeArrivalCallback(int index, SplineNode node);

public delegate void OnNodeLeavingCallback(int index, SplineNode node);

public delegate void OnPathEndCallback();

public enum OperatePlatformType
{
    None = 0,
    CustomEditionSub = 1,
}

/// <summary>
/// UI_VIP.BuyVipCallBack matches this signature: it treats flag 0 as success and reads productID as
/// "V" followed by the VIP level.
/// </summary>
public delegate void PayResultHandler(int flag, float price, string productID);

public enum RemoteControllerState
{
    Normal = 0,
    Menu = 1,
}

public enum SkillState
{
    None = 0,
    First = 1,
    Normal = 2,
}

/// <summary>
/// Values are sparse: 8 to 10, 18, 19, 33 to 39 and 49 are unassigned, and None sits at 99 rather
/// than 0, so default(SoundEffect) is SE_BtnOnClick, not None.
/// </summary>
public enum SoundEffect
{
    SE_BtnOnClick = 0,
    SE_BulletFire = 1,
    SE_BulletFire2 = 2,
    SE_FishHited = 3,
    SE_GetGold = 4,
    SE_GetGoldForEat = 5,
    SE_ChangeWeapon = 6,
    SE_FontBullet = 7,
    SE_Sound_Cool = 11,
    SE_SubmarineUp_success = 12,
    SE_SubmarineUp_failure = 13,
    SE_MallFlashing = 14,
    SE_SharkDead = 15,
    SE_AppearDiamond = 16,
    SE_SharkDeadNews = 17,
    Fire_OneBulletFire = 20,
    Fire_TwoBulletFire = 21,
    Fire_ThreeBulletFire = 22,
    Fire_PoundBulletFire = 23,
    Fire_EXPoundBulletFire = 24,
    Fire_MoontoothBulletFire = 25,
    Fire_EXMoontoothBulletFire = 26,
    Fire_LightingButtleFire = 27,
    Fire_ReallyAirBulletFire = 28,
    Fire_SpitfingBulletFire = 29,
    Fire_RocketBulletFire = 30,
    Fire_SubmachingBulletFire = 31,
    Fire_Submarine_Fire = 32,
    Hit_NormalBuletHit = 40,
    Hit_PoundBulletHit = 41,
    Hit_MoontoothBulletHit = 42,
    Hit_LightingBulletHit = 43,
    Hit_RocketBulletHit = 44,
    Hit_SubmachingBulletHit = 45,
    Effect_LevelUp = 46,
    Effect_FishListFinshed = 47,
    Hit_CirFishCir = 48,
    BUT_ScreenShot = 50,
    BUT_SelectTag = 51,
    BUT_Start = 52,
    BUT_Close = 53,
    Effect_FaCaiLa = 54,
    None = 99,
}

public enum SpecialFishType
{
    EFT_None = 0,
    EFT_DianMan = 1,
    EFT_HeTun = 2,
    EFT_JianCiyu = 3,
    EFT_PiaoLiuping = 4,
}

public enum StartupUIStateType
{
    SUT_Logo = 0,
    SUT_SceneSelect = 1,
    SUT_Exit = 2,
}

public enum ThirdPlatformType
{
    Platform_None = 0,
    Platform_HuaWei = 1,
    Platform_OPPO = 2,
    Platform_QH360 = 3,
    Platform_Lenovo = 4,
    Platform_Lenovo_offic = 5,
    Platform_EGame = 6,
}

public enum TypeKaPai
{
    TKP_Gold = 0,
    TKP_TelephoneFare = 1,
}

public enum UIViewType
{
    UI_NORMAL = 0,
    UI_FEEDBACK = 1,
    UI_MALL = 2,
    UI_RANKLIST = 3,
    UI_SETTING = 4,
    UI_SCREENSHOTSHARE = 5,
    UI_FISHLIST = 6,
    UI_BOAT = 7,
    UI_REWARD = 8,
    UI_SELSCTCANNON = 9,
    UI_PICSHAREREWARD = 10,
    UI_BARRAGE = 11,
    UI_CONTINUOSLOGIN = 12,
    UI_Treasure = 13,
    UI_VIP = 14,
    UI_Ratio = 15,
    UI_Discount = 16,
    UI_Skill = 17,
    UI_RedPacket = 18,
    UI_2DCode = 19,
    UI_Draw = 20,
}

// Values follow BulletType (SE01 = BU01, ...); 20 and up are the special cannons.
public enum WeaponType
{
    None = 0,
    SE01_BLAST_CANNON = 1,
    SE02_TWO_CANNON = 2,
    SE03_THREE_CANNON = 3,
    SE04_POUND_CANNON = 4,
    SE06_SUBMACHINE_CANNON = 6,
    SE09_LIGHTNING_CANNON = 9,
    SE14_DANMUPAO_CANNON = 14,
    SE20_DoubleCannon = 20,
}
