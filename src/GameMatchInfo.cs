/*
 * Keeps the client's match catalog in three static lists, one for each match type 2, 3 and 4, and
 * answers lookups against them by type and bsIndex, by roomIndex, or by time windows judged
 * against MessageLogic.Time_Server. GameMatchInfo holds one match's schedule (applyTime, btime,
 * etime), entry cost, prize tables and the local player's standing. It derives a state from those
 * times and formats prize strings for display. The static apply methods run CheckApplyMatch first,
 * then send join or enter-room messages through MessageLogic. CheckUpdate scans each list for
 * matches past their end time and asks the server for fresh data, while Clear empties all three
 * lists and resets IsInitMatchInfo.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GameMatchs
{
    /// <summary>
    /// Holds type 2 matches. Every by-type lookup below picks one of these three lists with a
    /// switch on the byte type, so a new type needs a list, a case in every switch and a loop in
    /// GetMatchListByRoomIndex.
    /// </summary>
    public static List<GameMatchInfo> matchList2 = new List<GameMatchInfo>();
    public static List<GameMatchInfo> matchList3 = new List<GameMatchInfo>();
    public static List<GameMatchInfo> matchList4 = new List<GameMatchInfo>();
    public static bool IsInitMatchInfo = false;


    /// <summary>
    /// Returns the first match in the list for type whose bsIndex equals the argument. It returns
    /// null when nothing matches or the type is not 2, 3 or 4; unlike RemoveMatch, an unknown type
    /// is not logged here.
    /// </summary>
    public static GameMatchInfo GetGameMatchByTypeAndID(byte type, int bsIndex)
    {
        List<GameMatchInfo> list = null;
        switch (type)
        {
            case 2: list = matchList2; break;
            case 3: list = matchList3; break;
            case 4: list = matchList4; break;
            default:
                break;
        }
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].bsIndex == bsIndex)
                {
                    return list[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Removes only the first entry with a matching bsIndex and then returns, so a duplicate
    /// bsIndex leaves later copies in the list. An unknown type is logged and nothing is removed.
    /// </summary>
    public static void RemoveMatch(byte type, int bsIndex)
    {
        List<GameMatchInfo> list = null;
        switch (type)
        {
            case 2: list = matchList2; break;
            case 3: list = matchList3; break;
            case 4: list = matchList4; break;
            default:
                Debug.LogError(" not define match_type =" + type);
                break;
        }
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].bsIndex == bsIndex)
                {
                    list.RemoveAt(i);
                    return;
                }
            }
        }
    }


    /// <summary>
    /// 得到当前房间对应的比赛
    /// </summary>
    /// <returns></returns>
    public static GameMatchInfo GetCurrRoomMatch()
    {
        // A roomIndex of -1 or below means no room is entered, so there is no current match.
        // Otherwise it first tries the exact match named by the room's matchType and bsIndex (only
        // when bsIndex is 2 or more). If that misses or is not showable, it falls back to the
        // first showable match bound to the same roomIndex, in the list order of
        // GetMatchListByRoomIndex.
        if (Room.currRoomInfo.roomIndex > -1)
        {
            if (Room.currRoomInfo.bsIndex >= 2)
            {
                int nowTime = MessageLogic.Time_Server;
                GameMatchInfo matchinfo = GetGameMatchByTypeAndID(Room.currRoomInfo.matchType, Room.currRoomInfo.bsIndex);
                if (matchinfo != null && matchinfo.IsShowMatch(nowTime))
                {
                    return matchinfo;
                }
            }
            List<GameMatchInfo> matchlist = GetMatchListByRoomIndex(Room.currRoomInfo.roomIndex);
            for (int i = 0; i < matchlist.Count; i++)
            {
                if (matchlist[i].IsShowMatch(MessageLogic.Time_Server))
                {
                    return matchlist[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 得到房间提示对应的比赛
    /// </summary>
    /// <returns></returns>
    public static GameMatchInfo GetRoomMatchTiShi()
    {
        // Room index 3 is fixed here and in every scan below. This returns the first match of that
        // room that IsShowMatch accepts at the current server time, which is the same lookup
        // gameMatch does.
        List<GameMatchInfo> matchlist = GetMatchListByRoomIndex(3);
        for (int i = 0; i < matchlist.Count; i++)
        {
            if (matchlist[i].IsShowMatch(MessageLogic.Time_Server))
            {
                return matchlist[i];
            }
        }
        return null;
    }

    /// <summary>
    /// True when any room-3 match has reached btime and still has at least 300 left before its
    /// etime (see IsMacthtime).
    /// </summary>
    public static bool ISMacthTime()
    {
        List<GameMatchInfo> matchlist = GetMatchListByRoomIndex(3);
        for (int i = 0; i < matchlist.Count; i++)
        {
            if (matchlist[i].IsMacthtime(MessageLogic.Time_Server))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the match listed right after the first running match (per IsMacthtime) that has a
    /// successor. With room 3 holding [A, B, C] and B running, it returns C; with only C running,
    /// it returns null. "After" means list order (type 2, then 3, then 4, each as stored), not
    /// start time.
    /// </summary>
    public static GameMatchInfo ISMacthXia()
    {
        List<GameMatchInfo> matchlist = GetMatchListByRoomIndex(3);
        for (int i = 0; i < matchlist.Count; i++)
        {
            if (matchlist[i].IsMacthtime(MessageLogic.Time_Server))
            {
                if (i + 1 < matchlist.Count)
                {
                    return matchlist[i + 1];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// True when any room-3 match is between its applyTime and btime, both ends included.
    /// </summary>
    public static bool IsMacthDtime()
    {
        List<GameMatchInfo> matchlist = GetMatchListByRoomIndex(3);
        for (int i = 0; i < matchlist.Count; i++)
        {
            if (matchlist[i].IsMacthdTiem(MessageLogic.Time_Server))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when any room-3 match is between applyTime and 300 before etime; unlike ISMacthTime, it
    /// does not require btime to have passed.
    /// </summary>
    public static bool ISMacthTimeEtime()
    {
        List<GameMatchInfo> matchlist = GetMatchListByRoomIndex(3);
        for (int i = 0; i < matchlist.Count; i++)
        {
            if (matchlist[i].IsMacthEtime(MessageLogic.Time_Server))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same test as ISMacthTime, but it runs up to etime itself, without the 300 margin.
    /// </summary>
    public static bool ISMacthTime2()
    {
        List<GameMatchInfo> matchlist = GetMatchListByRoomIndex(3);
        for (int i = 0; i < matchlist.Count; i++)
        {
            if (matchlist[i].IsMacthtime2(MessageLogic.Time_Server))
            {
                return true;
            }
        }
        return false;
    }

    public static GameMatchInfo gameMatch()
    {
        List<GameMatchInfo> matchlist = GetMatchListByRoomIndex(3);
        for (int i = 0; i < matchlist.Count; i++)
        {
            if (matchlist[i].IsShowMatch(MessageLogic.Time_Server))
            {
                return matchlist[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Counts room-3 matches whose etime is already past, then drops a - 4 entries from the front
    /// so that the count trimmed matches the surplus over four. The list is a new one built by
    /// GetMatchListByRoomIndex, so the static lists are untouched.
    /// </summary>
    public static List<GameMatchInfo> gameMatchTime()
    {
        List<GameMatchInfo> matchlist = GetMatchListByRoomIndex(3);
        int a = 0;
        for (int i = 0; i < matchlist.Count; i++)
        {
            if (MessageLogic.Time_Server > matchlist[i].etime)
            {
                a++;
            }
        }
        // With a = 6 finished matches, the loop runs for i = 0 and 1. It always removes the front
        // entry, so the entries that were at 0 and 1 are removed.
        if (a > 4)
        {
            for (int i = 0; i < a - 4; i++)
            {
                matchlist.RemoveAt(0);
            }
        }
        return matchlist;

    }

    /// <summary>
    /// Istime gives a non-null string for selectors 0, 1 and 2 on every match, so the result is the
    /// chosen time of the first room-3 match. For example, selector 1 with a first match whose
    /// btime is 1700 gives "1700". Any other selector, or an empty list, gives null.
    /// </summary>
    public static string GameMatch(int ISshowTime)
    {
        string time = null;
        List<GameMatchInfo> matchlist = GetMatchListByRoomIndex(3);
        for (int i = 0; i < matchlist.Count; i++)
        {
            if (matchlist[i].Istime(ISshowTime) != null)
            {
                time = matchlist[i].Istime(ISshowTime);
                return time;
            }
        }
        return null;
    }
    /// <summary>
    /// Builds a new list of every match whose roomIndex equals the argument, taking type 2 matches
    /// first, then type 3, then type 4, each in stored order. The "first" and "next" results of the
    /// callers depend on this order. An empty list, never null, comes back when nothing matches.
    /// </summary>
    public static List<GameMatchInfo> GetMatchListByRoomIndex(int roomindex)
    {
        List<GameMatchInfo> infolist = new List<GameMatchInfo>();
        for (int i = 0; i < matchList2.Count; i++)
        {
            if (matchList2[i].roomIndex == roomindex)
            {
                infolist.Add(matchList2[i]);
            }
        }
        for (int i = 0; i < matchList3.Count; i++)
        {
            if (matchList3[i].roomIndex == roomindex)
            {
                infolist.Add(matchList3[i]);
            }
        }

        for (int i = 0; i < matchList4.Count; i++)
        {
            if (matchList4[i].roomIndex == roomindex)
            {
                infolist.Add(matchList4[i]);
            }
        }
        return infolist;
    }


    /// <summary>
    /// Returns the first match of the given type bound to roomIndex, or null; an unknown type is
    /// logged.
    /// </summary>
    public static GameMatchInfo GetGameMatchByRoomIndex(byte type, int roomIndex)
    {
        List<GameMatchInfo> list = null;
        switch (type)
        {
            case 2: list = matchList2; break;
            case 3: list = matchList3; break;
            case 4: list = matchList4; break;
            default:
                Debug.LogError(" not define match_type =" + type);
                break;
        }
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].roomIndex == roomIndex)
                {
                    return list[i];
                }
            }
        }
        return null;
    }
    static bool CheckReConnectMatch = false;
    /// <summary>
    /// 重新连接的时候发的消息是为了保证游戏状态是timei最新的
    /// 这里需要对最后的比赛状态在初始化一遍
    /// </summary>
    public static void CheckReconnectMachInfo()
    {
        if (!CheckReConnectMatch)
        {
            // Acts only when the local player (slot 0 of Desk.Players) is flagged as reconnecting
            // and the room's matchType is 2 or more. The room's match then gets PlayerState 1,
            // which lets IsShowMatch show it before applyTime. MatchState is the plain field, not
            // the matchState property, so the time-derived state is not changed.
            if (Desk.Players[0].IsReConnect)
            {
                if (Room.currRoomInfo.matchType >= 2)
                {
                    GameMatchInfo info = GetGameMatchByTypeAndID(Room.currRoomInfo.matchType, Room.currRoomInfo.bsIndex);
                    if (info != null)
                    {
                        info.PlayerState = 1;
                        info.MatchState = 1;
                    }
                }
            }
            CheckReConnectMatch = false;
        }

    }



    /// <summary>
    /// 检测已结束的比赛，需要更新比赛列表
    /// </summary>
    private static void CheckUpdateMatchListByType(byte type)
    {
        // Marks each match whose etime has passed as IsUpdate, once, and requests fresh data for
        // this type with SendMsg_2_20 when any match newly expired. CheckUpdate passes only 2, 3
        // and 4 here.
        List<GameMatchInfo> list = null;
        switch (type)
        {
            case 2: list = matchList2; break;
            case 3: list = matchList3; break;
            case 4: list = matchList4; break;
            default:
                break;
        }
        bool needUpdata = false;
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (!list[i].IsUpdate && list[i].etime < MessageLogic.Time_Server)
                {
                    list[i].IsUpdate = true;
                    needUpdata = true;
                }
            }
        }
        // With no new expiry, a request is still sent when every match is already marked. An empty
        // list also counts, since num 0 equals Count 0. For example, three matches all marked
        // earlier give num 3 == 3, so a request goes out on every call.
        if (!needUpdata)
        {
            int num = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].IsUpdate)
                {
                    ++num;
                }
            }
            if (num == list.Count)
            {
                needUpdata = true;
            }
        }
        if (needUpdata)
        {
            MessageLogic.SendMsg_2_20(type);//发送消息获取比赛信息
        }
    }

    /// <summary>
    /// Runs the expiry check for types 2, 3 and 4 in turn, so one call can send up to three
    /// requests.
    /// </summary>
    public static void CheckUpdate()
    {
        for (byte i = 2; i < 5; i++)
        {
            CheckUpdateMatchListByType(i);
        }
    }


    public static void Clear()
    {
        matchList2.Clear();
        matchList3.Clear();
        matchList4.Clear();
        IsInitMatchInfo = false;
    }
}

/// <summary>
/// One match as the client sees it: identity (match_type, bsIndex, matchId), schedule times
/// compared with MessageLogic.Time_Server, entry cost, prize tables and the local player's results.
/// Subscribers to event_matchInfo are notified through OnUpdateChange.
/// </summary>
public class GameMatchInfo
{
    public byte match_type;
    public int bsIndex;

    public string matchName;
    public event Event_MatchInfo event_matchInfo;
    public int matchId;
    public int applyTime;
    public int btime;
    public int etime;
    /// <summary>
    /// An explicit state stored by the setter. Any value above 0 overrides the time-derived state,
    /// while 0 or a negative value lets the getter compute it.
    /// </summary>
    private int m_matchState;
    /// <summary>
    /// Without an override, the state comes from server time: before applyTime it is 0, from
    /// applyTime up to btime it is 1, from btime up to etime it is 3, and from etime on it is 4.
    /// For example, applyTime 100, btime 200, etime 500 and time 250 give 3. The getter never
    /// yields 2 or 5 by itself; those come only from the setter.
    /// </summary>
    public int matchState
    {
        get
        {
            if (m_matchState > 0)
            {
                return m_matchState;
            }
            if (MessageLogic.Time_Server < applyTime)
            {
                return 0;
            }
            else if (MessageLogic.Time_Server >= applyTime && MessageLogic.Time_Server < btime)
            {
                return 1;
            }
            else if (MessageLogic.Time_Server >= btime && MessageLogic.Time_Server < etime)
            {
                return 3;
            }
            else
            {
                return 4;
            }
        }
        set
        {
            m_matchState = value;
        }
    }



    public int match_minnum;
    public int match_maxnum;
    public int bskCount = 1;
    public int applyNum;
    public int normalMaxNum = 1;
    public int vipMaxNum = 1;
    public int match_order;

    public int roomIndex;


    /// <summary>
    /// Compared with 0 by the apply methods, where a non-zero value returns code 10. It is compared
    /// with 1 by IsShowMatch, where that value keeps the match visible before applyTime.
    /// </summary>
    public int PlayerState;

    /// <summary>
    /// Base prize pool per coin type. Prize methods scale each coinNum by an awardGiving share
    /// divided by 10.
    /// </summary>
    public List<MatchCoin> Award = new List<MatchCoin>();
    public List<int> GuHGiving = new List<int>();
    public List<int> GuJGiving = new List<int>();
    public List<int> GuQGiving = new List<int>();

    public List<MatchCoin> applyMoney = new List<MatchCoin>();
    public List<MatchCoin> extraFirstAward = new List<MatchCoin>();

    /// <summary>
    /// Per-place shares: index 0 for first place, 1 for second, 2 for third, and 3 for all places
    /// from fourth to peopleWinNum, whose share is split evenly among those places.
    /// </summary>
    public List<int> awardGiving = new List<int>();
    public List<MatchRanking> matchRanking = new List<MatchRanking>();

    public bool IsUpdate;
    public int bsk_Value;
    public int bsk_PrizeCoin;
    public int bsk_PrizeValue;
    /// <summary>
    /// Separate from the matchState property and its override; CheckReconnectMachInfo sets it to 1.
    /// </summary>
    public int MatchState = -1;

    /// <summary>
    ///比赛的说明
    /// </summary>
    public string MatchDesc;

    /// <summary>
    /// 话费
    /// </summary>
    public int HuaFei;
    /// <summary>
    /// 刮刮乐话费
    /// </summary>
    public int GuHHuafei;

    public int GuHNumber;

    public int GuHReward;

    public int GuHRen;
    /// <summary>
    /// 金币话费
    /// </summary>
    public int GuJHuafei;

    public int GuJNumber;

    public int GuJReward;

    public int GuJRen;
    /// <summary>
    /// 券话费
    /// </summary>
    public int GuQHuafei;

    public int GuQNumber;

    public int GuQReward;

    public int GuQRen;

    public int peopleWinNum;
    public string FirstNick;
    public int MatchAllNum;
    public int myRanking;
    public int myJiFen;
    public int myJiFenJiaChen;
    public int MyBskCount;
    public string spriteICO;
    /// <summary>
    /// Builds one line per entry-cost currency with a positive amount, as the amount followed by
    /// its name from ConstString.CoinName (indexed by coinType), each line ending in a newline. It
    /// is empty when no cost is positive.
    /// </summary>
    public string GetApplyMoneyDesc()
    {
        string desc = string.Empty;
        for (int i = 0; i < applyMoney.Count; i++)
        {
            if (applyMoney[i].coinNum > 0)
            {
                desc += applyMoney[i].coinNum + ConstString.CoinName[applyMoney[i].coinType]
                     + '\n';
            }
        }
        return desc;
    }

    /// <summary>
    /// Returns the first-place bonus of the first entry with that coin type, or 0 when none is
    /// listed.
    /// </summary>
    public long GetExtraFirstAward(byte coinType)
    {
        for (int i = 0; i < extraFirstAward.Count; i++)
        {
            if (extraFirstAward[i].coinType == coinType)
            {
                return extraFirstAward[i].coinNum;
            }
        }
        return 0;
    }


    /// <summary>
    /// idx is a zero-based place. A place past peopleWinNum gets an empty string, and every place
    /// from 3 up is folded into slot 3, whose share is divided among the peopleWinNum - 3 places
    /// after third.
    /// </summary>
    public string GetMatchPrizeByIndex(int idx)
    {
        string str = string.Empty;
        float rat = 0;
        long coin = 0; ;
        if (idx > peopleWinNum)
        {
            return str;
        }
        if (idx > 3)
        {
            idx = 3;
        }
        if (awardGiving[idx] > 0)
        {
            rat = awardGiving[idx];
            if (idx >= 3)
            {
                rat /= (peopleWinNum - 3);
            }

            // Example: coinNum 1000 with share 5 gives 1000 * 5 / 10 = 500, and first place adds
            // the GetExtraFirstAward bonus for that coin type. For slot 3 with share 6 and
            // peopleWinNum 6, rat becomes 6 / 3 = 2, which gives 200 per place.
            if (rat > 0)
            {
                //positive coin
                if (Room.currRoomInfo.roomIndex != 3)
                {
                    for (int i = 0; i < Award.Count; i++)
                    {
                        if (Award[i].coinNum > 0)
                        {
                            if (idx == 0)
                            {
                                coin = (long)(Award[i].coinNum * rat / 10) + GetExtraFirstAward(Award[i].coinType);
                            }
                            else
                            {
                                coin = (long)(Award[i].coinNum * rat / 10);
                            }
                            if (coin > 0)
                            {
                                if (str != string.Empty)
                                {
                                    str += " + ";
                                }
                                str += coin.ToString() + ConstString.CoinName[Award[i].coinType];
                            }
                        }
                    }
                }
                else
                {
                    if (HuaFei > 0)
                    {
                        coin = (long)(HuaFei * rat / 10);
                    }
                    if (coin > 0)
                    {
                        if (str != string.Empty)
                        {
                            str += "+";
                        }
                        str += coin.ToString();
                    }
                }
            }
        }
        return str;
    }


    /// <summary>
    /// 2013.10.31新增需求，领取刮刮乐话费
    /// </summary>
    /// <param name="idx">idx.</param>
    public string GetMatchPrizeByIndex(int idx, GameMatchInfo match)
    {
        // Builds a prize string for place idx from two parts: the GuH part, which also credits the
        // local player's bag, and the GuJ part. The share lists come from this instance, while
        // counts and amounts come from match. Shares are decimal values of GuHGiving or GuJGiving
        // divided by 10, with places from 3 up folded into slot 3.
        string str = string.Empty;
        decimal rat = 0;
        decimal rat2 = 0;
        long coin = 0; ;
        if (idx >= 3)
        {
            idx = 3;
        }
        // The GuH part applies only while idx is below match.GuHRen. For slot 3, the share is
        // split over GuHRen - 3 places.
        if (GuHGiving[idx] > 0 && idx < match.GuHRen)
        {
            rat = (decimal)GuHGiving[idx] / 10;
            if (idx == 3)
            {
                rat /= decimal.Parse((match.GuHRen - 3).ToString());
            }
            if (rat > 0)
            {
                if (match.GuHHuafei > 0)
                {
                    // Integer division drops the remainder. For example, MatchAllNum 50,
                    // match_minnum 10, GuHNumber 10, GuHReward 2 and GuHHuafei 5 give 40 / 10 = 4,
                    // then 4 * 2 + 5 = 13; a share of 3 gives rat 0.3, so coin is 3.9, truncated
                    // to 3.
                    coin = (long)(decimal.Parse(Mathf.FloorToInt((match.MatchAllNum - match.match_minnum) / match.GuHNumber * match.GuHReward + match.GuHHuafei).ToString()) * rat);
                }
                if (coin > 0)
                {
                    if (str != string.Empty)
                    {
                        str += "+";
                    }

                    // Each bag item of the local player with Srcid 31 gains coin in its Count.
                    // This happens while the string is built, so each call that yields a GuH prize
                    // credits the bag again.
                    Player player = Desk.Players[0];
                    for (int i = 0; i < player.Bag.MyItem.Count; i++)
                    {
                        if (player.Bag.MyItem[i].Srcid == 31)
                        {
                            player.Bag.MyItem[i].Count += int.Parse(coin.ToString());
                        }
                    }
                    str += ConstString.Constring.huode + coin.ToString() + "元费";
                }
            }
        }
        if (GuJGiving[idx] > 0 && idx < match.GuJRen)
        {
            rat2 = (decimal)GuJGiving[idx] / 10;
            if (idx == 3)
            {
                // For slot 3, the GuJ share is split over GuJRen - 3 places, or over MatchAllNum -
                // 3 when MatchAllNum does not exceed GuJRen, so fewer entrants mean a larger share
                // for each place.
                if (match.MatchAllNum > match.GuJRen)
                {
                    rat2 /= decimal.Parse((match.GuJRen - 3).ToString());
                }
                else
                {
                    rat2 /= decimal.Parse((match.MatchAllNum - 3).ToString());
                }
            }

            if (rat2 > 0)
            {
                if (match.GuJHuafei > 0)
                {
                    coin = (long)(decimal.Parse((Mathf.FloorToInt((match.MatchAllNum - match.match_minnum) / match.GuJNumber) * match.GuJReward + match.GuJHuafei).ToString()) * rat2);
                }
                if (coin > 0)
                {
                    if (str != string.Empty)
                    {
                        str += "+";
                    }
                    // The huode prefix is added only when the GuH part left the string empty, so
                    // it appears once at the start.
                    if (str == string.Empty)
                    {
                        str += ConstString.Constring.huode;
                    }
                    str += coin.ToString() + ConstString.Constring.HhuafeiJJ;
                }
            }
        }

        return str;
    }

    /// <summary>
    /// Builds a prize string per part. The GuH amount is match.GuHHuafei * share / 10 with
    /// HuafeiName appended. The GuJ amount is only share * 10, printed bare, and it is computed
    /// only when match.GuJHuafei is positive; for example, a share of 4 prints 40. Shares come from
    /// this instance and are split over peopleWinNum - 3 for places from 3 up.
    /// </summary>
    public string GetMatchPrizeNum(int idx, GameMatchInfo match)
    {
        string str = string.Empty;
        float rat = 0;
        float rat2 = 0;
        long coin = 0; ;
        if (idx > peopleWinNum)
        {
            return str;
        }
        if (idx > 3)
        {
            idx = 3;
        }
        if (GuHGiving[idx] > 0)
        {
            rat = GuHGiving[idx];
            if (idx >= 3)
            {
                rat /= (peopleWinNum - 3);
            }

            if (rat > 0)
            {
                if (match.GuHHuafei > 0)
                {
                    coin = (long)(match.GuHHuafei * rat / 10);
                }
                if (coin > 0)
                {
                    if (str != string.Empty)
                    {
                        str += "+";
                    }
                    str += coin.ToString() + ConstString.Constring.HuafeiName;
                }
            }
        }
        if (GuJGiving[idx] > 0)
        {
            rat2 = GuJGiving[idx];
            if (idx >= 3)
            {
                rat2 /= (peopleWinNum - 3);
            }

            if (rat2 > 0)
            {
                if (match.GuJHuafei > 0)
                {
                    coin = (long)(rat2 * 10);
                }
                if (coin > 0)
                {
                    if (str != string.Empty)
                    {
                        str += "+";
                    }
                    str += coin.ToString();
                }
            }
        }


        return str;
    }
    /// <summary>
    /// 得到话费
    /// </summary>
    /// <returns></returns>
    public string huafei()
    {
        string str = HuaFei.ToString();


        return str;
    }


    /// <summary>
    /// Shortens a count to its largest scale by truncating division: from 100000000 it divides by
    /// 100000000 and appends coinScale[8], from 10000 it divides by 10000 and appends coinScale[4],
    /// and from 1000 it divides by 1000 and appends coinScale[3]. For example, 25000 gives 2
    /// followed by coinScale[4], 999 gives "999", and 0 or a negative value gives an empty string.
    /// </summary>
    public static string GetCoinNumStr(long num)
    {
        string str = string.Empty;
        long n = num;
        if (n >= 100000000)
        {
            n = n / 100000000;
            str += n + ConstString.coinScale[8];
            return str;
        }
        else if (n >= 10000)
        {
            n = n / 10000;
            str += n + ConstString.coinScale[4];
            return str;
        }
        else if (n >= 1000)
        {
            n = n / 1000;
            str += n + ConstString.coinScale[3];
            return str;
        }
        else if (n > 0)
        {
            str += n.ToString();
            return str;
        }
        else
        {
            return str;
        }
    }



    /// <summary>
    /// Lists the whole Award pool: each positive entry is shortened by GetCoinNumStr and named by
    /// coin type, with entries joined by "+".
    /// </summary>
    public string GetAllPrizeDesc()
    {
        string desc = string.Empty;
        int hasPrize = 0;
        for (int i = 0; i < Award.Count; i++)
        {
            if (Award[i].coinNum > 0)
            {
                if (hasPrize > 0)
                {
                    desc += "+" + GetCoinNumStr(Award[i].coinNum) + ConstString.CoinName[Award[i].coinType];
                }
                else
                {
                    desc += GetCoinNumStr(Award[i].coinNum) + ConstString.CoinName[Award[i].coinType];
                }
                hasPrize++;
            }
        }
        return desc;
    }



    /// <summary>
    /// Writes one line per prize place from the first four awardGiving entries: the place label,
    /// each coin type's scaled amount joined with "+", then a newline. A place whose amounts all
    /// truncate to 0 adds nothing, not even its label, because the label is written together with
    /// the first positive amount.
    /// </summary>
    public string GetMatchPrizeDesc()
    {
        string desc = string.Empty;

        int hasPrize = 0;
        string[] addstr = new string[2] { string.Empty, "+" };
        string[] strcombine = new string[4];

        strcombine[0] = ConstString.Constring.strGuanJun + ":";
        strcombine[1] = ConstString.Constring.strYaJun + ":";
        strcombine[2] = ConstString.Constring.strJiJun + ":";
        // The fourth label covers places 4 to peopleWinNum; with ten winning places it reads
        // "4-10" followed by strMing.
        strcombine[3] = "4-" + peopleWinNum + ConstString.Constring.strMing + ":";

        long coin = 0;
        float rat;
        for (int i = 0; i < awardGiving.Count; i++)
        {
            if (i >= 4)
            {
                break;
            }

            string str;
            if (awardGiving[i] > 0)
            {
                hasPrize = 0;
                rat = awardGiving[i];
                if (i < 3)
                {
                    rat = awardGiving[i];
                }
                else
                {
                    // Slot 3's share is split among the places after third, as in
                    // GetMatchPrizeByIndex.
                    rat /= (peopleWinNum - 3);
                }

                if (rat > 0)
                {
                    str = strcombine[i];

                    for (int j = 0; j < Award.Count; j++)
                    {
                        if (Award[j].coinNum > 0)
                        {
                            if (i == 0)
                            {
                                coin = (long)(Award[j].coinNum * rat / 10) + GetExtraFirstAward(Award[j].coinType);
                            }
                            else
                            {
                                coin = (long)(Award[j].coinNum * rat / 10);
                            }

                            if (coin > 0)
                            {
                                if (hasPrize == 0)
                                {
                                    desc += str;
                                }
                                if (hasPrize > 0)
                                {
                                    desc += addstr[1];
                                }
                                desc += coin + ConstString.CoinName[Award[j].coinType];
                                hasPrize++;
                            }
                        }
                    }
                    if (hasPrize > 0)
                    {
                        desc += "\n";
                    }
                }
            }
        }
        return desc;
    }

    public string GetMatchRuleDesc()
    {
        string desc = this.MatchDesc;

        return desc;
    }
    /// <summary>
    /// 是否在比赛页面上显示
    /// </summary>
    /// <param name="nowTime"></param>
    /// <returns></returns>
    public bool IsShowMatch(int nowTime)
    {
        // The && binds tighter than the ||. A match is shown while time is within [applyTime,
        // etime], or before applyTime when PlayerState is 1, as long as etime has not passed; a
        // matchState of 5, which only the setter can produce, hides it. For example, with
        // applyTime 100 and etime 500, time 50 shows the match only with PlayerState 1, and time
        // 501 never shows it.
        if (nowTime >= applyTime && nowTime <= etime || (PlayerState == 1 && nowTime <= etime))
        {
            if (matchState != 5)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsMacthtime(int nowTime)
    {
        // Example: btime 200 and etime 1000 give true from 200 to 700 inclusive.
        if (nowTime >= applyTime && nowTime >= btime && nowTime <= etime - 300)
        {
            return true;
        }
        return false;
    }

    public bool IsMacthdTiem(int nowTime)
    {
        // Both ends are included, so at exactly btime this test and IsMacthtime2 are true
        // together.
        if (nowTime >= applyTime && nowTime <= btime)
        {
            return true;
        }
        return false;
    }


    public bool IsMacthEtime(int nowTime)
    {
        if (nowTime >= applyTime && nowTime <= etime - 300)
        {
            return true;
        }
        return false;
    }


    public bool IsMacthtime2(int nowTime)
    {
        if (nowTime >= applyTime && nowTime >= btime && nowTime <= etime)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Selector 0 gives applyTime, 1 gives btime and 2 gives etime, as decimal strings; any other
    /// value gives null.
    /// </summary>
    public string Istime(int IsShoeTime)
    {
        string time = null;
        if (IsShoeTime == 0)
        {
            time = applyTime.ToString();
        }
        else if (IsShoeTime == 1)
        {
            time = btime.ToString();

        }
        else if (IsShoeTime == 2)
        {
            time = etime.ToString();
        }
        return time;
    }

    /// <summary>
    /// 0 报名成功
    /// 1 该比赛正在进行不可报名
    /// 2 报名所需货币不足
    /// </summary>
    /// <param name="matchinfo"></param>
    /// <param name="p"></param>
    public static int CheckApplyMatch(GameMatchInfo matchinfo, Player p)
    {
        // For type 2, Room.checkCanEnterRoom decides code 1 for the target room. This check is
        // skipped when the room type is unknown or the player is in room 3. The cost loop returns
        // 2 at the first currency whose amount exceeds p.GetCoin for that type. Because room 3
        // also skips the cost check, the result is always 0 while the player is in room 3.
        if (matchinfo.match_type == 2)//金币赛场
        {
            RoomType type = Room.GetRoomTypeByRoomIndex(matchinfo.roomIndex);
            if (type != null && Room.currRoomInfo.roomIndex != 3)
            {
                if (!Room.checkCanEnterRoom(p, type))
                {
                    return 1;
                }
            }
        }
        for (int i = 0; i < matchinfo.applyMoney.Count; i++)
        {
            if (Room.currRoomInfo.roomIndex != 3)
            {
                if (matchinfo.applyMoney[i].coinNum > p.GetCoin(matchinfo.applyMoney[i].coinType))
                {
                    return 2;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// 0 报名成功
    /// 1 该比赛正在进行不可报名
    /// 2 报名所需货币不足
    /// 10 已经报名该比赛
    /// 11 处于对战桌 或者 正在请求挑战赛 如果报名
    /// </summary>
    /// <param name="matchinfo"></param>
    /// <param name="p"></param>
    public static int ApplyMatch(GameMatchInfo matchinfo, Player p)
    {
        // The check code is returned unchanged. A 0 result only means that the checks passed and,
        // for types 2, 3 and 4, that a request was sent; it does not mean the server accepted it.
        int ret = CheckApplyMatch(matchinfo, p);
        if (ret != 0)
        {
            return ret;
        }

        if (matchinfo.match_type == 2)//金币赛场
        {
            // For type 2, the path depends on where the player is: a roomIndex of -1 or below
            // means the lobby, which sends an enter-room request carrying the match's type and
            // bsIndex.
            if (Room.currRoomInfo.roomIndex > -1)
            {
                if (matchinfo.roomIndex == Room.currRoomInfo.roomIndex)//在金币场时
                {
                    if (matchinfo.PlayerState == 0)
                    {
                        //在报名界面（只显示该界面指定类型的比赛，所以type固定为当前界面的type）
                        MessageLogic.SendMsg_2_23(1, matchinfo.match_type, matchinfo.bsIndex, matchinfo.matchId, -1);
                    }
                    else
                    {
                        return 10;
                    }
                }
                else//并非同一个房间
                {
                    // Switching rooms sends an exit for the current room, then an enter for the
                    // match's room, in that order. The switch is refused with 11 while the player
                    // is seated at a desk or while MessageLogic.IsInSuanFen is set.
                    if (Desk.IsInDesk() == false && MessageLogic.IsInSuanFen == false)
                    {
                        MessageLogic.SendMsg_2_11((byte)Operation_Type.OT_EXIT, Room.currRoomInfo.roomIndex, 0, (byte)0, (byte)0, 0);
                        MessageLogic.SendMsg_2_11((byte)Operation_Type.OT_ENTER, matchinfo.roomIndex, 0, (byte)1, matchinfo.match_type, matchinfo.bsIndex);
                    }
                    else
                    {
                        return 11;
                    }
                }
            }
            else//在大厅时
            {
                MessageLogic.SendMsg_2_11((byte)Operation_Type.OT_ENTER, matchinfo.roomIndex, 0, (byte)1, matchinfo.match_type, matchinfo.bsIndex);
            }
        }
        else if (matchinfo.match_type == 3)
        {
            MessageLogic.SendMsg_2_23(1, matchinfo.match_type, matchinfo.bsIndex, matchinfo.matchId, -1);
        }
        else if (matchinfo.match_type == 4)
        {
            // Type 4 sends a fixed bsIndex of 200000000 instead of the match's own.
            MessageLogic.SendMsg_2_23(1, matchinfo.match_type, 200000000, matchinfo.matchId, -1);
        }
        return 0;
    }

    /// <summary>
    /// Same as ApplyMatch, except that jinle is passed to SendMsg_2_23 in place of -1. A type 2
    /// match in a different room sends nothing and returns 0, so the player stays in the current
    /// room.
    /// </summary>
    public static int ApplyMatchNoEnterRoom(GameMatchInfo matchinfo, Player p, int jinle = -1)
    {
        int ret = CheckApplyMatch(matchinfo, p);
        if (ret != 0)
        {
            return ret;
        }

        if (matchinfo.match_type == 2)//金币赛场
        {
            if (Room.currRoomInfo.roomIndex > -1)
            {
                if (matchinfo.roomIndex == Room.currRoomInfo.roomIndex)//在金币场时
                {
                    if (matchinfo.PlayerState == 0)
                    {
                        //在报名界面（只显示该界面指定类型的比赛，所以type固定为当前界面的type）
                        MessageLogic.SendMsg_2_23(1, matchinfo.match_type, matchinfo.bsIndex, matchinfo.matchId, jinle);
                    }
                    else
                    {
                        return 10;
                    }
                }

            }
            else//在大厅时
            {
                MessageLogic.SendMsg_2_11((byte)Operation_Type.OT_ENTER, matchinfo.roomIndex, 0, (byte)1, matchinfo.match_type, matchinfo.bsIndex);
            }
        }
        else if (matchinfo.match_type == 3)
        {
            MessageLogic.SendMsg_2_23(1, matchinfo.match_type, matchinfo.bsIndex, matchinfo.matchId, jinle);
        }
        else if (matchinfo.match_type == 4)
        {
            MessageLogic.SendMsg_2_23(1, matchinfo.match_type, 200000000, matchinfo.matchId, jinle);
        }
        return 0;
    }



    /// <summary>
    /// The null check skips raising the event when nothing is subscribed.
    /// </summary>
    public void OnUpdateChange()
    {
        if (event_matchInfo != null)
        {
            event_matchInfo(this);
        }
    }

}
/// <summary>
/// An amount of one currency; coinType indexes ConstString.CoinName when the amount is formatted.
/// </summary>
public class MatchCoin
{
    public byte coinType;
    public int coinNum;
}

public class MatchRanking
{
    public string Nick;
    public int index;
    public int uid;
    public int JiFen;
    public int BskValue;
}
