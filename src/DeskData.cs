/*
 * Holds per-table game state that other code reads and writes directly, plus VIPRoomRet with four
 * per-seat score arrays and names. Init resets the fields for a new hand. Fields it does not
 * touch, such as the countdown values, tingting, isdengdaiting, retHu, deFen, nickName and
 * zhongma, carry over between hands.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each array has one entry per seat, four in all.
/// </summary>
public class VIPRoomRet
{
	public long[] beginJifen = new long[4];
	public long[] realJifen = new long[4];
	public long[] allWinJifen = new long[4];
	public long[] currWinJifen = new long[4];
	public string[] name = new string[4];
}

public class DeskData
{
	public byte LaiziPi;                    // 癞子牌
    public List<byte> LaiziArr = new List<byte>();
    public List<byte> GangArr = new List<byte>();
	public byte[] SaiziArr;                 // 色子数
	public byte dapaidaojishi = 8;
	public byte chipenggangdaojishi = 8;
	public byte fenxiangdaojishi = 8;
	public byte rec4_100Cmd;
	public byte rec_state;
	public bool tingting;
	public bool isdengdaiting = false;
	public int currGangNum = 0;
	public int CaifuPower = 1;
	public List<byte> BugangPai = new List<byte>();
	public bool[] haveTingpai = new bool[2];

	public Dictionary<byte, List<byte>> retHu = new Dictionary<byte, List<byte>>();                // 赢牌的玩家ID和牌芯片

	public int[] JiaBeiVal = new int[] { 1, 1, 1, 1 }; // 加倍值
    public List<byte> BugangPaiNoFen = new List<byte>();
	public int zhongma;
    public bool FlgNeedGuoZhuang = false;                   // 是否需要过庄
	public int LastHuFanShu;
	public int DeskDijin = 1; // 场上底金数.
	public int DeskLeftPai;                                 // 牌堆数           这个给非开局重连用
	public int[] JinYan = new int[4];
	/// <summary>
	/// Init sets this, CurrPlayerSeat and CurrZhuangIndex to 0xFF, a value that no index of the
	/// four-entry seat arrays can take.
	/// </summary>
	public byte CurrPlayerIndex = 0xFF;                     // 当前操作的用户
	public byte CurrPlayerSeat = 0xFF;
    public byte CurrPaiVal = 0;
	public PaiOper CurrOper = PaiOper.OPER_NULL;            // 当前操作的 吃碰杠胡
	public byte CurrZhuangIndex = 0xFF;                     // 庄位置

	public byte[] DingQueArr = new byte[4];
    public bool isBiSai;
    public bool[] Tingpaizhuangtai = new bool[4];
    public bool[] chupaiyi = new bool[4];
    public long[] deFen = new long[4];
	public string[] nickName = new string[4] { string.Empty, string.Empty, string.Empty, string.Empty };
	public bool[] HaveHupai = new bool[4];
	public byte[] saizi = new byte[4];
    public int CurrGameState;               // 当前阶段: 也就是第几轮
    public VIPRoomRet ret = null;

    /// <summary>
    /// LaiziArr, GangArr and BugangPaiNoFen are cleared in place, so any code holding them sees
    /// them empty. BugangPai, HaveHupai, DingQueArr, JiaBeiVal, JinYan and saizi are replaced by
    /// new instances, so references taken before Init keep the old contents.
    /// </summary>
    public void Init()
	{
		saizi = new byte[4];

		currGangNum = 0;
		LaiziPi = 0;
		SaiziArr = null;
		LaiziArr.Clear();
		GangArr.Clear();
		CaifuPower = 1;
		DeskDijin = 1; // 场上底金数.
        // 如果需要游戏再次开始, 先删除原来的数据
        CurrPlayerIndex = 0xFF;
        CurrPlayerSeat = 0xFF;
		CurrOper = PaiOper.OPER_NULL;
		CurrPaiVal = 0;
		CurrZhuangIndex = 0xFF;
		DingQueArr = new byte[4];
		JiaBeiVal = new int[] { 1, 1, 1, 1 };
        JinYan = new int[4];
		FlgNeedGuoZhuang = false;
		LastHuFanShu = 0;
        BugangPaiNoFen.Clear();
        DeskLeftPai = 0;
	    CurrGameState = 1;
        BugangPai = new List<byte>();
        HaveHupai = new bool[4];
		// Requires Desk.Players to hold at least four players.
		for (int i = 0; i < 4; i++) Desk.Players[i].isDafei = false;

		// In jifen mode the VIP result is kept across Init; otherwise it is dropped.
		if (!GameRun.Self.jifen)
			ret = null;
	}
}
