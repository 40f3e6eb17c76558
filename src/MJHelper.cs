/*
 * Tracks the local player's tiles and turns each game event into the list of moves that may be
 * offered. Dealt and drawn tiles enter through AddPai, every player's move through Oper, and a
 * reconnect through ReConncet plus one Re_Oper per replayed move. Each Check method then clears
 * currOper and refills it from the hand. Win tests run CanHu, which picks a pair and lets
 * CheckGroup backtrack over pungs and runs, with wildcards filling gaps. Ting flags, the pass-win
 * flag, pung lists and the current tile live in GameRun.Self.currDeskData, and Init resets the
 * ting flags there at the start of a hand.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 自己的麻将规则：记着自己的手牌、自己碰过的牌和桌上亮出来的牌，算出当前能做的操作 CurrOper。牌值见 Majiang。
/// 顺子：同花色连着的三张，中发白，东南西北里任意三张(按 1234 循环)；吃只能吃上家(玩家索引 3)的牌。
/// 胡：四组(刻子或顺子)加一对；癞子当任意牌，不能拿来吃碰杠。痞子、癞子打出即杠(PIZI/LAIZIG)。
/// 本地算出能胡时先问服务器(4_22)，回复(AskHuCallBack)前 IsAskingHu 为 true。
/// </summary>
public class MJHelper
{
    /// <summary>
    /// Filled once by the static constructor in this order: 1-7, then 10-18, 20-28 and 30-38. The
    /// order decides which tile CheckGroup settles first and the order of TingPai results.
    /// </summary>
    static readonly List<byte> allPai = new List<byte>();      //34 种牌

    List<byte> handPai = new List<byte>();          //自己的手牌
    List<byte> pengPai = new List<byte>();          //自己碰的牌(可补杠)
    /// <summary>
    /// Wildcards set by SetLaizi. NaturalNum leaves them out of counts, so they never help a peng,
    /// gang or chi, while CanHu spends them to fill gaps.
    /// </summary>
    List<byte> laiziArr = new List<byte>();
    List<byte> gangArr = new List<byte>();          //痞子
    /// <summary>
    /// Indexed directly by tile value, up to 38. Own tiles are counted when drawn and stay counted
    /// after they are discarded or melded, so own moves are not counted again.
    /// </summary>
    int[] showNum = new int[40];                    //看得见的每种牌的张数(自己手牌、打出的牌、亮出的组)
    /// <summary>
    /// Cleared and refilled by each Check method, so it holds only the offers for the latest event;
    /// Oper clears it whenever any player acts.
    /// </summary>
    List<PlayerOper> currOper = new List<PlayerOper>();
    bool isAskingHu = false;

    static MJHelper()
    {
        for (byte i = 1; i <= 7; i++)
        {
            allPai.Add(i);
        }
        for (byte h = 1; h <= 3; h++)
        {
            for (byte i = 0; i < 9; i++)
            {
                allPai.Add((byte)(h * 10 + i));
            }
        }
    }

    public List<PlayerOper> CurrOper
    {
        get { return currOper; }
    }

    public bool IsAskingHu
    {
        get { return isAskingHu; }
    }

    /// <summary>
    /// 现在的手牌(3n+1 张)听哪些牌，不听为 null
    /// </summary>
    public List<byte> CurrCanhuPai
    {
        get
        {
            // Gives the waits of the hand as held. This only finds waits when handPai has 3n+1
            // tiles; otherwise CanHu rejects every tile and null comes back.
            List<byte> ret = TingPai(handPai);
            return ret.Count > 0 ? ret : null;
        }
    }

    /// <summary>
    /// 顺子从 start 起的第 k 张(k 0-2)，东南西北循环
    /// </summary>
    public static byte NextPai(byte start, int k)
    {
        // Values 1-4 wrap, so start 3 gives 3, 4, 1. Other starts count up, so 5 gives 5, 6, 7 and
        // 16 gives 16, 17, 18.
        if (start < 5)
        {
            return (byte)((start - 1 + k) % 4 + 1);
        }
        return (byte)(start + k);
    }

    static bool IsShunStart(byte s)
    {
        // Starts 1-4 cover every three-of-four wind set and 5 is the dragon set. Suit starts stop
        // at digit 6, so a run never passes digit 8.
        return s <= 5 || (s >= 10 && s % 10 <= 6);
    }

    public void Init()
    {
        handPai.Clear();
        pengPai.Clear();
        laiziArr.Clear();
        gangArr.Clear();
        showNum = new int[40];
        currOper.Clear();
        isAskingHu = false;
        // 听是一手牌里的，新的一手不再听
        GameRun.Self.currDeskData.Tingpaizhuangtai = new bool[4];
    }

    public void SetLaizi(List<byte> laizi, List<byte> gang)
    {
        // Copies both lists, so later changes by the caller leave this helper alone.
        laiziArr = new List<byte>(laizi);
        gangArr = new List<byte>(gang);
    }

    /// <summary>
    /// 发到手里的牌
    /// </summary>
    public void AddPai(List<byte> paiArr)
    {
        foreach (byte pai in paiArr)
        {
            AddPai(PaiOper.OPER_NULL, pai);
        }
    }

    /// <summary>
    /// 摸牌(普通、海底、杠后)
    /// </summary>
    public void AddPai(PaiOper oper, byte pai)
    {
        // Every kind of draw is treated alike: the tile joins the hand and counts as seen.
        handPai.Add(pai);
        showNum[pai]++;
    }

    public int GetDeskNoShow(byte val)
    {
        // Example: with 3 copies of 15 seen this gives 1; any count above 4 clamps to 0.
        return Math.Max(0, 4 - showNum[val]);
    }

    #region 检查操作
    /// <summary>
    /// 别人打出 pai：胡、碰、明杠、吃(上家)
    /// </summary>
    public void CheckOper(Majiang pai, int leftPai)
    {
        currOper.Clear();
        DeskData data = GameRun.Self.currDeskData;
        byte val = pai.PaiVal;
        // 放过一次胡，到自己摸牌前不再胡别人打的牌(过庄)
        if (!data.FlgNeedGuoZhuang && CanHu(handPai, val))
        {
            // CanHu adds val to the 3n+1 hand, so only the full 3n+2 count can win. AddHu also
            // sends the 4_22 query.
            AddHu(val);
            data.FlgNeedGuoZhuang = true;
        }
        // A wildcard discard, or having declared ting, ends the check after the win test, so no
        // peng, gang or chi is offered.
        if (laiziArr.Contains(val) || data.Tingpaizhuangtai[0])
        {
            return;
        }
        // The counts exclude wildcards, so wildcards in hand never help a peng or chi.
        int[] num = NaturalNum(handPai);
        if (num[val] >= 2)
        {
            currOper.Add(new PlayerOper(PaiOper.OPER_PENG, val));
        }
        // Needs three in hand besides the discard, and leftPai above zero.
        if (num[val] >= 3 && leftPai > 0)
        {
            currOper.Add(new PlayerOper(PaiOper.OPER_MGANG, val));
        }
        if (pai.Owner == 3)
        {
            PaiOper[] chi = { PaiOper.OPER_CHI_L, PaiOper.OPER_CHI_M, PaiOper.OPER_CHI_R };
            foreach (byte s in allPai)
            {
                if (!IsShunStart(s))
                {
                    continue;
                }
                for (int k = 0; k < 3; k++)
                {
                    // k is where the discard sits in the run, and the other two places must be in
                    // hand. Example: discard 14 with 12 and 13 held matches s 12 at k 2, giving
                    // chi[2] with value 12. The offer carries the start of the run, not the
                    // discard.
                    if (NextPai(s, k) == val && num[NextPai(s, (k + 1) % 3)] > 0 && num[NextPai(s, (k + 2) % 3)] > 0)
                    {
                        currOper.Add(new PlayerOper(chi[k], s));
                    }
                }
            }
        }
    }

    /// <summary>
    /// 别人补杠：抢杠胡。补杠的牌是当前的牌(CurrPaiVal)，这时 pai(打出的牌)一般已清掉
    /// </summary>
    public void CheckOperQG(Majiang pai)
    {
        currOper.Clear();
        byte val = pai == null ? GameRun.Self.currDeskData.CurrPaiVal : pai.PaiVal;
        if (CanHu(handPai, val))
        {
            AddHu(val);
        }
    }

    /// <summary>
    /// 吃碰后要出牌：杠、听，不胡
    /// </summary>
    public void CheckOperNoHu(int leftPai)
    {
        CheckSelf(0, leftPai, false);
    }

    /// <summary>
    /// 摸到 pai 后：自摸、暗杠、补杠、癞子杠、痞子杠、听
    /// </summary>
    public void CheckOperZimo(byte pai, int leftPai)
    {
        CheckSelf(pai, leftPai, true);
    }

    /// <summary>
    /// 庄家起手 14 张(pai 为第 14 张)：天胡、暗杠、听
    /// </summary>
    public void CheckZhuangZimo(byte pai, int leftPai)
    {
        CheckSelf(pai, leftPai, true);
    }

    /// <summary>
    /// 海底牌只能胡或过
    /// </summary>
    public void CheckHaidinao(byte pai)
    {
        currOper.Clear();
        // No tile is added here, so the hand must already include the drawn tile through AddPai to
        // reach the 3n+2 count that a win needs.
        if (CanHu(handPai, 0))
        {
            AddHu(pai);
        }
    }

    void CheckSelf(byte pai, int leftPai, bool hu)
    {
        currOper.Clear();
        DeskData data = GameRun.Self.currDeskData;
        // With hu false, or when the hand is not 3n+2, no win is offered; pai is only the value
        // the offer carries.
        if (hu && CanHu(handPai, 0))
        {
            AddHu(pai);
        }
        // Distinct values, so each gang or ting option is listed once per value even when several
        // copies are held.
        List<byte> kinds = new List<byte>();
        foreach (byte p in handPai)
        {
            if (!kinds.Contains(p))
            {
                kinds.Add(p);
            }
        }
        // With no tile left in the wall, no gang of any kind is offered.
        if (leftPai > 0)
        {
            int[] num = NaturalNum(handPai);
            foreach (byte p in kinds)
            {
                // Natural counts exclude wildcards, so four wildcards never make a concealed gang;
                // they are offered LAIZIG instead.
                if (num[p] == 4)
                {
                    currOper.Add(new PlayerOper(PaiOper.OPER_AGANG, p));
                }
                if (pengPai.Contains(p) && num[p] > 0)
                {
                    currOper.Add(new PlayerOper(PaiOper.OPER_BGANG, p));
                    // 不是刚摸到的牌补杠不算分
                    if (p != pai && !data.BugangPaiNoFen.Contains(p))
                    {
                        // CheckOperNoHu passes 0, so there every held pung tile is recorded. After
                        // a draw only the drawn value is spared: a pung of 25 plus a drawn 25 is
                        // not recorded.
                        data.BugangPaiNoFen.Add(p);
                    }
                }
                // Each wildcard or pizi value in hand gives one offer; a value found in both lists
                // counts as a wildcard.
                if (laiziArr.Contains(p))
                {
                    currOper.Add(new PlayerOper(PaiOper.OPER_LAIZIG, p));
                }
                else if (gangArr.Contains(p))
                {
                    currOper.Add(new PlayerOper(PaiOper.OPER_PIZI, p));
                }
            }
        }
        // Skipped once this player has declared ting.
        if (!data.Tingpaizhuangtai[0])
        {
            PlayerOper ting = new PlayerOper(PaiOper.OPER_TING, 0);
            foreach (byte p in kinds)
            {
                // Tries throwing away one copy of each value and lists the waits that remain. The
                // keys of tingPaiDic are the discards that leave a ready hand.
                List<byte> rest = new List<byte>(handPai);
                rest.Remove(p);
                List<byte> tingArr = TingPai(rest);
                if (tingArr.Count > 0)
                {
                    ting.tingPaiDic[p] = tingArr;
                }
            }
            if (ting.tingPaiDic.Count > 0)
            {
                currOper.Add(ting);
            }
        }
    }

    void AddHu(byte pai)
    {
        currOper.Add(new PlayerOper(PaiOper.OPER_HU, pai));
        // Stays true until AskHuCallBack, and each offered win sends its own query.
        isAskingHu = true;
        GameMsg.Self.SendMsg_4_22();
    }

    /// <summary>
    /// 服务器对胡牌询问的回复：canOnly 为 1 时只能胡(其他操作去掉)
    /// </summary>
    public void AskHuCallBack(byte canOnly, long limitms, long currms, long selfms)
    {
        isAskingHu = false;
        if (canOnly == 1)
        {
            // Drops peng, gang, chi and ting offers, leaving only the win.
            currOper.RemoveAll(oper => oper.Oper != PaiOper.OPER_HU);
        }
    }
    #endregion

    #region 胡牌
    /// <summary>
    /// 手牌(再加上 pai，0 为不加)能不能胡
    /// </summary>
    bool CanHu(List<byte> pai, byte add)
    {
        // A winning hand has 3n+2 tiles: 14 with no melds, 11 after one meld, and so on.
        if ((pai.Count + (add > 0 ? 1 : 0)) % 3 != 2)
        {
            return false;
        }
        int[] num = NaturalNum(pai);
        int laizi = 0;
        // Wildcards in hand are counted apart, since NaturalNum left them out of num.
        foreach (byte p in pai)
        {
            if (laiziArr.Contains(p))
            {
                laizi++;
            }
        }
        if (add > 0)
        {
            // An added wildcard raises the wildcard count instead of a tile count.
            if (laiziArr.Contains(add))
            {
                laizi++;
            }
            else
            {
                num[add]++;
            }
        }
        // 先定将(对子)，剩下的全成组
        foreach (byte k in allPai)
        {
            // Tries a natural pair first, then one natural tile with one wildcard. Counts are put
            // back before the next try, so num is unchanged when CanHu returns.
            for (int use = Math.Min(num[k], 2); use >= 1; use--)
            {
                if (2 - use <= laizi)
                {
                    num[k] -= use;
                    // Example: 11,11,12,13,14 with no wildcards. Pair 11 leaves 12,13,14, which
                    // CheckGroup closes as a run starting at 12.
                    bool ok = CheckGroup(num, laizi - (2 - use));
                    num[k] += use;
                    if (ok)
                    {
                        return true;
                    }
                }
            }
        }
        // Last try: two wildcards as the pair.
        return laizi >= 2 && CheckGroup(num, laizi - 2);
    }

    /// <summary>
    /// 剩下的牌能不能全组成刻子和顺子，癞子补缺
    /// </summary>
    bool CheckGroup(int[] num, int laizi)
    {
        // Finds the first value in allPai order still held. Each call settles that tile, removing
        // at least one tile, so the recursion ends.
        int first = -1;
        foreach (byte k in allPai)
        {
            if (num[k] > 0)
            {
                first = k;
                break;
            }
        }
        if (first < 0)
        {
            // Leftover wildcards must form whole groups of three: 0 or 3 pass, 1 or 2 fail.
            return laizi % 3 == 0;
        }
        byte val = (byte)first;
        // 刻子
        for (int use = Math.Min(num[val], 3); use >= 1; use--)
        {
            // use 3 is a natural pung; use 2 or 1 borrows one or two wildcards.
            if (3 - use <= laizi)
            {
                num[val] -= use;
                bool ok = CheckGroup(num, laizi - (3 - use));
                num[val] += use;
                if (ok)
                {
                    return true;
                }
            }
        }
        // 含这张牌的顺子；比它小的牌都已用完，只能用癞子
        foreach (byte s in allPai)
        {
            if (!IsShunStart(s))
            {
                continue;
            }
            // Every run that holds val is tried, with val in any place, because wind runs wrap.
            byte[] shun = { NextPai(s, 0), NextPai(s, 1), NextPai(s, 2) };
            if (Array.IndexOf(shun, val) < 0)
            {
                continue;
            }
            int need = 0;
            List<byte> used = new List<byte>();
            foreach (byte p in shun)
            {
                // Held tiles are taken first and each missing place costs one wildcard; used
                // records what must go back.
                if (num[p] > 0)
                {
                    num[p]--;
                    used.Add(p);
                }
                else
                {
                    need++;
                }
            }
            bool ok = need <= laizi && CheckGroup(num, laizi - need);
            // num is restored on every path, so callers see the same counts after the call.
            foreach (byte p in used)
            {
                num[p]++;
            }
            if (ok)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 3n+1 张手牌听的牌
    /// </summary>
    List<byte> TingPai(List<byte> pai)
    {
        List<byte> ret = new List<byte>();
        foreach (byte k in allPai)
        {
            // Tries all 34 values; a wildcard value joins as a wildcard inside CanHu.
            if (CanHu(pai, k))
            {
                ret.Add(k);
            }
        }
        return ret;
    }

    //除癞子外每种牌的张数
    int[] NaturalNum(List<byte> pai)
    {
        // Size 40 so that tile values up to 38 index directly.
        int[] num = new int[40];
        foreach (byte p in pai)
        {
            if (!laiziArr.Contains(p))
            {
                num[p]++;
            }
        }
        return num;
    }
    #endregion

    #region 记录操作
    /// <summary>
    /// 有人做了操作(4_21)：自己的手牌跟着变，别人亮出的牌记下来
    /// </summary>
    public void Oper(byte playerIndex, PaiOper oper, byte pai, byte hold)
    {
        currOper.Clear();
        DeskData data = GameRun.Self.currDeskData;
        data.CurrOper = oper;
        if (oper == PaiOper.OPER_CHUPAI || oper == PaiOper.OPER_BGANG)
        {
            // 可以胡的那张牌是谁的
            data.CurrPlayerIndex = playerIndex;
            // Turns the player index back into a seat. With own seat 2, index 3 gives seat 1, the
            // reverse of Desk's (seat - own seat + 4) % 4.
            data.CurrPlayerSeat = (byte)((playerIndex + Desk.GetMySiteID()) % 4);
        }
        if (oper == PaiOper.OPER_TING)
        {
            data.Tingpaizhuangtai[playerIndex] = true;
        }
        // Other hands are not tracked; only the tiles they reveal are counted. The claimed tile is
        // skipped because it was counted when it was discarded.
        if (playerIndex != 0)
        {
            ShowOperPai(oper, pai, false);
            return;
        }
        switch (oper)
        {
            case PaiOper.OPER_CHUPAI:
            case PaiOper.OPER_PIZI:
            case PaiOper.OPER_LAIZIG:
            case PaiOper.OPER_BUHUA:
                // showNum is left as it is, since own tiles were counted when drawn.
                handPai.Remove(pai);
                break;
            case PaiOper.OPER_CHI_L:
            case PaiOper.OPER_CHI_M:
            case PaiOper.OPER_CHI_R:
                {
                    // The claimed tile sits at place pos of the run that starts at pai and never
                    // entered handPai; only the other two places leave the hand.
                    int pos = oper - PaiOper.OPER_CHI_L;
                    handPai.Remove(NextPai(pai, (pos + 1) % 3));
                    handPai.Remove(NextPai(pai, (pos + 2) % 3));
                }
                break;
            case PaiOper.OPER_PENG:
                // Two tiles leave the hand besides the claimed discard, and the value is kept as a
                // pung that may later take a fourth tile.
                RemovePai(pai, 2);
                pengPai.Add(pai);
                data.BugangPai.Add(pai);
                break;
            case PaiOper.OPER_MGANG:
                RemovePai(pai, 3);
                break;
            case PaiOper.OPER_AGANG:
                RemovePai(pai, 4);
                break;
            case PaiOper.OPER_BGANG:
                // Only the fourth tile leaves the hand, and the pung can no longer take another.
                RemovePai(pai, 1);
                pengPai.Remove(pai);
                data.BugangPai.Remove(pai);
                break;
        }
    }

    /// <summary>
    /// 断线重连时重放的操作：只记亮出来的牌(整组)，自己的手牌和碰牌由 ReConncet 给
    /// </summary>
    public void Re_Oper(byte playerIndex, PaiOper oper, byte pai, byte hold)
    {
        ShowOperPai(oper, pai, true);
    }

    public void ReConncet(List<byte> laizi, List<byte> gang, List<byte> mypai, List<byte> cpgPai, List<PaiOper> cpgOper)
    {
        DeskData data = GameRun.Self.currDeskData;
        SetLaizi(laizi, gang);
        // The hand is rebuilt but showNum is not reset here, so AddPai counts the restored hand on
        // top of what Re_Oper recorded.
        handPai.Clear();
        AddPai(mypai);
        pengPai.Clear();
        data.BugangPai.Clear();
        // cpgOper runs parallel to cpgPai. A pung must come before its BGANG in the lists for the
        // removal to find it.
        for (int i = 0; i < cpgPai.Count; i++)
        {
            if (cpgOper[i] == PaiOper.OPER_PENG)
            {
                pengPai.Add(cpgPai[i]);
                data.BugangPai.Add(cpgPai[i]);
            }
            else if (cpgOper[i] == PaiOper.OPER_BGANG)
            {
                pengPai.Remove(cpgPai[i]);
                data.BugangPai.Remove(cpgPai[i]);
            }
        }
        currOper.Clear();
        // No answer to an earlier win query is awaited after a reconnect.
        isAskingHu = false;
    }

    /// <summary>
    /// 记下一个操作亮出的牌；withClaim 为 false 时吃碰明杠的那张已作为打出的牌记过
    /// </summary>
    void ShowOperPai(PaiOper oper, byte pai, bool withClaim)
    {
        // Example: after another player pungs a discarded 15, this adds 2, making 3 together with
        // the discard; a replayed pung adds all 3.
        int claim = withClaim ? 1 : 0;
        switch (oper)
        {
            case PaiOper.OPER_CHUPAI:
            case PaiOper.OPER_BGANG:
            case PaiOper.OPER_PIZI:
            case PaiOper.OPER_LAIZIG:
            case PaiOper.OPER_BUHUA:
                showNum[pai]++;
                break;
            case PaiOper.OPER_CHI_L:
            case PaiOper.OPER_CHI_M:
            case PaiOper.OPER_CHI_R:
                {
                    int pos = oper - PaiOper.OPER_CHI_L;
                    for (int k = 0; k < 3; k++)
                    {
                        if (k != pos || withClaim)
                        {
                            showNum[NextPai(pai, k)]++;
                        }
                    }
                }
                break;
            case PaiOper.OPER_PENG:
                showNum[pai] += 2 + claim;
                break;
            case PaiOper.OPER_MGANG:
                showNum[pai] += 3 + claim;
                break;
            case PaiOper.OPER_AGANG:
                showNum[pai] += 4;
                break;
        }
    }

    void RemovePai(byte pai, int count)
    {
        for (int i = 0; i < count; i++)
        {
            handPai.Remove(pai);
        }
    }
    #endregion
}
