/*
 * Runs the client session as one long-lived MonoBehaviour: it connects to a login server and then
 * a game server, builds binary requests, decodes replies into shared static state and re-raises
 * results as static events for UI code. Start wires MessageManage and Desk events and the config
 * check, after which Ie_GetStartArg finds stored credentials and calls Login_server_sp. Connect
 * callbacks only set flags, which Update turns into the first request per socket: SendMsg_1_1 or
 * SendMsg_2_1. A successful 1/1 reply supplies game server addresses that Load_Level connects to,
 * and a successful 2/1 reply makes OnLoginGame start timers and send the initial requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using System.Text.RegularExpressions;
using System.Text;
using UnityEngine;
using Transform = UnityEngine.Transform;

/// <summary>
/// These delegates only fix the signatures of MessageLogic's static events. Several take no
/// arguments, such as Event_DecodeMsg_2_20 and Event_void, so subscribers get no data from the call
/// itself; the decoder has already updated Room, GameMatchs or Desk before raising them.
/// </summary>
public delegate void Event_OnStart();
public delegate void Event_OnUpdate();
public delegate void Event_Function();
public delegate void Event_GetUserInfo_Finish(int Result, string userid, string pwd, string nick, int sp);
public delegate void Event_Login(int ret, Player p, string desc);
public delegate void Event_BeginLogin();
public delegate void Event_LoginGame(int ret, Player logininfo);
public delegate void Event_DecodeMsg_2_2();
public delegate void Event_ConnectResult(bool isConnect, int socktype);
public delegate void Event_Socket_Close(int type);
public delegate void Event_MessageArrivaled(MessageDate msg);
public delegate void Event_Player_Change(Player play, int type);
public delegate void Event_Desk(int type, string diskdesc);
public delegate void Event_Chat(int type, int type1, int siteindex, int frmid, string str);
public delegate void Event_MoreChat(int type, int type1, int siteindex, int frmid, int ntype, int sValue, string str);
public delegate void Event_InputMoney(int result, long money, long money2);
public delegate void Event_DecodeMsg_2_30(byte opt, byte state, long money, int nextdaycount);
public delegate void Event_DecodeMsg_2_10(List<RoomType> roomList);
public delegate void Event_DecodeMsg_2_11(int opt, int retstat, CurrRoomInfo room, string errdesc);
public delegate void Event_DecodeMsg_2_13(int retstat, string retdesc, int room_index, int deskid, int pwd, int dijin, int type, string uid);
public delegate void Event_DecodeMsg_2_20();
public delegate void Event_DecodeMsg_2_31(int opt, int state, long knock, long leijiknock);
public delegate void Event_DecodeMsg_2_23(GameMatchInfo info, byte type, string errDesc);
public delegate void Event_DecodeMsg_2_50(int opt, List<MatchCoin> list);
public delegate void Event_DecodeMsg_2_60(List<achieve> info_list);
public delegate void Event_DecodeMsg_2_74(int type, int itemid, int itemnum, int usetype, int targetid, string msg);
public delegate void Event_DecodeMsg_2_75(int itemid, int itemtype, int targetsite, int targetid, int num, int type, int money, int bm_strlength, int bts_strlenght, int bt_strlength, string msg);
public delegate void Event_DecodeMsg_2_76(int result, int itemid, int itemnum, int cointype, int buyitemid, long lasthuafei, string errdesc);
public delegate void Event_DecodeMsg_2_77(int type, int result, int exchangeItemId, int exchangeItemPricexType, long exchangeItemPriceValue, int f, string errDesc);
public delegate void Event_DecodeMsg_2_80(string desc);
public delegate void Event_DecodeMsg_3_7(int type, Player play);
public delegate void Event_DecodeMsg_3_70(byte type);
public delegate void Event_DecodeMsg_3_71(byte opt);
public delegate void Event_DecodeMsg_3_11(int type, int frmid, int frmsiteid,  byte isauto, string frmnike, string imgname);
public delegate void Event_void();
public delegate void Event_MatchInfo(GameMatchInfo match);
public delegate void Event_Score(bool boo);
public delegate void Event_SetSound(int type, bool On_Off, float value);
public delegate void Event_ChangeDeskColor(byte type,int index);
public delegate void Event_Prize(int type, int val);
public delegate void Event_GameState(int state);
public delegate void Event_MatchState(int match_type, int bsIndex, int state);
public delegate void Event_Arg(int arg1, object arg2);
public enum ScreenType
{
    /// <summary>
    /// Normal is declared equal to None, so both names are the value 0 and compare equal. The
    /// Maybe_ values follow from 1 upward, and GetCurrPadScreen only ever assigns Maybe_ values.
    /// </summary>
    None, Normal = None, Maybe_16x9, Maybe_16x10, Maybe_5x3, Maybe_3x2, Maybe_4x3
}
public delegate void Event_KeyCode(KeyCode key);
/// <summary>
/// One instance stays alive across scenes (DontDestroyOnLoad in Start) and is published through the
/// static instance field. Most members are static so other scripts can call them without a
/// reference. Coroutine-based ones such as Login_server_sp, Start_SendReLogin and WWWLoadRes go
/// through instance.StartCoroutine, so they throw until Awake has run.
/// </summary>
public class MessageLogic : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake right after the socket singletons. Static helpers dereference it without a
    /// null check, so they need this component to have been awakened first.
    /// </summary>
    public static MessageLogic instance;

    /// <summary>
    /// "__Internal" binds to native functions linked into the player itself, as on iOS builds.
    /// chongzhi calls _iosIapManager only on iPhone and macOS platforms; GetIapManager below
    /// forwards to it with no platform check.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "_iosIapManager")]
    static extern void _iosIapManager(int uid, int usp, int money, int gameid);

    [DllImport("__Internal")]
    public static extern void _iosOpenURL(string url);

    [DllImport("__Internal")]
    public static extern void _iosSavePictoPhoto(string picname);

    [DllImport("__Internal", EntryPoint = "_iosOpenPhone")]
    public static extern void _iosOpenPhone(string funName, string arg, int size);

    [DllImport("__Internal", EntryPoint = "_iosGetChannel")]
    public static extern int _iosGetChannel();

    [DllImport("__Internal", EntryPoint = "_iosXYchangeAccount")]
    public static extern void _iosXYchangeAccount();

    [DllImport("__Internal", EntryPoint = "_iosOpenSysBrowser")]
    public static extern void _iosOpenSysBrowser(string url);

    [DllImport("__Internal", EntryPoint = "_iosOpenShare")]
    public static extern void _iosOpenShare(int type, int statetype, string desc);

    [DllImport("__Internal", EntryPoint = "_iosThirdAccount")]
    public static extern void _iosThirdAccount(int type);

    /// <summary>
    /// Most events are raised only after a null check on the field, so raising with no subscribers
    /// does nothing. Because they are static, a subscriber stays registered across scenes until it
    /// removes itself.
    /// </summary>
    public static event Event_OnStart event_OnStart;
    public static event Event_OnUpdate event_OnUpdate;
    public static event Event_Function event_ClearGame;

    public static event Event_GetUserInfo_Finish event_GetUserInfo_Finish;
    public static event Event_Login event_Login;
    public static event Event_BeginLogin event_BeginLogin;
    public static event Event_LoginGame event_LoginGame;
    public static event Event_DecodeMsg_2_2 event_DecodeMsg_2_2;
    public static event Event_ConnectResult event_ConnectResult;
    public static event Event_Socket_Close event_Socket_Close;
    public static event Event_MessageArrivaled event_MessageArrivaled;
    public static event Event_Player_Change event_DeskPlayerChangeInfo;
    public static event Event_Desk event_Desk;
    public static event Event_Chat event_Chat;
    public static event Event_MoreChat event_MoreChat;
    public static event Event_InputMoney event_InputMoney;

    public static event Event_DecodeMsg_2_30 event_DecodeMsg_2_30;
    public static event Event_DecodeMsg_2_10 event_DecodeMsg_2_10;
    public static event Event_DecodeMsg_2_11 event_DecodeMsg_2_11;
    public static event Event_DecodeMsg_2_13 event_DecodeMsg_2_13;
    public static event Event_DecodeMsg_2_20 event_DecodeMsg_2_20;
    public static event Event_DecodeMsg_2_31 event_DecodeMsg_2_31;
    public static event Event_DecodeMsg_2_23 event_DecodeMsg_2_23;
    public static event Event_DecodeMsg_2_50 event_DecodeMsg_2_50;
    public static event Event_DecodeMsg_2_60 event_DecodeMsg_2_60;
    public static event Event_DecodeMsg_2_74 event_DecodeMsg_2_74;
    public static event Event_DecodeMsg_2_75 event_DecodeMsg_2_75;
    public static event Event_DecodeMsg_2_76 event_DecodeMsg_2_76;
    public static event Event_DecodeMsg_2_77 event_DecodeMsg_2_77;
    public static event Event_DecodeMsg_2_80 event_DecodeMsg_2_80;
    public static event Event_DecodeMsg_3_7 event_DecodeMsg_3_7;
    public static event Event_DecodeMsg_3_70 event_DecodeMsg_3_70;
    public static event Event_DecodeMsg_3_71 event_DecodeMsg_3_71;
    public static event Event_DecodeMsg_3_11 event_DecodeMsg_3_11;
    public static event Event_void event_DecodeMsg_2_99;
    public static event Event_MatchInfo event_AddMatinfo;
    public static event Event_Score event_Score;
    public static event Event_SetSound event_SetSound;
    public static event Event_ChangeDeskColor event_ChangeDeskColor;

    public static event Event_Prize event_Prize;
    public static event Event_GameState event_GameState;
    public static event Event_MatchState event_MatchState;

    public static event Event_Arg event_beginCheckconfig;
    public static event Event_Arg event_FinishCheckconfig;
    public static event Event_Arg event_BeginAutoReg;
    public static event Event_Arg event_EndAutoReg;
    public static event Event_KeyCode event_KeyCode;

    #region  var
    /// <summary>
    /// Holds the credentials and identity of the current session. The login coroutines fill userid,
    /// pwd, nick and sp before connecting, and OnLogin copies token, uid and head from the login
    /// reply. SendMsg_1_1, SendMsg_2_1 and chongzhi read these values back.
    /// </summary>
    public static MyInifo MyGameInfo = new MyInifo();
    public static AccountListInfo AccountList = new AccountListInfo();
    public static string SpMyHeadURL = string.Empty;
    public static string _IOSUserid = string.Empty;
    public static string _IOSPwd = string.Empty;
    public static string _IOSnick = string.Empty;
    public static int inputMoneyRate = 100;//充值最低比率
    public static int inputmoney5Rate = 100;// 最低入百分之5*****
    public static int MinSaveMoney = 0;//最低存款
    public static int MinPutoutMoney = 0;//最低取款
    /// <summary>
    /// Gatekeeper for the login sequence. Login_server_sp only starts when this is 0 or 100,
    /// SendMsg_2_1 refuses to send unless it is 2, and Update reports a dropped connection as type
    /// 2 only when it is 3. Example: a failed hall login leaves 100, so a retry is accepted, while
    /// a login in progress (1) makes Login_server_sp return -2.
    /// </summary>
    public static int m_LoginState = 0; // 0 未开始登陆 1 登陆大厅 2 登陆游戏 3表示登陆成功  100 登陆失败
    /// <summary>
    /// Set true by DecodeMsg_6_30 for grab results 2 and 4. While it is true, DecodeMsg_6_2 skips
    /// its whole success handling and resets it to false instead, so the next 6/2 reply is ignored.
    /// </summary>
    public static bool Hong_state = false;
    /// <summary>
    /// Clock value taken from the server, set from the 1/1 login reply and from each 100/1
    /// keep-alive reply. Timer_Onsecond then advances it once per second, but only while it is
    /// positive.
    /// </summary>
    public static int Time_Server = 0;
    /// <summary>
    /// Count of item id 31 in the player's bag. DecodeMsg_2_72 updates it only when that item
    /// arrives with a positive count; if the item is absent, the previous value stays.
    /// </summary>
    public static int DHhuafei = 0;

    /// <summary>
    /// Chooses how OnLogin handles a forced-offline result (3): true answers the server with
    /// SendMsg_1_2, false just closes the socket.
    /// </summary>
    public static bool IsKick = false;
    /// <summary>
    /// Sequence number written into each keep-alive by SendMsg_KeepLive and incremented after
    /// sending. As a ushort it wraps from 65535 back to 0, and Clear resets it for each session.
    /// </summary>
    ushort KeepLiveCount = 0;
    /// <summary>
    /// The two game server addresses, packed as ints, from the 1/1 reply. Load_Level converts them
    /// with GameZXMath.IP2String and passes them together as the address list for the game
    /// connection.
    /// </summary>
    int[] GameIP = new int[2];
    /// <summary>
    /// Game server port from the same reply; Clear zeroes it along with the addresses.
    /// </summary>
    int GamePort;
    /// <summary>
    /// Connect outcomes handed from OnConnectResult to Update: 0 means nothing is pending, 1
    /// connected and 2 failed. Update turns a pending value into one EventConnectResult call and
    /// resets it to 0, so each attempt is handled once, inside the Update loop. loginsocketresult
    /// belongs to socket index 1 and gamesocketresult to index 2.
    /// </summary>
    int loginsocketresult = 0;
    int gamesocketresult = 0;

    /// <summary>
    /// Taken in Start, not Awake, despite the name. OnLogin subtracts it from the current time to
    /// report how long the hall login took.
    /// </summary>
    long AwakeTime;
    float mSynchronous;
    /// <summary>
    /// Recharge amount held between two 3/5 messages. It is stored when opt is 3, sitetype is 1 and
    /// the amount is positive. It is then passed to event_InputMoney and reset to 0 when a message
    /// with opt 3 and sitetype 5 arrives.
    /// </summary>
    long Money;
    /// <summary>
    /// Seconds counted by showIPhoneProcess against expAniTime; ShowIPhoneProcess resets it before
    /// each run.
    /// </summary>
    float passTime;

    /// <summary>
    /// Last leave-type operType from a 3/1 reply (2, 7, 8, 9, 10, 17 or 18), exposed through
    /// G_SuanFenOverState. DecodeMsg_3_1 resets it to 0 when the player sits at a non-zero site or
    /// desk.
    /// </summary>
    static int SuanFenOverSend3_1 = 0;

    // base room info
    public static bool IsInSuanFen = false;
    /// <summary>
    /// Set by OnGameStart and by DecodeMsg_3_3 when four players are present. The game-over,
    /// settlement-end and desk end-of-game handlers clear it.
    /// </summary>
    public static bool IsInGameing = false;
    /// <summary>
    /// Set true by DecodeMsg_3_1 whenever a leave reply arrives. OnSuanFenOver then hides seats 1
    /// to 3 instead of leaving them shown.
    /// </summary>
    public static bool IsPlayerLeaving = false;

    public static string isThirdAccount = string.Empty;//第三方ID

    /// <summary>
    /// Set true by every 3/70 message, together with isXuFei and xuFeiPlayerId read from the same
    /// message.
    /// </summary>
    public static bool isJixu = false;//续费桌子

    /// <summary>
    /// Written from the 2/13 desk lookup reply.
    /// </summary>
    public static int games = 0;//绑定局数比赛ID
    public static int save_games = 0;
    /// <summary>
    /// Stays 100 until a 3/70 message overwrites it.
    /// </summary>
    public static int isXuFei = 100;
    public static int xuFeiPlayerId = 0;

    public static int roomType = -1;
    
    public static bool roomLaba = false;

    // socket state
    // 0 none  // 1 connect // 2 kick // 3 inintive disconnect
    public static int socketState = 0;
    /// <summary>
    /// Marks a close the client asked for: CloseSocket sets it so Update's drop check stays silent,
    /// and OnConnectResult clears it on every new connect result. Closing through
    /// MessageManage.CloseSocket directly, as DecodeMsg_2_2 does, leaves it false, so that close
    /// can still be reported.
    /// </summary>
    public static bool isInitiativeClose = false;
    /// <summary>
    /// Games settled since the last prize count restart. OnGameSuanFen increments it and resets it
    /// to 0 once it equals GameConfig.Cost_PlayGame; a 2/50 reply with opt 2 also resets it.
    /// </summary>
    static int PlayGameNum = 0;

    /// <summary>
    /// Socket singletons fetched in Awake. ts delivers JSON payloads to TCP_DistributionMessage,
    /// which hands them to rmm.
    /// </summary>
    public static TcpSocket ts;
    public static TCP_ReceiveMessageManage rmm;

    /// <summary>
    /// Set from bits 0 and 1 of a flags byte in the 1/1 reply; nothing in this class sets them back
    /// to false.
    /// </summary>
    public static bool IsHidden_InputPanel;
    public static bool IsHidden_AwardPanel;

    /// <summary>
    /// On Android builds Awake overwrites both strings from the Java side (isHall and IsBanBenBao);
    /// other platforms keep these defaults.
    /// </summary>
    public static string Android_pay_type = "0";       //判别是否有摇一摇
    public static string Android_NumBan = "1";        //判别是否为正式版
    
    public static bool IsShowAd = false;
	/// <summary>
	/// IsStart and IsIosSDK are the two gates Ie_GetStartArg waits on. Start sets IsStart, and
	/// ConfigCheckCallback, XYPlatformLogin or _IosZhuc set IsIosSDK. Ie_GetStartArg clears both
	/// after it has run.
	/// </summary>
	public static bool IsStart = false;
	public static bool IsIosSDK = false;
	public static bool IsIosByXy = false;//根据渠道号判断是否XY渠道包
    public static int fanhui = 0;
    /// <summary>
    /// Set by GetCurrPadScreen from the aspect ratio; it stays None until that runs.
    /// </summary>
    public static ScreenType CurrPadScreen = ScreenType.None;

    /// <summary>
    /// Static initializers capture the screen size once, when the class is first initialized; later
    /// resolution or orientation changes do not update these copies.
    /// </summary>
    static int screenHeight = Screen.height;
    static int screenWidth = Screen.width;

    #endregion

    /// <summary>
    /// Upper bound, in seconds, for how long showIPhoneProcess keeps the progress tip up.
    /// </summary>
    float expAniTime = 15.0f;

    public static int G_SuanFenOverState
    {
        get { return SuanFenOverSend3_1; }
    }

    /// <summary>
    /// Forwards to the native purchase entry point with no platform check. On a platform without
    /// the native symbol, the call fails at runtime.
    /// </summary>
    public static void GetIapManager(int uid, int usp, int money, int gameid)
    {
        _iosIapManager(uid, usp, money, gameid);
    }

    /// <summary>
    /// Runs before Start. It fetches the socket singletons and publishes instance. On Android,
    /// unless this is a Unity-only pack, it asks a fixed Java utility class for the package name,
    /// then uses that name to read channel and feature settings from the game's Java class. If
    /// either class cannot be found the method returns at once, which also skips the editor flag,
    /// the connect timeout, Luach_Android and the frame-rate setting below.
    /// </summary>
    private void Awake()
    {
        ts = TcpSocket.GetInstance();
        rmm = TCP_ReceiveMessageManage.GetInstance();
        instance = this;

        if (Application.platform == RuntimePlatform.Android && !HallConfig.IsUnity3dPack)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.galsania.utils.Utils"))
            {
                // A zero raw class pointer means the Java class was not found; see the method
                // comment for what the early return skips.
                if (jc.GetRawClass().ToInt32() == 0)
                    return;
                try
                {
                   // Any Java exception is swallowed, leaving HallConfig.packageName as it was;
                   // the next block then opens whatever class name that is.
                   HallConfig.packageName = jc.CallStatic<string>("GetGameString");
                }
                catch (Exception e)
                { }
           }
           // Uses the package name just read, so the two blocks must run in this order.
           using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
           {
                if (jc.GetRawClass().ToInt32() == 0)
                    return;
                try
                { 
                   // Each getter fills a GameConfig or MessageLogic setting. A failure on any call
                   // jumps to the catch and leaves the remaining settings at their previous
                   // values.
                   GameConfig.GameSP_TuJian = jc.CallStatic<string>("gettuijianType");
                   GameConfig.GameSp_Ex = jc.CallStatic<int>("GetGameSp_Ex");
                   GameConfig.ThirdAcccount = jc.CallStatic<int>("GetThirdAcccountState");
                   GameConfig.TalkingDate = jc.CallStatic<int>("GetTalkingDateValue");

                   GameConfig.GameChannel = jc.CallStatic<string>("getChannelId");
                   Android_NumBan = jc.CallStatic<string>("IsBanBenBao");
                   Android_pay_type = jc.CallStatic<string>("isHall");
				}
				catch (Exception e)
                {
                }
            }
        }
        //编辑器环境下视为unity3d包
        if ((Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor))
        {
            // Editor runs are treated as a Unity-only pack, which makes Start skip the ShUnity
            // coroutine.
            HallConfig.IsUnity3dPack = true;
        }
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Both branches set the same 5000 ms (1000 * 5) connect timeout.
            clientSocket.ConnectTimeOut = 1000 * 5;
        }
        else
        {
            clientSocket.ConnectTimeOut = 1000 * 5;
        }

        // Same condition as the first Android block. Luach_Android reads the package name again
        // and then loads game version info.
        if (Application.platform == RuntimePlatform.Android && !HallConfig.IsUnity3dPack)
        {
            Luach_Android();
        }
        // Caps rendering at 30 frames per second. Update, and so the MessageManage.pre_Decode
        // pump, runs at that rate.
        Application.targetFrameRate = 30;

    }
    /// <summary>
    /// Returns null until Awake has run.
    /// </summary>
    public static MessageLogic getInstance()
    {
        return instance;
    }

    /// <summary>
    /// Runs once, after Awake, in this order. GameConfig.ConfigInit comes before the Windows
    /// channel overrides, and Desk.InitDeskPlayer runs before event_OnStart subscribers. IsStart is
    /// true before the config check, whose callback starts Ie_GetStartArg.
    /// </summary>
    void Start()
    {
        // Each JSON payload from the TCP socket goes straight to TCP_DistributionMessage, a path
        // separate from the binary MessageDate messages handled by DecodeGameMsg.
        ts.OnJsonDataArrived += new TcpSocket.JsonHandler(TCP_DistributionMessage);
        AwakeTime = GameSDK.GetCurrTime();
        // AndroidJNI.AttachCurrentThread is called on every platform, not only Android.
        AndroidJNI.AttachCurrentThread();
        // Set unconditionally, whatever the channel.
        IsIosByXy = true;

        GameConfig.ConfigInit();

        // Windows players get channel (GameId << 8) + 13 and web players (GameId << 8) + 14,
        // replacing the channel set earlier. For GameId 5 that is 1280 + 13, giving "1293", and
        // "1294" for web.
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            //口袋1区包官网 
            GameConfig.GameChannel = ((GameConfig.GameId << 8) + 13).ToString();
        }
        else if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
        {
            //网页1区包官网
            GameConfig.GameChannel = ((GameConfig.GameId << 8) + 14).ToString();
        }

        // Keeps this object, and with it the socket subscriptions and invoke timers, alive across
        // scene loads.
        DontDestroyOnLoad(gameObject);
        // MessageManage's arrival event feeds OnDateArrivaled, which decodes into shared state
        // before re-raising. Desk's events are re-raised only while connected.
        MessageManage.event_MessageArrivaled += OnDateArrivaled;
        MessageManage.event_Socket_Close += OnSocket_Close;
        Desk.event_Desk += OnDeskChange;
        Desk.event_DeskPlayerChangeInfo += OnDeskPlayerChangeInfo;

        Desk.InitDeskPlayer();

        Time_Server = 0;

        // External subscribers run before the virtual OnStart hook.
        if (event_OnStart != null)
            event_OnStart();

        // First of the two gates Ie_GetStartArg waits for.
        IsStart = true;

        OnStart();

        // ShUnity asks the Java class to run removeSplash after 0.5 s; Unity-only packs skip it.
        if (!HallConfig.IsUnity3dPack)
        {
            //delayrun 0.5
            StartCoroutine(ShUnity());
        }

        // The first argument, 1 here and 2 in ConfigCheckCallback, tells the start and the end of
        // the config check apart; the second argument is always 0.
        if (event_beginCheckconfig != null)
            event_beginCheckconfig(1, 0);

        // Android waits 0.6 s in DelayALlConfigCheck before the config check; other platforms run
        // it at once. Either way, ConfigCheckCallback continues the start-up.
        if (Application.platform == RuntimePlatform.Android)
        {
            StartCoroutine(DelayALlConfigCheck());
        }
        else
        {
            ConfigManage.ALlConfigCheck(ConfigCheckCallback);
        }
    }
    /// <summary>
    /// Buckets the width-to-height ratio by descending thresholds. 1920x1080 gives 1.78, above
    /// 1.72, so Maybe_16x9. 1280x800 gives 1.6, between 1.55 and 1.63, so Maybe_16x10. 960x640
    /// gives 1.5, so Maybe_3x2, and 2048x1536 gives 1.33, so Maybe_4x3. A portrait screen, with a
    /// ratio below 1, also lands on Maybe_4x3.
    /// </summary>
    void GetCurrPadScreen()
    {
        // The float cast avoids integer division, which would turn 1920/1080 into 1.
        float radio = Screen.width / (float)Screen.height;
    
        if (radio > 1.72f)
        {
            CurrPadScreen = ScreenType.Maybe_16x9;
        }  
        else if (radio > 1.63f)
        {
            CurrPadScreen = ScreenType.Maybe_5x3;
        }   
        else if (radio > 1.55f)
        {
            CurrPadScreen = ScreenType.Maybe_16x10;
        }   
        else if (radio > 1.42f)
        {
            CurrPadScreen = ScreenType.Maybe_3x2;
        }   
        else
        {
            CurrPadScreen = ScreenType.Maybe_4x3;
        }
    }

    System.Collections.IEnumerator DelayALlConfigCheck()
    {
        yield return new WaitForSeconds(0.6f);
        ConfigManage.ALlConfigCheck(ConfigCheckCallback);
    }
    /// <summary>
    /// Skipped only in the Windows editor; elsewhere it creates an AndroidJavaClass from
    /// HallConfig.packageName. The yield break inside the using block still disposes that class.
    /// </summary>
    System.Collections.IEnumerator ShUnity()
    {
        yield return new WaitForSeconds(0.5f);
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
            {
                if (jc.GetRawClass().ToInt32() == 0)
                {
                    yield break;
                }
                try
                {
                    jc.CallStatic("removeSplash");
                }
                catch (Exception e)
                {

                }
            }
        }
    }
    /// <summary>
    /// Repeats the package-name lookup from Awake and then loads version info. Exceptions are
    /// swallowed, so a failure leaves packageName as it was.
    /// </summary>
    void Luach_Android()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.galsania.utils.Utils"))
        {
            if (jc.GetRawClass().ToInt32() == 0)
            {
                return;
            }
            try
            {
                HallConfig.packageName = jc.CallStatic<string>("GetGameString");
                GameVerInterface.GetGameVerInfo();
            }
            catch (Exception e)
            {

            }
        }
    }

    /// <summary>
    /// Always returns false.
    /// </summary>
    public static bool XYStateTpye()
    {
        return false;
    }
    /// <summary>
    /// When ConfigManage reports ret 0, the cached configuration is cleared and rebuilt before
    /// continuing; any other value keeps the current one. Either way the finish event is raised,
    /// Ie_GetStartArg is started and IsIosSDK is set true, which is the second gate that coroutine
    /// waits for.
    /// </summary>
    private void ConfigCheckCallback(int ret, object arg)
    {
        if (ret == 0)
        {
            ConfigManage.ClearConfigInfo();
            GameConfig.ConfigInit();
        }
        if (event_FinishCheckconfig != null)
            event_FinishCheckconfig(2, 0);
        StartCoroutine_Auto(this.Ie_GetStartArg());
        IsIosSDK = true;
    }
    /// <summary>
    /// Polls once per frame until both IsStart and IsIosSDK are true. It then loads the logo
    /// resource (not on pads) and runs GetStartArg. Both flags are cleared afterwards, so another
    /// run of this coroutine waits until both are set again.
    /// </summary>
    IEnumerator Ie_GetStartArg()
    {
        // yield return 1 waits one frame per check.
        while (!IsStart)
            yield return 1;

        while (!IsIosSDK)
            yield return 1;

        if (!GameSDK.IsPad())
            HallResHelper.DownLoadRes(GameConfig.LogoResPath, this, null);
        GetStartArg();
        IsStart = false;
        IsIosSDK = false;
    }

    /// <summary>
    /// Resets the session fields this class owns, including the game server address and the
    /// keep-alive counter, and stops the per-second Timer_Onsecond repeat.
    /// </summary>
    void Clear()
    {
        SpMyHeadURL = string.Empty;

        m_LoginState = 0;
        Time_Server = 0;
        KeepLiveCount = 0;
        PlayGameNum = 0;
        for (int i = 0; i < GameIP.Length; i++)
            GameIP[i] = 0;
        GamePort = 0;



        CancelInvoke("Timer_Onsecond");
    }
    /// <summary>
    /// Clears this class's session state first, then the shared MyGameInfo, MessageManage,
    /// GameMatchs, Desk and Room state.
    /// </summary>
    void ClearGloble()
    {
        Clear();
        MyGameInfo.Clear();
        MessageManage.Clear();
        GameMatchs.Clear();
        Desk.Clear();
        Room.Clear();
    }
    /// <summary>
    /// Closes the socket first, marked as requested so Update does not report it, then clears all
    /// session state and finally notifies event_ClearGame subscribers.
    /// </summary>
    public void OnClearGameInfo()
    {
        CloseSocket();
        ClearGloble();
        if (event_ClearGame != null)
            event_ClearGame();
    }

    /// <summary>
    /// Each frame this pumps incoming data while connected and turns pending connect results into
    /// first requests. It then detects a connection that dropped without CloseSocket, runs the
    /// update hooks and handles Escape on pads.
    /// </summary>
    void Update()
    {
        if (MessageManage.IsConnected)
            MessageManage.pre_Decode();

        // A value set by OnConnectResult is consumed here, one EventConnectResult per attempt: 1
        // means connected and 2 failed. Resetting it to 0 stops it from being handled twice.
        if (loginsocketresult > 0)
        {
            if (loginsocketresult == 1)
            {
                EventConnectResult(1, true);
            }
            else
            {
                EventConnectResult(1, false);
            }
            loginsocketresult = 0;
        }

        if (gamesocketresult > 0)
        {
            if (gamesocketresult == 1)
            {
                EventConnectResult(2, true);
            }
            else
            {
                EventConnectResult(2, false);
            }
            gamesocketresult = 0;
        }

        // A drop counts only when the socket exists, the last connect succeeded (socketState 1)
        // and MessageManage now reports no connection. The close type is 2 if the player had
        // finished the game login (m_LoginState 3) and 1 for anything earlier. Closes marked by
        // isInitiativeClose are not reported, and socketState is zeroed so each drop is raised
        // once.
        if (MessageManage.Socket != null && socketState == 1 && !MessageManage.IsConnected)
        {
            if (event_Socket_Close != null && !isInitiativeClose)
            {
                if (m_LoginState == 3)
                    event_Socket_Close(2);
                else
                    event_Socket_Close(1);
            }
            socketState = 0;
        }

        if (event_OnUpdate != null)
            event_OnUpdate();

        OnUpdate();
        // On pads, Escape is forwarded to event_KeyCode and recorded as a user event for
        // Desk.Players[0].
        if(GameSDK.IsPad())
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {

                event_KeyCode(KeyCode.Escape);
                velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0],null, "KeyCode Escape");
               
            }
        }
    }

    /// <summary>
    /// Empty hooks for subclasses. OnStart runs at the end of Start's event dispatch, and OnUpdate
    /// runs once per frame after event_OnUpdate.
    /// </summary>
    public virtual void OnStart()
    {

    }

    public virtual void OnUpdate()
    {

    }

    /// <summary>
    /// Runs every second once OnLoginGame has started it. Time_Server only advances while positive,
    /// and the checks fire on multiples of 50 (GameMatchs.CheckUpdate) and of 60
    /// (Resources.UnloadUnusedAssets). At 300 both run; at 350 only the match check does. While
    /// Time_Server is 0 it never advances, so both checks run on every tick.
    /// </summary>
    void Timer_Onsecond()
    {
        if (Time_Server > 0)
        {
            Time_Server++;
        }
        //计时器扫描判断比赛推送状态,若有新的比赛这个函数将将拉取大厅通知该比赛信息到客户端
        if (Time_Server % 50 == 0)
        {
            GameMatchs.CheckUpdate();
        }
        if (Time_Server % 60 == 0)
        {
            Resources.UnloadUnusedAssets(); 
        }


    }
    /// <summary>
    /// Desk player changes are dropped while disconnected, so subscribers hear about them only
    /// during a live session.
    /// </summary>
    static void OnDeskPlayerChangeInfo(Player p, int type)
    {
        if (!MessageManage.IsConnected)
            return;
        if (event_DeskPlayerChangeInfo != null)
            event_DeskPlayerChangeInfo(p, type);
    }
    /// <summary>
    /// Same connection gate as OnDeskPlayerChangeInfo. DecodeMsg_3_1 and DecodeMsg_3_71 call this
    /// directly with their own type codes.
    /// </summary>
    void OnDeskChange(int type, string errDesc)
    {
        if (!MessageManage.IsConnected)
            return;


        if (event_Desk != null)
            event_Desk(type, errDesc);
    }
    /// <summary>
    /// Decoding runs before event_MessageArrivaled, so subscribers see Room, Desk and GameMatchs
    /// already updated for this message.
    /// </summary>
    void OnDateArrivaled(MessageDate msg)
    {
        DecodeGameMsg(msg);
        if (event_MessageArrivaled != null)
            event_MessageArrivaled(msg);
    }
    void OnSocket_Close(int type)
    {
        if (event_Socket_Close != null)
        {
        }
    }

    /// <summary>
    /// Handles the hall login result from DecodeMsg_1_1: 1 and 2 succeed, 3 and 4 are forced
    /// logouts, and the remaining codes close the socket. On success it records the identity, hands
    /// the token and uid to MessageManage and closes the login socket. event_Login fires next, and
    /// only after it does LoadGameScreen start the game-server connection, so subscribers see the
    /// result before the connection begins.
    /// </summary>
    void OnLogin(int ret, Player p, string desc)
    {



        // Combined with the next block, every result except 1 and 2 ends with m_LoginState 100,
        // while 1 and 2 end with 2, because the success branch overwrites the 100 this line sets
        // for 2.
        if (ret != 1 || ret == 2)
        {
            m_LoginState = 100;
        }

        if (ret == 1 || ret == 2)//登录成功
        {
            m_LoginState = 2;

            MyGameInfo.nick = p.Nick;
            MyGameInfo.token = p.Token;
            MyGameInfo.uid = p.Uid;
            MyGameInfo.head = p.HeadImgName;
            MyGameInfo.IsLogin = true;
            MyGameInfo.sp = p.sp;
            isThirdAccount = string.Empty;

            // Only uids above 10000 get their credentials saved through GameSDK.SavePlayerInfo;
            // lower uids are not stored here.
            if (MyGameInfo.uid > 10000)
                GameSDK.SavePlayerInfo(GameConfig.GameId, MyGameInfo.userid, MyGameInfo.pwd, MyGameInfo.sp);

            // The token and uid are in place in MessageManage before LoadGameScreen starts the
            // game connection.
            MessageManage.SetMessageToken(p.Token);
            MessageManage.SetMessageUid(p.Uid);

            // The login socket is closed as a requested close, so Update will not report it as a
            // drop before the game connection opens.
            CloseSocket();
        }
        else if (ret == 3)//被迫下线
        {
            // For a forced logout, IsKick makes the client answer with SendMsg_1_2; otherwise it
            // simply closes.
            if (IsKick)
            {
                SendMsg_1_2();
            }
            else
                CloseSocket();

        }
        else if (ret == 4)//玩家被迫下线，自动登录
        {
            CloseSocket();

            // Logs in again with the stored credentials after 1 s. The retry is accepted because
            // the check above set m_LoginState to 100, one of the two values Login_server_sp
            // allows.
            Start_SendReLogin(1.0f);

        }
        else if (ret == 5 || ret == 6)
        {
            CloseSocket();
        }
        else if (ret == 7)
        {
            CloseSocket();
        }
        else if (ret == 100)
        {
            CloseSocket();
        }
        if (event_Login != null)
        {

            event_Login(ret, p, desc);
        }
        // On success, the account name and sp are also recorded, and the login event text carries
        // the milliseconds or ticks since Start as measured by GameSDK.GetCurrTime.
        if (ret == 1 || ret == 2)
        {

            LoadGameScreen();

            velnetraTalkingData.Self.SetUserAccount(MyGameInfo.userid, MyGameInfo.sp.ToString());
            velnetraTalkingData.Self.SetUserEvent(UserWant.Login, p, null,"login hall ok costTime " + (GameSDK.GetCurrTime() - AwakeTime));
        }
        else
            velnetraTalkingData.Self.SetUserEvent(UserWant.Login, null, null, "login hall " + ret);
    }

    void OnGetUserInfo_Finish(int Result, string userid, string pwd, string nick, int sp)
    {
        if (event_GetUserInfo_Finish != null)
            event_GetUserInfo_Finish(Result, userid, pwd, nick, sp);
    }

    /// <summary>
    /// Handles the game login result from DecodeMsg_2_1. event_LoginGame fires first, before any
    /// state changes, and a failure then sets m_LoginState to 100. Success sets it to 3 and saves
    /// the account list for uids above 10000. It also starts the keep-alive and per-second timers
    /// and sends a fixed burst of requests whose replies fill Room, GameMatchs, the bag, the red
    /// envelope limits and the player's coins.
    /// </summary>
    void OnLoginGame(int ret, Player logMyinfo)
    {

        if (event_LoginGame != null)
            event_LoginGame(ret, logMyinfo);
        if (ret != 1)
        {
            m_LoginState = 100;
            velnetraTalkingData.Self.SetUserEvent(UserWant.Login, null, null, "login game " + ret);
        }

        if (ret == 1)
        {
            if (MyGameInfo.uid > 10000)
                Account.SaveAccountList(GameConfig.AccountDataPath, AccountList, MyGameInfo);
            m_LoginState = 3;
            logMyinfo.LoginState = 2;
            // One keep-alive goes out immediately, and KeepLive below repeats it every 15 s
            // starting with zero delay, so two are sent almost back to back at login.
            SendMsg_KeepLive();
            // The IsInvoking check stops a second one-second repeat from stacking up on a repeated
            // login.
            if (!IsInvoking("Timer_Onsecond"))
                InvokeRepeating("Timer_Onsecond", 0, 1f);
            SendMsg_2_33(1);
            SendMsg_2_32(1);
            SendMsg_2_10();
            // Types 2, 3 and 4 are the three match lists DecodeMsg_2_20 stores into; it logs other
            // types as undefined.
            for (byte i = 2; i < 5; i++)
                SendMsg_2_20(i);
            SendMsg_2_24();
            SendMsg_2_89();
            SendMsg_2_72(1); //请求道具列表
            SendMsg_6_5();//红包
            SendMsg_2_80(1);
            SendMsg_2_81(1);
            KeepLive();
            SendMsg_3_5(1);
            // The four red envelope lists from the previous session are emptied before new entries
            // arrive.
            Room.Hong.Clear();
            Room.FaHong.Clear();
            Room.YiSHong.Clear();
            Room.DQHong.Clear();
            // Low-balance check, done only while the main game view is inactive. A player with
            // VipInfo qualifies when m_Coin0 + m_Coin2 is at most 1000, and one without when it is
            // below 100; either case sends SendMsg_2_30. Example: no VipInfo with 99 coins sends
            // it and 100 does not, while with VipInfo 1000 still sends it.
            if (!UIManage.Self.GetFrm<uiGameMain>().gameObject.activeSelf)
            {
                if (logMyinfo.VipInfo != null && logMyinfo.m_Coin0 + logMyinfo.m_Coin2 <= 1000)
                {
                    SendMsg_2_30();
                }
                if (logMyinfo.VipInfo == null && logMyinfo.m_Coin0 + logMyinfo.m_Coin2 < 100)
                {
                    SendMsg_2_30();
                }
            }
 
            velnetraTalkingData.Self.SetUserEvent(UserWant.Login, logMyinfo, null, "login game ok");
        }
    }

    public static void OnShowScore(bool boo)
    {
        if (event_Score != null)
            event_Score(boo);
    }

    public static void OnChangeDeskColor(byte type, int index)
    {

        if (event_ChangeDeskColor != null)
            event_ChangeDeskColor(type, index);
    }

    public static void OnGameSoundSet(int type, bool On_Off, float value)
    {
        if (event_SetSound != null)
            event_SetSound(type, On_Off, value);
    }

    void LoadGameScreen()
    {

        StartCoroutine(Load_Level());
    }
    /// <summary>
    /// Waits one frame, converts both packed addresses to strings and starts the asynchronous game
    /// connection. Its callback reaches OnConnectResult with socket index 2, and Update then sends
    /// SendMsg_2_1.
    /// </summary>
    IEnumerator Load_Level()
    {
        yield return 1;
        string[] ipstring = new string[GameIP.Length];
        for (int i = 0; i < GameIP.Length; i++)
        {
            ipstring[i] = GameZXMath.IP2String(GameIP[i]);
        }
        instance.AysncLoginGame(ipstring, GamePort);
    }

    /// <summary>
    /// Closes the JSON socket, then the game socket as a requested close.
    /// </summary>
    void OnApplicationQuit()
    {
        ts.Closed();
        CloseSocket();

    }

    /// <summary>
    /// Marks the start of a round. It leaves settlement, sets the own seat state to 30 and the desk
    /// record state to 0, raises event_GameState(1), and always returns 0.
    /// </summary>
    public static int OnGameStart()
    {
        IsInSuanFen = false;
        IsInGameing = true;
        Desk.macthstat = false;
        GameRun.Self.currDeskData.rec_state = 0;
        Desk.Players[0].State = 30;
        if (event_GameState != null)
            event_GameState(1);
        velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], Room.GetCurrRoomType(), "game begin");
        return 0;
    }

    /// <summary>
    /// Marks settlement. It counts the game and raises event_Prize(2, count) when
    /// GameConfig.Cost_PlayGame is positive. It then sets the own seat state to 10, sends
    /// SendMsg_3_3 with the own uid and raises event_GameState(2). The counter is reset after the
    /// events: with Cost_PlayGame 3, the third game raises event_Prize(2, 3) and PlayGameNum then
    /// returns to 0.
    /// </summary>
    public static int OnGameSuanFen()
    {
        IsInSuanFen = true;
        PlayGameNum++;
        Desk.Players[0].IsReConnect = false;
        if (GameConfig.Cost_PlayGame > 0 && event_Prize != null)
            event_Prize(2, PlayGameNum);

        Desk.Players[0].State = 10;

        SendMsg_3_3(Desk.Players[0].Uid);

        if (event_GameState != null)
            event_GameState(2);
        // With Cost_PlayGame 0 the count is at least 1 after the increment and never equals it, so
        // it keeps growing until a 2/50 reply with opt 2 clears it.
        if (PlayGameNum == GameConfig.Cost_PlayGame)
            PlayGameNum = 0;
        velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], Room.GetCurrRoomType(), "game suanfen");
        return 0;
    }

    //比赛检查
    public static int OnGameOver()
    {
        // Ends a round. When matchType is 0 or 1 and Room.checkCanPlayGame rejects the player for
        // the current room type, it leaves the desk (if seated) and the room, then returns 1
        // without raising event_GameState(3). Otherwise it raises that event and returns 0.
        IsInGameing = false;
        Desk.Players[0].IsReConnect = false;
        if (Room.currRoomInfo.matchType <= 1)
        {
            RoomType roomType = Room.GetCurrRoomType();
            if (!Room.checkCanPlayGame(Desk.Players[0], roomType))
            {
                if (Desk.Deskid > 0)
                    SendMsg_3_1(2, Desk.Deskid, 0);
                SendMsg_2_11(2, roomType.RoomIndex, roomType.RoomId, 0, 0, 0);
                return 1;
            }
        }

        if (event_GameState != null)
            event_GameState(3);

        velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], Room.GetCurrRoomType(), "game over");
        return 0;
    }

    /// <summary>
    /// Same as OnGameOver but without the room eligibility check and the user-event report.
    /// </summary>
    public static int OnGameOver_NoTick()
    {
        IsInGameing = false;
        Desk.Players[0].IsReConnect = false;
        if (event_GameState != null)
            event_GameState(3);

        return 0;
    }
    /// <summary>
    /// Ends settlement. If a leave reply was seen (IsPlayerLeaving), it hides the three other
    /// seats; it then clears the round flags and raises event_GameState(4).
    /// </summary>
    public static void OnSuanFenOver()
    {
        if (IsPlayerLeaving)
        {
            byte i;
            for (i = 1; i < 4; i++)
                uiUserinfo.Self.HideUser(i);
        }
        Desk.Players[0].IsReConnect = false;
        IsInSuanFen = false;
        IsInGameing = false;
        if (event_GameState != null)
            event_GameState(4);
    }

    void OnAddMatinfo(GameMatchInfo match)
    {
        if (event_AddMatinfo != null)
            event_AddMatinfo(match);
    }
    #region  ConnectGameServer
    /// <summary>
    /// Synchronous connect. It tries each address in order with socket index 1 until one connects,
    /// treating an exception as a failed attempt. It then reports the result as socket type 2 and,
    /// if connected, sends SendMsg_2_1.
    /// </summary>
    public void LoginGame(string[] ip, int sport)
    {
        bool connect = false;

        int index = 0;
        int count = ip.Length;
        while (index < count)
        {
            // index moves past this address before the attempt, so an address that throws is not
            // retried.
            MessageManage.SetNewConnect(ip[index], sport, 1);
            index++;
            try
            {
                connect = MessageManage.ConnectServer();
                if (connect)
                    break;
            }
            catch (Exception e)
            {

            }
        }

        if (event_ConnectResult != null)
            event_ConnectResult(connect, 2);
        if (connect)
        {
            SendMsg_2_1(MyGameInfo.token, MyGameInfo.uid, MyGameInfo.sp, GameConfig.GameId, MyGameInfo.userid, MyGameInfo.pwd);
        }
    }

    /// <summary>
    /// The asynchronous path used by Load_Level: no backup address list is passed, and the socket
    /// index is 2, which OnConnectResult maps to gamesocketresult.
    /// </summary>
    public void AysncLoginGame(string[] ip, int sport)
    {

        MessageManage.AsyncConnectLoginServer(ip, null, sport, 2, LoginGameCallback);

    }
    static void LoginGameCallback(clientSocket socket, bool connect)
    {
        OnConnectResult(socket.MyIndex, connect);
    }
    #endregion


    /// <summary>
    /// Both entry points start the same login, and Login_server_md5 does no hashing of its own.
    /// SendMsg_1_1 already treats a 32-character password as a hash and hashes anything shorter.
    /// </summary>
    public static int Login_server(string id, string pw)
    {
        return Login_server_sp(id, pw, string.Empty, GameConfig.GameCurrSP);
    }

    public static int Login_server_md5(string id, string pw)
    {
        return Login_server_sp(id, pw, string.Empty, GameConfig.GameCurrSP);
    }

    /// <summary>
    /// Returns -2 while a login is underway or done (m_LoginState not 0 or 100). Otherwise it
    /// raises event_BeginLogin, sets state 1 and starts IE_AsyncLogin_server_sp, returning 0 at
    /// once. The outcome arrives later through event_ConnectResult and event_Login.
    /// </summary>
    public static int Login_server_sp(string id, string pw, string nick, int sp)
    {
        if (m_LoginState != 0 && m_LoginState != 100)
        {
            return -2;
        }
        if (event_BeginLogin != null)
            event_BeginLogin();
        m_LoginState = 1;

        // The sp passed in is replaced with 0 here, so MyGameInfo.sp and the 1/1 request carry 0
        // on this path.
        sp = 0;

        // Needs instance, so this throws before Awake.
        instance.StartCoroutine(IE_AsyncLogin_server_sp(id, pw, nick, sp));

        return 0;
    }

    /// <summary>
    /// Connects synchronously inside the coroutine, so the frame waits for the attempt. On success
    /// it stores the credentials and sends SendMsg_1_1 directly rather than through Update.
    /// </summary>
    static IEnumerator IE_Login_server_sp(string id, string pw, string nick, int sp)
    {

        bool connect = connectLoginServer();

        if (event_ConnectResult != null)
            event_ConnectResult(connect, 1);

        if (!connect)
            m_LoginState = 100;
        if (connect)
        {
            MyGameInfo.userid = id;
            MyGameInfo.pwd = pw;
            MyGameInfo.sp = sp;
            MyGameInfo.nick = nick;
            m_LoginState = 1;
            SendMsg_1_1(id, pw, nick, sp, GameConfig.GameId, GameConfig.VersionId, (byte)Application.platform);

        }
        yield return 1;
    }

    /// <summary>
    /// Stores the credentials before connecting, so EventConnectResult can build SendMsg_1_1 from
    /// MyGameInfo once the connect result reaches Update. yield return 10 is a plain value, which
    /// Unity treats as waiting one frame.
    /// </summary>
    static IEnumerator IE_AsyncLogin_server_sp(string id, string pw, string nick, int sp)
    {
        //开始连接登录服务器
        MyGameInfo.userid = id;
        MyGameInfo.pwd = pw;
        MyGameInfo.sp = sp;
        MyGameInfo.nick = nick;
        m_LoginState = 1;
        yield return 10;
        AsyncconnectLoginServer(1, LoginConnectCallBack);
    }

    /// <summary>
    /// Same as the coroutine above, without the one-frame wait.
    /// </summary>
    static void ConnectAsyncLogin_server_sp(string id, string pw, string nick, int sp)
    {
        MyGameInfo.userid = id;
        MyGameInfo.pwd = pw;
        MyGameInfo.sp = sp;
        MyGameInfo.nick = nick;
        m_LoginState = 1;
        AsyncconnectLoginServer(1, LoginConnectCallBack);
    }
    /// <summary>
    /// The socket's own index, 1 here, selects the login branch in OnConnectResult.
    /// </summary>
    static void LoginConnectCallBack(clientSocket socket, bool connect)
    {
        OnConnectResult(socket.MyIndex, connect);
    }
    /// <summary>
    /// Runs in Update for each pending connect result and reports it through event_ConnectResult.
    /// On success it sends that socket's first request: SendMsg_1_1 with the stored credentials for
    /// the login socket, or SendMsg_2_1 with the token for the game socket. A failed login connect
    /// sets m_LoginState to 100, so a retry is accepted.
    /// </summary>
    void EventConnectResult(int socktype, bool connect)
    {
        if (socktype == 1)
        {
            if (event_ConnectResult != null)
                event_ConnectResult(connect, 1);
            if (!connect)
                m_LoginState = 100;
            if (connect)
            {
                SendMsg_1_1(MyGameInfo.userid, MyGameInfo.pwd, MyGameInfo.nick, MyGameInfo.sp, GameConfig.GameId, GameConfig.VersionId, (byte)Application.platform);

            }
        }
        else if (socktype == 2)
        {
            if (event_ConnectResult != null)
                event_ConnectResult(connect, 2);
            if (connect)
            {
                // SendMsg_2_1 returns -3 unless OnLogin has set m_LoginState to 2, so a game
                // connect made before the hall login sends nothing.
                SendMsg_2_1(MyGameInfo.token, MyGameInfo.uid, MyGameInfo.sp, GameConfig.GameId, MyGameInfo.userid, MyGameInfo.pwd);
            }
        }
    }

    /// <summary>
    /// Records the outcome for Update instead of acting on it. A connect sets socketState 1 and a
    /// failure sets 0, and isInitiativeClose is cleared for the new connection. The socket type
    /// picks which result field gets 1 (success) or 2 (failure); other types only change
    /// socketState.
    /// </summary>
    static void OnConnectResult(int socktype, bool connect)
    {
        if (connect)
            socketState = 1;
        else
            socketState = 0;
        isInitiativeClose = false;
        if (socktype == 1)
        {
            if (connect)
                instance.loginsocketresult = 1;
            else
                instance.loginsocketresult = 2;
        }
        else if (socktype == 2)
        {
            if (connect)
                instance.gamesocketresult = 1;
            else
                instance.gamesocketresult = 2;
        }
    }

    /// <summary>
    /// Port 4002 is fixed, and LoginIPBak is passed as the alternative address.
    /// </summary>
    static bool connectLoginServer()
    {
        return MessageManage.connectLoginServer(GameConfig.LoginIP, GameConfig.LoginIPBak, 4002);
    }

    static void AsyncconnectLoginServer(int socketindex, CallBack_Socket_ConnectResult result)
    {
        MessageManage.AsyncConnectLoginServer(GameConfig.LoginIP, GameConfig.LoginIPBak, 4002, socketindex, result);
    }
    #region  enterRoom
    /// <summary>
    /// The first branch is empty, so the request is always sent with match type and bsIndex 0, and
    /// the method always returns 0.
    /// </summary>
    public static int applyEnterRoom(byte opt, int roomIndex, int roomID, byte ismatch)
    {
        if (opt == 1 && ismatch == 1)
        {
        }
        SendMsg_2_11(opt, roomIndex, roomID, ismatch, 0, 0);
        return 0;
    }

    /// <summary>
    /// Captures the credentials in MyGameInfo at the time of the call. The login itself starts
    /// after t seconds and still goes through Login_server_sp's state check.
    /// </summary>
    public static void Start_SendReLogin(float t)
    {
        instance.StartCoroutine(instance.DelaySendReLogin(MyGameInfo.userid, MyGameInfo.pwd, MyGameInfo.nick, MyGameInfo.sp, t));
    }
    IEnumerator DelaySendReLogin(string id, string pw, string nick, int sp, float delTime)
    {
        yield return new WaitForSeconds(delTime);
        Login_server_sp(id, pw, nick, sp);
    }
    #endregion
    /// <summary>
    /// Named wrapper so InvokeRepeating can call the keep-alive by method name.
    /// </summary>
    void SendKeepLive()
    {
        SendMsg_KeepLive();

    }



    /// <summary>
    /// InvokeRepeating calls SendKeepLive at once and then every 15 s. The IsInvoking check keeps a
    /// second login from starting a parallel repeat.
    /// </summary>
    void KeepLive()
    {
        if (!IsInvoking("SendKeepLive"))
            InvokeRepeating("SendKeepLive", 0, 15.0f);
    }
    /// <summary>
    /// Prefixes the URL with one entry of GameConfig.URLSP_Head, chosen by a random 0 to 99 modulo
    /// the array length. With 3 prefixes, 47 % 3 = 2 picks the third; index 0 gets 34 of the 100
    /// values and the others 33. An empty array makes the modulo throw DivideByZeroException.
    /// </summary>
    public static void WWWLoadRes(string url, object savedate, Event_WWW_LoadFinish evt)
    {
        string[] SP_HeadString = GameConfig.URLSP_Head;
        int rnd = UnityEngine.Random.Range(0, 100);
        int rndindex = rnd % SP_HeadString.Length;
        url = SP_HeadString[rndindex] + url;
        instance.StartCoroutine(instance.Download(url, savedate, evt));

    }
    /// <summary>
    /// Waits for the request to finish and always calls evt with ret 0, so the callback must read
    /// success or failure from the WWW object itself.
    /// </summary>
    IEnumerator Download(string url, object savedate, Event_WWW_LoadFinish evt)
    {
        int ret = 0;//网络连接失败
        WWW www = new WWW(url);

        yield return www;

        if (evt != null)
            evt(ret, savedate, www);
    }


    /// <summary>
    /// Together these mark the close as requested: socketState 0 and isInitiativeClose true keep
    /// Update's drop check from raising event_Socket_Close.
    /// </summary>
    public static void CloseSocket()
    {
        socketState = 0;
        isInitiativeClose = true;
        MessageManage.CloseSocket();
    }

    /// <summary>
    /// Finds credentials and starts the login. A web player asks the page through Getuinfo and
    /// continues in WebLogin_Callback. Elsewhere the sources are tried in order: external start
    /// arguments (type 1), the account file at GameConfig.AccountDataPath, then local storage (type
    /// 2). Only type 2 is reported through OnGetUserInfo_Finish. Found credentials log in unless
    /// GameConfig.Test_ShowLogin is set; if none are found, automatic registration starts.
    /// </summary>
    void GetStartArg()
    {
        bool retBool = false;//whether login
        if (GameSDK.IsWebPlayer())
        {
            Application.ExternalCall("Getuinfo", gameObject.name, "WebLogin_Callback");
        }
        else
        {
            string userid = string.Empty;
            string pwd = string.Empty;
            string nick = string.Empty;
            int sp = 0;
            int GameID = GameConfig.GameId;
            int type = 0;//0无自动注册 1 启动参数登录 2 记住的用户密码登录

            retBool = GetUserInfo_FromExternal(ref userid, ref pwd, ref nick, ref sp, ref GameID);
            if (retBool)
                type = 1;
            else
            {
                if (!GameSDK.IsWebPlayer() && !retBool)
                    retBool = Account.GetUserInfoFromPubpath_Local(GameConfig.AccountDataPath, ref AccountList,
                        ref userid, ref pwd, ref nick, ref sp, ref GameID);
                if (!retBool)
                    retBool = GetUserInfoFrom_Local(ref userid, ref pwd, ref nick, ref sp);
                if (retBool)
                    type = 2;
            }

            if (type == 2)
            {
                OnGetUserInfo_Finish(type, userid, pwd, nick, sp);
            }

            if (retBool)
            {
                if (!GameConfig.Test_ShowLogin)
                {
                    Login_server_sp(userid, pwd, nick, sp);
                }
            }
            else
            {
                //试玩自动注册逻辑

                if (event_BeginAutoReg != null)
                    event_BeginAutoReg(0, 0);
                // The outcome comes back in autoRegestCallback.
                Regest.Auto_Regest(this, autoRegestCallback);
            }
        }
    }
    /// <summary>
    /// result 0 means registration succeeded and opens the login form prefilled with the new id and
    /// password; any other value only records a failed user event.
    /// </summary>
    void autoRegestCallback(Reg_Type regtype, int result, string userid, string pwd, int sp, string desc)
    {
        if (event_EndAutoReg != null)
            event_EndAutoReg(result, 0);
        if (result == 0)
        {
            UIManage.Self.GetFrm<UIFrmLogin>().Show(userid, pwd);
            velnetraTalkingData.Self.SetUserEvent(UserWant.Regist, null, null, "Regist ok");
        }
        else
            velnetraTalkingData.Self.SetUserEvent(UserWant.Regist, null, null, "Regist err");
    }

    bool GetUserInfo_FromExternal(ref string userid, ref string pwd, ref string nick, ref int sp, ref int gameid)
    {
        return Account.GetUserInfo_FromExternal(ref userid, ref pwd, ref nick, ref sp, ref gameid);
    }
    /// <summary>
    /// Parses the page's reply, which needs exactly five newline-separated fields: userid, nick,
    /// sp, an unused field and the head image URL. With sp 0 the second field is the password and
    /// the nick stays empty. With another sp the password is built from the userid and sp, and the
    /// nick is prefixed with sp. Any other field count falls back to local storage, and result 1
    /// triggers the login.
    /// </summary>
    void WebLogin_Callback(string msg)
    {
        string userid = string.Empty;
        string pwd = string.Empty;
        string nick = string.Empty;
        int sp = 0;
        int result = 0;

        string[] strList = msg.Split('\n');
        if (strList.Length == 5)
        {
            userid = strList[0];
            nick = strList[1];
            // int.Parse throws on a non-numeric sp field, ending the callback before any login.
            sp = int.Parse(strList[2]);
            SpMyHeadURL = strList[4];
            if (sp == 0)
            {
                pwd = nick;
                nick = string.Empty;
            }
            else
            {
                pwd = userid;
                // Pads the userid with '0' up to 6 characters, then appends sp. Example: userid
                // "abc" with sp 7 becomes "abc000", then "abc0007", and the nick becomes "7" +
                // nick. A userid of 6 or more characters gets no padding.
                for (int i = pwd.Length; i < 6; i++)
                    pwd += "0";
                pwd += sp;
                nick = sp + nick;
            }
            result = 1; //需要登录HALLSERVER
        }
        else
        {
            bool re = GetUserInfoFrom_Local(ref userid, ref pwd, ref nick, ref sp);
            if (re)
                result = 1; //需要登录HALLSERVER
        }

        OnGetUserInfo_Finish(result, userid, pwd, nick, sp);
        if (result == 1)
            Login_server_sp(userid, pwd, nick, sp);
    }

    bool GetUserInfoFrom_Local(ref string userid, ref string pwd, ref string nick, ref int sp)
    {
        return Account.GetUserInfoFrom_Local(ref userid, ref pwd, ref nick, ref sp);
    }

    /// <summary>
    /// Uses the same source order as GetStartArg but does not log in. On a web player it only asks
    /// the page and returns false; the credentials arrive later in WebLogin_Callback, which logs in
    /// by itself.
    /// </summary>
    public bool GetAccountInfo_Local(ref string userid, ref string pwd, ref string nick, ref int sp)
    {
        bool retBool = false;//whether login
        if (GameSDK.IsWebPlayer())
        {
            Application.ExternalCall("Getuinfo", gameObject.name, "WebLogin_Callback");
        }
        else
        {
            int GameID = GameConfig.GameId;
            retBool = GetUserInfo_FromExternal(ref userid, ref pwd, ref nick, ref sp, ref GameID);
            if (!retBool)
                retBool = Account.GetUserInfoFromPubpath_Local(GameConfig.AccountDataPath, ref AccountList,
                    ref userid, ref pwd, ref nick, ref sp, ref GameID);
            if (!retBool)
                retBool = GetUserInfoFrom_Local(ref userid, ref pwd, ref nick, ref sp);
        }
        return retBool;
    }
    #region 消息解析
    /// <summary>
    /// Routes each binary message by command and sub-command to its decoder. Only the 1/1 decoder
    /// returns something other than 0 (the login result byte). Unknown pairs and the empty cases
    /// are ignored without reading the payload.
    /// </summary>
    int DecodeGameMsg(MessageDate Msg)
    {
        int retval = 0;
        switch (Msg.MessageCmd)
        {
            case 1:
                switch (Msg.MessageSCmd)
                {
                    case 1:
                        retval = DecodeMsg_1_1(Msg);
                        break;
                    case 2:
                        DecodeMsg_1_2(Msg);
                        break;
                }
                break;
            case 2:
                switch (Msg.MessageSCmd)
                {
                    case 1:
                        retval = DecodeMsg_2_1(Msg);
                        break;
                    case 2:
                        retval = DecodeMsg_2_2(Msg);
                        break;
                    case 10:
                        retval = DecodeMsg_2_10(Msg);
                        break;
                    case 11:
                        retval = DecodeMsg_2_11(Msg);
                        break;
                    case 12:
                        retval = DecodeMsg_2_12(Msg);
                        break;
                    case 13:
                        retval = DecodeMsg_2_13(Msg);
                        break;
                    case 14:
                        retval = DecodeMsg_2_14(Msg);
                        break;
                    case 20:
                        retval = DecodeMsg_2_20(Msg);
                        break;
                    case 21:
                        retval = DecodeMsg_2_21(Msg);
                        break;
                    case 22:
                        retval = DecodeMsg_2_22(Msg);
                        break;
                    case 23:
                        retval = DecodeMsg_2_23(Msg);
                        break;
                    case 24:
                        retval = DecodeMsg_2_24(Msg);
                        break;
                    case 25:
                        retval = DecodeMsg_2_25(Msg);
                        break;
                    case 26:
                        retval = DecodeMsg_2_26(Msg);
                        break;
                    case 27:
                        break;
                    case 30:
                        retval = DecodeMsg_2_30(Msg);
                        break;
                    case 31:
                        retval = DecodeMsg_2_31(Msg);
                        break;
                    case 32:
                        retval = DecodeMsg_2_32(Msg);
                        break;
                    case 33:
                        retval = DecodeMsg_2_33(Msg);
                        break;
                    case 50:
                        retval = DecodeMsg_2_50(Msg);
                        break;
                    case 60:
                        retval = DecodeMsg_2_60(Msg);
                        break;
                    case 72:
                        retval = DecodeMsg_2_72(Msg);
                        break;
                    case 73:
                        retval = DecodeMsg_2_73(Msg);
                        break;
                    case 74:
                        retval = DecodeMsg_2_74(Msg);
                        break;
                    case 75:
                        retval = DecodeMsg_2_75(Msg);
                        break;
                    case 76:
                        retval = DecodeMsg_2_76(Msg);
                        break;
                    case 77:
                        retval = DecodeMsg_2_77(Msg);
                        break;
                    case 81:
                        retval = DecodeMsg_2_81(Msg);
                        break;
                    case 89:
                        retval = DecodeMsg_2_89(Msg);
                        break;
                    case 90:
                        retval = DecodeMsg_2_90(Msg);
                        break;
                    case 99:
                        retval = DecodeMsg_2_99(Msg);
                        break;
                    default:
                        break;
                }
                break;
            case 3:
                switch (Msg.MessageSCmd)
                {
                    case 1:
                        retval = DecodeMsg_3_1(Msg);
                        break;
                    case 3:
                        retval = DecodeMsg_3_3(Msg);
                        break;
                    case 5:
                        retval = DecodeMsg_3_5(Msg);
                        break;
                    case 6:
                        retval = DecodeMsg_3_6(Msg);
                        break;
                    case 7:
                        retval = DecodeMsg_3_7(Msg);
                        break;
                    case 10:
                        retval = DecodeMsg_3_10(Msg);
                        break;
                    case 11:
                        retval = DecodeMsg_3_11(Msg);
                        break;
                    case 20:
                        break;
                    case 21:
                        break;
                    case 70:
                        retval = DecodeMsg_3_70(Msg);
                        break;
                    case 71:
                        retval = DecodeMsg_3_71(Msg);
                        break;
                    default:
                        break;
                }
                break;
            case 4:
                switch (Msg.MessageSCmd)
                {
                    case 1: retval = DecodeMsg_4_1(Msg); break;
                }
                break;

			case 6:
				switch (Msg.MessageSCmd)
				{
				case 1: retval = DecodeMsg_6_1(Msg); break;
				case 2: retval = DecodeMsg_6_2(Msg); break;
				case 3: retval = DecodeMsg_6_3(Msg); break;
				case 4: retval = DecodeMsg_6_4(Msg); break;
				case 5: retval = DecodeMsg_6_5(Msg); break;
				case 20: retval = DecodeMsg_6_20(Msg); break;
				case 30: retval = DecodeMsg_6_30(Msg); break;
				default: break;

				}
				break;
            // Reply to the keep-alive sent by SendMsg_KeepLive: the first int is skipped and the
            // second replaces Time_Server.
            case 100:
                switch (Msg.MessageSCmd)
                {
                    case 1:
                        Msg.ReadInt32();
                        Time_Server = Msg.ReadInt32();
                        break;
                }
                break;
            default:
                break;
        }
        return retval;
    }

    /// <summary>
    /// Thin wrappers so the static SendMsg_ methods share MessageManage's framing. SendMessage
    /// returns MessageManage's result code, and several senders pass it back to their callers.
    /// </summary>
    static int SendMessage(MessageDate msg)
    {
        return MessageManage.SendMessage(msg);
    }

    static void InitMessageHead(MessageDate Msg, ushort cmd, ushort scmd)
    {
        MessageManage.InitMessageHead(Msg, cmd, scmd);
    }

    /// <summary>
    /// Reads one seat's record from a fixed layout starting at startIndex and returns the bytes
    /// used, always 122. The layout is: site byte, 4 skipped bytes, state, uid, 32-byte UTF-8 nick,
    /// head, sex byte, VIP level, chat level and player type. Then come four 8-byte coin values,
    /// win and loss counts, another coin value, IP, two single bytes, two shorts and two trailing
    /// bytes. DecodeMsg_3_3 relies on that size. BitConverter reads in the machine's byte order.
    /// </summary>
    public static int Bytes2PlayerInfo(byte[] data, int startIndex, Player player)
    {
        int curindex = startIndex;
        player.Siteid = data[curindex]; curindex++;
        curindex += 4;
        player.State = BitConverter.ToInt32(data, curindex); curindex += 4;
        player.m_Uid = BitConverter.ToInt32(data, curindex); curindex += 4;
        // The whole 32-byte field is decoded, so any zero padding stays in Nick as '\0'
        // characters.
        player.Nick = System.Text.Encoding.UTF8.GetString(data, curindex, 32); curindex += 32;
        player.TouX = BitConverter.ToInt32(data, curindex); curindex += 4;
        player.Usex = data[curindex]; curindex++;
        player.VipLevel = BitConverter.ToInt32(data, curindex); curindex += 4;
        player.chatLevel = BitConverter.ToInt32(data, curindex); curindex += 4;
        player.playerType = BitConverter.ToInt32(data, curindex); curindex += 4;
        player.m_Coin0 = BitConverter.ToInt64(data, curindex); curindex += 8;
        player.m_Coin5 = BitConverter.ToInt64(data, curindex); curindex += 8;
        player.m_Coin3 = BitConverter.ToInt64(data, curindex); curindex += 8;
        player.m_Coin6 = BitConverter.ToInt64(data, curindex); curindex += 8;
        player.GameWinNum = BitConverter.ToInt32(data, curindex); curindex += 4;
        player.GameLoseNum = BitConverter.ToInt32(data, curindex); curindex += 4;
        player.m_Coin7 = BitConverter.ToInt64(data, curindex); curindex += 8;
        player.Ip = BitConverter.ToInt32(data, curindex); curindex += 4;
        player.PlatformType = data[curindex]; curindex++;
        player.JiabeiNum = data[curindex]; curindex++;
        player.MotoringID = BitConverter.ToInt16(data, curindex); curindex += 2;
        // A head id of 0 or less leaves Newhead empty; a positive one is stored as its decimal
        // text.
        int newttouxiang = BitConverter.ToInt16(data, curindex); curindex += 2;
        if (newttouxiang > 0)
        {
            player.Newhead = newttouxiang.ToString();
        }
        else
        {
            player.Newhead = string.Empty;
        }
        player.JinYan = data[curindex];
        curindex++;
        // Reserved byte, counted so the record size stays 122.
        curindex++;//占位
        return curindex - startIndex;
    }
    #region  发送消息

    public static int SendMsg_1_1(string uname, string pwd, int sp)
    {

        return SendMsg_1_1(uname, pwd, string.Empty, sp, GameConfig.GameId, GameConfig.VersionId, (byte)Application.platform);
    }
    /// <summary>
    /// Builds the hall login request in fixed-size slots: the lowercased name (32 bytes), the
    /// password hash (32), sp (2) and the nick cut to 31 bytes in a 32-byte slot. Then come a zero
    /// byte, game id and version (4 each), a constant byte 2, GameConfig.Matchflag, a login-way
    /// short, a 4-byte third-party flag and the device id in a 50-byte slot, 165 bytes in all.
    /// Names or passwords over 32 characters return -1 or -2 before anything is sent.
    /// </summary>
    public static int SendMsg_1_1(string uname, string pwd, string nick, int sp, int GameId, int VersionId, byte platform)
    {
        MessageDate Msg = new MessageDate();
        string pwdmd5;
        int sIndex = 0;
        int NickLength;
        int uType = 0;
        if (uname.Length > 32)
        {
            return -1;
        }
        if (pwd.Length > 32)
        {
            return -2;
        }

        InitMessageHead(Msg, 1, 1);
        uname = uname.ToLower();
        byte[] data = System.Text.Encoding.UTF8.GetBytes(uname);

        System.Array.Copy(data, 0, Msg.MessageValue, sIndex, data.Length);
        sIndex += 32;
        // A 32-character password is taken to be an existing hash and sent as is; anything shorter
        // is first hashed with MessageDate.JalrevexPwdMd5.
        if (pwd.Length == 32)
            pwdmd5 = pwd;
        else
            pwdmd5 = MessageDate.JalrevexPwdMd5(pwd);
        data = System.Text.Encoding.UTF8.GetBytes(pwdmd5);
        System.Array.Copy(data, 0, Msg.MessageValue, sIndex, data.Length);
        sIndex += 32;
        GameZXMath.Short16ToBytes((short)sp, Msg.MessageValue, sIndex);
        sIndex += 2;
        data = System.Text.Encoding.UTF8.GetBytes(nick);
        NickLength = data.Length;
        // Keeps at least one zero byte at the end of the 32-byte nick slot.
        if (NickLength > 31)
            NickLength = 31;
        System.Array.Copy(data, 0, Msg.MessageValue, sIndex, NickLength);
        sIndex += 32;
        Msg.MessageValue[sIndex] = 0;
        sIndex += 1;
        GameZXMath.Int32ToBytes(GameId, Msg.MessageValue, sIndex);
        sIndex += 4;
        GameZXMath.Int32ToBytes(VersionId, Msg.MessageValue, sIndex);
        sIndex += 4;
        // The platform parameter is not written; this byte is always 2.
        Msg.MessageValue[sIndex] = 2;
        sIndex += 1;

        Msg.MessageValue[sIndex] = (byte)GameConfig.Matchflag;
        sIndex += 1;
        // (GameId << 2) + 13 goes through ToString and short.Parse, so a value above 32767 throws
        // OverflowException. GameId 5 gives 20 + 13 = 33.
        GameZXMath.Short16ToBytes(short.Parse(((GameConfig.GameId << 2) + 13).ToString()), Msg.MessageValue, sIndex); //登录方式  （web或者webapp）
        sIndex += 2;
        // uType is always 0 here.
        GameZXMath.Int32ToBytes(uType, Msg.MessageValue, sIndex); //是否第三方
        sIndex += 4;
        data = System.Text.Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier);
        System.Array.Copy(data, 0, Msg.MessageValue, sIndex, data.Length);
        sIndex += 50;
        // The size is the slot total, 165, not the length of the text written.
        Msg.MessageSize = (ushort)sIndex;
        SendMessage(Msg);
        velnetraTalkingData.Self.SetUserEvent(UserWant.Login, null, null, "loginhall begin");
        return 0;
    }
    /// <summary>
    /// One-byte reply (value 1) that OnLogin sends when a forced logout arrives and IsKick is set.
    /// </summary>
    public static int SendMsg_1_2()
    {
        MessageDate Msg = new MessageDate();
        int sIndex = 0;
        InitMessageHead(Msg, 1, 2);
        Msg.MessageValue[sIndex] = 1;
        sIndex += 1;
        Msg.MessageSize = (ushort)sIndex;
        SendMessage(Msg);
        return 0;
    }

    /// <summary>
    /// Game login request: sp, game id, the lowercased name in a 32-byte slot, the password hash in
    /// 32, mode byte 3, three zero bytes, the platform byte and the version, 81 bytes in all.
    /// Returns -1 or -2 for names or passwords over 32 characters, and -3 unless the hall login has
    /// set m_LoginState to 2.
    /// </summary>
    public static int SendMsg_2_1(int token, int uid, int sp, int gameid, string uname, string pwd)
    {
        MessageDate Msg = new MessageDate();
        string pwdmd5;
        int sIndex = 0;

        byte[] data;

        if (uname.Length > 32)
        {
            return -1;
        }
        if (pwd.Length > 32)
        {
            return -2;
        }
        if (m_LoginState != 2)
        {
            return -3;
        }
        InitMessageHead(Msg, 2, 1);
        GameZXMath.Int32ToBytes(sp, Msg.MessageValue, sIndex);
        sIndex += 4;
        GameZXMath.Int32ToBytes(gameid, Msg.MessageValue, sIndex);
        sIndex += 4;
        uname = uname.ToLower();
        data = System.Text.Encoding.UTF8.GetBytes(uname);
        System.Array.Copy(data, 0, Msg.MessageValue, sIndex, data.Length);
        // When the name fills all 32 bytes, this terminator lands on the first password byte and
        // is overwritten by the hash copied next.
        Msg.MessageValue[sIndex + data.Length] = 0;
        sIndex += 32;
        if (pwd.Length == 32)
            pwdmd5 = pwd;
        else
            pwdmd5 = MessageDate.JalrevexPwdMd5(pwd);
        data = System.Text.Encoding.UTF8.GetBytes(pwdmd5);
        System.Array.Copy(data, 0, Msg.MessageValue, sIndex, data.Length);
        sIndex += 32;

        //Model
        Msg.MessageValue[sIndex] = 3;
        sIndex += 1;


        Msg.MessageValue[sIndex] = 0;
        sIndex += 1;
        Msg.MessageValue[sIndex] = 0;
        sIndex += 1;
        Msg.MessageValue[sIndex] = 0;
        sIndex += 1;
        //Platform
        Msg.MessageValue[sIndex] = (byte)Application.platform;
        sIndex += 1;
        GameZXMath.Int32ToBytes(GameConfig.VersionId, Msg.MessageValue, sIndex);
        sIndex += 4;
        Msg.MessageSize = (ushort)sIndex;
        SendMessage(Msg);
        return 0;
    }


    /// <summary>
    /// From here on most senders append with Msg.WriteDate instead of placing bytes at fixed
    /// offsets, so the order of the writes is the payload layout.
    /// </summary>
    public static int SendMsg_2_3(byte opt, int val)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 3);
        Msg.WriteDate(opt);
        Msg.WriteDate(val);
        SendMessage(Msg);
        return 0;

    }
    #endregion
    #region  version5
    /// <summary>
    /// Room list request; DecodeMsg_2_10 decodes the reply.
    /// </summary>
    public static int SendMsg_2_10()
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 10);
        Msg.MessageValue[0] = 1;
        Msg.MessageSize = 1;
        SendMessage(Msg);
        return 0;
    }
    public static int SendMsg_2_11(byte opt, int roomIndex, int roomId, byte isMatch, byte matchtype, int bsIndex)
    {
        return SendMsg_2_11(opt, roomIndex, roomId, isMatch, matchtype, bsIndex, 0, 0);
    }
    /// <summary>
    /// Before entering a room (opt 1), it leaves the current desk unless the target room index is
    /// 3, then leaves the current room by sending an opt 2 request for it. Before leaving (opt 2),
    /// it also leaves the desk, again except for room index 3. Only then is this request sent, and
    /// MessageManage's result is returned.
    /// </summary>
    public static int SendMsg_2_11(byte opt, int roomIndex, int roomId, byte isMatch, byte matchtype, int bsIndex, byte createflag, int pwd)
    {
        if (opt == 1)
        {
            if (Desk.IsInDesk()&&(roomIndex!=3))
            {
                SendMsg_3_1(2, Desk.Deskid, 0);
            }
            if (Room.currRoomInfo.roomIndex != -1)
            {
                //退出之前的房间
                SendMsg_2_11(2, Room.currRoomInfo.roomIndex, 0, 0, 0, 0);
            }
        }

        if (opt == 2 && Desk.IsInDesk()&&(roomIndex!=3))
        {
            SendMsg_3_1(2, Desk.Deskid, 0);
        }
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 11);
        //创建房间选择是否匹配房间
        Msg.WriteDate(opt);
        Msg.WriteDate(roomIndex);
        Msg.WriteDate(roomId);
        Msg.WriteDate(isMatch);
        Msg.WriteDate(matchtype);
        Msg.WriteDate(bsIndex);
        Msg.WriteDate(createflag);
        Msg.WriteDate(pwd);

        return SendMessage(Msg);
    }
    /// <summary>
    /// 方便调试是否跳场
    /// </summary>
    public static int SendMsg_2_11_test(byte opt, int roomIndex, int roomId, byte isMatch, byte matchtype, int bsIndex, byte createflag, int pwd)
    {
        // Unlike SendMsg_2_11, this leaves the desk for every room index, including 3; the match
        // looked up here is not used to build the request.
        GameMatchInfo matchInfo = GameMatchs.GetCurrRoomMatch();
        if (opt == 1)
        {

            if (Desk.IsInDesk())
            {
                SendMsg_3_1(2, Desk.Deskid, 0);
            }
            if (Room.currRoomInfo.roomIndex != -1)
            {
                //退出之前的房间
                SendMsg_2_11(2, Room.currRoomInfo.roomIndex, 0, 0, 0, 0);
            }
        }

        if (opt == 2 && Desk.IsInDesk())
        {
            SendMsg_3_1(2, Desk.Deskid, 0);
        }

        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 11);
        //创建房间选择是否匹配房间
        Msg.WriteDate(opt);
        Msg.WriteDate(roomIndex);
        Msg.WriteDate(roomId);
        Msg.WriteDate(isMatch);
        Msg.WriteDate(matchtype);
        Msg.WriteDate(bsIndex);
        Msg.WriteDate(createflag);
        Msg.WriteDate(pwd);

        return SendMessage(Msg);
    }
    //房间信息
    public static int SendMsg_2_12(int roomIndex)
    {
        // Description request for one room. DecodeMsg_2_10 sends it for every listed room, and
        // DecodeMsg_2_12 stores the reply.
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 12);
        Msg.WriteDate(roomIndex);
        SendMessage(Msg);
        return 0;
    }

    /// <summary>
    /// Unlike its neighbours, this sends through MessageManage directly and returns nothing.
    /// </summary>
    public static void SendMsg_2_13(int pwd, byte opt)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 13);
        Msg.WriteDate(pwd);
        Msg.WriteDate(opt);
        MessageManage.SendMessage(Msg);
    }

    public static int SendMsg_2_14(byte type)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 14);
        Msg.WriteDate(type);
        SendMessage(Msg);
        return 0;
    }
    #endregion
    #region  match
    /// <summary>
    /// Match list request for one match type; OnLoginGame sends it for types 2, 3 and 4.
    /// </summary>
    public static int SendMsg_2_20(byte type)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 20);
        Msg.WriteDate(type);
        return SendMessage(Msg);
    }
    /// <summary>
    /// Detail request for one match. DecodeMsg_2_20 and DecodeMsg_2_26 send it, and DecodeMsg_2_21
    /// decodes the 2/21 reply.
    /// </summary>
    public static int SendMsg_2_21(byte matchType, int bsIndex, int Matchid)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 21);
        Msg.WriteDate(matchType);
        Msg.WriteDate(bsIndex);
        Msg.WriteDate(Matchid);
        return SendMessage(Msg);
    }
    public static int SendMsg_2_22(byte matchType, int bsIndex)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 22);
        Msg.WriteDate(matchType);
        Msg.WriteDate(bsIndex);
        return SendMessage(Msg);
    }
    /// <summary>
    /// opt 1 is registration, per DecodeMsg_2_23's comment; DecodeMsg_2_11 sends it with KouFei -1.
    /// </summary>
    public static int SendMsg_2_23(byte opt, byte matchType, int bsIndex, int Matchid, int KouFei)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 23);
        Msg.WriteDate(opt);
        Msg.WriteDate(matchType);
        Msg.WriteDate(bsIndex);
        Msg.WriteDate(Matchid);
        Msg.WriteDate(KouFei);
        return SendMessage(Msg);
    }
    public static int SendMsg_2_24()
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 24);
        Msg.WriteDate((byte)1);
        return SendMessage(Msg);
    }
    public static int SendMsg_2_25(byte opt, int roomIndex, byte matchType, int bsIndex, int matchID)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 25);
        Msg.WriteDate(opt);
        Msg.WriteDate(roomIndex);
        Msg.WriteDate(matchType);
        Msg.WriteDate(bsIndex);
        Msg.WriteDate(matchID);
        return SendMessage(Msg);
    }
    #endregion


    /// <summary>
    /// Sends opt 1 with a zero amount. OnLoginGame, DecodeMsg_3_5 and DecodeMsg_3_7 send it when
    /// the player's coins are low.
    /// </summary>
    public static int SendMsg_2_30()
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 30);
        Msg.WriteDate((byte)1);
        Msg.WriteDate((long)0);
        return SendMessage(Msg);
    }

    /// <summary>
    /// Both hashes go in fixed 32-byte fields, whatever the string length.
    /// </summary>
    public static int SendMsg_2_31(byte opt, string pwd_md5, string new_pwd_md5, long val)
    {

        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 31);
        Msg.WriteDate(opt);
        Msg.WriteDate(pwd_md5, 32);

        Msg.WriteDate(new_pwd_md5, 32);

        Msg.WriteDate(val);
        return SendMessage(Msg);

    }

    public static int SendMsg_2_32(byte opt)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 32);
        Msg.WriteDate(opt);
        return SendMessage(Msg);
    }
    public static int SendMsg_2_33(byte opt)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 33);
        Msg.WriteDate(opt);
        return SendMessage(Msg);
    }
    #region version5.2

    public static int SendMsg_2_50(byte opt)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 50);
        Msg.WriteDate(opt);
        return SendMessage(Msg);
    }
    #endregion
    #region version 6.0 成就系统
    public static int SendMsg_2_60(byte opt, int uid, byte siteid)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 60);
        Msg.WriteDate(opt);
        Msg.WriteDate(uid);
        Msg.WriteDate(siteid);
        return SendMessage(Msg);
    }

    #endregion

    #region 话费兑换-------------------------
    public static int SendMsg_2_72(byte opt)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 72);
        Msg.WriteDate(opt);
        return SendMessage(Msg);
    }
    public static int SendMsg_2_73(byte opt)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 73);
        Msg.WriteDate(opt);
        return SendMessage(Msg);
    }
    public static int SendMsg_2_80(byte opt)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 80);
        Msg.WriteDate(opt);
        return SendMessage(Msg);
    }
    public static int SendMsg_2_81(byte opt)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 81);
        Msg.WriteDate(opt);
        return SendMessage(Msg);
    }
    public static int SendMsg_2_88(byte matchType, int bsIndex)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 88);
        Msg.WriteDate(matchType);
        Msg.WriteDate(bsIndex);
        return SendMessage(Msg);
    }
    /// <summary>
    /// The literal 3 is an int, so this uses the same WriteDate overload as the int arguments
    /// elsewhere, not the one chosen by casts like (byte)1.
    /// </summary>
    public static int SendMsg_2_89()
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 89);
        Msg.WriteDate(3);
        return SendMessage(Msg);
    }
    public static int SendMsg_2_90(int site, int u_id)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 90);
        Msg.WriteDate(site);
        Msg.WriteDate(u_id);
        return SendMessage(Msg);
    }
    public static int SendMsg_2_91(int type)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 91);
        // type is cut to its low byte.
        Msg.WriteDate((byte)type);

        SendMessage(Msg);
        return 0;
    }
    /// <summary>
    /// The chat text is written as a length prefix holding the UTF-8 byte count, followed by those
    /// bytes, so non-ASCII text is sized by bytes.
    /// </summary>
    public static int SendMsg_2_74(int itemid, int num, byte usetype, int usetarget, int targetSite, string chatmsg)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 74);
        Msg.WriteDate(itemid);
        Msg.WriteDate(num);
        Msg.WriteDate(usetype);
        Msg.WriteDate(usetarget);
        Msg.WriteDate(targetSite);
        byte[] chatmsgb = System.Text.Encoding.UTF8.GetBytes(chatmsg);
        Msg.WriteDate(chatmsgb.Length);
        Msg.WriteDate(chatmsgb);
        return SendMessage(Msg);
    }
    public static int SendMsg_2_76(int itemid, int num, byte BuyCoinType)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 76);
        Msg.WriteDate(itemid);
        Msg.WriteDate(num);
        Msg.WriteDate(BuyCoinType);
        return SendMessage(Msg);
    }
    /// <summary>
    /// cointype is cut to one byte before writing.
    /// </summary>
    public static int SendMsg_2_77(int cointype, int coinval)
    {
        byte ChaType = (byte)cointype;
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 77);
        Msg.WriteDate(ChaType);
        Msg.WriteDate(coinval);
        return SendMessage(Msg);
    }
    #endregion
    /// <summary>
    /// Sent with 1 after coin or desk changes throughout this class; messages with command 3/5 are
    /// decoded by DecodeMsg_3_5.
    /// </summary>
    public static int SendMsg_3_5(int type)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 3, 5);
        Msg.WriteDate(type);
        SendMessage(Msg);
        return 0;
    }
    public static int SendMsg_3_1(byte opt, int deskid, int pwd)
    {
        return SendMsg_3_1(opt, deskid, pwd, 0, 0);
    }
    /// <summary>
    /// For sit-down requests (opt 1, 3 or 4) outside room index 3, it first checks
    /// Room.checkCanEnterRoom. If the player does not qualify, it leaves the desk and the room
    /// instead and returns 0 without sending this request. Otherwise it writes opt, desk id,
    /// password, dijin and type, 11 bytes in all.
    /// </summary>
    public static int SendMsg_3_1(byte opt, int deskid, int pwd, byte dijin, byte type)
    {
        // With no current room type, the eligibility check is skipped entirely.
        RoomType rt = Room.GetCurrRoomType();
        if (rt != null)
        {
            if ((opt == 1 || opt == 3 || opt == 4) && rt.RoomIndex != 3 && !Room.checkCanEnterRoom(Desk.Players[0], rt))
            {
                if (Desk.IsInDesk())
                {
                    SendMsg_3_1(2, Desk.Deskid, 0);
                }
                SendMsg_2_11(2, rt.RoomIndex, 0, 0, 0, 0);
                return 0;
            }
        }

        MessageDate Msg = new MessageDate();
        int sIndex = 0;
        InitMessageHead(Msg, 3, 1);
        Msg.MessageValue[sIndex] = opt;
        sIndex += 1;
        GameZXMath.Int32ToBytes(deskid, Msg.MessageValue, sIndex);
        sIndex += 4;
        GameZXMath.Int32ToBytes(pwd, Msg.MessageValue, sIndex);
        sIndex += 4;
        Msg.MessageValue[sIndex] = dijin;
        sIndex++;
        Msg.MessageValue[sIndex] = type;
        sIndex++;
        Msg.MessageSize = (ushort)sIndex;
        SendMessage(Msg);
        return 0;
    }
    /// <summary>
    /// Four-byte payload holding the uid.
    /// </summary>
    public static int SendMsg_3_3(int uid)
    {
        MessageDate Msg = new MessageDate();
        int sIndex = 0;
        InitMessageHead(Msg, 3, 3);
        GameZXMath.Int32ToBytes(uid, Msg.MessageValue, sIndex);
        sIndex += 4;
        Msg.MessageSize = (ushort)sIndex;
        SendMessage(Msg);
        return 0;
    }

    /// <summary>
    /// Six bytes: type cut to a byte, the uid, and siteid cut to a byte.
    /// </summary>
    public static int SendMsg_3_7(int type, int uid, int siteid)
    {
        MessageDate Msg = new MessageDate();
        int sIndex = 0;
        InitMessageHead(Msg, 3, 7);

        Msg.MessageValue[sIndex] = (byte)type;
        sIndex++;

        GameZXMath.Int32ToBytes(uid, Msg.MessageValue, sIndex);
        sIndex += 4;
        Msg.MessageValue[sIndex] = (byte)siteid;
        sIndex++;
        Msg.MessageSize = (ushort)sIndex;
        SendMessage(Msg);
        return 0;
    }
    public static int SendMsg_3_70(int u_id, byte type, byte isJixu)
    {
        // Logs at error level on every call.
        Debug.LogError("sendmsg_3_70 = " + isJixu);
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 3, 70);
        Msg.WriteDate(u_id);
        Msg.WriteDate(type);
        Msg.WriteDate(isJixu);
        return SendMessage(Msg);
    }

    public static int SendMsg_3_10(byte type1, byte bype2, byte range, string str)
    {
        return SendMsg_3_10(type1, bype2, range, 0, str);
    }
    ///  SendMsg_3_10              type1, type2, sendrange,       uid,      str
    /// （聊天）             1-普通聊天             1-公告类聊天
    ///                                                                                    2-小喇叭
    ///                                                                                2-快捷语聊天      1-金币大厅快捷语  
    ///                                                                                                                        2-老虎机游戏快捷语
    ///                                                                                                                        3-水果机游戏快捷语
    ///                                                                                                                        4-德州游戏快捷语
    ///                                                                            3-表情聊天             1-金币大厅 
    ///                                                                                                                        2-老虎机游戏 
    ///                                                                                                                        3-水果机游戏
    ///                                                                                                                        4-德州游戏 
    /// sendrange 1-大厅有效 2-单个游戏有效  3-单个游戏指定桌子有效
    /// str聊天内容
    public static int SendMsg_3_10(byte type1, byte bype2, byte range, int frmID, string str)
    {
        // Builds the chat request at fixed offsets: three type bytes, then four 4-byte slots in
        // which only the first byte of the first slot gets frmID's low byte. A length in a 4-byte
        // slot, the own site id and the UTF-8 text follow. The terminator after the text is
        // written but not counted in MessageSize. Example: "hi" gives a length field of 3 and a
        // size of 3 + 16 + 4 + 1 + 2 = 26.
        MessageDate Msg = new MessageDate();
        int sIndex = 0;
        InitMessageHead(Msg, 3, 10);
        Msg.MessageValue[sIndex] = type1;
        sIndex += 1;
        Msg.MessageValue[sIndex] = bype2;
        sIndex += 1;
        Msg.MessageValue[sIndex] = range;
        sIndex += 1;
        Msg.MessageValue[sIndex] = (byte)(frmID);
        sIndex += 4;
        Msg.MessageValue[sIndex] = 0;
        sIndex += 4;
        Msg.MessageValue[sIndex] = 0;
        sIndex += 4;
        Msg.MessageValue[sIndex] = 0;
        sIndex += 4;
        // The length field counts UTF-16 characters plus one, while the text copied below is UTF-8
        // bytes; the two counts agree for ASCII text.
        ushort temp = (ushort)str.Length;
        GameZXMath.Ushort16ToBytes((ushort)(temp + 1), Msg.MessageValue, sIndex);
        sIndex += 4;
        Msg.MessageValue[sIndex] = Desk.Players[0].Siteid;
        sIndex += 1;
        byte[] data = System.Text.Encoding.UTF8.GetBytes(str);
        System.Array.Copy(data, 0, Msg.MessageValue, sIndex, data.Length);
        Msg.MessageValue[sIndex + data.Length] = 0;
        sIndex += data.Length;
        Msg.MessageSize = (ushort)sIndex;
        SendMessage(Msg);

        return 0;
    }
    public static int SendMsg_3_11(byte type, int uid, byte site, byte isauto, string nick, string filename)
    {
        MessageDate Msg = new MessageDate();
        // The length is the character count, and WriteDate(filename, len) is given that same
        // count.
        short len = (short)filename.Length;
        InitMessageHead(Msg, 3, 11);
        Msg.WriteDate(type);
        Msg.WriteDate(uid);
        Msg.WriteDate(site);
        Msg.WriteDate(isauto);
        Msg.WriteDate(nick, 32);
        Msg.WriteDate(len);
        Msg.WriteDate(filename, len);
        return SendMessage(Msg);
    }
    public static int SendMsg_4_1(byte opt)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 4, 1);
        Msg.WriteDate(opt);
        return SendMessage(Msg);
    }
    //红包
    public static int SendMsg_6_1(int roomindex, long jinbi, int rennum, int bonus_state, int bouns_type)
    {
        // roomindex is the first parameter but is written last, after the fixed byte 1, the
        // amount, the count, the state and the type.
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 6, 1);
        Msg.WriteDate((byte)1);
        Msg.WriteDate(jinbi);
        Msg.WriteDate(rennum);
        Msg.WriteDate(bonus_state);
        Msg.WriteDate(bouns_type);
        Msg.WriteDate(roomindex);
        return SendMessage(Msg);
    }

    public static int SendMsg_6_2(int UID, int U_index, int Socek_index, int Hong_Index)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 6, 2);
        Msg.WriteDate((byte)1);
        Msg.WriteDate(UID);
        Msg.WriteDate(U_index);
        Msg.WriteDate(Socek_index);
        Msg.WriteDate(Hong_Index);
        return SendMessage(Msg);
    }
    public static int SendMsg_6_3()
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 6, 3);
        Msg.WriteDate((byte)1);
        return SendMessage(Msg);
    }
    /// <summary>
    /// 个人领取红包
    /// </summary>
    /// <returns></returns>
    public static int SendMsg_6_4()
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 6, 4);
        Msg.WriteDate((byte)1);
        return SendMessage(Msg);
    }
    public static int SendMsg_6_5()
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 6, 5);
        Msg.WriteDate((byte)1);
        return SendMessage(Msg);
    }


    /// <summary>
    /// Keep-alive is command 100/1 with the counter in a 4-byte slot. The counter advances after
    /// sending, so the first message of a session carries 0.
    /// </summary>
    int SendMsg_KeepLive()
    {
        MessageDate Msg = new MessageDate();
        int sIndex = 0;
        InitMessageHead(Msg, 100, 1);
        GameZXMath.Ushort16ToBytes(KeepLiveCount, Msg.MessageValue, sIndex);
        sIndex += 4;
        Msg.MessageSize = (ushort)sIndex;
        SendMessage(Msg);
        KeepLiveCount++;
        return 0;
    }
    #endregion
    #region 消息解密
    /// <summary>
    /// Decodes the hall login reply into Desk.Players[0]. Results 1 and 2 carry the profile, coins,
    /// both game server addresses and port, server time, UI flags, login streak, VIP data, head and
    /// signature. Results 3 to 7 and 100 carry only a description. OnLogin then runs with the
    /// result, and one trailing int is read only afterwards. The return value is the result byte,
    /// which DecodeGameMsg passes on.
    /// </summary>
    int DecodeMsg_1_1(MessageDate Msg)
    {
        Player logMyinfo = Desk.Players[0];
        int mIndex = 0 ;
        string kickdesc = string.Empty;
        byte result = Msg.ReadByte(); mIndex += 1;
        if (result == 1 || result == 2)//登录成功
        {
            logMyinfo.Gameid = Msg.ReadInt32();

            logMyinfo.Token = Msg.ReadInt32();
            logMyinfo.Nick = GameSDK.GetUTF8String(Msg.ReadUTf8String(32));
            logMyinfo.m_Uid = Msg.ReadInt32();
            logMyinfo.m_Coin0 = Msg.ReadInt64();
            logMyinfo.m_Coin1 = Msg.ReadInt64();
            logMyinfo.m_Coin2 = Msg.ReadInt64();
            logMyinfo.m_Coin3 = Msg.ReadInt64();
            logMyinfo.m_Coin4 = Msg.ReadInt64();
            logMyinfo.m_Coin5 = Msg.ReadInt64();
            logMyinfo.m_Coin6 = Msg.ReadInt64();//yinhang
            logMyinfo.TouX = Msg.ReadByte();
            logMyinfo.Usex = Msg.ReadByte();
            logMyinfo.playerType = Msg.ReadInt32();
            logMyinfo.WinNun = Msg.ReadInt64();
            logMyinfo.LoseNum = Msg.ReadInt64();
            logMyinfo.LastLoginIP = Msg.ReadInt32();
            logMyinfo.LastLoginTime = Msg.ReadInt32();//最后登录时间
            // Skipped field between the last login time and the game server addresses.
            Msg.ReadInt32();
            GameIP[0] = Msg.ReadInt32();
            GameIP[1] = Msg.ReadInt32();
            GamePort = Msg.ReadInt32();

            logMyinfo.Userid = MyGameInfo.userid;
            // Same 32-character rule as SendMsg_1_1: a stored 32-character password is already the
            // hash.
            if (MyGameInfo.pwd.Length == 32)
                logMyinfo.pwdMd5 = MyGameInfo.pwd;
            else
                logMyinfo.pwdMd5 = MessageDate.JalrevexPwdMd5(MyGameInfo.pwd);
            Time_Server = Msg.ReadInt32();
            byte data = Msg.ReadByte();
            // Bit 0 hides the input panel and bit 1 the award panel, so a flags byte of 3 sets
            // both and 2 only the award one. Clear bits never reset an earlier true.
            if ((data & (1 << 0)) > 0)
                IsHidden_InputPanel = true;
            if ((data & (1 << 1)) > 0)
                IsHidden_AwardPanel = true;
            int loginDay = Msg.ReadInt32();//连续登陆天数
            // Maps the streak onto 1 to 7: 8 gives 1, 14 gives 0, which becomes 7, and 0 stays 0
            // because the mapping needs a positive streak.
            logMyinfo.LoginDay = loginDay % 7;
            if (loginDay > 0 && logMyinfo.LoginDay == 0)
                logMyinfo.LoginDay = 7;



            logMyinfo.sp = Msg.ReadByte();
            // The read keeps the cursor aligned; the next line discards the value and sets the
            // minimum deposit to 0.
            MinSaveMoney = Msg.ReadInt32();//保险柜最底存款金额
            MinSaveMoney = 0;

            logMyinfo.IsBankPwd = Msg.ReadByte() > 0;
            logMyinfo.VipLevel = Msg.ReadInt32();
            logMyinfo.VipPrizeCount = Msg.ReadByte();
            logMyinfo.Kinghucount = Msg.ReadByte();
            logMyinfo.KingHuKG = Msg.ReadInt32();
            // Without VipInfo, or with a VIP level of 0 or below, both prize counters are forced
            // to 0 whatever the server sent.
            if (logMyinfo.VipInfo == null || logMyinfo.VipInfo.VipLevel <= 0)
            {
                logMyinfo.VipPrizeCount = 0;
                logMyinfo.Kinghucount = 0;
            }
            int newhead = Msg.ReadInt16();
            if (newhead > 0)
            {
                logMyinfo.Newhead = newhead.ToString();
            }
            else
            {
                logMyinfo.Newhead = string.Empty;
            }
            logMyinfo.Autograph = Msg.ReadUTf8String(120);
            // Serialises the token, bitwise-inverts bytes 0, 1 and 3 while keeping byte 2, and
            // reads it back with BitConverter. The result replaces the token on the player and in
            // MessageManage; inverting the same bytes twice gives the original value back.
            byte[] a = new byte[4];
            GameZXMath.Int32ToBytes(logMyinfo.Token, a);
            a[0] = (byte)~a[0];
            a[1] = (byte)~a[1];
            a[3] = (byte)~a[3];
            logMyinfo.Token = System.BitConverter.ToInt32(a, 0);
            MessageManage.SetMessageToken(logMyinfo.Token);
            MessageManage.SetMessageUid(logMyinfo.Uid);


        }
        else if (result == 7 || result == 100)
        {
            kickdesc = Msg.ReadString(System.Text.Encoding.UTF8);
        }
        else if (result == 3 || result == 4 || result == 5 || result == 6)
        {
            kickdesc = Msg.ReadString(System.Text.Encoding.UTF8);
        }
        OnLogin(result, logMyinfo, kickdesc);
        // Read after OnLogin, so this trailing field is consumed for every result code but is not
        // available to OnLogin or its subscribers.
        Msg.ReadInt32();
        MinPutoutMoney = 0;//最低取款
        // Runs for every result, after OnLogin.
        GameWWW.DetectionHttpIfPass();//检测http端口是否可用
        return result;
    }

    /// <summary>
    /// Reads the delay directly at byte offset 2 of the payload, not through the read cursor. It
    /// closes the socket as a requested close and logs in again after that many seconds, so a byte
    /// of 5 means a 5 s wait.
    /// </summary>
    int DecodeMsg_1_2(MessageDate Msg)
    {
        int sIndex = 0;
        sIndex = 2;
        int rndTime = Msg.MessageValue[sIndex];
        CloseSocket();
        Start_SendReLogin(rndTime);
        return 0;
    }

    int DecodeMsg_1_10(MessageDate Msg)
    {
        return 0;
    }

    /// <summary>
    /// Decodes the game login reply into Desk.Players[0] and always passes the result to
    /// OnLoginGame. Result 1 carries a fresh token, the profile, seven coin values, records, seat,
    /// desk and room. A positive room index marks the player as reconnecting to a room.
    /// </summary>
    int DecodeMsg_2_1(MessageDate Msg)
    {
        int sIndex = 0;
        Player logMyInfo = Desk.Players[0];
        byte result = Msg.ReadByte();
        sIndex += 1;
        if (result == 1)
        {
            logMyInfo.Token = Msg.ReadInt32();
            logMyInfo.Nick = GameSDK.GetUTF8String(Msg.ReadUTf8String(32));
            logMyInfo.m_Uid = Msg.ReadInt32();
            // TouX is an int here but a single byte in the hall reply.
            logMyInfo.TouX = Msg.ReadInt32();
            logMyInfo.Usex = Msg.ReadByte();

            logMyInfo.m_Coin0 = Msg.ReadInt64();
            logMyInfo.m_Coin1 = Msg.ReadInt64();
            logMyInfo.m_Coin2 = Msg.ReadInt64();
            logMyInfo.m_Coin3 = Msg.ReadInt64();
            logMyInfo.m_Coin4 = Msg.ReadInt64();
            logMyInfo.m_Coin5 = Msg.ReadInt64();
            logMyInfo.m_Coin6 = Msg.ReadInt64();

            logMyInfo.WinNun = Msg.ReadInt64();
            logMyInfo.LoseNum = Msg.ReadInt64();
            // Two 8-byte values here and one int further down are read only to keep the cursor
            // aligned.
            Msg.ReadInt64();
            Msg.ReadInt64();
            logMyInfo.GameWinNum = Msg.ReadInt32();
            logMyInfo.GameLoseNum = Msg.ReadInt32();
            Msg.ReadInt32();
            logMyInfo.chatLevel = Msg.ReadInt32();
            logMyInfo.playerType = Msg.ReadInt32();
            logMyInfo.Siteid = Msg.ReadByte();
            logMyInfo.Deskid = Msg.ReadInt32();
            logMyInfo.RoomIndex = Msg.ReadInt32();
            // IsFull is true when the byte is 0.
            logMyInfo.IsFull = Msg.ReadByte() == 0;
            logMyInfo.guild = Msg.ReadInt32();
            logMyInfo.Enable = true;
            if (logMyInfo.RoomIndex > 0)
                logMyInfo.IsReConnect = true;
        }
        OnLoginGame(result, logMyInfo);
        return 0;
    }

    /// <summary>
    /// Closes through MessageManage directly rather than CloseSocket, so isInitiativeClose stays
    /// false and socketState keeps its value. If the connection then reports closed, Update raises
    /// event_Socket_Close for it.
    /// </summary>
    int DecodeMsg_2_2(MessageDate Msg)
    {
        MessageManage.CloseSocket();
        if (event_DecodeMsg_2_2 != null)
            event_DecodeMsg_2_2();
        return 0;
    }
    #region  version5
    /// <summary>
    /// Rebuilds Room.RoomList and Room.vipRoomList from the reply and raises event_DecodeMsg_2_10.
    /// It then asks for each room's description (2/12) and online counts (2/14) and starts the
    /// daily task query for the first room. An empty list makes Room.RoomList[0] throw, after the
    /// event and requests have already gone out.
    /// </summary>
    int DecodeMsg_2_10(MessageDate Msg)
    {
        if (Room.vipRoomList.Count > 0)
            Room.vipRoomList.Clear();
        if (Room.RoomList.Count > 0)
            Room.RoomList.Clear();
        // The room count is a single byte, so at most 255 rooms.
        int maxsize = Msg.ReadByte();
        RoomType rt;
        int LimitCoinCount = 0;
        byte i;
        Limit_RoomCoin[] lc;
        Vip_RoomInfo[] vp;
        for (i = 0; i < maxsize; i++)
        {
            rt = new RoomType();
            rt.RoomIndex = Msg.ReadInt32();
            rt.roomtype = Msg.ReadByte();
            rt.CoinType = Msg.ReadByte();
            rt.DiJin = Msg.ReadInt32();
            rt.Limit_Level = Msg.ReadInt32();
            rt.CurrNum = Msg.ReadInt32();
            rt.RoomPower = Msg.ReadInt32();
            rt.IsCreate = Msg.ReadByte() == 1;
            rt.RoomState = Msg.ReadByte();
            rt.IsFengDing = Msg.ReadByte();
            rt.RoomName = Msg.ReadUTf8String(36);
            LimitCoinCount = Msg.ReadByte();
            lc = new Limit_RoomCoin[LimitCoinCount];
            // The minimums for all coin types come first and the maximums second, paired by
            // position: with 2 types the reads are min0, min1, max0, max1. Each entry's type is
            // its position.
            for (byte ic = 0; ic < LimitCoinCount; ic++)
            {
                lc[ic] = new Limit_RoomCoin();
                lc[ic].type = ic;
                lc[ic].limitMin = Msg.ReadInt32();
                rt.LimitCoin.Add(lc[ic]);
            }
            for (byte j = 0; j < LimitCoinCount; j++)
            {
                lc[j].limitMax = Msg.ReadInt32();
            }
            // The second block has the same shape: counts first, then coin values, paired by
            // position.
            LimitCoinCount = Msg.ReadByte();
            vp = new Vip_RoomInfo[LimitCoinCount];
            for (byte j = 0; j < LimitCoinCount; j++)
            {
                vp[j] = new Vip_RoomInfo();
                vp[j].type = j;
                vp[j].num = Msg.ReadInt32();
            }

            for (byte j = 0; j < LimitCoinCount; j++)
            {
                vp[j].coin = Msg.ReadInt32();
            }
            // Only entries with a positive count go into Room.vipRoomList, which collects entries
            // from all rooms in the reply.
            for (byte j = 0; j < LimitCoinCount; j++)
            {
                if (vp[j].num > 0)
                {
                    Room.vipRoomList.Add(vp[j]);
                }
            }

            Room.RoomList.Add(rt);
        }
        if (event_DecodeMsg_2_10 != null)
            event_DecodeMsg_2_10(Room.RoomList);

        //查询指定的房间信息
        for (int m = 0; m < Room.RoomList.Count; m++)
            SendMsg_2_12(Room.RoomList[m].RoomIndex);

        SendMsg_2_14(1);
 

        DayTaskWWW.CurDayTaskNew.Clear();
        GameWWW.DayTaskOperNew(1, string.Empty, Room.RoomList[0].RoomIndex);
        return 0;
    }

    /// <summary>
    /// Decodes a room enter or leave reply. A successful entry (opt 1, result 1) stores the new
    /// room in Room.currRoomInfo and, when the player is not at a desk and the room index is not 3,
    /// immediately asks for a seat. roomtype 0 sends opt 1, or opt 3 when a password came with it.
    /// Result 2 sets the room index to -1. Any opt other than 1 carries an error text, which is
    /// shown.
    /// </summary>
    int DecodeMsg_2_11(MessageDate Msg)
    {
        int opt = Msg.ReadByte(); byte ismatch = 0;
        string errdesc = string.Empty;
        byte roomresult = 0, roomtype = 0;
        int pwd = 0;

        if (opt == 1)
        {
            roomresult = Msg.ReadByte();

            if (roomresult == 1)
            {
                Room.currRoomInfo.roomIndex = Msg.ReadInt32(); //房间id
                Room.currRoomInfo.matchType = Msg.ReadByte(); //比赛类型  0:非比赛房 1:大奖赛  2:实物奖 3:锦标赛  4:星级赛
                Room.currRoomInfo.bsIndex = Msg.ReadInt32();  //场次id
                Room.currRoomInfo.matchId = Msg.ReadInt32();  //轮次id
                Room.currRoomInfo.coinType = Msg.ReadByte();  //底注类型
                Room.currRoomInfo.diJin = Msg.ReadInt32();    //底注
                ismatch = Msg.ReadByte();                    //1：表予明为匹配进入场
                roomtype = Msg.ReadByte();                    //点击快速开始类型 0: 只是进入 1：快速开始
                pwd = Msg.ReadInt32();                        //根据密码判断是自建房或者是房卡场创建大厅  pwd = 0|自建房  pwd > 0 | 房卡房
                if (!Desk.IsInDesk())
                {
                    if (roomtype == 0)
                    {
                        if (Room.currRoomInfo.roomIndex != 3)
                        {
                            if (pwd == 0)
                            {
                                SendMsg_3_1(1, 0, pwd);
                            }
                            else
                            {
                                SendMsg_3_1(3, 0, pwd);
                            }
                        }
                    }
                    else if(Room.currRoomInfo.roomIndex != 3)
                    {
                        // Quick start sends opt 4 with dijin 1 and type roomtype - 2 cut to a
                        // byte: roomtype 3 gives 1, and roomtype 1 wraps to 255.
                        SendMsg_3_1(4, 0, 0, 1, (byte)(roomtype - 2));
                    }
                }
                velnetraTalkingData.Self.SetUserEvent(UserWant.InRoom, Desk.Players[0], Room.GetCurrRoomType(), "in room ok");
            }
            else if (roomresult == 2)
            {
                Room.currRoomInfo.roomIndex = -1;
                velnetraTalkingData.Self.SetUserEvent(UserWant.InRoom, Desk.Players[0], Room.GetCurrRoomType(), "out room ok");
            }
            else if (roomresult == 3)
            {

            }
            else if (roomresult == 4)
            {
            }
        }
        else
        {
            errdesc = Msg.ReadString(System.Text.Encoding.UTF8);
            UIManage.Self.GetFrm<AllSuccesTips>().Show(errdesc);
            velnetraTalkingData.Self.SetUserEvent(UserWant.InRoom, Desk.Players[0], Room.GetCurrRoomType(), "room err");
        }
        // Subscribers hear nothing about room index 3.
        if (event_DecodeMsg_2_11 != null && Room.currRoomInfo.roomIndex != 3)
            event_DecodeMsg_2_11(opt, roomresult, Room.currRoomInfo, errdesc);
        // An entry with ismatch 1 into a room whose matchType is 5 also registers the player for
        // the type 2 match with the same bsIndex, unless already registered; -1 is sent as the fee
        // field.
        if (roomresult == 1 && ismatch == 1 && Room.currRoomInfo.matchType == 5)
        {
            GameMatchInfo gameMatch = GameMatchs.GetGameMatchByTypeAndID((byte)2, Room.currRoomInfo.bsIndex);
            if (gameMatch != null && gameMatch.PlayerState == 0)
            {
                SendMsg_2_23(1, gameMatch.match_type, gameMatch.bsIndex, gameMatch.matchId, -1);
            }
            else
            {
                Debug.LogError("errr: not find match where roonIndex=" + Room.currRoomInfo.roomIndex);
            }
        }
        return 0;
    }

    //房间描述信息
    int DecodeMsg_2_12(MessageDate Msg)
    {
        // The eight bytes after the cap byte are skipped, and the three descriptions are fixed
        // 128-byte fields. A room index not in Room.RoomList is read and dropped.
        int roomIndex = Msg.ReadInt32();
        byte Room_Dijing = Msg.ReadByte();
        string roomDesc1, roomDesc2, roomDesc3;
        for (int i = 0; i < 8; i++)
        {
            Msg.ReadByte();
        }
        roomDesc1 = Msg.ReadUTf8String(128);
        roomDesc2 = Msg.ReadUTf8String(128);
        roomDesc3 = Msg.ReadUTf8String(128);
        int currindex = Room.GetIndesByRoomIndex(roomIndex);
        if (currindex >= 0)
        {
            Room.RoomList[currindex].roomDesc1 = roomDesc1;
            Room.RoomList[currindex].roomDesc2 = roomDesc2;
            Room.RoomList[currindex].roomDesc3 = roomDesc3;
            Room.RoomList[currindex].max_Dijing = Room_Dijing;
        }
        return 0;
    }

    /// <summary>
    /// ret 1 carries the desk details plus RoomCreateID and games. Other results carry a text that
    /// fills the rest of the payload after the result byte. The event and its user event fire only
    /// when someone subscribes, while the log line always runs.
    /// </summary>
    int DecodeMsg_2_13(MessageDate Msg)
    {
        int ret = Msg.ReadByte();
        string retdesc = string.Empty;
        int room_index = 0;
        int deskid = 0;
        int pwd = 0;
        int dijin = 0;
        byte opt = 0;
        string uid = string.Empty;
        if (ret == 1)
        {
            room_index = Msg.ReadInt32();
            deskid = Msg.ReadInt32();
            pwd = Msg.ReadInt32();
            dijin = Msg.ReadInt32();
            opt = Msg.ReadByte();
            uid = GameSDK.GetUTF8String(Msg.ReadUTf8String(32));
            Room.RoomCreateID = Msg.ReadInt32();
            games = Msg.ReadInt32();
            Msg.ReadInt32();
        }
        else
            retdesc = Msg.ReadUTf8String(Msg.MessageSize - 1);
        
        if (event_DecodeMsg_2_13 != null)
        {
            event_DecodeMsg_2_13(ret, retdesc, room_index, deskid, pwd, dijin, opt, uid);
            velnetraTalkingData.Self.SetUserEvent(UserWant.Baofang, Desk.Players[0], Room.GetCurrRoomType(), "baofang findresult " + ret);
        }
        Debug.Log("DecodeMsg_2_13: ret=" + ret + " pwd=" + pwd + " room_index=  " + room_index + "deskid=" + deskid+ " opt=" + opt + " desc=" + retdesc + "dijin = " + dijin);
        return 0;
    }

    int DecodeMsg_2_14(MessageDate Msg)
    {

        int roomIndex;
        int peopleNum = 0;
        int currindex = 0;
        // Sets Peoplenum for each listed room found in Room.RoomList; unknown indexes are skipped.
        int RoomCountr = Msg.ReadByte();
        for (int i = 0; i < RoomCountr; i++)
        {
            roomIndex = Msg.ReadInt32();
            peopleNum = Msg.ReadInt32();

            currindex = Room.GetIndesByRoomIndex(roomIndex);
            if (currindex >= 0)
            {
                Room.RoomList[currindex].Peoplenum = peopleNum;
            }
        }

        return 0;
    }
    #endregion
    #region match

    /// <summary>
    /// Builds or updates match entries for types 2, 3 and 4. The first section adds unknown matches
    /// to the list for their type and requests their details with SendMsg_2_21; an undefined type
    /// adds a null entry. The second section's settings are paired by position with the first, so
    /// null entries keep positions aligned and are skipped. IsInitMatchInfo is set only after
    /// event_DecodeMsg_2_20, so subscribers still see false during the event.
    /// </summary>
    int DecodeMsg_2_20(MessageDate Msg)
    {
        byte isMAtch = Msg.ReadByte();
        byte num = Msg.ReadByte();
        bool isFind = false;
        int bsIndex, bskNum, bsk_value;
        byte match_type, bskCount;
        List<GameMatchInfo> matchList = null;
        GameMatchInfo gmi;
        List<GameMatchInfo> sendMatch = new List<GameMatchInfo>();
        for (int i = 0; i < num; i++)
        {
            match_type = Msg.ReadByte();
            bsIndex = Msg.ReadInt32();
            matchList = null;
            switch (match_type)
            {
                case 2: matchList = GameMatchs.matchList2; break;
                case 3: matchList = GameMatchs.matchList3; break;
                case 4: matchList = GameMatchs.matchList4; break;
                default: Debug.LogError(" not define match_type =" + match_type); break;
            }
            if (matchList != null)
            {
                gmi = GameMatchs.GetGameMatchByTypeAndID(match_type, bsIndex);
                if (gmi == null)
                {
                    gmi = new GameMatchInfo();
                    matchList.Add(gmi);
                    isFind = false;
                }
                else
                {
                    isFind = true;
                }
                gmi.match_type = match_type;
                gmi.bsIndex = bsIndex;

                gmi.matchId = Msg.ReadInt32(); //轮次ID
                gmi.applyTime = Msg.ReadInt32();//报名时间
                gmi.btime = Msg.ReadInt32();//开赛时间
                gmi.etime = Msg.ReadInt32(); //停止报名时间
                gmi.match_minnum = Msg.ReadInt32(); //最小开赛人数
                gmi.match_maxnum = Msg.ReadInt32(); // 最大开赛人数
                gmi.applyNum = Msg.ReadInt32();  //已报名人数
                gmi.match_order = Msg.ReadInt32();
                gmi.roomIndex = Msg.ReadInt32();
               
                // The 32-byte name is cut at its first '\0', dropping the zero padding.
                string matchname = GameSDK.GetUTF8String(Msg.ReadUTf8String(32));
                //去掉结尾的空字符
                int Tindex = matchname.IndexOf('\0', 0);
                if (Tindex >= 0)
                {
                    gmi.matchName = matchname.Substring(0, Tindex);
                }
                else {
                    gmi.matchName = matchname;
                }
             
                sendMatch.Add(gmi);

                if (isFind == false)
                {
                    SendMsg_2_21(gmi.match_type, gmi.bsIndex, gmi.matchId);
                }
            }
            else
            {
                sendMatch.Add(null);
            }
        }

        num = Msg.ReadByte();
        for (int i = 0; i < num; i++)
        {
            bskCount = Msg.ReadByte();  //Bsk次数
            bsk_value = Msg.ReadByte(); //Bsk赠送金币
            byte MaxNum_Normal = Msg.ReadByte(); //Bsk - Normal上限
            byte MaxNum_Vip = Msg.ReadByte(); //Bsk - Vip上限
            byte Bsk_ChangCoinType = Msg.ReadByte();//Bsk开启金币类型
            bskNum = Msg.ReadInt32(); //Bsk开启金币数
            gmi = sendMatch[i];
            if (gmi != null)
            {
                sendMatch[i].bskCount = bskCount;
                sendMatch[i].bsk_Value = bsk_value;
                sendMatch[i].normalMaxNum = MaxNum_Normal;//Bsk - Normal上限
                sendMatch[i].vipMaxNum = MaxNum_Vip;//Bsk - Vip上限

                sendMatch[i].bsk_PrizeCoin = Bsk_ChangCoinType;//Bsk开启金币类型
                sendMatch[i].bsk_PrizeValue = bskNum;//Bsk开启金币数
            }

        }
        GameMatchs.CheckReconnectMachInfo();

        if (event_DecodeMsg_2_20 != null)
            event_DecodeMsg_2_20();

        GameMatchs.IsInitMatchInfo = true;
        return 0;
    }

    /// <summary>
    /// Fills the details of one known match; an unknown type and bsIndex pair returns at once. Each
    /// of the three coin lists reads 7 slots, one per coin type, and keeps only positive amounts,
    /// with the slot number as coinType. Example: slots 0, 500, 0, ... give a single entry of type
    /// 1 worth 500. applyNum changes only when the reply's value is positive.
    /// </summary>
    int DecodeMsg_2_21(MessageDate Msg)
    {
        byte i;
        GameMatchInfo gmi;
        int awardNum;
        MatchCoin mc;
        byte matchType = Msg.ReadByte();
        int bsIndex = Msg.ReadInt32();
        int matchId = Msg.ReadInt32();

        gmi = GameMatchs.GetGameMatchByTypeAndID(matchType, bsIndex);
        if (gmi == null)
            return 0;
        gmi.bsIndex = bsIndex;
        int applyNum = Msg.ReadInt32();
        if (applyNum > 0)
            gmi.applyNum = applyNum;
        gmi.match_order = Msg.ReadInt32();
        gmi.MatchDesc = Msg.ReadUTf8String(100);

        gmi.Award.Clear();
        for (i = 0; i < 7; i++)
        {
            awardNum = Msg.ReadInt32();
            if (awardNum > 0)
            {
                mc = new MatchCoin();
                mc.coinNum = awardNum;
                mc.coinType = i;
                gmi.Award.Add(mc);
            }
        }

        gmi.applyMoney.Clear();
        for (i = 0; i < 7; i++)
        {
            awardNum = Msg.ReadInt32();
            if (awardNum > 0)
            {
                mc = new MatchCoin();
                mc.coinNum = awardNum;
                mc.coinType = i;
                gmi.applyMoney.Add(mc);
            }
        }

        gmi.extraFirstAward.Clear();
        for (i = 0; i < 7; i++)
        {
            awardNum = Msg.ReadInt32();
            if (awardNum > 0)
            {
                mc = new MatchCoin();
                mc.coinNum = awardNum;
                mc.coinType = i;
                gmi.extraFirstAward.Add(mc);
            }
        }

        // Four single bytes follow each prize block. The GuH, GuJ and GuQ prizes share one shape:
        // amount, rank, per-person value, count and four bytes.
        gmi.awardGiving.Clear();

        for (i = 0; i < 4; i++)
        {
            gmi.awardGiving.Add(Msg.ReadByte());
        }
        gmi.peopleWinNum = Msg.ReadInt32();
        gmi.FirstNick = Msg.ReadUTf8String(32);

        gmi.GuHHuafei = Msg.ReadInt32();//每日固定话费奖励

        gmi.GuHNumber = Msg.ReadInt32();//每日固定话费第X名

        gmi.GuHReward = Msg.ReadInt32();//每日固定话费每人获得话费

        gmi.GuHRen = Msg.ReadInt32();//话费人数

        gmi.GuHGiving.Clear();

        for (i = 0; i < 4; i++)
        {
            gmi.GuHGiving.Add(Msg.ReadByte());
        }


        gmi.GuJHuafei = Msg.ReadInt32();//每日固定金币奖励

        gmi.GuJNumber = Msg.ReadInt32();//每日固定金币第X名

        gmi.GuJReward = Msg.ReadInt32();//每日固定金币每人获得金币

        gmi.GuJRen = Msg.ReadInt32();//金币人数

        gmi.GuJGiving.Clear();

        for (i = 0; i < 4; i++)
        {
            gmi.GuJGiving.Add(Msg.ReadByte());
        }


        gmi.GuQHuafei = Msg.ReadInt32();

        gmi.GuQNumber = Msg.ReadInt32();//每日固定Q币第X名

        gmi.GuQReward = Msg.ReadInt32();//每日固定Q币每人获得Q币

        gmi.GuQRen = Msg.ReadInt32();//Q币人数
        

        gmi.GuQGiving.Clear();

        for (i = 0; i < 4; i++)
        {
            gmi.GuQGiving.Add(Msg.ReadByte());
        }
        gmi.OnUpdateChange();
        return 0;
    }

    /// <summary>
    /// Updates one match's ranking: the overall count, own rank and score, then nick, uid and score
    /// entries indexed in order. The later list of shorts is paired by position with those entries,
    /// and values beyond the ranking list are read and dropped.
    /// </summary>
    int DecodeMsg_2_22(MessageDate Msg)
    {
        byte matchtype = Msg.ReadByte();
        int bsIndex = Msg.ReadInt32();
        int i;
        GameMatchInfo gmi = GameMatchs.GetGameMatchByTypeAndID(matchtype, bsIndex);
        if (gmi == null)
            return 0;
        gmi.MatchAllNum = Msg.ReadInt32();
        gmi.myRanking = Msg.ReadInt32();
        gmi.myJiFen = Msg.ReadInt32();

        int count = Msg.ReadInt32();
        gmi.matchRanking.Clear();
        MatchRanking mrk;
        for (i = 0; i < count; i++)
        {
            mrk = new MatchRanking();
            mrk.index = i;
            mrk.Nick = Msg.ReadUTf8String(32);
            mrk.uid = Msg.ReadInt32();
            mrk.JiFen = Msg.ReadInt32();
            gmi.matchRanking.Add(mrk);
        }
        gmi.myJiFenJiaChen = Msg.ReadInt16();
        gmi.MyBskCount = Msg.ReadByte();

        count = Msg.ReadInt16();
        for (i = 0; i < count; i++)
        {
            int ts = Msg.ReadInt16();
            if (i < gmi.matchRanking.Count) {
                gmi.matchRanking[i].BskValue = ts;
            }

        }
        gmi.OnUpdateChange();

        return 0;
    }

    /// <summary>
    /// Decodes a match registration reply. opt 1 carries the match and a coin balance, which
    /// replaces m_Coin0 or m_Coin1 only in room index 3. A successful registration marks the match
    /// registered, copies the applicant count to the current room's match and, in room index 3
    /// during match time with enough applicants, deducts the fee locally and sits down. Other opt
    /// values carry an error text; result 7 adds a balance, and room index 3 leaves the game.
    /// </summary>
    int DecodeMsg_2_23(MessageDate Msg)
    {
        int bsIndex;
        string errdesc = string.Empty;
        byte opt = Msg.ReadByte();
        byte match_type = 0;
        bsIndex = 0;
        byte result = Msg.ReadByte();
        if (opt == 1)   //Oper = 1,操作类型：1报名，2退赛
        {
            match_type = Msg.ReadByte();  //matchtype只是一位 0未知 1大奖赛 2话费赛 3锦标赛 4星级赛
            bsIndex = Msg.ReadInt32();
            int Matchid = Msg.ReadInt32();
            // Skipped field between the match id and the coin type.
            Msg.ReadInt32();
            int CoinType = Msg.ReadInt32();
            long Usermoney = Msg.ReadInt64();
            if (Room.currRoomInfo.roomIndex == 3)
            {
                if (CoinType == 0)
                    Desk.Players[0].m_Coin0 = Usermoney;
                else if (CoinType == 1)
                    Desk.Players[0].m_Coin1 = Usermoney;
            }
            int userapplyNum = Msg.ReadInt32();
            GameMatchInfo gmi;
            gmi = GameMatchs.GetGameMatchByTypeAndID(match_type, bsIndex);
            if (gmi != null)
            {
                if (result == 1)
                {
                    gmi.PlayerState = 1;
                    // The count goes to the current room's match, which may not be the match
                    // registered above.
                    GameMatchInfo mci = GameMatchs.GetCurrRoomMatch();
                    mci.applyNum = userapplyNum;
                    gmi.MatchState = 1;                    
                    bool noshowtips = true ;
                    Player player = Desk.Players[0];
                    // Needs at least match_minnum applicants: with a minimum of 4, three
                    // applicants means registering without sitting down.
                    if (Room.currRoomInfo.roomIndex == 3 && GameMatchs.ISMacthTime() && mci.applyNum >= mci.match_minnum)
                    {
                        // The two loops differ only in the coin type they match. Together they
                        // subtract every applyMoney entry whose type equals CoinType when that
                        // type is 0 or 1; other coin types deduct nothing.
                        if (CoinType == 1)
                        {
                            for (int i = 0; i < mci.applyMoney.Count; i++)
                            {
                                if (mci.applyMoney[i].coinType == CoinType)
                                    player.UpdatePlayerCoin(CoinType, 0 - mci.applyMoney[i].coinNum, 1);
                            }
                        }

                        if (CoinType == 0)
                        {
                            for (int i = 0; i < mci.applyMoney.Count; i++)
                            {
                                if (mci.applyMoney[i].coinType == CoinType)
                                    player.UpdatePlayerCoin(CoinType, 0 - mci.applyMoney[i].coinNum, 1);
                            }
                        }

                        SendMsg_3_1(1, 0, 0);

                        if (UIFrmGameInfo.Self != null)
                            UIFrmGameInfo.Self.ISshow(false);
                    }
                }
                else
                {
                    // Any result other than 1 for opt 1 resets the match to not registered.
                    gmi.PlayerState = 0;
                    gmi.MatchState = -1;
                }
                gmi.OnUpdateChange();
            }
            if (event_DecodeMsg_2_23 != null)
                event_DecodeMsg_2_23(gmi, result, string.Empty);
        }
        else
        {
            if (result == 7)
            {
                int cointype=Msg.ReadInt32();
                long userGiveCoin=Msg.ReadInt64();
               if (Room.currRoomInfo.roomIndex == 3)
               {
                   if (cointype == 0)
                       Desk.Players[0].m_Coin0 = userGiveCoin;
                   else if (cointype == 1)
                       Desk.Players[0].m_Coin1 = userGiveCoin;
               }
             }
            errdesc = Msg.ReadString(System.Text.Encoding.UTF8);
            if (event_DecodeMsg_2_23 != null)
                event_DecodeMsg_2_23(null, result, errdesc);
            if (Room.currRoomInfo.roomIndex == 3)
            {
                if (UIFrmGameInfo.Self != null)
                {
                }
                GameMsg.Self.SendMsg_4_1(false);
                UIManage.Self.LeaveGame();

            }
        }

        return 0;
    }

    /// <summary>
    /// Marks every listed known match as registered; unknown ones are read and skipped. The first
    /// byte and two fields per entry are read only to advance the cursor.
    /// </summary>
    int DecodeMsg_2_24(MessageDate Msg)
    {
        Msg.ReadByte();
        byte nums = Msg.ReadByte();
        for (int i = 0; i < nums; i++)
        {
            byte matchtype = Msg.ReadByte();
            int bsIndex = Msg.ReadInt32();
            Msg.ReadInt32();
            Msg.ReadByte();
            GameMatchInfo gmi = GameMatchs.GetGameMatchByTypeAndID(matchtype, bsIndex);
            if (gmi != null)
            {
                gmi.PlayerState = 1;
                gmi.MatchState = 1;
            }

        }
        return 0;
    }
    /// <summary>
    /// Quick-start reply: results 1 and 2 both re-enter the given room as a match entry with the
    /// reply's match type and bsIndex. Other types and results do nothing beyond reading the
    /// payload.
    /// </summary>
    int DecodeMsg_2_25(MessageDate Msg)
    {
        byte type = Msg.ReadByte();
        byte result = Msg.ReadByte();
        int roomindex = Msg.ReadInt32();
        byte matchType = Msg.ReadByte();
        int bsIndex = Msg.ReadInt32();
        Msg.ReadInt32();
        Msg.ReadInt32();
        Msg.ReadString(System.Text.Encoding.UTF8);
        if (type == 1)//快速开始
        {
            if (result == 1)//成功进入房间
                SendMsg_2_11(1, roomindex, 0, 1, matchType, bsIndex);
            else if (result == 2)
                SendMsg_2_11(1, roomindex, 0, 1, matchType, bsIndex);
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// Applies a match state change to the known match. State 3 re-requests details when the player
    /// is registered. State 6 marks a registered player eliminated (PlayerState 100) and is not
    /// copied into matchState, and 7 resets registration. States 3, 4 and 5 refresh player info. In
    /// room index 3, state 4 ends the match on this client. event_MatchState fires for every state,
    /// and state 5 outside room index 3 then removes the match.
    /// </summary>
    int DecodeMsg_2_26(MessageDate Msg)
    {
        int opt = Msg.ReadInt32();
        int matchtype = Msg.ReadInt32();
        int bsIndex = Msg.ReadInt32();
        int matchStatt = Msg.ReadInt32();
        GameMatchInfo gmi1 = GameMatchs.GetGameMatchByTypeAndID((byte)matchtype, bsIndex);
        if (gmi1 != null && matchStatt == 3 && gmi1.PlayerState == 1)
        {
            SendMsg_2_21(gmi1.match_type, gmi1.bsIndex, gmi1.matchId);
        }
        if (gmi1 != null && gmi1.PlayerState == 1 && matchStatt == 6)//被淘汰
        {
            gmi1.PlayerState = 100;
        }
        if (gmi1 != null && matchStatt == 7)
        {
            gmi1.PlayerState = 0;
            gmi1.MatchState = -1;
        }
        if (gmi1 != null && matchStatt != 6)
        {
            gmi1.matchState = matchStatt;
        }
        if (matchStatt == 3 || matchStatt == 4 || matchStatt == 5)
        {
            SendMsg_3_5(1);
        }
        if (Room.currRoomInfo.roomIndex == 3 && matchStatt == 4)
        {
          
            gmi1.PlayerState = 0;
            gmi1.MatchState = -1;
            Desk.macthstat = true;
            uiDaojishi.Self.Hide();
            uiUserinfo.Self.Init();
            GameRun.Self.G_Init(false);
            // OnGameStart runs here to reset the round flags before the match end screen appears.
            OnGameStart();
            uiSuanfen.Self.ShowSuanfen(false);
            uiMainOper.Self.Hide();
            GameMsg.Self.SendMsg_4_1(false);
            if (Desk.Deskid > 0)
            {
                SendMsg_3_1(2, Desk.Deskid, 0);
            }
            else
            {
                SendMsg_3_1(2, 0, 0);
            }
            if (uiMainOper.Self != null)
            {
                uiMainOper.Self.Hide();
            }
            UIFrmGameMatch.Self.ShowMatchEnd(gmi1);

        }

        if (event_MatchState != null)
            event_MatchState(matchtype, bsIndex, matchStatt);

        if (matchStatt == 5 && Room.currRoomInfo.roomIndex != 3)
            GameMatchs.RemoveMatch((byte)matchtype, bsIndex);
        return 0;
    }

    /// <summary>
    /// Same first-section layout as DecodeMsg_2_20, but it does not request details for new
    /// matches, and the second section is read and discarded.
    /// </summary>
    int DecodeMsg_2_27(MessageDate Msg)
    {
        int i;
        Msg.ReadByte();
        byte num = Msg.ReadByte();
        bool isFind = false;
        int bsIndex, bskNum, bsk_value;
        byte match_type, bskCount;
        List<GameMatchInfo> matchList = null;
        GameMatchInfo gmi;
        List<GameMatchInfo> sendMatch = new List<GameMatchInfo>();


        for (i = 0; i < num; i++)
        {
            match_type = Msg.ReadByte();
            bsIndex = Msg.ReadInt32();

            matchList = null;
            switch (match_type)
            {
                case 2: matchList = GameMatchs.matchList2; break;
                case 3: matchList = GameMatchs.matchList3; break;
                case 4: matchList = GameMatchs.matchList4; break;
                default: Debug.LogError(" not define match_type =" + match_type); break;
            }

            if (matchList != null)
            {
                gmi = GameMatchs.GetGameMatchByTypeAndID(match_type, bsIndex);
                if (gmi == null)
                {
                    gmi = new GameMatchInfo();
                    matchList.Add(gmi);
                    isFind = false;
                }
                gmi.match_type = match_type;
                gmi.bsIndex = bsIndex;

                gmi.matchId = Msg.ReadInt32(); //轮次ID
                gmi.applyTime = Msg.ReadInt32();//报名时间
                gmi.btime = Msg.ReadInt32();//开赛时间
                gmi.etime = Msg.ReadInt32(); //停止报名时间
                gmi.match_minnum = Msg.ReadInt32(); //最小开赛人数
                gmi.match_maxnum = Msg.ReadInt32(); // 最大开赛人数
                gmi.applyNum = Msg.ReadInt32();  //已报名人数
                gmi.match_order = Msg.ReadInt32();
                gmi.roomIndex = Msg.ReadInt32();
                
                string matchname = GameSDK.GetUTF8String(Msg.ReadUTf8String(32));
                //去掉结尾的空字符
                int Tindex = matchname.IndexOf('\0', 0);
                if (Tindex >= 0)
                {
                    gmi.matchName = matchname.Substring(0, Tindex); 
                }
                else
                {
                    gmi.matchName = matchname;
                }
                

                sendMatch.Add(gmi);

            }
            else
            {
                sendMatch.Add(null);
            }


        }

        num = Msg.ReadByte();
        for (i = 0; i < num; i++)
        {
            bskCount = Msg.ReadByte();  //Bsk次数
            bsk_value = Msg.ReadByte(); //Bsk赠送金币
            byte MaxNum_Normal = Msg.ReadByte(); //Bsk - Normal上限
            byte MaxNum_Vip = Msg.ReadByte(); //Bsk - Vip上限
            byte Bsk_ChangCoinType = Msg.ReadByte();//Bsk开启金币类型
            bskNum = Msg.ReadInt32(); //Bsk开启金币数

        }
        return 0;

    }

    #endregion

    /// <summary>
    /// Reply to SendMsg_2_30. The next-day count goes to Room.dayCount, which DecodeMsg_3_5 and
    /// DecodeMsg_3_7 check before asking again; at 0 they stop sending SendMsg_2_30. opt 1 with
    /// result 0 also refreshes player info.
    /// </summary>
    int DecodeMsg_2_30(MessageDate Msg)
    {
        byte opt = Msg.ReadByte();
        byte result = Msg.ReadByte();
        long money = Msg.ReadInt64();//获取的金额
        byte nextdaycount = Msg.ReadByte();
        Room.dayCount = nextdaycount;
        if (event_DecodeMsg_2_30 != null)
            event_DecodeMsg_2_30(opt, result, money, nextdaycount);
        velnetraTalkingData.Self.SetUserEvent(UserWant.Dibao, Desk.Players[0], null, "Dibao result" + result);
        if (opt == 1 && result == 0)
            SendMsg_3_5(1);
        return 0;
    }

    int DecodeMsg_2_31(MessageDate Msg)
    {
        byte opt = Msg.ReadByte();
        byte result = Msg.ReadByte();
        long allMoney = Msg.ReadInt64();
        long clubMoney = Msg.ReadInt64();
        if (event_DecodeMsg_2_31 != null)
            event_DecodeMsg_2_31(opt, result, allMoney, clubMoney);
        return 0;
    }

    int DecodeMsg_2_32(MessageDate Msg)
    {
       
        // An 8-byte unsigned number stored as decimal text, so 0 becomes "0".
        MyGameInfo.PhoneNum = Msg.ReadUInt64().ToString();
        MyGameInfo.flgBindIdentity = Msg.ReadByte() == 1;
        return 0;
    }

    int DecodeMsg_2_33(MessageDate Msg)
    {
        byte result = Msg.ReadByte();
        if (result == 1)
        {
            byte cointype = Msg.ReadByte();
            long val = Msg.ReadInt64();
            long AllVal = Msg.ReadInt64();
            // Only coin type 1 is stored; the total is read and dropped.
            if (cointype == 1)
            {
                GameInfo.DiBaoMoney = val;
            }
        }
        return 0;
    }

    /// <summary>
    /// Unlike DecodeMsg_2_21, all seven slots are kept even when zero, each with its slot number as
    /// coinType. Every successful opt except 0 refreshes player info, and opt 2 also restarts the
    /// settled-games counter.
    /// </summary>
    int DecodeMsg_2_50(MessageDate Msg)
    {
        byte opt = Msg.ReadByte();
        byte result = Msg.ReadByte();
        List<MatchCoin> list = new List<MatchCoin>();
        if (result == 1)
        {
            MatchCoin mc;
            for (byte i = 0; i < 7; i++)
            {
                mc = new MatchCoin();
                mc.coinType = i; mc.coinNum = Msg.ReadInt32();
                list.Add(mc);
            }
            if (event_DecodeMsg_2_50 != null)
                event_DecodeMsg_2_50(opt, list);
            if(opt>2)
                SendMsg_3_5(1);
            if (opt == 1)
            {
                SendMsg_3_5(1);
            }
            if (opt == 2)
            {
                PlayGameNum = 0;
                SendMsg_3_5(1);
            }
            
        }
        return 0;
    }

    /// <summary>
    /// For sub-command 1, rebuilds the own achievement list from eight ints with ids 3 to 10
    /// (position + 3). The uid and site are read, but the list always goes to Desk.Players[0].
    /// </summary>
    int DecodeMsg_2_60(MessageDate Msg)
    {
        byte cmd60 = Msg.ReadByte();
        int uid = Msg.ReadInt32();
        byte site = Msg.ReadByte();
        if (cmd60 == 1)
        {
            Desk.Players[0].achieve.Clear();
            achieve guild;
            for (byte i = 0; i < 8; i++)
            {
                guild = new achieve();
                guild.id = (byte)(i + 3);
                guild.val = Msg.ReadInt32();
                Desk.Players[0].achieve.Add(guild);
            }
            if (event_DecodeMsg_2_60 != null)
                event_DecodeMsg_2_60(Desk.Players[0].achieve);
        }
        return 0;
    }
    #region 话费兑换 接受  ================================
    /// <summary>
    /// On result 1, rebuilds both bag lists from (id, count) pairs and then asks for 2/73. Pairs
    /// with a count of 0 or less, or with ids GameConfig.SrcItemList cannot clone, are skipped.
    /// Item 31's count is also stored in DHhuafei.
    /// </summary>
    int DecodeMsg_2_72(MessageDate Msg)
    {
        int result = Msg.ReadByte();
        if (result == 1)
        {
            Player player = Desk.Players[0];
            player.Bag.MyItem.Clear();
            player.Bag.RecItem.Clear();
            int myItemCount = Msg.ReadInt16();
            for (int i = 0; i < myItemCount; i++)
            {
                int itemid = Msg.ReadInt32();
                int itemnum = Msg.ReadInt32();
                if (itemnum > 0)
                {
                    if (itemid == 31)
                        DHhuafei = itemnum;
                    ItemSrc src = GameConfig.SrcItemList.CloneItem(itemid, itemnum);
                    if (src != null)
                    {
                        player.Bag.MyItem.Add(src);
                    }
                }
            }

            int recvItemCount = Msg.ReadInt16();
            for (int i = 0; i < recvItemCount; i++)
            {
                int itemid = Msg.ReadInt32();
                int itemnum = Msg.ReadInt32();
                if (itemnum > 0)
                {
                    ItemSrc src = GameConfig.SrcItemList.CloneItem(itemid, itemnum);
                    if (src != null)
                    {
                        player.Bag.RecItem.Add(src);
                    }
                }
            }
            SendMsg_2_73(1);
        }
        return 0;
    }

    /// <summary>
    /// All fields are read before the check, so a reply that is not result 1 with opt 1 still
    /// consumes its payload without changing the player.
    /// </summary>
    int DecodeMsg_2_73(MessageDate Msg)
    {
        int result = Msg.ReadByte();
        int opt = Msg.ReadByte();

        int motoringid = Msg.ReadInt16();
        int motoringtime = Msg.ReadInt32();
        if (result == 1 && opt == 1)
        {
            Desk.Players[0].MotoringID = motoringid;
            Desk.Players[0].MotoringTime = motoringtime;
        }

        return 0;
    }

    /// <summary>
    /// Type 2 is chat-like: its text fills the payload after the 14-byte header (1 + 4 + 4 + 1 +
    /// 4). Type 1 removes the used items from the own bag. Both types raise event_DecodeMsg_2_74,
    /// and every type ends with a player info refresh.
    /// </summary>
    int DecodeMsg_2_74(MessageDate Msg)
    {
        int type = Msg.ReadByte();
        int itemid = Msg.ReadInt32();
        int itemnum = Msg.ReadInt32();
        int usetype = Msg.ReadByte();
        int targetid = Msg.ReadInt32();
        string chatmsg = string.Empty;
        if (type == 2)
        {
            chatmsg = Msg.ReadUTf8String(Msg.MessageSize - 14);

            if (event_DecodeMsg_2_74 != null)
                event_DecodeMsg_2_74(type, itemid, itemnum, usetype, targetid, chatmsg);
        }
        if (type == 1)
        {
            Player player = Desk.Players[0];
            player.Bag.AddItem(itemid, -itemnum);
            if (event_DecodeMsg_2_74 != null)
                event_DecodeMsg_2_74(type, itemid, itemnum, usetype, targetid, chatmsg);
        }
        SendMsg_3_5(1);

        return 0;
    }

    /// <summary>
    /// Which fields are present depends on earlier values: the money int is absent for item 101,
    /// and the extra int exists only when type is 11. The value read as bskday goes to the event's
    /// bt_strlength parameter, while the string length read uses bts_strlenght.
    /// </summary>
    int DecodeMsg_2_75(MessageDate Msg)
    {

        int itemid = Msg.ReadInt32();
        int itemtype = Msg.ReadInt32();
        int targetsite = Msg.ReadInt32();
        int targetid = Msg.ReadInt32();
        int num = Msg.ReadInt32();
        int type = Msg.ReadByte();
        int money = 0;
        int bskday = 0;
        if (itemid != 101)
        {
            money = Msg.ReadInt32();// item为礼物卡时，礼物卡消耗金币
            if (type == 11)
                bskday = Msg.ReadInt32();   //生日相关信息
        }
        int bm_strlength = Msg.ReadInt32();
        int bts_strlenght = Msg.ReadInt32();
        string bt_str = Msg.ReadUTf8String(bts_strlenght);
        Player target = Desk.GetPlayerByID(targetid);

        if (event_DecodeMsg_2_75 != null)
            event_DecodeMsg_2_75(itemid, itemtype, targetsite, targetid, num, type, money, bm_strlength, bts_strlenght, bskday, bt_str);
        return 0;
    }

    /// <summary>
    /// On success it charges the shop price times the bought count in the buying coin type, then
    /// credits the result. An itemid of 10000 or more adds lasthuafei to coin type itemid - 10000
    /// (10002 means coin type 2); a smaller id adds lasthuafei items to the bag. An unknown shop
    /// item changes nothing locally. Result 2 reads an error text after the 10-byte header.
    /// </summary>
    int DecodeMsg_2_76(MessageDate Msg)
    {
        int result = Msg.ReadByte();
        int buyitemid = Msg.ReadInt32();
        int buyitemnum = Msg.ReadInt32();
        int buycoinType = Msg.ReadByte();
        int itemid = 0;
        long lasthuafei = 0;
        string errdesc = string.Empty;
        if (result == 1)
        {
            itemid = Msg.ReadInt32();
            lasthuafei = Msg.ReadInt64();
            Player player = Desk.Players[0];
            ShopItem item = ShopConfig.GetShopItemByCointype(GameConfig.ShopList, buycoinType, buyitemid);
            if (item != null)
            {
                player.UpdatePlayerCoin(buycoinType, -item.CoinVal * buyitemnum, 1);
                if (itemid >= 10000)
                {
                    player.UpdatePlayerCoin(itemid - 10000, lasthuafei, 1);
                }
                else
                {
                    player.Bag.AddItem(itemid, (int)lasthuafei);
                }
            }
        }
        else if (result == 2)
        {
            errdesc = Msg.ReadUTf8String(Msg.MessageSize - 10);
        }
        if (event_DecodeMsg_2_76 != null)
            event_DecodeMsg_2_76(result, buyitemid, buyitemnum, buycoinType, itemid, lasthuafei, errdesc);
        return 0;
    }

    int DecodeMsg_2_77(MessageDate Msg)
    {
        int sType = Msg.ReadByte();
        int result = Msg.ReadByte();
        int exchangeItemId = Msg.ReadInt32();
        int exchangeItemPriceType = Msg.ReadByte();
        long exchangeItemPriceValue = Msg.ReadInt64();
        // f is the byte length of the error text that follows, and it is passed to the event as
        // well.
        int f = Msg.ReadInt32();

        string errDesc = Msg.ReadUTf8String(f);

        if (event_DecodeMsg_2_77 != null)
            event_DecodeMsg_2_77(sType, result, exchangeItemId, exchangeItemPriceType, exchangeItemPriceValue, f, errDesc);
        velnetraTalkingData.Self.SetUserEvent(UserWant.Duihuan, Desk.Players[0], null, "Duihuan result " + sType);
        return 0;
    }

    int DecodeMsg_2_81(MessageDate Msg)
    {
        int jf = Msg.ReadInt32();
        long Accumulate = Msg.ReadInt64();
        // The score is stored as text.
        Desk.Players[0].Jf = jf.ToString();
        Desk.Players[0].LeijiMoney = Accumulate;
        return 0;
    }

    // 比赛状态
    int DecodeMsg_2_89(MessageDate Msg)
    {
        // Handles only the first entry, and type 0 reads nothing more. With NormalState 0, state 1
        // marks the match as registered and entered, and state 0 marks the player out (PlayerState
        // 100). A non-zero NormalState sets PlayerState 200.
        byte type = Msg.ReadByte();
        Msg.ReadByte();
        if (type > 0)
        {
            byte match_type = Msg.ReadByte();
            int bsIndex = Msg.ReadInt32();
            Msg.ReadInt32();
            byte result = Msg.ReadByte();
            byte state = Msg.ReadByte();
            byte NormalState = Msg.ReadByte();
            Debug.Log(NormalState);
            GameMatchInfo mci = GameMatchs.GetGameMatchByTypeAndID(match_type, bsIndex);
            if (mci != null && NormalState == 0)
            {
                if (mci != null && state == 1)
                {
                    mci.PlayerState = 1;
                    mci.MatchState = 1;//进入赛场
                }
                else if (mci != null && state == 0)
                {
                    mci.PlayerState = 100;
                }
            }
            else if (mci != null)
            {
                mci.PlayerState = 200;
            }
        }
        return 0;
    }

    /// <summary>
    /// Shows server notices. Type 1 shows the text, first going back from the main operation view
    /// for cmd 1. Type 2 cmd 1 is a kick: if the kicked uid is the player's own, the back action
    /// runs and the kicked-user message appears. Otherwise the text is treated as a nickname, cut
    /// at the first run of three zero bytes, and shown with the kick message. Type 2 cmd 2 or 3
    /// just shows the text.
    /// </summary>
    int DecodeMsg_2_90(MessageDate Msg)
    {
        byte cmd = Msg.ReadByte();
        byte type = Msg.ReadByte();
        Debug.LogError("type" + type + "opt" + cmd);
        if (type == 1)
        {
            string desc = Msg.ReadString(System.Text.Encoding.UTF8);
            if (cmd == 1)
            {
                uiMainOper.Self.sm_back_click();
                UIManage.Self.GetFrm<AllSuccesTips>().Show(desc);
            }
            else if (cmd == 2)
            {
                UIManage.Self.GetFrm<AllSuccesTips>().Show(desc);
            }
        }
        else if (type == 2)
        {
            if (cmd == 1)
            {
                int cardkick = Msg.ReadInt32();
                Player player = Desk.Players[0];
                string desc_kick = Msg.ReadString(System.Text.Encoding.UTF8);
                if (player.m_Uid == cardkick)
                {
                    uiBtnFunction.Self.sm_btnBack_click();
                    UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.kickingUers);
                }
                else
                {
                    // The string is re-encoded with Encoding.Default. Bytes before the first three
                    // consecutive zeros are kept; without such a run, all bytes are kept.
                    byte[] NewByte = System.Text.Encoding.Default.GetBytes(desc_kick);//昵称解码
                    byte index = 0;
                    for (; index < NewByte.Length; index++)
                    {
                        if (index + 2 < NewByte.Length && NewByte[index] == NewByte[index + 1] && NewByte[index + 1] == NewByte[index + 2] && NewByte[index] == 0)
                        {
                            break;
                        }
                    }
                    byte[] Temp = new byte[index];
                    for (int i = 0; i < index; i++)
                    {
                        Debug.Log(NewByte[i]);
                        Temp[i] = NewByte[i];
                    }
                    string nickss = System.Text.Encoding.Default.GetString(Temp);
                    UIManage.Self.GetFrm<AllSuccesTips>().Show(nickss + ConstString.Constring.kickingstring);
                }
            }
            else if (cmd == 2 || cmd == 3)
            {
                string str = Msg.ReadString(System.Text.Encoding.UTF8);
                UIManage.Self.GetFrm<AllSuccesTips>().Show(str);
            }
        }
        return 0;
    }

    /// <summary>
    /// Overwrites the current room and the own seat, desk and desk password in one go, then raises
    /// event_DecodeMsg_2_99 so subscribers can read them from Room and Desk.
    /// </summary>
    int DecodeMsg_2_99(MessageDate Msg)
    {
        Room.currRoomInfo.roomIndex = Msg.ReadInt32();
        Room.currRoomInfo.matchType = Msg.ReadByte();
        Room.currRoomInfo.bsIndex = Msg.ReadInt32();
        Room.currRoomInfo.matchId = Msg.ReadInt32();
        Room.currRoomInfo.coinType = Msg.ReadByte();
        Room.currRoomInfo.diJin = Msg.ReadInt32();
        Room.currRoomInfo.IsInMatch = Msg.ReadByte();
        Desk.Players[0].Siteid = Msg.ReadByte();
        Desk.Players[0].Deskid = Msg.ReadInt32();
        Desk.DeskPwd = Msg.ReadInt32();


        if (event_DecodeMsg_2_99 != null)
            event_DecodeMsg_2_99();
        return 0;
    }
    #endregion
    #region 基本信息
    // SendMsg_3_10        
    //1 聊天    
    //               
    //2 Vip聊天      
    //        1-金币    
    //        2-老虎机  
    // 3 emtio
    /// （聊天）             1-普通聊天             1-公告类聊天
    ///                                                                                    2-小喇叭
    ///                                                                                2-快捷语聊天      1-金币大厅快捷语  
    ///                                                                                                                        2-老虎机游戏快捷语
    ///                                                                                                                        3-水果机游戏快捷语
    ///                                                                                                                        4-德州游戏快捷语
    ///                                                                            3-表情聊天             1-金币大厅 
    ///                                                                                                                        2-老虎机游戏 
    ///                                                                                                                        3-水果机游戏
    ///                                                                                                                        4-德州游戏
    int DecodeMsg_3_10(MessageDate Msg)
    {
        // Reads the chat payload by raw offsets: type bytes at 0 and 1, range at 2, then five ints
        // from offset 3 to 22, of which the last two are skipped. For type1 3 only, a site byte
        // follows at 23. The remaining bytes are UTF-8 text, and for other types frmid stays 0.
        int sIndex = 0;
        byte siteindex = 0;
        int frmid = 0;
        string retstring;
        int type1 = Msg.MessageValue[sIndex]; sIndex += 1;
        int type2 = Msg.MessageValue[sIndex]; sIndex += 1;
        sIndex += 1;//sendrange
        int ntype = BitConverter.ToInt32(Msg.MessageValue, sIndex); sIndex += 4;    //  1 聊天  2 Vip聊天  3 emtio
        int sValue = BitConverter.ToInt32(Msg.MessageValue, sIndex); sIndex += 4;
        int slevel = BitConverter.ToInt32(Msg.MessageValue, sIndex); sIndex += 4;
        BitConverter.ToInt32(Msg.MessageValue, sIndex); sIndex += 4;
        BitConverter.ToInt32(Msg.MessageValue, sIndex); sIndex += 4;
        if (type1 == 3)
        {
            siteindex = Msg.MessageValue[sIndex];
            sIndex++;
            // frmid here is a player index on the desk, not a user id.
            frmid = Desk.GetPlayerIndexBySiteId(siteindex);
        }
        retstring = System.Text.Encoding.UTF8.GetString(Msg.MessageValue, sIndex, Msg.MessageSize - sIndex);

        // The arguments shift against the delegate's names: the player index goes into siteindex
        // and ntype into frmid.
        if (event_Chat != null)
            event_Chat(type1, type2, frmid, ntype, retstring);

        if (event_MoreChat != null)
            event_MoreChat(type1, type2, frmid, ntype, slevel, sValue, retstring);

        return 0;
    }

    /// <summary>
    /// Only opt 1 is decoded: the sender's uid and site, a flag byte, a 32-byte nick and a
    /// length-prefixed file name, all passed to event_DecodeMsg_3_11.
    /// </summary>
    int DecodeMsg_3_11(MessageDate Msg)//录音消息
    {
        int opt = Msg.ReadByte();
        if (opt == 1)
        {
            int fromuid = Msg.ReadInt32();
            int fromsiteid = Msg.ReadByte();
            byte ret = Msg.ReadByte();
            string nick = Msg.ReadUTf8String(32);
            int filenamelen = Msg.ReadInt16();
            string filename = Msg.ReadUTf8String(filenamelen);
            if (event_DecodeMsg_3_11 != null)
                event_DecodeMsg_3_11(opt, fromuid, fromsiteid, ret, nick, filename);
        }
        return 0;
    }


    /// <summary>
    /// Adds to the own player's carried coins (m_Coin1); a negative value subtracts.
    /// </summary>
    public static void MoneyDecodeMsg(long money)
    {
        Player logMyinfo = Desk.Players[0];
        logMyinfo.m_Coin1 += money;
    }
    /// <summary>
    /// Refreshes one player's coins and statistics. The player is the own one when the uid matches,
    /// otherwise the seat for the reply's site id if its uid matches; anyone else is logged and the
    /// rest of the payload is not read. A recharge is reported in two steps through Money. While
    /// the main game view is inactive and Room.dayCount is positive, OnLoginGame's low-balance rule
    /// is applied to the decoded player.
    /// </summary>
    int DecodeMsg_3_5(MessageDate Msg)
    {
        Player player = null;
        int opt = Msg.ReadInt32();
        int sitetype = Msg.ReadByte();
        int oper = Msg.ReadByte();
        long money = Msg.ReadInt64();//opt==3充值才用到
        if (sitetype == 1 && money > 0 && opt == 3)
        {
            Money = money;
        }
        // Flips the sign to match oper: 500 with oper 2 becomes -500, and -300 with oper 1 becomes
        // 300. && binds tighter than ||, so the two halves are separate cases.
        if (money > 0 && oper == 2 || money < 0 && oper == 1)
            money = 0 - money;
        byte siteid = Msg.ReadByte();
        int Result = (int)Msg.ReadInt32();
        int Result1 = (int)Msg.ReadInt32();
        int Uid = Msg.ReadInt32();
        int SiteIndex = Desk.GetSiteIndexBySiteId(siteid);
        // The second test never picks seat 0; a matching uid there is already caught by the first
        // test.
        if (Uid == Desk.Players[0].Uid)
            player = Desk.Players[0];
        else if (SiteIndex != 0 && SiteIndex < 4 && Desk.Players[SiteIndex].Uid == Uid)
            player = Desk.Players[SiteIndex];
        if (player == null)
        {
            Debug.LogError(" not find uid=" + Uid + " player uid=" + Desk.Players[0].Uid + "  sIndex=" + SiteIndex + " siteid=" + siteid);
            return 0;
        }
        player.chatLevel = Msg.ReadInt32();
        player.playerType = Msg.ReadInt32();
        player.DiBao = Msg.ReadInt64();

        Msg.ReadByte();
        Msg.ReadInt32();

        player.GameWinNum = Msg.ReadInt32();
        player.GameLoseNum = Msg.ReadInt32();
        player.WinNun = Msg.ReadInt64();
        player.LoseNum = Msg.ReadInt64();
        player.m_Coin0 = Msg.ReadInt64();//总金币
        player.m_Coin1 = Msg.ReadInt64();//携带金币
        player.m_Coin2 = Msg.ReadInt64();//T币
        player.m_Coin3 = Msg.ReadInt64();
        player.m_Coin4 = Msg.ReadInt64();
        player.m_Coin5 = Msg.ReadInt64();//钻石
        player.m_Coin6 = Msg.ReadInt64();//保险箱
        player.Title = Msg.ReadInt32();
        Msg.ReadInt64();
        Msg.ReadByte();
        // Recharge completion (opt 3, sitetype 5) posts the recharge-ok chat line, reports the
        // amount together with the earlier stored Money, and then clears Money.
        if (opt == 3 && sitetype == 5)
        {
            if (event_Chat != null)
                event_Chat(1, 1, 0, 3, ConstString.Constring.strCongzhiOK);
            if (event_InputMoney != null)
                event_InputMoney(sitetype, money, Money);
            Money = 0;
        }
        if(!uiGameMain.Self.gameObject.activeSelf)
        {
            if (Room.dayCount > 0 && player.VipInfo != null && player.m_Coin0 + player.m_Coin2 <= 1000)
            {
                SendMsg_2_30();
            }
            else if (Room.dayCount > 0 && player.VipInfo == null && player.m_Coin0 + player.m_Coin2 < 100)
            {
                SendMsg_2_30();
            }          
        }
        return 0;
    }

    /// <summary>
    /// Type 1 carries a full player record, and the player is found by uid across all desk seats.
    /// Unlike DecodeMsg_3_5, it also refreshes head, VIP, signature, both bag lists and guild. It
    /// raises event_DecodeMsg_3_7 and a desk-player change of type 1, and runs the low-balance
    /// check only for the own player. Other types are ignored.
    /// </summary>
    int DecodeMsg_3_7(MessageDate Msg)
    {
        Player player = null;
        int type = Msg.ReadByte();
        if (type == 1)
        {
            int isOnline = Msg.ReadByte();
            byte siteid = Msg.ReadByte();
            Msg.ReadInt32();
            Msg.ReadInt32();
            int uid = Msg.ReadInt32();
            int sitindex = Desk.GetSiteIndexBySiteId(siteid);
            if (uid == Desk.Players[0].Uid)
            {
                player = Desk.Players[0];
            }
            else
            {
                for (int i = 0; i < Desk.Players.Length; i++)
                {
                    if (Desk.Players[i].m_Uid == uid)
                    {
                        player = Desk.Players[i];
                        break;
                    }
                }
            }
            if (player == null)
            {
                Debug.LogError(" not find uid=" + uid + " player uid=" + Desk.Players[0].Uid + "  sIndex=" + sitindex + " siteid=" + siteid);
                return 0;
            }
            player.chatLevel = Msg.ReadInt32();
            player.playerType = Msg.ReadInt32();
            player.DiBao = Msg.ReadInt64();

            Msg.ReadByte();
            Msg.ReadInt32();
            player.GameWinNum = Msg.ReadInt32();
            player.GameLoseNum = Msg.ReadInt32();
            player.WinNun = Msg.ReadInt64();
            player.LoseNum = Msg.ReadInt64();
            player.m_Coin0 = Msg.ReadInt64();//总金币
            player.m_Coin1 = Msg.ReadInt64();//携带金额
            player.m_Coin2 = Msg.ReadInt64();
            player.m_Coin3 = Msg.ReadInt64();
            player.m_Coin4 = Msg.ReadInt64();
            player.m_Coin5 = Msg.ReadInt64();//钻石
            player.m_Coin6 = Msg.ReadInt64();//保险箱
            player.Title = Msg.ReadInt32();
            Msg.ReadInt64();
            Msg.ReadByte();
            player.TouX = Msg.ReadInt32();
            player.Usex = Msg.ReadByte();
            int headStar = Msg.ReadInt16();
            if (headStar > 0)
            {
                player.Newhead = headStar.ToString();
            }
            else
            {
                player.Newhead = string.Empty;
            }
            player.VipLevel = Msg.ReadInt32();
            player.KingHuKG = Msg.ReadInt32();
            string Autograph = Msg.ReadUTf8String(120);
            // Signatures are trimmed at the first '\0' only for other seats; the own signature is
            // left as it was.
            if (player.PlayerIndex != 0)
            {
                int Tindex = Autograph.IndexOf('\0', 0);
                if (Tindex >= 0)
                {
                    player.Autograph = Autograph.Substring(0, Tindex);
                }
                else
                {
                    player.Autograph = Autograph;
                }
            }
            int MyItemCount = 0;
            int recvItemCount = 0;
            player.Bag.MyItem.Clear();
            player.Bag.RecItem.Clear();

            MyItemCount = Msg.ReadInt16();
            for (int i = 0; i < MyItemCount; i++)
            {
                int itemid = Msg.ReadInt32();
                int itemnum = Msg.ReadInt32();
                if (itemnum > 0)
                {
                    ItemSrc src = GameConfig.SrcItemList.CloneItem(itemid, itemnum);
                    if (src != null)
                    {
                        player.Bag.MyItem.Add(src);
                    }
                }
            }

            recvItemCount = Msg.ReadInt16();
            for (int i = 0; i < recvItemCount; i++)
            {
                int itemid = Msg.ReadInt32();
                int itemnum = Msg.ReadInt32();
                if (itemnum > 0)
                {
                    ItemSrc src = GameConfig.SrcItemList.CloneItem(itemid, itemnum);
                    if (src != null)
                    {
                        player.Bag.RecItem.Add(src);
                    }
                }
            }
            player.guild = Msg.ReadInt32();
            if (event_DecodeMsg_3_7 != null)
                event_DecodeMsg_3_7(type, player);
            if (player.Uid == uid)
            {
                OnDeskPlayerChangeInfo(player, 1);
            }
            if (!uiGameMain.Self.gameObject.activeSelf)
            {
                if (uid == Desk.Players[0].Uid)
                {
                    if (Room.dayCount > 0 && player.VipInfo != null && player.m_Coin0 + player.m_Coin2 <= 1000)
                    {
                        SendMsg_2_30();
                    }
                    else if (Room.dayCount > 0 && player.VipInfo == null && player.m_Coin0 + player.m_Coin2 < 100)
                    {
                        SendMsg_2_30();
                    }
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Stores the desk password and owner only when the uid is the own player's. The renewal flag
    /// and the two following ints are taken whoever the uid is.
    /// </summary>
    int DecodeMsg_3_70(MessageDate Msg)
    {
        int uid = Msg.ReadInt32();
        int optType = Msg.ReadInt32();
        int pwd = Msg.ReadInt32();
        if (uid == Desk.Players[0].Uid)
        {
            Desk.DeskPwd = pwd;
            Desk.Owner = uid;
        }
        isJixu = true;
        isXuFei = Msg.ReadInt32();
        xuFeiPlayerId = Msg.ReadInt32();
        if (event_DecodeMsg_3_70 != null)
            event_DecodeMsg_3_70((byte)optType);
        return 0;
    }

    /// <summary>
    /// Raises event_DecodeMsg_3_71 first. opt 2 or 4 then clears the own desk state the same way a
    /// full leave does in DecodeMsg_3_1, with every seat flagged empty.
    /// </summary>
    int DecodeMsg_3_71(MessageDate Msg)
    {
        byte opt = Msg.ReadByte();
        if (event_DecodeMsg_3_71 != null)
            event_DecodeMsg_3_71(opt);
        if (opt == 2 || opt == 4)
        {
            OnDeskChange(4, string.Empty);
            Desk.DeskType = 0;
            Desk.DeskPwd = 0;
            Desk.Players[0].State = 0;
            Desk.Deskid = 0;
            Desk.Players[0].Siteid = 0;
            Desk.Players[0].Deskid = 0;
            bool[] FalecId = new bool[4];
            for (int i = 0; i < FalecId.Length; i++)
            {
                FalecId[i] = false;
            }
            Desk.Update_deskPlayer(FalecId);
        }

        return 0;
    }

    /// <summary>
    /// Sets isDafei on each of the first four seats whose uid matches; the other fields are
    /// skipped. Desk.Players must hold at least four entries.
    /// </summary>
    int DecodeMsg_3_6(MessageDate Msg)
    {
        int uid = Msg.ReadInt32();
        Msg.ReadByte();
        Msg.ReadByte();
        Msg.ReadInt64();
        Msg.ReadInt64();
        for (int i = 0; i < 4; i++)
        {
            if (Desk.Players[i].m_Uid == uid)
                Desk.Players[i].isDafei = true;
        }
        return 0;
    }

    /// <summary>
    /// Decodes desk operations. With ret 1, operType 1, 3, 4 and 6 mean sitting down, 2, 7, 8, 9,
    /// 17 and 18 mean leaving, and 10 is the end of a game. Other ret values carry an error text,
    /// reported through OnDeskChange as 101 for 7 and 100 otherwise. operType 9 outside room index
    /// 3 returns before the seat fields are read.
    /// </summary>
    int DecodeMsg_3_1(MessageDate Msg)
    {
        byte siteid = 0;
        int deskid = 0;
        int pwd = 0;
        int dijin = 0;
        byte operType = 0;
        byte ret = Msg.ReadByte();
        string errDesc = string.Empty;
        if (ret == 1)
        {
            operType = Msg.ReadByte();
            if (operType == 9 && Room.currRoomInfo.roomIndex != 3)
                return 0;
            siteid = Msg.ReadByte();
            deskid = Msg.ReadInt32();
            pwd = Msg.ReadInt32();
            dijin = Msg.ReadInt32();
            // For sitting down, it stores the seat, desk, password and base rate, refreshes player
            // info and sets the own state to 10 at a real desk. A password makes the desk type 1.
            // Site and desk both 0 is reported as OnDeskChange(5); anything else is reported as 1
            // and also resets SuanFenOverSend3_1.
            if (operType == 1 || operType == 3 || operType == 4 || operType == 6)
            {
                Desk.Players[0].Siteid = siteid;
                Desk.Players[0].Deskid = deskid;
                Desk.Deskid = deskid;
                Desk.DeskPwd = pwd;
                Desk.BaseRate = dijin;
                SendMsg_3_5(1);
                if (Desk.Players[0].Deskid > 0)
                {
                    Desk.Players[0].State = 10;
                }
                if (pwd > 0)
                {
                    Desk.DeskType = 1;
                }
                else
                {
                    Desk.DeskType = 0;
                }
                if (siteid == 0 && deskid == 0)
                {
                    OnDeskChange(5, string.Empty);
                }
                else
                {
                    OnDeskChange(1, string.Empty);
                    SuanFenOverSend3_1 = 0;
                }
                if (Desk.DeskType == 1)
                    velnetraTalkingData.Self.SetUserEvent(UserWant.Baofang, Desk.Players[0], Room.GetCurrRoomType(), "baofang ok");
                else
                    velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], Room.GetCurrRoomType(), "indesk ok");
            }
            else if (operType == 2 || operType == 7 || operType == 8 || operType == 9 || operType == 17 || operType == 18)
            {
                SuanFenOverSend3_1 = operType;
                SendMsg_3_5(1);

                if (Desk.DeskType == 1)
                    velnetraTalkingData.Self.SetUserEvent(UserWant.Baofang, Desk.Players[0], Room.GetCurrRoomType(), "out baofang");
                else
                    velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], Room.GetCurrRoomType(), "out desk");

                IsPlayerLeaving = true;

                // Site 0 means the own player left: all desk fields are cleared and every seat is
                // flagged empty. Otherwise only the seat for siteid is cleared and flagged empty,
                // while the others stay flagged occupied. If that seat is index 0, the desk fields
                // are cleared too.
                if (siteid == 0)//退桌成功
                {
                    OnDeskChange(4, string.Empty);
                    Desk.DeskType = 0;
                    Desk.DeskPwd = 0;
                    Desk.Players[0].State = 0;
                    Desk.Deskid = 0;
                    Desk.Players[0].Siteid = 0;
                    Desk.Players[0].Deskid = 0;
                    bool[] FalecId = new bool[4];
                    for (int i = 0; i < FalecId.Length; i++)
                    {
                        FalecId[i] = false;
                    }
                    Desk.Update_deskPlayer(FalecId);
                }
                else
                {
                    int index = Desk.GetPlayerIndexBySiteId(siteid);
                    if (index == 0)
                    {
                        OnDeskChange(4, string.Empty);
                        Desk.DeskType = 0;
                        Desk.DeskPwd = 0;
                        Desk.Deskid = 0;
                    }
                    Desk.Players[index].Siteid = 0;
                    Desk.Players[index].Deskid = 0;
                    Desk.Players[index].State = 0;
                    bool[] FalecId = new bool[4];
                    for (int i = 0; i < FalecId.Length; i++)
                    {
                        FalecId[i] = true;
                    }
                    FalecId[index] = false;
                    Desk.Update_deskPlayer(FalecId);
                }
                if (operType == 18)
                {
                    // 3333 is passed through as the tip's second argument.
                    UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.Timeraise, 3333);
                }

            }
            else if (operType == 10)
            {
                //gameover
                SuanFenOverSend3_1 = operType;

                // End of game: clears the desk and all seats, then calls OnGameStart twice around
                // the view resets, raising event_GameState(1) twice, and finally clears
                // IsInGameing. OnGameStart sets the final state: the own seat state ends at 30 and
                // the desk record state at 0, overwriting the 0 and 100 assigned in this block.
                velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], Room.GetCurrRoomType(), "out desk");
                Desk.DeskType = 0;

                Desk.Players[0].State = 0;
                Desk.Deskid = 0;
                Desk.QDstate = true;
                Desk.Players[0].Siteid = 0;
                Desk.Players[0].Deskid = 0;
                Desk.DeskPwd = 0;
                bool[] FalecId = new bool[4];
                for (int i = 0; i < FalecId.Length; i++)
                {
                    FalecId[i] = false;
                }
                GameRun.Self.currDeskData.rec_state = 100;
                Desk.Update_deskPlayer(FalecId);
                OnGameStart();
                uiDaojishi.Self.Hide();
                uiUserinfo.Self.Init();
                GameRun.Self.G_Init(false);
                OnGameStart();
                IsInGameing = false;
                uiSuanfen.Self.ShowSuanfen(false);
                UIFrmTips.Self.HideTip();
                uiMainOper.Self.HideSelf();
                for (int i = 1; i < 4; i++)
                    uiUserinfo.Self.HideUser((byte)i);
            }
        }
        else
        {
            if (ret == 7)
            {
                errDesc = Msg.ReadString(System.Text.Encoding.UTF8);
                OnDeskChange(101, errDesc);
            }
            else
            {
                errDesc = Msg.ReadString(System.Text.Encoding.UTF8);
                OnDeskChange(100, errDesc);
            }
        }
        return 0;
    }

    /// <summary>
    /// Decodes a desk snapshot: desk id, base rate, coin rate and owner, two skipped bytes, the
    /// player count at offset 18, then 122-byte player records from offset 19. Each record's site
    /// id picks its seat. Records with an unusable seat are skipped by size, and decoding stops
    /// when a record would run past the buffer. Occupied seats go to Desk.Update_deskPlayer; a
    /// count of 0 passes all false.
    /// </summary>
    int DecodeMsg_3_3(MessageDate Msg)
    {
        int sIndex = 0;
        int tempIndex;
        Player[] logs = Desk.Players;

        int[] sitelist = new int[4];
        int[] SlevlList = new int[4];
        bool[] IsOpenDesk = new bool[4];

        Desk.Deskid = BitConverter.ToInt32(Msg.MessageValue, sIndex);
        sIndex += 4;
        Desk.BaseRate = BitConverter.ToInt32(Msg.MessageValue, sIndex);
        sIndex += 4;
        Desk.CoinRate = BitConverter.ToInt32(Msg.MessageValue, sIndex);
        sIndex += 4;
        Desk.Owner = BitConverter.ToInt32(Msg.MessageValue, sIndex);
        sIndex += 4;
        sIndex += 1;
        sIndex += 1;
        byte playercount = Msg.MessageValue[sIndex];
        sIndex += 1;
        if (playercount > 0)
        {
            // Must equal the bytes Bytes2PlayerInfo consumes (122). Skipped records advance by
            // this constant and read ones by the returned size.
            const int PlayerInfoSize = 122;
            byte[] buffer = Msg.MessageValue;
            // At most four records are read, even if the count byte is larger. With a count of 2
            // the records span offsets 19 to 140 and 141 to 262, and the extra values start at
            // 263.
            int count = Math.Min((int)playercount, sitelist.Length);
            for (int i = 0; i < sitelist.Length; i++)
            {
                sitelist[i] = 255;
                IsOpenDesk[i] = false;
            }
            for (int i = 0; i < count; i++)
            {
                if (sIndex < 0 || sIndex + PlayerInfoSize > buffer.Length)
                {
                    count = i;
                    break;
                }
                byte siteId = buffer[sIndex];
                int siteIndex = Desk.GetSiteIndexBySiteId(siteId);
                if (siteIndex < 0 || siteIndex >= IsOpenDesk.Length || siteIndex >= logs.Length)
                {
                    sIndex += PlayerInfoSize;
                    continue;
                }
                sitelist[i] = siteIndex;
                IsOpenDesk[siteIndex] = true;
                tempIndex = Bytes2PlayerInfo(buffer, sIndex, logs[siteIndex]);
                sIndex += tempIndex;
            }
            for (int i = 0; i < count; i++)
            {
                {
                    // The extra values are indexed by loop position used as a site id, not by the
                    // seat order read above.
                    byte SteId = (byte)i;
                    SlevlList[i] = Desk.GetSiteIndexBySiteId(SteId);
                    bool validSite = SlevlList[i] >= 0 && SlevlList[i] < logs.Length;
                    // Room index 3 adds a 4-byte value per player, and a room index equal to the
                    // room list count adds an 8-byte value; both blocks run when both conditions
                    // hold. Values for invalid seats are skipped, and a short buffer stops the
                    // loop.
                    if (Room.currRoomInfo.roomIndex == 3)
                    {
                        if (sIndex + 4 > buffer.Length)
                            break;
                        if (validSite)
                            logs[SlevlList[i]].m_Coin8 = BitConverter.ToInt32(buffer, sIndex);
                        sIndex += 4;
                    }
                    if (Room.currRoomInfo.roomIndex == Room.RoomList.Count)
                    {
                        if (sIndex + 8 > buffer.Length)
                            break;
                        if (validSite)
                            logs[SlevlList[i]].m_Coin8 = BitConverter.ToInt64(buffer, sIndex);
                        sIndex += 8;
                    }
                }
            }
        }

        //房间的状态
        if( playercount == 4)
        {
            // Only a full desk sets the flag; fewer players leave it as it was.
            IsInGameing = true;
        }
        Desk.Update_deskPlayer(IsOpenDesk);
        return 0;
    }

    int DecodeMsg_4_1(MessageDate Msg)
    {
        return 0;
    }

    /// <summary>
    /// Reply to sending a red envelope; the tips panel is hidden first. Success with operatetype 1
    /// replaces m_Coin0 with the new balance, and 3 and 4 show fixed tips. A failure (2) shows the
    /// server text. 110 is passed through as the tips' second argument.
    /// </summary>
    int DecodeMsg_6_1(MessageDate Msg)
    {
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        byte tempbyte = Msg.ReadByte();
        byte operatetype = Msg.ReadByte();
        if (tempbyte == 1)
        {
            if (operatetype == 1)
            {
                int Hong_Num = Msg.ReadInt32();
                long coin = Msg.ReadInt64();
                Desk.Players[0].m_Coin0 = coin;
            }

            if (operatetype == 3)
            {
                UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.HongFsx, 110);
            }
            if (operatetype == 4)
            {
                UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.HongFPF, 110);
            }

        }
        else if (tempbyte == 2)
        {
            string hb6 = Msg.ReadString(System.Text.Encoding.UTF8);
            UIManage.Self.GetFrm<AllSuccesTips>().Show(hb6, 110);


        }
        return 0;

    }

    /// <summary>
    /// Reply to grabbing a red envelope; see Hong_state for when a reply is skipped. Success with 1
    /// replaces m_Coin0, 3 and 4 show tips, and 4 also refreshes the envelope panel if it is open.
    /// </summary>
    int DecodeMsg_6_2(MessageDate Msg)
    {
        byte tempbyte = Msg.ReadByte();
        byte operatetype = Msg.ReadByte();
        if (tempbyte == 1 && !Hong_state)
        {
            if (operatetype == 1)
            {
                int Hong_Num = Msg.ReadInt32();
                long coin = Msg.ReadInt64();
                Desk.Players[0].m_Coin0 = coin;
                UnityEngine.Debug.Log(Hong_Num);
            }
            else if (operatetype == 2)
            {
            }
            else if (operatetype == 3)
            {
                UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.HongSx, 110);
            }
            else if (operatetype == 4)
            {
                UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.HongQPf, 110);
                if (UIManage.Self.GetFrm<UIFrmHongBao>().active)
                {
                    UIManage.Self.GetFrm<UIFrmHongBao>().ShowHongBaoType(1);
                }
            }

        }
        else
        {
            Hong_state = false;
        }
        return 0;
    }


    /// <summary>
    /// Rebuilds Room.FaHong from a count and one uid shared by every entry, then per entry seven
    /// ints and an 8-byte amount.
    /// </summary>
    int DecodeMsg_6_3(MessageDate Msg)
    {
        Room.FaHong.Clear();
        int Hong_shu = Msg.ReadInt32();
        int UID = Msg.ReadInt32();
        for (int i = 0; i < Hong_shu; i++)
        {
            Fa_Hong Fa_hb = new Fa_Hong();
            Fa_hb.UID = UID;
            Fa_hb.Hong_index = Msg.ReadInt32();
            Fa_hb.Hong_WChai_num = Msg.ReadInt32();
            Fa_hb.Hong_F_num = Msg.ReadInt32();
            Fa_hb.Hong_Bitem = Msg.ReadInt32();
            Fa_hb.Hong_state = Msg.ReadInt32();
            Fa_hb.Hong_Gitme = Msg.ReadInt32();
            Fa_hb.RoomType = Msg.ReadInt32();
            Fa_hb.Hong_moneg = Msg.ReadInt64();
            Room.FaHong.Add(Fa_hb);
        }

        return 0;
    }


    int DecodeMsg_6_4(MessageDate Msg)
    {
        // Each entry is 68 bytes: a 32-byte nick, seven ints (one skipped) and an 8-byte amount.
        int Hong_nums = Msg.ReadInt32();


        for (int i = 0; i < Hong_nums; i++)
        {
            Fa_Hong Fa_hb = new Fa_Hong();
            Fa_hb.U_Nike = GameSDK.GetUTF8String(Msg.ReadUTf8String(32));
            Fa_hb.UID = Msg.ReadInt32();
            Fa_hb.U_index = Msg.ReadInt32();
            Fa_hb.Socek_index = Msg.ReadInt32();
            Fa_hb.Hong_index = Msg.ReadInt32();
            Msg.ReadInt32();
            Fa_hb.Hong_Bitem = Msg.ReadInt32();
            Fa_hb.Hong_Gitme = Msg.ReadInt32();
            Fa_hb.Hong_moneg = Msg.ReadInt64();
        }

        return 0;
    }

    /// <summary>
    /// Stores red envelope amount and count limits on the own player; two trailing ints are
    /// skipped.
    /// </summary>
    int DecodeMsg_6_5(MessageDate Msg)
    {
        Player player = Desk.Players[0];
        player.Hongbzx.Hong_coin_min = Msg.ReadInt64();
        player.Hongbzx.Hong_coin_max = Msg.ReadInt64();
        player.Hongbzx.Hong_num_min = Msg.ReadInt32();
        player.Hongbzx.Hong_num_max = Msg.ReadInt32();
        player.Hongbzx.Hong_num_num = Msg.ReadInt32();
        Msg.ReadInt32();
        Msg.ReadInt32();
        return 0;
    }
    /// <summary>
    /// Announces a new red envelope. The entry goes into Room.Hong and a copy into Room.DQHong,
    /// which DecodeMsg_6_30 searches later; the grab panel then opens for its sender and index.
    /// </summary>
    int DecodeMsg_6_20(MessageDate Msg)
    {
        Chai_Hong hb = new Chai_Hong();
        Fa_Hong dqhb = new Fa_Hong();
        hb.U_Nike = GameSDK.GetUTF8String(Msg.ReadUTf8String(32));
        hb.UID = Msg.ReadInt32();
        hb.U_index = Msg.ReadInt32();
        hb.Socek_index = Msg.ReadInt32();
        hb.Hong_Index = Msg.ReadInt32();
        hb.Hong_state = Msg.ReadInt32();
        hb.Hong_Bitem = Msg.ReadInt32();
        hb.Hong_Gitme = Msg.ReadInt32();
        hb.Hong_moneg = Msg.ReadInt64();
        Room.Hong.Add(hb);

        dqhb.U_Nike = hb.U_Nike;
        dqhb.UID = hb.UID;
        dqhb.U_index = hb.U_index;
        dqhb.Socek_index = hb.Socek_index;
        dqhb.Hong_index = hb.Hong_Index;
        dqhb.Hong_state = hb.Hong_state;
        dqhb.Hong_Bitem = hb.Hong_Bitem;
        dqhb.Hong_Gitme = hb.Hong_Gitme;
        dqhb.Hong_moneg = hb.Hong_moneg;
        Room.DQHong.Add(dqhb);

        UIManage.Self.GetFrm<UIFrmCHB>().Show(hb.UID, hb.Hong_Index);
        UIFrmSystem.Self.HongnumSHow();
        return 0;
    }


    /// <summary>
    /// Result of a grab, matched against Room.DQHong by sender uid and envelope index. Result 1
    /// removes the entry and shows the won amount. Results 2 to 6 remove it, set its state (2, 4 or
    /// 5), show a fixed tip and close the grab panel; results 2 and 4 also set Hong_state. Other
    /// result values show an empty tip.
    /// </summary>
    int DecodeMsg_6_30(MessageDate Msg)
    {
        UIFrmSystem.Self.HongnumSHow();
        byte stype = Msg.ReadByte();
        byte reusultype = Msg.ReadByte();
        if (stype == 1)
        {
            int Hong_index = Msg.ReadInt32();
            int Hong_FID = Msg.ReadInt32();
            if (reusultype == 1)
            {
                long Hong_WChan = Msg.ReadInt64();
                GameSDK.GetUTF8String(Msg.ReadUTf8String(32));
                for (int i = 0; i < Room.DQHong.Count; i++)
                {
                    if (Room.DQHong[i].UID == Hong_FID && Room.DQHong[i].Hong_index == Hong_index)
                    {
                        Room.DQHong[i].Hong_state = 2;
                        Room.DQHong.Remove(Room.DQHong[i]);
                        // Setting i to -1 restarts the scan after each removal, so every matching
                        // entry is removed, not only the first.
                        i = -1;
                    }
                }
                UIManage.Self.GetFrm<UIFrmCHB>().sm_Cfc(Hong_WChan);
            }
            else
            {
                string Error_st = string.Empty;
                if (reusultype == 2)
                {
                    for (int i = 0; i < Room.DQHong.Count; i++)
                    {
                        if (Room.DQHong[i].UID == Hong_FID && Room.DQHong[i].Hong_index == Hong_index)
                        {
                            Room.DQHong[i].Hong_state = 4;
                            Room.DQHong.Remove(Room.DQHong[i]);
                            i = -1;
                        }
                    }
                    Hong_state = true;
                    Error_st = ConstString.Constring.Hongxsm;

                }
                else if (reusultype == 3)
                {
                    for (int i = 0; i < Room.DQHong.Count; i++)
                    {
                        if (Room.DQHong[i].UID == Hong_FID && Room.DQHong[i].Hong_index == Hong_index)
                        {
                            Room.DQHong[i].Hong_state = 2;
                            Room.DQHong.Remove(Room.DQHong[i]);
                            i = -1;
                        }
                    }
                    Error_st = ConstString.Constring.HongSx;

                }
                else if (reusultype == 4)
                {
                    for (int i = 0; i < Room.DQHong.Count; i++)
                    {
                        if (Room.DQHong[i].UID == Hong_FID && Room.DQHong[i].Hong_index == Hong_index)
                        {
                            Room.DQHong[i].Hong_state = 5;
                            Room.DQHong.Remove(Room.DQHong[i]);
                            i = -1;
                        }
                    }
                    Hong_state = true;
                    Error_st = ConstString.Constring.HongStrHBGQ;

                }
                else if (reusultype == 5)
                {
                    for (int i = 0; i < Room.DQHong.Count; i++)
                    {
                        if (Room.DQHong[i].UID == Hong_FID && Room.DQHong[i].Hong_index == Hong_index)
                        {
                            Room.DQHong[i].Hong_state = 5;
                            Room.DQHong.Remove(Room.DQHong[i]);
                            i = -1;
                        }
                    }
                    Error_st = ConstString.Constring.HongStrHBGQ;

                }
                else if (reusultype == 6)
                {
                    for (int i = 0; i < Room.DQHong.Count; i++)
                    {
                        if (Room.DQHong[i].UID == Hong_FID && Room.DQHong[i].Hong_index == Hong_index)
                        {
                            Room.DQHong[i].Hong_state = 2;
                            Room.DQHong.Remove(Room.DQHong[i]);
                            i = -1;
                        }
                    }
                    Error_st = ConstString.Constring.HongYQG;

                }
                UIManage.Self.GetFrm<AllSuccesTips>().Show(Error_st, 110);
                UIManage.Self.GetFrm<UIFrmCHB>().Hide();
                if (UIManage.Self.GetFrm<UIFrmHongBao>().active)
                {
                    UIManage.Self.GetFrm<UIFrmHongBao>().ShowHongBaoType(1);
                }
            }
        }
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        return 0;
    }
    #endregion
    #region 充值
    /// <summary>
    /// 充值
    /// </summary>
    /// <param name="money"></param>
    /// <returns></returns>
    public static int chongzhi(int money)
    {
        // Recharge entry point; it returns 1 when not logged in. The sign is
        // GameSDK.GetInputMoneyKey over the concatenated userid, sp and amount. A web player hands
        // it to the page and returns 0. iPhone and macOS players and the macOS editor use the
        // native purchase call, and other platforms open the recharge URL; both non-web paths
        // return -1.
        if (!MyGameInfo.IsLogin)
            return 1;
        string sign = GameSDK.GetInputMoneyKey(MyGameInfo.userid + MyGameInfo.sp.ToString() + money.ToString());

        if (GameSDK.IsWebPlayer())
        {
            Application.ExternalCall("inputmoney2", MyGameInfo.userid, MyGameInfo.sp, money, sign, GameConfig.GameId, 2);
            return 0;
        }
        else
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
            {
                _iosIapManager(MyGameInfo.uid, MyGameInfo.sp, money, GameConfig.GameId);
            }
            else
            {
                string URL = GameConfig.URL_InputMoney + "?userid=" + MyGameInfo.userid + "&sp=" + MyGameInfo.sp + "&uid=" + MyGameInfo.uid + "&money=" + money + "&key=" + sign + "&gameid=" + GameConfig.GameId + "&ctype=" + 4;
                GameSDK.OpenNewURL(GameConfig.URL_InputMoney + "?userid=" + MyGameInfo.userid + "&sp=" + MyGameInfo.sp + "&uid=" + MyGameInfo.uid + "&money=" + money + "&key=" + sign + "&gameid=" + GameConfig.GameId + "&ctype=" + 4);
            }
            return -1;
        }
    }

    #endregion
    #region 安卓ios支付
    private void ShowIPhoneProcess()
    {
        // Resets the counter, so the tip stays up for the full expAniTime.
        passTime = 0;
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadGame);
        StartCoroutine(showIPhoneProcess());
    }

    //显示icon 
    IEnumerator showIPhoneProcess()
    {
        // Adds 1 per one-second wait, so the tip lasts about 15 s with the default. Two
        // overlapping runs share passTime and end after about 7.5 s.
        while (passTime < expAniTime)
        {
            passTime += 1;
            yield return new WaitForSeconds(1.0f);
        }

        HideIPhoneProcess();
    }

    //消失icon
    private void HideIPhoneProcess()
    {
        // Hides the tip only if it exists and is shown.
        if (UIManage.Self.GetFrm<UIFrmTips>() != null && UIManage.Self.GetFrm<UIFrmTips>().gameObject.activeSelf == true)
            UIManage.Self.GetFrm<UIFrmTips>().Hide();
    }

    // ios支付回调
    private void StartIPhonePayCallBack(string info)
    {
        // Expects "amount_token". An amount of "0" shows the token text as an error. A token
        // longer than 2 characters is confirmed with the server through a signed request, and a
        // shorter one opens the recharge URL instead. A string without '_' makes tempStrs[1]
        // throw.
        string[] tempStrs = info.Split('_');
        string money = tempStrs[0];
        string tonekn = tempStrs[1];

        if (!money.Equals("0"))
        {
            if (tonekn.Length > 2)
            {
                string tempMd5 = GameMath.getMd5Hash(MyGameInfo.uid + money.ToString() + tonekn + GameConfig.GameId + "PAY_SIGN_KEY_PLACEHOLDER");
                string tempURL = "http://www.galdalin.com/Mobile/charge/iphoneBack.html?uid=" + MyGameInfo.uid +
                                                                                      "&money=" + money +
                                                                                      "&orderid=" + tonekn +
                                                                                      "&gameid=" + GameConfig.GameId +
                                                                                      "&key=" + tempMd5 +
                                                                                      "&ctype=" + 4;
                instance.StartCoroutine(GameWWW.VelnetraWWW(tempURL));
            }
            else
            {
                string sign = GameSDK.GetInputMoneyKey(MyGameInfo.userid + MyGameInfo.sp.ToString() + money.ToString());
                _iosOpenURL(GameConfig.URL_InputMoney + "?userid=" + MyGameInfo.userid + "&sp=" + MyGameInfo.sp + "&uid=" + MyGameInfo.uid + "&money=" + money + "&key=" + sign + "&gameid=" + GameConfig.GameId + "&ctype=" + 4);
            }
        }
        else
        {
            UIManage.Self.GetFrm<UIFrmGirlTips>().Show(2, tonekn);
        }

    }

    /// <summary>
    /// Up to three attempts, stopping at the first response with non-empty text; an exception while
    /// reading the text counts as a failed attempt.
    /// </summary>
    IEnumerator inputbackcall(string url)
    {
        int count = 0;
        while (count < 3)
        {
            WWW www = new WWW(url);
            yield return www;
            try
            {
                if (www.text.Length > 0)
                    break;
            }
            catch (System.Exception ex)
            {
            }
            count++;
        }
    }

    /// <summary>
    /// Forwards only when the login form exists.
    /// </summary>
    private void AndroidLogin(string useridpwd)
    {
        if (UIFrmLogin.Self)
        {
            UIFrmLogin.Self.AndroidLogin(useridpwd);
        }
    }

    /// <summary>
    /// Forwards only when the share panel exists.
    /// </summary>
    private void upLoadShareInfo(string UtiemCoin)
    {
        if (UIFrmShare.Self)
        {
            UIFrmShare.Self.AndroidLogin(UtiemCoin);
        }
    }

    private void XYCheckOrderCallBack(string info)
    {
        string[] tempStrs = info.Split('_');
        string order_pay = tempStrs[0];
        string order_msg = tempStrs[1];
        // Status "0" shows the payment success tip, "1" shows the message part, and any other
        // status shows nothing.
        if (string.Compare(order_pay, "0") == 0)
        {
            //	支付成功
            UIManage.Self.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strPaySuccess);
        }
        else if (string.Compare(order_pay, "1") == 0)
        {
            //	支付失败
            UIManage.Self.GetFrm<UIFrmGirlTips>().Show(2, order_msg);
        }
        else
        {
            //	查询中
        }
    }

    private void callbackLogin(string login)
    {
        //1新浪2微信3腾讯
        string[] temp = login.Split('#');
        // The string is split on '#'. Field 0 selects the account type (1 gives ctype 16, 2 gives
        // 15, anything else 0). Field 1 is the user id, field 2 the nick and field 4 the head
        // image URL; field 3 is not used. Too few fields throw, and the catch swallows the
        // exception, so nothing is registered.
        for (int i = 0; i < temp.Length; i++)
        {
            Debug.LogError(temp[i]);
        }
        Debug.LogError(temp.Length);
        try
        {
            string ctype = "0";
            if (temp[0] == "1")
            {
                ctype = "16";
            }
            else if (temp[0] == "2")
            {
                ctype = "15";
            }
            string usid = temp[1];
            string unick = temp[2];
            string imgUrl = temp[4];//头像url
            // The password hash is derived from GameConfig.GameCurrSP followed by "81".
            string pwd = MessageDate.JalrevexPwdMd5(string.Empty + GameConfig.GameCurrSP + "81");//添加密码
            string url = GameConfig.URL_iosThirdAccount;
            Debug.Log(url);
            StartCoroutine(_IosWXQQZhuc(url, "8", "1", pwd, "123123", unick, "1", usid, ctype, imgUrl));
        }
        catch (Exception ea)
        {

        }
    }

    //快速注册(第三方登录)
    public static IEnumerator _IosWXQQZhuc(string url, string mach, string screen, string ckey, string imei, string nick, string type, string usid, string sdktype, string imgUrl)
    {
        // Posts a registration form for a third-party account and reads an XML reply. A //user
        // node means success: the account id becomes isThirdAccount and the login form opens. With
        // a head index of 0 or less, the image URL is first sent to GameConfig.URL_reUserHeadImg.
        // Without the node, the authorisation failure tip is shown.
        Debug.Log("imgUrl = " + imgUrl);
        Debug.Log("url = " + url);
        WWWForm form = new WWWForm();
        form.AddField("uname", "");
        form.AddField("sp", GameConfig.GameCurrSP);
        form.AddField("pwd", "");
        form.AddField("mach", mach);
        form.AddField("screen", screen);
        form.AddField("ckey", ckey);
        form.AddField("imei", imei);
        form.AddField("nick", nick);
        form.AddField("type", type);
        form.AddField("channel", "241");
        form.AddField("openid", usid);
        form.AddField("sdktype", sdktype);
        form.AddField("gameid", GameConfig.GameId);
        WWW www = new WWW(url, form);
        yield return www;
        Debug.LogError("www length = " + www.text.Length);
        System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
        // With XmlResolver set to null, the parser does not fetch external resources referenced by
        // the reply.
        xml.XmlResolver = null;
        xml.LoadXml(www.text);
        XmlNode node = xml.SelectSingleNode("//user");
        if (node != null)
        {
            MessageLogic.isThirdAccount = usid;
            string userid = node.Attributes["userid"].Value;
            string pwd = node.Attributes["userid"].Value;
            string userUid = node.Attributes["id"].Value;
            string pwdmd5 = node.Attributes["pwd"].Value;
            string headIndex = node.Attributes["headindx"].Value;
            // int.Parse throws on a non-numeric headindx, ending the coroutine before the login
            // form opens.
            if(int.Parse(headIndex) <= 0)
            {
                //读取网络头像
                WWWForm form1 = new WWWForm();
                form1.AddField("uid", userUid);
                form1.AddField("pwdmd5", pwdmd5);
                form1.AddField("pic", imgUrl);
                WWW www1 = new WWW(GameConfig.URL_reUserHeadImg, form1);
                yield return www1;
                if(www1.error == null)
                {
                      Debug.LogError("www1 = " + www1.text);
                }
            }
            UIManage.Self.GetFrm<UIFrmLogin>().ShowIos(userid, pwd);
        }
        else
        {
            UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.ShouQuanFailed, 1.5f);
        }
    }
    private void callbackShare(string infoto)
    {
        //1微信2朋友圈3QQ4QQ空间5微博
        string[] temp = infoto.Split('_');
        // Expects "type_fxtype"; a string without '_' makes temp[1] throw.
        string type = temp[0];
        string fx_type = temp[1];
        StartCoroutine(Sharewww(type, fx_type));

    }

    IEnumerator Sharewww(string type, string fx_type)
    {
        WWWForm form = new WWWForm();
        Player p = Desk.Players[0];
        form.AddField("uid", p.m_Uid);
        form.AddField("pwdmd5", p.pwdMd5);
        form.AddField("type", type);
        // Only type "1" sends fx_type: "1" maps to is_py, "2" to is_kj, and other values are sent
        // unchanged. A response without error refreshes player info and closes the share panel.
        if (type == "1")
        {
            if (fx_type == "1")
            {
                fx_type = "is_py";
            }
            else if (fx_type == "2")
            {
                fx_type = "is_kj";
            }
            form.AddField("fx_type", fx_type);
        }
        WWW www = new WWW(GameConfig.invitePrize_app_new, form);
        yield return www;
        if (www.error == null)
        {
            SendMsg_3_5(1);
            UIManage.Self.GetFrm<UIFrmShare>().Hide();
            UIManage.Self.Sm_clicl_ShowAll();
        }


    }

    private void XYPlatformLogin(string infoTo)
    {
        // Opens the second gate for Ie_GetStartArg; the argument is not used.
        IsIosSDK = true;
    }

    /// <summary>
    /// Registration with retries, where i counts responses from the value passed in. Starting at 0,
    /// state 0 retries until the fifth response (i reaching 5) and then continues anyway. States 1,
    /// 2 and any other value continue at once by setting IsIosSDK and starting Ie_GetStartArg. A
    /// reply without a //user node does neither.
    /// </summary>
    IEnumerator _IosZhuc(string url, string uname, string sp, string pwd, string mach, string screen, string ckey, string imei, string nick, string type, string sdktype, int i)
    {
        WWWForm form = new WWWForm();
        form.AddField("uname", uname);
        form.AddField("sp", sp);
        form.AddField("pwd", pwd);
        form.AddField("mach", mach);
        form.AddField("screen", screen);
        form.AddField("ckey", ckey);

        form.AddField("imei", imei);
        form.AddField("nick", nick);
        form.AddField("type", type);
        form.AddField("channel", "241");
        form.AddField("sdktype", sdktype);
        WWW www = new WWW(url, form);
        yield return www;

        System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
        xml.XmlResolver = null;
        xml.LoadXml(www.text);
        XmlNode node = xml.SelectSingleNode("//user");
        i += 1;
        if (node != null)
        {
            int ret = int.Parse(node.Attributes["state"].Value);
            if (ret == 1)
            {
                IsIosSDK = true;
                StartCoroutine_Auto(Ie_GetStartArg());
            }
            else if (ret == 2)
            {
                IsIosSDK = true;
                StartCoroutine_Auto(Ie_GetStartArg());
            }
            else if (ret == 0)
            {
                        if (i >= 5)
                        {
                            IsIosSDK = true;
                            StartCoroutine_Auto(Ie_GetStartArg());
                        }
                        else
                        {
                            StartCoroutine(_IosZhuc(url, uname, sp, pwd, mach, screen, ckey, imei, nick, type, sdktype, i));
                        }
            }
            else
            {
                IsIosSDK = true;
                StartCoroutine_Auto(Ie_GetStartArg());
            }
        }
    }

    #endregion
    #region 功能函数
    public static bool IsTryPlayer()
    {
        // Uids up to 100000 inclusive count as trial players.
        if (Desk.Players[0].Uid <= 100000)
            return true;
        return false;
    }

    public static string NameRegex(string Name)
    {
        if (Name != null)
        {
            // Removes bracketed tags of exactly six letters or digits and the "[-]" tag, so
            // "[ff0000]Bob[-]" becomes "Bob". null is returned unchanged.
            Regex r = new Regex(@"\[[A-Za-z0-9]{6}\]");
            Regex f = new Regex(@"\[-\]");
            Name = r.Replace(Name, string.Empty);
            Name = f.Replace(Name, string.Empty);
        }
        return Name;
    }

    #endregion

    public static void TCP_DistributionMessage(string jsondata)
    {
        // Needs rmm from Awake; the JSON is passed through unchanged.
        rmm.DistributionMessage(jsondata);
    }

    #endregion


    /// <summary>
    /// 下载进度
    /// </summary>
    /// <param name="strProgress"></param>
    private void UpDownloadProgress(string strProgress)
    {
        // Forwards only while the system panel exists.
        if (UIFrmSystem.Self != null)
            UIFrmSystem.Self.AndroidUpdate(strProgress);
    }
}
