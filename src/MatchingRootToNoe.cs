/*
 * Shows a match ranking panel. ShowMatching stores the given GameMatchInfo as the only entry of
 * the static CoinRankList, fills up to ten RongPaiHangItem rows from its matchRanking, and writes
 * the player's rank, score and a remaining-time tip. BtnDrag checks the scroll content's vertical
 * position and calls changeShow to move the shown window of rankings five places up or down,
 * reusing the same rows and snapping the scroll position and clip offset. curStartid and curEndid
 * hold the inclusive window bounds, and every ShowMatching resets them. GetEndTimeDesc and
 * GetBeginTimeDesc turn a count of seconds into text, and Rongyu posts the seated player's uid and
 * hands the JSON reply to UIManage.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Collections;

public class MatchingRootToNoe : UIFrmBase
{
    [SerializeField]
    private RongPaiHangItem[] myPaiHangItem;
    [SerializeField]
    private Transform ScorTrans;
    [SerializeField]
    private UIPanel ScorPanel;
    [SerializeField]
    private UILabel lbMiMyJiFen;
    [SerializeField]
    private UILabel lbMiMyPaiMing;
    [SerializeField]
    private GameObject TipMiRoot;//临时提示语
    [SerializeField]
    private GameObject MatchingRootToNn;//隐藏

    /// <summary>
    /// Set by the first instance to run Start. Later instances never replace it, and it stays null
    /// until some Start has run.
    /// </summary>
    private static MatchingRootToNoe self;
    private int curStartid;
    /// <summary>
    /// Inclusive index of the last ranking shown. Together with curStartid it spans ten entries,
    /// matching the ten rows that are filled at most.
    /// </summary>
    private int curEndid = 9;//item 上显示的索引
    /// <summary>
    /// Static, and cleared on each ShowMatching, so it holds only the latest match at index 0.
    /// changeShow reads CoinRankList[0] and therefore needs ShowMatching to have run first.
    /// </summary>
    public static List<GameMatchInfo> CoinRankList = new List<GameMatchInfo>();

    public static MatchingRootToNoe Self
    {
        get
        {
            return self;
        }
    }
    void Start()
    {
        if (self == null)
        {
            self = this;
        }
        // Gives the scroll panel a higher depth than this frame's own panel (512 over 510), so the
        // ranking rows draw above it.
        ScorPanel.depth = 512;
        gameObject.GetComponent<UIPanel>().depth = 510;
    }

    void Update()
    {
    }

    /// <summary>
    /// 显示游戏比赛排名信息
    /// </summary>
    public void ShowMatching(GameMatchInfo match)
    {
        string msg = string.Empty;
        CoinRankList.Clear();
        CoinRankList.Add(match);
        // Resets the window to the first ten rankings, indices 0 through 9.
        curStartid = 0;
        curEndid = 9;

        // Every row is hidden first, so rows beyond the new list's length do not keep showing the
        // previous match's data.
        for (int i = 0; i < myPaiHangItem.Length; i++)
        {
            myPaiHangItem[i].gameObject.SetActive(false);
        }

        // Rows are filled only when at least three rankings exist. With fewer, every row stays
        // hidden, while the player's own rank and score below are still written.
        if (match.matchRanking.Count >= 3)
        {
            int lm = 0;
            // Caps the fill at ten rows: 25 rankings show indices 0–9, and 7 rankings show 0–6.
            // myPaiHangItem therefore needs at least ten rows whenever ten or more rankings
            // arrive.
            if (match.matchRanking.Count > 10)
            {
                lm = 10;
            }
            else
            {
                lm = match.matchRanking.Count;
            }
            for (int i = 0; i < lm; i++)
            {
                myPaiHangItem[i].gameObject.SetActive(true);
                myPaiHangItem[i].Show(match, i);
            }
        }
        // A rank of zero or less shows the fixed tip text instead of "rank / total".
        if (match.myRanking > 0)
        {
            lbMiMyPaiMing.text = match.myRanking + " / " + match.MatchAllNum;
        }
        else
        {
            lbMiMyPaiMing.text = ConstString.Constring.strBiSaiTips;
        }
        lbMiMyJiFen.text = match.myJiFen.ToString();

        // The time left is the match end time minus the server time, and GetEndTimeDesc reads that
        // difference as seconds.
        string tim = string.Format(ConstString.Constring.strBiSaiOver, GetEndTimeDesc(match.etime - MessageLogic.Time_Server));
        ShowTip(TipMiRoot, tim);
    }
    public void BtnDrag()
    {
        // Thresholds on the content's local y. Below 68 it pages back toward the start, and above
        // 327 it pages forward; between them nothing changes.
        if (ScorTrans.localPosition.y < 68)
        {
            changeShow(true);
        }
        else if (ScorTrans.localPosition.y > 327)
        {
            changeShow(false);
        }
    }

    /// <summary>
    /// 拖动
    /// </summary>
    private void changeShow(bool Down)
    {
        // All rows are cleared, then only those the new window fills are enabled again. j walks
        // the rows from 0 while i walks the ranking indices.
        for (int i = 0; i < myPaiHangItem.Length; i++)
        {
            myPaiHangItem[i].gameObject.SetActive(false);
        }
        int j = 0;
        if (Down)
        {
            // Paging back does nothing when the window already starts at the first ranking.
            if (curStartid != 0)
            {
                // Moves the window back by five, so 5–14 becomes 0–9. The content is then snapped
                // to y 325, just inside the 327 forward threshold.
                curEndid = curEndid - 5;
                curStartid = curStartid - 5;
                ScorTrans.localPosition = new Vector3(0, 325, 0);
                ScorPanel.clipOffset = new Vector2(0, -370);
                // Keeps the window end at 9 or more, so the first page still covers ten rankings.
                if (curEndid < 9)
                {
                    curEndid = 9;
                }
                for (int i = curStartid; i <= curEndid; i++)
                {
                    myPaiHangItem[j].gameObject.SetActive(true);
                    myPaiHangItem[j].Show(CoinRankList[0], i);
                    j++;
                }
            }
        }
        else if (curEndid < CoinRankList[0].matchRanking.Count - 1)
        {
            curStartid = curStartid + 5;
            curEndid = curEndid + 5;
            // Snaps the content to y 70, just above the 68 threshold that pages back.
            ScorTrans.localPosition = new Vector3(0, 70, 0);
            ScorPanel.clipOffset = new Vector2(0, -115);
            for (int i = curStartid; i <= curEndid; i++)
            {
                if (i > CoinRankList[0].matchRanking.Count - 1)
                {
                    myPaiHangItem[j].gameObject.SetActive(false);
                    // Positions past the last ranking are handed a null match instead of the
                    // stored one.
                    myPaiHangItem[j].Show(null, i);
                }
                else
                {
                    myPaiHangItem[j].gameObject.SetActive(true);
                    myPaiHangItem[j].Show(CoinRankList[0], i);
                }
                j++;
            }
        }
    }


    /// <summary>
    /// 提示标签
    /// </summary>
    private void ShowTip(GameObject obj, string tip)
    {
        // Writes the tip into the first UILabel found under obj, if there is one. obj is shown
        // whether or not a label was found.
        UILabel _lbTip = obj.GetComponentInChildren<UILabel>();
        if (_lbTip != null)
        {
            _lbTip.text = tip;
        }
        obj.SetActive(true);
    }

    /// <summary>
    /// 结束时间描述
    /// </summary>
    public static string GetEndTimeDesc(int tim)
    {
        // Sixty seconds or less returns a fixed text. Otherwise whole hours and the remaining
        // whole minutes are appended after a prefix, each only when it is nonzero. For 3725
        // seconds, h is 1, tim becomes 125 and m is 2, so both parts appear; 3610 seconds gives
        // only the hour part.
        string str = string.Empty;
        if (tim <= 60)
        {
            return ConstString.Constring.strBiSaiTips7;
        }
        int h = tim / 3600;
        tim -= h * 3600;
        int m = tim / 60;

        if (h > 0)
        {
            str += h + ConstString.Constring.strXiaoShi;
        }
        if (m > 0)
        {
            str += m + ConstString.Constring.strFen;
        }
        str = ConstString.Constring.strBiSaiTips8 + str;
        return str;
    }

    /// <summary>
    /// 开始时间描述
    /// </summary>
    public static string GetBeginTimeDesc(int tim)
    {
        // Uses the same split as GetEndTimeDesc, but shows minutes plus one and puts the result
        // into a format string instead of after a prefix. For 150 seconds, h is 0 and m is 2, so
        // the text shows 3 minutes.
        string str = string.Empty;
        if (tim <= 60)
        {
            return ConstString.Constring.strBiSaiTips9;
        }
        int h = tim / 3600;
        tim -= h * 3600;
        int m = tim / 60;
        if (h > 0)
        {
            str += h + ConstString.Constring.strXiaoShi;
        }
        if (m > 0)
        {
            str += (m + 1) + ConstString.Constring.strFen;
        }
        str = string.Format(ConstString.Constring.strBiSaiTips10, str);
        return str;
    }

    //融智率测试
    public void Sm_test_MyRong()
    {
        // Stores the seated player's nick on UIManage before the request starts.
        UIManage.Self.RongYuName = Desk.Players[0].Nick;
        StartCoroutine(Rongyu());
    }
    //融智率
    public IEnumerator Rongyu()
    {
        string data = string.Empty;
        Json_Rongyu_type autoinfo = null;
        //数据提交
        WWWForm form = new WWWForm();
        // Desk.Players[0] is taken as the local player, and only its uid goes in the form.
        Player p = Desk.Players[0];
        form.AddField("uid", p.Uid);
        WWW www = new WWW(GameConfig.Url_Rongjilv, form);
        // Suspends the coroutine until the request finishes.
        yield return www;
        if (www.error == null)
            data = www.text;
        Debug.LogError(data);
        autoinfo = JsonMapper.ToObject<Json_Rongyu_type>(data);
        // Hands the parsed reply to UIManage for display.
        UIManage.Self.RongYu(autoinfo);
    }
    public void Sm_heid()
    {
        // Hides the MatchingRootToNn object, not this frame.
        MatchingRootToNn.SetActive(false);
    }

}
