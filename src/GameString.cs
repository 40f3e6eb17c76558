/*
 * Loads the game's display strings: Init reads the text asset at "game/gameString" through
 * HallResHelper and passes its whole text to XMlDesSer.XmlDeserialize, keeping the resulting
 * CNString in the static cnString field for the rest of the program to read. CNString holds no
 * logic, only public string fields that the deserializer fills. Init must run before any code
 * reads GameString.cnString, which stays null until then.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
/// <summary>这个游戏的游戏字符。 
/// </summary>
public class GameString
{
    /// <summary>
    /// Shared by every caller. It is null before Init runs, and each later Init call replaces it
    /// with a new object, so references taken earlier keep the old strings.
    /// </summary>
    public static CNString cnString;
    /// <summary>
    /// Call once before any text is read. Calling it again reloads the asset and parses it again.
    /// </summary>
    public static void Init()
    {
        TextAsset texg = HallResHelper.LoadTexgAsset("game/gameString");
        // The whole asset text is deserialized in one step as a CNString, and that object becomes
        // the shared instance.
        cnString = XMlDesSer.XmlDeserialize<CNString>(texg.text);
    }
}

/// <summary>
/// A plain container with one public string field per displayed text, filled only through
/// GameString.Init. Adding a text means adding a field here and a matching entry in the gameString
/// asset.
/// </summary>
public class CNString
{
	#region 麻将字符串
	/// <summary>
	/// Ten numbered entries are kept as separate fields rather than an array, so callers read each
	/// one by its own name.
	/// </summary>
	public string DuState1;
	public string DuState2;
	public string DuState3;
	public string DuState4;
	public string DuState5;
	public string DuState6;
	public string DuState7;
	public string DuState8;
	public string DuState9;
	public string DuState10;

	public string Tp_paidui;
	public string Tp_likai;
	public string Tp_wait;

	public string btn_Start;
	public string btn_ChangeDesk;
	public string btn_QuitDesk;

	public string gametip_exitDesk;

	#region 番种文字
	public string Sf_jifen;
	public string Hu_QXShiSanLan;
	public string Hu_ShiSanLan;
	public string Beiqiang_gang;
	public string Sf_dezhongde;
	public string Sf_hupai;
	public string Sf_deguo;
	public string Dan_fei;
	public string Sf_shangjing;
	public string Sf_xiajing;
	public string Sf_gangfen;
	public string Men_qin;
	public string Gang_kai;
	public string Menqindanfei;
	public string HunYiSe;
	public string Gang_qianheji;
	public string Liu_ju;
	public string huangzhuang;
	public string Zhui_houdefen;
	public string Hu_FengYiSe;
	public string Hu_JiangYiSe;
	public string Hu_QingYiSe;
	public string Hu_PengPengHu;
	public string Hu_QingYSPPH;
	public string HU_CYSPPHU;
	public string Hu_Long;
	public string HU_QYSYITIAOLONG;
	public string HU_CYSYITIAOLONG;
	public string sf_gang;
	public string HU_QIXIANNV;
	public string Hu_QuanQiuRen;
	public string HU_dandiao;
	public string QuanFengXiang;
	public string Hu_HaiDiLao;
	public string Hu_GangKai;
	public string Tp_chongguan;
	public string Tp_bawang;
	public string Hu_GangPao;
	public string Hu_PiHu;
	public string HU_QYSPIHU;
	public string HU_CYSPIHU;
	public string Hu_QiangGang;
	public string sf_xiaosa;
	public string sf_hqpp;
	public string Hu_QiDui;
	public string Hu_QingQiDui;
	public string HU_CYS7DUI;
	public string Hu_QuanDaiYao;
	public string Hu_JiangDuiZi;
	public string Hu_QingDuiZi;
	public string Hu_LongQiDui;
	public string Hu_QingLongQiDui;
	public string Hu_JiangQiDui;
	public string Hu_ShuangLongQiDui;
	public string Hu_SanLongQiDui;
	public string Hu_YaoJiuQiDui;
	public string Hu_TianHu;
	public string Hu_DiHu;
	public string Hu_Shuanglong;
	public string Hu_Sanlong;
	public string Hu_Jia;
	public string Sf_kaikou;
	public string Sf_zfgang;
	public string Sf_lzgang;
	public string Sf_mgang;
	public string Sf_agang;
	public string Sf_zimo;
	public string jibenpaixf;
	public string shuangxs;
	public string shaung;
	public string Sf_fangcong;
	public string Sf_zhuang;
	public string Sf_yinhu;
	public string Sf_jingdiao;
	public string Sf_heji;
	public string sf_haohua;
	public string sf_kapai;
	public string sf_yipaoduoxiang;
	public string Sf_fan;
	public string sf_chajiao;
	public string sf_buting;
	public string sf_huazhu;
	public string sf_dianpao;
	public string HU_hsLL;
	public string sf_guafengxiayu;
	public string sf_chahuazhu;
	public string Sf_chumen;
	public string Sf_dijin;
	public string Sf_cfbl;
	public string Sf_sfjs;
	public string Sf_djjb;
	public string Sf_tong;
	public string Sf_tiao;
	public string Sf_wan;
	public string Que_tong;
	public string Que_tiao;
	public string Que_wan;
	public string sf_daigen;
	public string sf_gangkai;
	public string sf_gangpao;
	public string hu_haidipao;
	public string Sf_bei;
	public string Sf_pizi;
	public string strLabaIdle;
	public string strZanWeiKaiFang;
	public string Sf_gangshangpao;

	public string Hu_DuoXiang;
	public string Hu_ZM;
	public string Hu_DP;
	public string Hu_KZ;
	public string Hu_DDH;
	public string Hu_QYS;
	public string Hu_HYS;

	public string Sf_DZ;
	public string Sf_MFD;
	public string Sf_KZ;
	public string Sf_MFK;
	public string Sf_AK;
	public string Sf_MG;
	public string Sf_AG;
	public string Sf_BG;

	public string Sf_YK;
	public string Sf_YMG;
	public string Sf_YAG;
	public string Sf_YBG;

	public string Sf_Hushu;
	public string Sf_Taishu;
	#endregion
	#endregion

	/// <summary>
	/// These fields sit outside both regions. The regions only group lines for the editor and
	/// change nothing about how the fields are stored or deserialized.
	/// </summary>
	public string healthNotice;
    public string IosPushNotice;
    public string IOSNewMessage;
    public string IOSNewEmail;
}
