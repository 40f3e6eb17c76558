/*
 * Carries settlement results for four seats as public fields. The constructor creates the per-seat
 * ani0 and ani1 lists, and AddAniString appends to them in step. SetHutype stores a display name
 * read from hutype0 bits. GetHuway, GetJingdiao and GetDeguo map hutype0 bits to small integer
 * codes.
 */
using System.Collections.Generic;

// 结算数据
public class SuanfenRet
{
	public string name;
	public int zhuangindex;
	public bool isHuangzhuang;
	public bool[] isDafei = new bool[4];
	public bool[] isPocang = new bool[4];
	public bool isZimo;
	public bool isDianpao;
	public bool isqidui;
	public bool isqixingshisanlan;
	public bool isjingdiao;
	public bool isHaidilao;
	public bool isQiangg;
	public bool ismengqing;
	public bool iskangkaihua;
	public bool ishaidilaoyue;
	public bool ishongqipp;
	public bool isPPhu;
	public bool isgnagssllei;
	public bool isQinys;
	public bool ishaidipao;
	public bool isChouyis;
	public bool isXiaosha;
	public bool is7Xing13lan;
	public bool isGangkai;
	public bool isQuanqiu;
	public bool iskapai;
	public bool isJiangse;

    public List<byte> WinnerIndex = new List<byte>();

    #region hu type  2016-1-20
    public long hutyp1shuxing = -1;
	public long hutyp0shuxing = -1;
	/// <summary>
	/// Every constant here is tested against hutype0 only, never against hutype1 or hutype2.
	/// </summary>
	const long QXSHISAN = 0x0010;    // 其星十三烂
	const long SHISAN = 0x0020;    // 十三烂
	const long QIDUI = 0x0040;    // 七对子
	const long PIHU = 0x0080;    // 屁胡
	const long PPHU = 0x1000;    // 碰碰胡

	const long HFO_TH = 0x10000000;    // 天胡
	const long HFO_DH = 0x20000000;    // 地胡
	const long HFO_GK = 0x0800;    // 杠开
	const long HFO_ZM = 0x0400;    // 自摸
	const long HFO_DP = 0x0200;    // 点炮
	const long HFO_QG = 0x0100;    // 抢杠
	const long HFO_JINGD = 0x1000000; //警吊,带风

	const long DEGUO = 0x0001;    // 得锅
	const long DEZHONGDE = 0x0002;    // 得中得
	#endregion

	public string[] hupaimingcheng = new string[4];
	public int PaoIndex = -1;
	public int Beiqianggang = -1;
	public byte[] userpaiinfo = new byte[4];     // 胡牌类型牌型番数

	public int baohuIndex = -1;		// 包牌玩家索引，不能用ID，可能为白板,随机的四个人添加ID.

	public int[] yinqianfenshu = new int[4];
	public int[] shuqianfenshu = new int[4];
	public long[] zuihouzongfen = new long[4];
	public List<int> maima = new List<int>();
	public int[] iszhuangnum = new int[4];
	public bool[] iszhuang = new bool[4];
	public int[] isdafei = new int[4];
	public byte[] fengdingLv = new byte[4];
	public int hushu;
	public int caifubeilv;
	public int fangjiandijin;
	public string Caifubeilv;

	/// <summary>
	/// Only SetHutype assigns the backing field, so this is null until it runs and empty when no
	/// hu-type bit matched.
	/// </summary>
	public string HuName
	{
		get
		{
			return huname;
		}
	}

	public string[] userNames = new string[4];
	public string[] jishu = new string[4];
	public List<string>[] ani0 = new List<string>[4];
	public List<string>[] ani1 = new List<string>[4];


	private string huname;
	public string[] chumen = new string[4];
	public string[] defen = new string[4];
	public long[] defenlong = new long[4];
	public List<byte> hands;
	public List<byte> cpg;
	public List<byte> buhua;
	public bool XiaoPihu;
	public bool Yinghu;
	public int hujiabianhao;

	/// <summary>
	/// Creates both lists for each of the four seats, so AddAniString accepts idx 0 to 3.
	/// </summary>
	public SuanfenRet()
	{
		for (int i = 0; i < 4; i++)
		{
			ani0[i] = new List<string>();
			ani1[i] = new List<string>();
		}
	}

	// 动画参数
	public void AddAniString(byte idx, string name, string val, byte type)
	{
		// Both lists grow together, keeping entry n of ani0 paired with entry n of ani1. A type
		// other than 0, 1 or 2 adds to neither.
		if (type == 0)
		{
			ani0[idx].Add(string.Empty);
			ani1[idx].Add(string.Empty);
		}
		else if (type == 1)
		{
			ani0[idx].Add(name);
			ani1[idx].Add(string.Empty);
		}
		else if (type == 2)
		{
			ani0[idx].Add(name);
			ani1[idx].Add(val);
		}
	}

	/// <summary>
	/// Picks the first matching name in the order qi xing shi san lan, shi san lan, qi dui, peng
	/// peng hu, pi hu. isqixingshisanlan is set only when the winner maps to player index 0 and is
	/// never cleared here.
	/// </summary>
	public void SetHutype(byte winseat, long hutype0, long hutype1, long hutype2, byte ret)
	{
		byte playerIndex = Desk.GetPlayerIndexBySiteId(winseat);
		huname = string.Empty;
		if ((hutype0 & QXSHISAN) > 0)
		{
			huname = GameString.cnString.Hu_QXShiSanLan;
			if (playerIndex == 0)
				isqixingshisanlan = true;
		}
		else if ((hutype0 & SHISAN) > 0)
		{
			huname = GameString.cnString.Hu_ShiSanLan;
		}
		else if ((hutype0 & QIDUI) > 0)
		{
			huname = GameString.cnString.Hu_QiDui;
		}
		else if ((hutype0 & PPHU) > 0)
		{
			huname = GameString.cnString.Hu_PengPengHu;
		}
		else if ((hutype0 & PIHU) > 0)
		{
			huname = GameString.cnString.Hu_PiHu;
		}
	}

	/// <summary>
	/// The first match wins, in the order tian hu 1, di hu 2, dian pao 3, zi mo 4, gang kai 5,
	/// qiang gang 6, else 0. These codes differ from GameHuRet.huway, where zi mo is 2.
	/// </summary>
	public int GetHuway(long hutype0, long hutype1, long hutype2)
	{
		if ((hutype0 & HFO_TH) > 0)
		{
			return 1;
		}
		if ((hutype0 & HFO_DH) > 0)
		{
			return 2;
		}
		if ((hutype0 & HFO_DP) > 0)
		{
			return 3;
		}
		if ((hutype0 & HFO_ZM) > 0)
		{
			return 4;
		}
		if ((hutype0 & HFO_GK) > 0)
		{
			return 5;
		}
		if ((hutype0 & HFO_QG) > 0)
		{
			return 6;
		}
		return 0;
	}
	/// <summary>
	/// Returns 1 when the HFO_JINGD bit is set in hutype0, otherwise 0.
	/// </summary>
	public int GetJingdiao(long hutype0, long hutype1, long hutype2)
	{
		if ((hutype0 & HFO_JINGD) > 0)
		{
			return 1;
		}
		return 0;
	}

	// 得锅 1 得中得 2
	public int GetDeguo(long hutype0, long hutype1, long hutype2)
	{
		// DEZHONGDE is checked first, so a mask with both bits (0x3) returns 2.
		if ((hutype0 & DEZHONGDE) > 0)
		{
			return 2;
		}
		else if ((hutype0 & DEGUO) > 0)
		{
			return 1;
		}
		return 0;
	}

}
