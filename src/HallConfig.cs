/// <summary>
/// Holds fixed settings and static switches: desk size limits, login version numbers, platform
/// identifiers and UI feature toggles. OptSafebox reports whether a game is in progress by reading
/// MessageLogic.IsInGameing. packageName is the Java class that uiVIPRoomOper loads to share a VIP
/// room on Android.
/// </summary>
public class HallConfig
{
    #region 服务器和桌子
    //一桌人数
    public const int DESK_MINNUM = 4;
    public const int DESK_MAXNUM = 4;
    //版本号(每次改动此处显示一下版本号)
    public const int Hall_Login_Ver = 2;//大厅登陆 分享 URL 微信分享类型
    public const int Game_Login_Ver = 3;//游戏登陆
    #endregion

    #region multi-Lingual
    public const string Android_Msg_Obj = "com.galsania.utils.Utils";
    public const string URL_Iphone_payBack_ = "http://www.payment-host.example/Mobile/charge/iphoneBack.html";
    public const string tmpKey = "YOUR_KEY_HERE";
    #endregion

    #region 界面YES/NO开关
    public static bool IsUnity3dPack = false;
    public static bool UIFrmTimePrize_Enable = false;
    #endregion

    #region 对外的静态方法接口
    public static bool OptSafebox()
    {
        return MessageLogic.IsInGameing;
    }
    #endregion
    #region 游戏配置定义区域
    public static bool UIFrmChat_Enable = true;
    public static bool UIFrmChatBtns_Enable = true;
    public static string packageName = "com.jalrevex.tc.xiaogkwx.xiaogkwxProxyActivity";
    #endregion

}
