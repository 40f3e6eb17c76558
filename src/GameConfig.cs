/*
 * Loads and serves the client's configuration. GameConfig exposes static properties over two
 * deserialized objects, the game settings and the server URL table, plus several config objects
 * that are loaded on first use. ConfigManage reads config text, preferring a copy under the
 * persistent data folder over the built-in Resources asset, and caches it by name. ConfigInit must
 * run before the forwarding properties are read; it loads game settings, then the URL table, then
 * ConstString's string tables. ALlConfigCheck compares local config versions with the server,
 * downloads changed files into the persistent folder and reports a result code to its caller.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Xml;
using LitJson;
using System.Text;

//配置管理类
public class GameConfig
{
    public enum CoinIco { Sliver, Gold }  //任务奖励图标 = GameWWW.GetCoinTexture 的货币类型
    //游戏配置列表文件
    public const string GameconfigverFile = "game/gameconfigver_w";
    //登陆服务器地址列表文件
    public const string HallUrlFile = "game/hallurl_w";
    //日志开关 发布版为false 测试版为true
    public const bool DebLog = false;

    /// <summary>
    /// Each of these relative names goes through ConfigManage.ReadConfig. A file with that name
    /// under Application.persistentDataPath wins over the Resources asset of the same name, so a
    /// downloaded copy replaces the built-in one.
    /// </summary>
    public const string MatchrootFile = "payxml/GameMatch";
    public const string GameConfigFile = "game/gameconfig";
    public const string GameHallString = "game/hallstring";
    public const string SrcItemConfigFile = "game/srcitem";
    public const string ShopConfigFile = "game/shop";
    public const string VIPConfigFile = "game/vipinfo";
    public const string GameRuleFile = "game/gameRule";
    public const string GameLoginPrizeFile = "game/gameloginprize";
    public const string DayTaskFile = "payxml/DayTask";
    public const string GameICOString = "payxml/GameIcon";

    /// <summary>
    /// GameSetFile holds JSON user settings, not XML. It is read uncached by GetGameSetConfig and
    /// written by SaveGameSet.
    /// </summary>
    public const string GameSetFile = "gameset";

    public const string TcpUrl = "tcp.game.example";
    public const int TcpPortNum = 8292;


    /// <summary>
    /// GameChannel is sent as the "chanel" query parameter by ConfigManage.GetWWWSubmitArg.
    /// </summary>
    public static string GameChannel = "1";
    public const string color_myNick = "58cf64";
    public const string color_otherNick = "5aaec9";
    public const int LoginPort = 4002;
    public const float KeepLiveTime = 15.0f;
    public const int Const_OnLine = 1800;
    //登陆面板测试呢么开关
    public static bool Test_ShowLogin = false;

    //同聊天开关 1开 0 关
    private static int TalkingDateFlag;
    private static SrcItemConfig mSrcItemList;
    /// <summary>
    /// GameSp_Ex overrides the configured payment line in GameCurrSP whenever it is greater than
    /// zero.
    /// </summary>
    public static int GameSp_Ex = 0;
    public static int ThirdAcccount = 0;
    private static ShopConfig mShopList;
    private static VipConfig mVipConfig;
    //游戏设置配置
    private static GameSet mGameSetConfig;
    private static GameRuleXml mGameRuleXml;
    private static LoginPrize mLoginPrize;

    /// <summary>
    /// PlayerSoundIndex is filled by InitGameConfig. Row 0 comes from Player_Sound1 and row 1 from
    /// Player_Sound2, and it stays null until a game config has been loaded.
    /// </summary>
    public static int[,] PlayerSoundIndex;

    //游戏配置
    private static GameConfigXML configxml;
    //登陆服务器路径配置列表
    private static HallURL hallURL;

    /// <summary>
    /// youshuDateFlag starts at 1 and changes only through the youshuDate setter.
    /// </summary>
    private static int youshuDateFlag = 1;
    #region 游戏配置
    public static string GameSP_TuJian = "0";
    #endregion

    #region 游戏配置
    public static string GameName
    {
        // Like the other forwarding properties, GameName reads the current configxml on every
        // call. After InitGameConfig reloads, callers see the new values without any copy being
        // refreshed.
        get { return configxml.GameName; }
    }

    public static int GameId
    {
        get { return configxml.GameId; }
    }

    public static bool showSmallGame
    {
        get
        {
            return configxml.showSmallGame;
        }
    }

    #endregion
    #region 登陆服务器地址配置

    #region 组地址
    //NEW 获得活动列表
    public static string Active_adsUrl_new
    {
        get { return hallURL.Active_adsUrl_new; }
    }

    public static string invitePrize_app_new
    {
        get { return hallURL.invitePrize_app_new; }
    }

    #endregion
    public static int VersionId
    {
        get { return configxml.VersionId; }
    }

    public static int GameCurrSP
    {
        get
        {
            // When GameSp_Ex is set, for example to 3, GameCurrSP returns 3 whatever the config
            // says. At 0 or below, the deserialized GameCurrSP is used.
            if (GameSp_Ex > 0)
            {
                return GameSp_Ex;
            }
            return configxml.GameCurrSP;
        }
    }
    public static int Cost_PlayGame
    {
        get { return configxml.PlayGameNumPrize; }
        // The setter only changes the in-memory config object. The next InitGameConfig replaces
        // configxml and brings back the value from the config text.
        set { configxml.PlayGameNumPrize = value; }
    }



    public static int Matchflag
    {
        get
        {
            return configxml.Matchflag;
        }
    }

    //声音资源文件夹
    public static string SoundResPath
    {
        get { return configxml.Sound_url; }
    }

    #region 景区游戏配置
    //老虎机2d 加分
    public static int BskAddFen
    {
        get { return configxml.BskAddFen; }
    }

    //景区活动是否开放
    public static int Lbs_HD
    {
        get { return configxml.Lbs_HD; }
    }
    //景区抢红包开放   0 不开放  1  开启
    public static int Lbs_Qps
    {
        get { return configxml.Lbs_Qps; }
    }
    //景区其他游戏开放   0 不开放  1  开启
    public static int Lbs_Game
    {
        get { return configxml.Lbs_Game; }
    }
    #endregion

    //聊天开关 0关 1开
    public static int TalkingDate
    {
        get
        {
            return TalkingDateFlag;
        }
        set
        {
            TalkingDateFlag = value;
        }
    }

    //用户限制成长接口
    public static int youshuDate
    {
        get
        {
            return youshuDateFlag;
        }
        set
        {
            youshuDateFlag = value;
        }
    }

    public static string LbsCaiShenCost
    {
        get
        {
            return configxml.LbsCaiShenCost;
        }
    }
    //登录服务器IP
    public static string[] LoginIP
    {
        get { return hallURL.LoginIP; }
    }
    //备用登录服务器
    public static string[] LoginIPBak
    {
        get { return hallURL.LoginIPBak; }
    }

    public static string[] URLSP_Head
    {
        get { return hallURL.URLSP_Head; }
    }

    public static string LogoResPath
    {
        get
        {
            return hallURL.LogoResPath;
        }
    }

    public static string URL_ItemIco
    {
        get
        {
            return hallURL.URL_ItemIco;
        }
    }

    public static string REG_URL
    {
        get
        {
            return hallURL.REG_URL;
        }
    }

    public static string REG_CHECK_USERID_URL
    {
        get
        {
            return hallURL.REG_CHECK_USERID_URL;
        }
    }

    public static string REG_CHECK_NICK_URL
    {
        get
        {
            return hallURL.REG_CHECK_NICK_URL;
        }
    }
    public static string REG_GET_PHONE_URL
    {
        get
        {
            return hallURL.REG_GET_PHONE_URL;
        }
    }

    public static string REG_UPDATE_URL
    {
        get
        {
            return hallURL.REG_UPDATE_URL;
        }
    }

    public static string URL_Imgdel
    {
        get
        {
            return hallURL.URL_Imgdel;
        }
    }


    public static string URL_AUTOREGEST_INFO
    {
        get
        {
            return hallURL.URL_AUTOREGEST_INFO;
        }
    }


    public static string Url_Rongjilv
    {
        get
        {
            return hallURL.Url_Rongjilv;
        }
    }

    public static string URl_hfDh
    {
        get
        {
            return hallURL.URl_hfDh;
        }
    }

    public static string URL_InputMoney
    {
        get
        {
            // The editor, the web player and the Windows player get the PC recharge address; every
            // other platform gets URL_InputMoney.
            if (Application.isEditor
                || Application.isWebPlayer
                || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                return hallURL.URL_InputMoney_PC;
            }
            return hallURL.URL_InputMoney;
        }
    }


    public static string URL_UpdateVer
    {
        get
        {
            return hallURL.URL_UpdateVer;
        }
    }

    public static string URL_UplpadHead
    {
        get
        {
            return hallURL.URL_UplpadHead;
        }
    }

    public static string URL_TuijianDIZ
    {
        get
        {
            return hallURL.URL_TuijianDIZ;
        }
    }

    public static string URL_BuyItemNew
    {
        get
        {
            return hallURL.URL_BuyItemNew;
        }
    }

    public static string Url_tool_send
    {
        get
        {
            return hallURL.Url_tool_send;
        }
    }
    public static string Url_tool_revice
    {
        get
        {
            return hallURL.Url_tool_revice;
        }
    }


    public static string Url_tool_msg
    {
        get
        {
            return hallURL.Url_tool_msg;
        }
    }

    public static string URL_TaskInfo
    {
        get
        {
            return hallURL.URL_TaskInfo;
        }
    }



    public static string URL_PrizeInfo
    {
        get
        {
            return hallURL.URL_PrizeInfo;
        }
    }

    public static string login_reward
    {
        get
        {
            return hallURL.login_reward;
        }
    }


    public static string URL_lucky_card
    {
        get
        {
            return hallURL.URL_lucky_card;
        }
    }
    public static string URl_user_infoMoney
    {
        get
        {
            return hallURL.URl_user_infoMoney;
        }
    }
    public static string signin_reward
    {
        get
        {
            return hallURL.signin_reward;
        }
    }
    public static string bank_funding
    {
        get
        {
            return hallURL.bank_funding;
        }
    }

    public static string Suggest
    {
        get
        {
            return hallURL.Suggest;
        }
    }
    //补充游戏资料
    public static string URL_FillInfo
    {
        get
        {
            return hallURL.URL_FillInfo;
        }
    }
    //领取救济金地址
    public static string URl_LingQjl
    {
        get
        {
            return hallURL.URl_LingQjl;
        }
    }

    public static string URL_PayConfig
    {
        get
        {
            return hallURL.URL_PayConfig;
        }
    }

    public static string URL_Friend
    {
        get { return hallURL.URL_Friend; }
    }

    public static string URL_Lbs
    {
        get { return hallURL.URL_Lbs; }
    }

    public static string URL_Tool_gift_list
    {
        get { return hallURL.URL_Tool_gift_list; }
    }
    //景区游戏统一接口
    public static string URL_lbs_game_1_new
    {
        get { return hallURL.URL_lbs_game_1_new; }
    }

    public static string URL_MoneyCost
    {
        get { return  hallURL.URL_MoneyCost; }
    }

    public static string URl_signin_new
    {
        get { return hallURL.URl_signin_new; }
    }

    public static string URL_getHeadImgs_new
    {
        get { return hallURL.URL_getHeadImgs_new; }
    }

    public static string URL_reUserHeadImg
    {
        get { return hallURL.URL_reUserHeadImg; }
    }


    public static string URl_getHeadImgDir
    {
        get { return hallURL.URl_getHeadImgDir; }
    }

    public static string URL_setHeadImgsMo
    {
        get { return hallURL.URL_setHeadImgsMo; }
    }

    public static string URL_Hiddenshop
    {
        get { return hallURL.URL_Hiddenshop;  }
    }

    //奖券列表
    public static string URL_prizeList_app
    {
        get { return hallURL.URL_prizeList_app;  }
    }

    //兑换奖品
    public static string URL_ajaxExchangePrize_app
    {
        get { return hallURL.URL_ajaxExchangePrize_app;  }
    }

    public static string URl_canInvite_app
    {
        get { return hallURL.URl_canInvite_app; }
    }

    public static string get_invite_achievement
    {
        get { return hallURL.get_invite_achievement; }
    }

    public static string get_invite_Erwm
    {
        get { return hallURL.get_invite_Erwm; }
    }

    public static string URL_getTelphone
    {
        get { return hallURL.URL_getTelphone; }
    }


    public static string URl_getValiCodeByTel_app
    {
        get { return hallURL.URl_getValiCodeByTel_app; }
    }

    public static string URl_ajaxCheckBandTelephone_app
    {
        get { return hallURL.URl_ajaxCheckBandTelephone_app; }
    }



    public static string URL_regValiCode
    {
        get { return hallURL.URL_regValiCode; }
    }

    public static string URL_regResult
    {
        get { return hallURL.URL_regResult; }
    }

    public static string URL_Prize_texture
    {
        get { return hallURL.URL_Prize_texture; }
    }

    public static string URL_DaytaskNew
    {
        get { return hallURL.URL_DaytaskNew; }
    }

    public static string URL_GameIco
    {
        get { return hallURL.URL_GameIco; }
    }


    public static string URL_GameXml
    {
        get { return hallURL.URL_GameXml; }
    }

    public static string URL_UpLoadYuYin
    {
        get { return hallURL.URL_UpLoadYuYin; }
    }

    public static string[] URL_CheckVer
    {
        get { return hallURL.URL_CheckVer; }
    }

    public static string URL_Randomnick
    {
        get { return hallURL.URL_Randomnick; }
    }

    public static string URL_SDHongBao
    {
        get { return hallURL.URL_SDHongBao; }
    }


    public static string URL_HongBXQ
    {
        get { return hallURL.URL_HongBXQ; }
    }




    //排行榜
    public static string[] URL_Rank
    {
        get { return hallURL.URL_Rank; }
    }

    //NEW排行榜
    public static string URL_Rank_new
    {
        get { return hallURL.URL_Rank_new; }
    }

    //公会信息
    public static string URL_GuildInfo
    {
        get { return hallURL.URL_GuildInfo; }
    }

    public static string URL_GetMatchdesc
    {
        get { return hallURL.URL_GetMatchdesc; }
    }

    public static string URL_iosThirdAccount
    {
        get { return hallURL.URL_iosThirdAccount; }
    }

    //配置文件管理    
    //玩法标题配置
    public static SrcItemConfig SrcItemList
    {
        get
        {
            // The result is cached only when it is non-null. If the srcitem config is missing or
            // fails to deserialize to null, each access tries the load again.
            if (mSrcItemList == null)
            {
                mSrcItemList = ConfigManage.GetSrcItemConfig();
            }

            return mSrcItemList;
        }
    }

    public static ShopConfig ShopList
    {
        get
        {
            if (mShopList == null)
                mShopList = ConfigManage.GetShopConfig();
            return mShopList;
        }
    }

    //VIP配置
    public static VipConfig VipConfig
    {
        get
        {
            if (mVipConfig == null) { mVipConfig = ConfigManage.GetVipConfig(); }
            return mVipConfig;
        }
    }

    //获得配置
    public static GameSet GameSetConfig
    {
        get
        {
            // GameSetConfig is read directly from disk or Resources, bypassing the ConfigMap
            // cache.
            if (mGameSetConfig == null) { mGameSetConfig = ConfigManage.GetGameSetConfig(); }
            // When no settings file exists, a fresh GameSet with default values is used, so
            // GameSetConfig never returns null.
            if (mGameSetConfig == null) { mGameSetConfig = new GameSet(); }
            return mGameSetConfig;
        }
    }


    //获得配置
    public static GameRuleXml GameRuleXmlConfig
    {
        get
        {
            if (mGameRuleXml == null) { mGameRuleXml = ConfigManage.GetGameRuleConfig(); }

            return mGameRuleXml;
        }
    }

    public static LoginPrize LoginPrizeConfig
    {
        get
        {
            if (mLoginPrize == null)
            {
                mLoginPrize = ConfigManage.GetLoginPrizeConfig();
            }

            return mLoginPrize;
        }
    }

    #endregion

    #region 底层配置路径
    public static string GameDataPath
    {
        get
        {
            // The folder name carries GameCurrSP, so each payment line keeps separate data. For
            // example, on Android with GameCurrSP 2 the result is "/mnt/sdcard/galdalindata2/".
            // Because GameCurrSP is read, configxml must already be loaded unless GameSp_Ex is
            // set.
            if (Application.platform == RuntimePlatform.Android)
            {
                return "/mnt/sdcard/galdalindata" + GameCurrSP + "/";
            }
            else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/galdalindata" + GameCurrSP + "/";
            } else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return Application.persistentDataPath + "/galdalindata" + GameCurrSP + "/";
            }
            else {
                return Application.persistentDataPath + "/galdalindata" + GameCurrSP + "/"; ;
            }
        }
    }

    public static string AccountDataPath
    {
        get
        {
            // The account file path is built on GameDataPath, so it has the same platform and
            // payment-line dependence.
            return GameDataPath + "account/Account.xml";
        }
    }

    public static string HeadDataPath
    {
        get
        {
            return "head/";
        }
    }

    public static string ImgDataPath
    {
        get
        {
            return "img/";
        }
    }
    #endregion

    #region 配置加载与初始化
    public static void InitGameConfig()
    {
        //1
        string str = ConfigManage.GetConfigInfo(GameConfigFile);
        // When the game config text is absent, configxml and PlayerSoundIndex keep their previous
        // values, which are null on the first run.
        if (str != null)
        {
            GameConfigXML config = XMlDesSer.XmlDeserialize<GameConfigXML>(str);
            configxml = config;
            // Both sound lists are comma-separated integers. For example, "1,2,3" and "4,5,6" give
            // the 2×3 table {{1,2,3},{4,5,6}}.
            string[] idstr1 = configxml.Player_Sound1.Split(',');
            string[] idstr2 = configxml.Player_Sound2.Split(',');

            // The table width comes from the first list only. A shorter second list throws
            // IndexOutOfRangeException, and a non-numeric entry throws FormatException from
            // Convert.ToInt32.
            int num = idstr1.Length;
            PlayerSoundIndex = new int[2, num];
            for (int i = 0; i < num; i++)
            {
                PlayerSoundIndex[0, i] = Convert.ToInt32(idstr1[i]);
                PlayerSoundIndex[1, i] = Convert.ToInt32(idstr2[i]);
            }
        }
    }

    /// <summary>
    /// The order here matters. ConstString.Init and the URL properties both depend on configuration
    /// loaded through ConfigManage, and the game config must be loaded first because
    /// GetWWWSubmitArg and GameDataPath read GameId and GameCurrSP.
    /// </summary>
    public static void ConfigInit()
    {
        //游戏配置文件 serverid port
        InitGameConfig();

        //游戏登陆服务器地址列表
        string hallurlstr = ConfigManage.GetConfigInfo(GameConfig.HallUrlFile);
        if (hallurlstr != null)
        {
            hallURL = XMlDesSer.XmlDeserialize<HallURL>(hallurlstr);
        }

        //初始化常量配置表
        ConstString.Init();
    }
    #endregion

}

/// <summary>
/// HallURL is a plain field holder for the server address table deserialized in ConfigInit. Its
/// array fields, such as LoginIP and LoginIPBak, hold several alternative addresses rather than
/// one.
/// </summary>
public class HallURL
{
    //登录服务器IP
    public string[] LoginIP;
    //备用登录服务器
    public string[] LoginIPBak;

    public string[] URLSP_Head;

    public string LogoResPath;
    public string URL_FillInfo;
    public string URl_LingQjl;
    public string REG_URL;
    public string REG_CHECK_USERID_URL;
    public string REG_CHECK_NICK_URL;
    public string REG_GET_PHONE_URL;
    public string REG_UPDATE_URL;
    public string URL_Imgdel;
    public string URL_AUTOREGEST_INFO;
    public string URL_EDIT_REGEST_INFO;
    public string Url_Rongjilv;
    public string URl_hfDh;
    public string URL_InputMoney;
    public string URL_InputMoney_PC;
    public string URL_UpdateVer;
    public string URL_UplpadHead;
    public string URL_TuijianDIZ;

    //购买路径
    public string URL_BuyItemNew;
    //发送
    public string Url_tool_send;
    //收到道具列表
    public string Url_tool_revice;

    //提现转换金豆
    public string URL_MoneyCost;


    //客服地址
    public string Url_tool_msg;


    public string URL_TaskInfo;
    public string URL_PrizeInfo;
    public string login_reward;
    public string URL_lucky_card;
    public string URl_user_infoMoney;
    public string signin_reward;


    public string bank_funding;


    public string Suggest;

    public string URL_ItemIco;

    //获得游戏支付配置
    public string URL_PayConfig;

    //获取好友
    public string URL_Friend;

    //获取附近
    public string URL_Lbs;

    //景区礼物
    public string URL_Tool_gift_list;
    //景区游戏统一接口
    public string URL_lbs_game_1_new;
    //NEW签到接口
    public string URl_signin_new;
    //头像
    public string URL_getHeadImgs_new;
    public string URL_reUserHeadImg;
    public string URl_getHeadImgDir;
    public string URL_setHeadImgsMo;

    public string URL_Hiddenshop;

    //奖券列表
    public string URL_prizeList_app;
    //兑换奖品
    public string URL_ajaxExchangePrize_app;
    public string URl_canInvite_app;

    //////////排行榜
    public string[] URL_Rank;

    //NEW排行榜
    public string URL_Rank_new;
    //公会信息
    public string URL_GuildInfo;

    public string URL_GetMatchdesc;


    public string URL_iosThirdAccount;

    public string get_invite_achievement;
    public string get_invite_Erwm;

    public string URL_getTelphone;
    public string URl_getValiCodeByTel_app;
    public string URl_ajaxCheckBandTelephone_app;
    public string URL_regValiCode;
    public string URL_regResult;

    public string URL_Prize_texture;
    public string URL_DaytaskNew;
    public string URL_GameIco;
    public string URL_GameXml;

    public string URL_UpLoadYuYin;

    //微信H5 资源下载
    public string[] URL_CheckVer;

    public string URL_Randomnick;

    //NEW获得活动列表
    public string Active_adsUrl_new;

    public string invitePrize_app_new;

    //闷双蛋
    public string URL_SDHongBao;

    //红包详情
    public string URL_HongBXQ;
}
//游戏配置
public class GameConfigXML
{
    //版本信息
    public int VersionId = 258;

    //游戏名称
    public string GameName;
    //游戏ID 
    public int GameId;

    public bool showSmallGame;

    //支付线路
    public int GameCurrSP;

    public int Matchflag;
    //游戏开始费用
    public int PlayGameNumPrize = 30;
    //声音资源文件夹
    public string Sound_url;

    public string Player_Sound1;
    public string Player_Sound2;

    public int BskAddFen = 25;

    //景区活动是否开放
    public int Lbs_HD;
    //景区抢红包开放   0 不开放  1  开启
    public int Lbs_Qps;
    //景区其他游戏开放   0 不开放  1  开启
    public int Lbs_Game;

    public string LbsCaiShenCost = "2000_0";

    public int TalkingDate = 1;
}

//用户设置
public class GameSet
{
    public int MusicMute = 0;
    public int SountMute = 0;

    public int MusicVoice = 50;
    public int SoundVoice = 50;

    public GameSet()
    {

    }

    public void SetMusicVoice(float val)
    {
        // SetMusicVoice converts a 0–1 slider value to a whole percentage by truncation. For
        // example, 0.5 gives 50 and 0.337 gives 33.
        MusicVoice = (int)(val * 100);
    }

    public void SetSoundVoice(float val)
    {
        SoundVoice = (int)(val * 100);
    }
}

//登陆奖励配置
public class LoginPrize
{
    /// <summary>
    /// The array is indexed by login day. Slot 0 is never returned by GetPrize, and the last slot
    /// serves every later day.
    /// </summary>
    public List<PrizeItem>[] Prize = new List<PrizeItem>[8];

    public List<PrizeItem> GetPrize(int day)
    {
        // Day 0 and negative days yield null, so callers must handle a missing prize list.
        if (day <= 0)
            return null;

        // Days past the end are clamped. With the default length of 8, day 10 returns Prize[7].
        if (day >= Prize.Length)
            day = Prize.Length - 1;

        return Prize[day];
    }
}



//客户端游戏所有配置文件管理类
public class ConfigManage
{
    /// <summary>
    /// CheckAllConfigCallback is the caller's callback for one ALlConfigCheck round. It is static
    /// so that the static OneConfigCheckFinish can reach it, and it is cleared after one call.
    /// </summary>
    private static CheckConfigFinshCallBack CheckAllConfigCallback;
    /// <summary>
    /// CheckFinshCallback and callbackArg belong to one ConfigManage instance. OnCheckFinish hands
    /// them the result code: -1 for a negative local version, -2 for a network failure, 1 when
    /// already current, and 0 after downloading.
    /// </summary>
    private CheckConfigFinshCallBack CheckFinshCallback;
    private object callbackArg;

    //配置URL路径类
    static string[] URL_Config_DownLoad;
    /// <summary>
    /// FileCount is the number of "f" entries in the version list. DownedCount counts files that
    /// are unchanged or whose download callback has run, and the check finishes when it reaches
    /// FileCount.
    /// </summary>
    int FileCount;
    int DownedCount;
    static private string ConfigPath
    {
        get
        {
            return Application.persistentDataPath;
        }
    }

    /// <summary>
    /// ConfigMap caches config text by relative name, including null for names that were not found.
    /// It stays until ClearConfigInfo, so files saved by a version check are not seen by
    /// GetConfigInfo before the cache is cleared.
    /// </summary>
    static Dictionary<string, string> ConfigMap = new Dictionary<string, string>();

    /// <summary>
    /// MainText and MainTextPath keep the downloaded version list. It is written to disk only in
    /// OneConfigCheckFinish and only when no sub-file download failed, so the local list's version
    /// advances only after its files were fetched.
    /// </summary>
    static String MainText = String.Empty;
    static String MainTextPath = String.Empty;
    static bool hasDownError = false;

    static string GetWWWSubmitArg()
    {
        // The query string has the form "gameid=…&sp=…&plat=…&chanel=…", where plat is the numeric
        // RuntimePlatform value. It reads GameId and GameCurrSP, so the game config must already
        // be loaded.
        return "gameid=" + GameConfig.GameId + "&sp=" + GameConfig.GameCurrSP + "&plat=" + (int)Application.platform + "&chanel=" + GameConfig.GameChannel;
    }

    //检查配置文件
    public void CheckAllConfigVer(string file, object arg, CheckConfigFinshCallBack callback)
    {
        string path = String.Empty;
        CheckFinshCallback = callback;
        callbackArg = arg;
        // The path starts empty and is filled from the "check" attribute of the local list's root
        // element. The version comes from its "ver" attribute, and is 0 when the file is absent or
        // empty.
        int ver = GetConfigVer(file, ref path);
        if (ver >= 0)
        {
            // The request has the form "<check>?gameid=…&sp=…&plat=…&chanel=…&ver=N&fid=0". The
            // version list file name travels as the callback argument so that it can be saved
            // under the same name later.
            string submitmsg = path + "?" + GetWWWSubmitArg() + "&ver=" + ver + "&fid=0";
            MessageLogic.instance.StartCoroutine_Auto(GameWWW.VelnetraWWW(submitmsg, null, 5, 5.0f, 0, CheckControlConfigCallBack, file));
        }
        else
        {
            // Only a negative local version reaches this branch. A missing file gives version 0
            // and is still checked.
            OnCheckFinish(-1);
        }
    }

    void OnCheckFinish(int ret)
    {
        if (CheckFinshCallback != null)
        {
            CheckFinshCallback(ret,callbackArg);
        }
    }


    /// <summary>
    /// GetConfigVer parses the whole file as XML and reads the "ver" and optional "check"
    /// attributes of the first root element. Parse failures and a missing "ver" attribute propagate
    /// as exceptions to the caller.
    /// </summary>
    int GetConfigVer(string filepath, ref string checkpath)
    {
        int ver = 0;
        String text = String.Empty;
        try
        {
            text = ReadConfig(filepath);
            if (text != null && !text.Equals(String.Empty))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(text);
                XmlNode node = doc.SelectSingleNode("//root");
                ver = Int32.Parse(node.Attributes["ver"].Value);
                // checkpath is changed only when the root has a "check" attribute. Otherwise the
                // caller's value stays as it was.
                if (checkpath != null && node.Attributes["check"] != null)
                {
                    checkpath = node.Attributes["check"].Value;
                }
            }
        }
        catch (Exception e)
        {
            throw;
        }
        return ver;
    }

    /// <summary>
    /// This overload reads only the version. It is used for sub-config files whose text may hold
    /// other content before the root element.
    /// </summary>
    int GetConfigVer(string filepath)
    {
        int ver = 0;
        String text = String.Empty;
        try
        {
            text = ReadConfig(filepath);
            // The text from the last "<root" onward is parsed. When that tag is absent or sits at
            // the very start of the text, the version stays 0.
            int beg_index = text == null ? -1 : text.LastIndexOf("<root");
            if (beg_index > 0)
            {
                text = text.Substring(beg_index);

                if (text != null && !text.Equals(String.Empty))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(text);
                    XmlNode node = doc.SelectSingleNode("//root");
                    ver = Int32.Parse(node.Attributes["ver"].Value);
                }
            }
        }
        catch (Exception e)
        {
            throw;
        }
        return ver;
    }

    void CheckSubConfigVer(String text)
    {

        string TfilePath;
        string fid;
        int TfileVer;
        int NowfileVer;

        List<string> DownUrl = null;

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(text);
        // The version list is expected to look like root/url/u@url for mirror download addresses
        // and root/list/f@fn,ver,fid for the files. A missing url or list element throws
        // NullReferenceException.
        XmlNode node = doc.SelectSingleNode("//root//url");
        XmlNodeList xnl = node.ChildNodes;
        DownUrl = new List<string>();
        for (int i = 0; i < xnl.Count; i++)
        {
            if (xnl[i].Name.Equals("u"))
            {
                DownUrl.Add(xnl[i].Attributes["url"].Value);
            }
        }

        node = doc.SelectSingleNode("//root//list");
        xnl = node.ChildNodes;
        // All "f" entries are counted before any download starts, so FileCount is complete before
        // any download callback increments DownedCount.
        FileCount = 0;
        DownedCount = 0;
        for (int i = 0; i < xnl.Count; i++)
        {
            if (xnl[i].Name.Equals("f"))
            {
                FileCount++;
            }
        }

        for (int i = 0; i < xnl.Count; i++)
        {
            if (xnl[i].Name.Equals("f"))
            {
                TfilePath = xnl[i].Attributes["fn"].Value;
                TfileVer = Int32.Parse(xnl[i].Attributes["ver"].Value);
                fid = xnl[i].Attributes["fid"].Value;
                NowfileVer = GetConfigVer(TfilePath);
                // Any difference in version, newer or older, triggers a download. For example,
                // with three listed files of which one matches, DownedCount becomes 1 here and the
                // two downloads bring it to 3.
                if (TfileVer != NowfileVer)
                {
                    DownLoadSubConfig(DownUrl, TfilePath, fid, NowfileVer);
                }
                else
                {
                    DownedCount++;
                }
            }
        }

        // If every file already matches, the check finishes here with 0. Otherwise the finish
        // happens in DownLoadSubConfigCallBack.
        if (DownedCount == FileCount)
        {
            //已经下载完成
            OnCheckFinish(0);
        }
    }

    void CheckControlConfigCallBack(int result, float btime, float etime, float delaytime, WWW www, object obj)
    {
        string file = (string)obj;
        if (result == 0 && www != null && www.error == null)
        {
            string text = www.text;
            // The check response is "flag|url". A flag of "0" means the local list is current; any
            // other flag means array[1] holds the address of the new version list.
            string[] array = text.Split('|');
            if (!array[0].Equals("0"))
            {
                try
                {
                    // The new version list is downloaded with the same query arguments. Its
                    // callback receives the local file name so the list can be stored later.
                    GameWWW.DownLoad(array[1] + "?" + GetWWWSubmitArg() + "&fid=0", null, file, ControlConfigCallBack, 5f);
                }
                catch (System.Exception e)
                {
                    OnCheckFinish(-2);
                }
            }
            else
            {
                //已经是最新的 
                OnCheckFinish(1);
            }
        }
        else if (www != null)
        {
            OnCheckFinish(-2);
        }
    }

    void ControlConfigCallBack(WWW www, object obj)
    {
        string file = (string)obj;
        // ControlConfigCallBack reports 0 when there is no WWW object, as if everything finished.
        if (www == null)
        {
            OnCheckFinish(0);
            return;
        }
        if (www.error == null)
        {
            // The list is kept in memory instead of being saved now. OneConfigCheckFinish saves it
            // only if none of the sub-file downloads failed.
            MainTextPath = file;
            MainText = www.text;
            CheckSubConfigVer(www.text);
        }
        else
        {
            OnCheckFinish(-2);
        }
    }

    void DownLoadSubConfig(List<string> url, string filepath, string fid, int ver)
    {
        // A mirror is picked at random from the "u" addresses in the version list for each file.
        // The request carries the file's fid and current local version.
        int index = UnityEngine.Random.Range(0, url.Count - 1);
        string submitmsg = url[index] + "?" + GetWWWSubmitArg() + "&fid=" + fid + "&ver=" + ver;
        MessageLogic.instance.StartCoroutine_Auto(GameWWW.VelnetraWWW(submitmsg, null, 5, 5.0f, 0, DownLoadSubConfigCallBack, filepath));
    }

    void DownLoadSubConfigCallBack(int result, float btime, float etime, float delaytime, WWW www, object obj)
    {
        string filepath = (string)obj;
        // hasDownError is static and suppresses saving the version list, so a failed file keeps
        // its old local version and differs again at the next check.
        if (result != 0 || www == null || www.error != null)
        {
            hasDownError = true;
        }
        // Responses of five characters or fewer are not saved, but they are still counted below so
        // that the check can complete.
        if (result == 0 && www != null && www.error == null && www.text.Length > 5)
        {
            SaveFile(filepath, www.text);
        }

        // Every callback increments DownedCount, whether the download succeeded or failed, so the
        // finish callback fires once all files have been answered.
        DownedCount++;

        if (DownedCount >= FileCount)
        {
            //已经下载完成
            OnCheckFinish(0);
        }
    }


    static void SaveFile(string path, string content)
    {
        // Relative config names are stored under persistentDataPath. For example, "game/shop"
        // becomes persistentDataPath + "/game/shop", which ReadConfig then prefers over the
        // Resources asset.
        string fileSavePath = ConfigPath + "/" + path;
        try
        {
            // A path that resolves outside the config folder, for example through "..", is skipped
            // without writing or reporting anything.
            if (!IsInConfigPath(fileSavePath))
            {
                return;
            }
            // The old file is deleted and its folder is created before writing, although
            // WriteFilestr repeats both steps. WriteFilestr swallows its own exceptions.
            if (File.Exists(fileSavePath))
            {
                File.Delete(fileSavePath);
            }
            FileSDK.MakeFileDir(fileSavePath);
            FileSDK.WriteFilestr(fileSavePath, content);
        }
        catch (Exception e) { throw; }

    }

    private static bool IsInConfigPath(string fullPath)
    {
        // A directory separator is appended to the base path so that a sibling folder sharing the
        // prefix does not match. For example, with base "/data", "/data2/x" fails while "/data/x"
        // passes.
        string basePath = Path.GetFullPath(ConfigPath).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
        return Path.GetFullPath(fullPath).StartsWith(basePath, StringComparison.Ordinal);
    }

    //本地路劲优先强
    static string ReadConfig(string filepath)
    {
        string text = null;
        try
        {
            // The local copy wins whenever it exists, even if it is empty. Resources.Load takes
            // the name without an extension, so the same relative name serves both lookups.
            string dyncpath = ConfigPath + "/" + filepath;

            if (File.Exists(dyncpath))
            {
                text = FileSDK.GetFileStr(dyncpath);
            }
            else
            {
                TextAsset ConfigAsset = null;
                UnityEngine.Object Obj = Resources.Load(filepath);
                // When neither source exists, ReadConfig returns null. A Resources object that is
                // not a TextAsset throws InvalidCastException from the cast.
                if (Obj != null)
                {
                    ConfigAsset = (TextAsset)Obj;
                    text = ConfigAsset.text;
                }
            }
        }
        catch (Exception e)
        {
            text = null;
            throw;
        }
        return text;
    }

    public static string GetConfigInfo(string filepath)
    {
        // The first read of a name is stored, even when it is null, so later calls return the
        // cached result without touching disk.
        if (!ConfigMap.ContainsKey(filepath))
        {
            ConfigMap.Add(filepath, ReadConfig(filepath));
        }
        return ConfigMap[filepath];
    }

    public static void ClearConfigInfo()
    {
        ConfigMap.Clear();
    }

    //游戏运行中检查所有相关的配置文件版本号
    public static void ALlConfigCheck(CheckConfigFinshCallBack callback)
    {
        CheckAllConfigCallback = callback;

        // Each round uses a new ConfigManage, so the per-instance callback and counters start
        // fresh. The value 2 is passed through untouched as the arg of the final callback.
        ConfigManage cm = new ConfigManage();
        //检查游戏配置
        cm.CheckAllConfigVer(GameConfig.GameconfigverFile, 2, OneConfigCheckFinish);
    }

    //资源文件检查回掉
    static void OneConfigCheckFinish(int ret, object arg)
    {
        // The version list is saved only when there was no download error and a list was actually
        // downloaded. An empty MainText means the server said the list was current or it was never
        // fetched.
        if (!hasDownError)
        {
            if (MainText.Length > 0)
            {
                //保存主版本
                SaveFile(MainTextPath, MainText);
            }
        }

        if (CheckAllConfigCallback != null)
        {
            CheckAllConfigCallback(ret, arg);
            // The static callback is cleared after one call, so further OnCheckFinish calls in the
            // same round do not reach the caller again.
            CheckAllConfigCallback = null;
        }
    }


    //玩法ICON配置
    public static SrcItemConfig GetSrcItemConfig()
    {
        // Each Get…Config method below returns null when the text is absent. The callers in
        // GameConfig cache only non-null results.
        string str = ConfigManage.GetConfigInfo(GameConfig.SrcItemConfigFile);
        if (str != null)
        {
            SrcItemConfig config = XMlDesSer.XmlDeserialize<SrcItemConfig>(str);
            return config;

        }
        return null;
    }

    //商城配置
    public static ShopConfig GetShopConfig()
    {
        string str = ConfigManage.GetConfigInfo(GameConfig.ShopConfigFile);
        if (str != null)
        {
            ShopConfig config = XMlDesSer.XmlDeserialize<ShopConfig>(str);
            return config;

        }
        return null;
    }

    //VIP配置
    public static VipConfig GetVipConfig()
    {
        string str = ConfigManage.GetConfigInfo(GameConfig.VIPConfigFile);
        if (str != null)
        {
            VipConfig config = XMlDesSer.XmlDeserialize<VipConfig>(str);
            return config;

        }
        return null;
    }

    //游戏设置
    public static GameSet GetGameSetConfig()
    {
        // GetGameSetConfig reads through ReadConfig instead of GetConfigInfo, so a GameSet saved
        // earlier in the session is read back from disk rather than from a stale cache entry.
        string str = ConfigManage.ReadConfig(GameConfig.GameSetFile);
        if (str != null)
        {
            GameSet config = LitJson.JsonMapper.ToObject<GameSet>(str);
            return config;

        }
        return null;
    }

    //游戏规则
    public static GameRuleXml GetGameRuleConfig()
    {
        string str = ConfigManage.GetConfigInfo(GameConfig.GameRuleFile);
        if (str != null)
        {
            GameRuleXml config = XMlDesSer.XmlDeserialize<GameRuleXml>(str);
            return config;

        }
        return null;
    }

    //保存
    public static void SaveGameSet(GameSet config)
    {
        string str = LitJson.JsonMapper.ToJson(config);
        // SaveGameSet writes JSON under the persistent folder as "gameset", the same name
        // GetGameSetConfig reads. Write failures inside WriteFilestr are swallowed.
        SaveFile(GameConfig.GameSetFile, str);
    }

    //游戏登陆礼物
    public static LoginPrize GetLoginPrizeConfig()
    {
        string str = ConfigManage.GetConfigInfo(GameConfig.GameLoginPrizeFile);
        if (str != null)
        {
            LoginPrize config = XMlDesSer.XmlDeserialize<LoginPrize>(str);
            return config;
        }

        return null;
    }

}



/// <summary>
/// 
/// 增 删 改 查 文件
/// 目录操作
/// 
/// </summary>
public class FileSDK
{
    //获取目录
    public static string GetFileDir(string filepath)
    {
        // GetFileDir returns everything before the last '/'. A path without '/' makes LastIndexOf
        // return -1, and Substring then throws ArgumentOutOfRangeException.
        return filepath.Substring(0, filepath.LastIndexOf('/'));
    }
    //新建目录
    public static void MakeDir(string path)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }

    //  不传文件名只传目录要不报错
    public static void MakeFileDir(string filepath)
    {
        // MakeFileDir expects a file path. A bare directory path would have its last segment
        // dropped as if it were a file name.
        string Dir = GetFileDir(filepath);
        MakeDir(Dir);
    }

    //读文件
    public static string GetFileStr(string filepath)
    {
        string text = null;
        try
        {
            // GetFileStr reads the whole file in one Read call and decodes it as UTF-8. Any
            // exception is swallowed, so the result is null both for a missing file and for a read
            // error.
            if (File.Exists(filepath))
            {
                FileStream fs = File.OpenRead(filepath);
                byte[] fileData = new byte[fs.Length];
                fs.Read(fileData, 0, (Int32)fs.Length);
                text = Encoding.UTF8.GetString(fileData);
                fs.Close();
            }
        }
        catch (Exception e)
        {
        }
        return text;
    }

    public static byte[] GetFileData(string filepath)
    {
        byte[] fileData = null;
        try
        {
            // GetFileData returns the raw bytes, or null when the file is missing or reading
            // throws.
            if (File.Exists(filepath))
            {
                FileStream fs = File.OpenRead(filepath);
                fileData = new byte[fs.Length];
                fs.Read(fileData, 0, (Int32)fs.Length);
                fs.Close();
            }
        }
        catch (Exception e) { }
        return fileData;
    }

    //写文件
    public static void WriteFilestr(string filepath, string con)
    {
        // WriteFilestr replaces the file with the UTF-8 bytes of the string. Errors are swallowed,
        // so the caller cannot tell whether the write happened.
        try
        {
            if (File.Exists(filepath))
            {
                File.Delete(filepath);
            }
            MakeFileDir(filepath);
            byte[] fileData = System.Text.Encoding.UTF8.GetBytes(con);
            FileStream fs = File.Create(filepath);
            fs.Write(fileData, 0, fileData.Length);
            fs.Close();
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// Unlike WriteFilestr, WriteFileData has no try block, so I/O errors propagate to the caller
    /// and a null array throws.
    /// </summary>
    public static void WriteFileData(string filepath, byte[] arr)
    {
        if (File.Exists(filepath))
        {
            File.Delete(filepath);
        }
        MakeFileDir(filepath);
        FileStream fs = File.Create(filepath);
        fs.Write(arr, 0, arr.Length);
        fs.Close();
    }
}

/// <summary>
/// ConstString holds string tables loaded once by Init from the hall string file and three further
/// XML files. The fields stay null until Init runs, and those without assignments in Init, such as
/// nameArr, must be set elsewhere before use.
/// </summary>
public class ConstString
{
    /// <summary>
    /// 常用字符串
    /// </summary>
    public static ConstChinese Constring;
    //玩法显示名字
    public static MatchRuleXml matchRule;
    //货币单位
    public static string[] CoinName;
    public static string[] LevelName;
    public static string[] coinScale;
    //机器人名字库
    public static string[] nameArr;

    public static string[] AwardTypeName;

    public static string[] generalTips;
    //断域Tips
    public static phraseTips DuanYuList;
    //常用语
    public static Commonly ChongYongHua;

    /// <summary>
    /// 从机器人名字库随机一个名字
    /// </summary>
    /// <returns></returns>
    public static string GetRobtName(int ranNum)
    {
        // The generator is seeded with ranNum, so the same number always picks the same robot
        // name. nameArr must be filled before calling.
        System.Random rd = new System.Random(ranNum);
        string robtname = nameArr[rd.Next(0, nameArr.Length - 1)];
        return robtname;
    }

    public static void Init()
    {
        string str = ConfigManage.GetConfigInfo(GameConfig.GameHallString);
        if (str != null)
        {
            // Each comma-separated list in the hall string file becomes an array. For example, a
            // coin list "a,b" gives CoinName {"a","b"}.
            ConstChinese Chinese = XMlDesSer.XmlDeserialize<ConstChinese>(str);
            Constring = Chinese;
            CoinName = Chinese.coinNameList.Split(',');
            coinScale = (Chinese.coinScale.Split(','));
            LevelName = Chinese.LevelNameList.Split(',');
            AwardTypeName = Chinese.strAwardType.Split(',');

        }



        //玩法显示名字
        str = ConfigManage.GetConfigInfo("game/matchRule");
        matchRule = XMlDesSer.XmlDeserialize<MatchRuleXml>(str);

        //断域Tips
        str = ConfigManage.GetConfigInfo("game/gameduanyu");
        DuanYuList = XMlDesSer.XmlDeserialize<phraseTips>(str);

        //常用语
        str = ConfigManage.GetConfigInfo("game/ChangyongHua");
        ChongYongHua = XMlDesSer.XmlDeserialize<Commonly>(str);
    }

}
