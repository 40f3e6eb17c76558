/*
 * Drives an in-game match panel for a card table: it listens to static MessageLogic events, asks
 * the server for match data and redraws labels for the match notice, the signup and countdown
 * panel, live rankings, end-of-match results, a paid-room scoreboard and a daily-task list. A
 * one-second heartbeat coroutine, started in Awake on UIManage, polls the current match and
 * repeatedly calls ShowGameBtnTip to refresh the left-side tip panel. The three counters BSKNum,
 * SelectBskNum and UseBSKTime are filled by UseBSK, drive the button text in Set_lbMsBskTip, and
 * are reset when a match starts, when the state-5 notice is shown or when results appear. Room
 * index 3 is treated as a separate match room throughout, with its own layout, reward formula and
 * leave sequence. Awake must run before any handler fires, and OnDestroy removes the same six
 * subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class UIFrmGameMatch : MonoBehaviour
{
    /// <summary>
    /// Seconds a match notice stays visible before IE_HiddenGameObjectDely deactivates it.
    /// </summary>
    private const float DalyHiddenTime = 3;

    /// <summary>
    /// Running total of item-2 uses chosen before the match starts; sent with SendMsg_2_74 when the
    /// state-3 event arrives, then zeroed.
    /// </summary>
    private int BSKNum;

    /// <summary>
    /// Heartbeat period in seconds for SendUpdate; MatchHeart tests Count % 20, so with a
    /// one-second tick it fires at counts 0, 20, 40 and so on.
    /// </summary>
    private const float MaxUpdateTIme = 20;
    /// <summary>
    /// Heartbeat period in seconds for requesting a ranking refresh with SendMsg_2_22.
    /// </summary>
    private const float MaxUpdatePaiMing = 5;
    private const float MinApplyMatchTime = 1;
    private const float MaxApplyMatchTime = 30;
    /// <summary>
    /// Amount passed to the most recent UseBSK call; BSKNum adds it up.
    /// </summary>
    private int SelectBskNum;

    /// <summary>
    /// Number of successful UseBSK calls; Set_lbMsBskTip and btn_BSK compare it with the match's
    /// normalMaxNum and vipMaxNum caps.
    /// </summary>
    private int UseBSKTime;
    [SerializeField] private UILabel LbBskBaofei;

    [SerializeField] private UnityEngine.GameObject MatchStartTiShi;
    [SerializeField] private UILabel MatchTiShiTime;
    [SerializeField] private UILabel MatchTiShiHuaFei;

    //比赛开始
    [SerializeField] private UnityEngine.GameObject MatchStartRoot;

    [SerializeField] private UnityEngine.GameObject BtnMacFx;
    [SerializeField] private UILabel lbStart;

    //游戏分
    [SerializeField] private UnityEngine.GameObject GameLeftShai;

    [SerializeField] private UILabel GameHuaFeibi;
    [SerializeField] private UILabel GameDangHuaFei;
    [SerializeField] private UILabel GameShengHuaFei;
    [SerializeField] private UISlider GameHuaFeibivule;

    //比赛详情
    [SerializeField] private UnityEngine.GameObject MatchSoonStartRoot;
    [SerializeField] private UnityEngine.GameObject MatchingRootToNn;
    [SerializeField] private UnityEngine.GameObject MachRongBtn;
    [SerializeField] private UILabel lbMsMatchName;
    [SerializeField] private UILabel[] lbMsStartRanking;
    [SerializeField] private UILabel lbMsStartCutDown;
    [SerializeField] private UILabel lbBSKInfo;
    [SerializeField] private UILabel lbBskEff;
    [SerializeField] private UILabel lbBtnBskEff;
    [SerializeField] private UILabel lbBskNum;
    [SerializeField] private UnityEngine.GameObject Vip;
    //报名的东西
    [SerializeField] private UISprite spbtnBSK;
    [SerializeField] private UnityEngine.GameObject btnBaoMing;
    [SerializeField] private UISprite spbtnBaoMing;
    [SerializeField] private UnityEngine.GameObject btnBSK;

    //比赛进度
    [SerializeField] private UnityEngine.GameObject MatchingRoot;
    [SerializeField] private UILabel[] lbMiRanking;
    [SerializeField] private UILabel[] lbMiName;
    [SerializeField] private UILabel[] lbMijifen;
    [SerializeField] private UILabel[] lbMijiacheng;
    [SerializeField] private UILabel lbMiMyJiFen;
    [SerializeField] private UILabel lbMiMyPaiMing;
    [SerializeField] private UILabel lbMiJiFenCha;

    [SerializeField] private UnityEngine.GameObject TipMiRoot;

    //比赛结算
    [SerializeField] private UnityEngine.GameObject MatchEndRoot;

    //自己中奖
    [SerializeField] private UnityEngine.GameObject MatchTome;

    [SerializeField] private UILabel MatchJiangli;

    [SerializeField] private UILabel MatchShowtime;

    //非第一名
    [SerializeField] private UnityEngine.GameObject MatchNomal;
    [SerializeField] private UILabel lbRank1Name;
    [SerializeField] private UILabel lbRank1Prize;
    [SerializeField] private UILabel lbMyRnk;
    [SerializeField] private UILabel lbMyPrize;
    //胜利者名次
    [SerializeField] private UnityEngine.GameObject MatchWiner;
    [SerializeField] private UILabel[] lbMeRanking;
    [SerializeField] private UILabel lbWinerTitle;
    [SerializeField] private UILabel lbWinerPrize;
    [SerializeField] private UILabel lbWinerTip;
    //游戏分
    [SerializeField] private UnityEngine.GameObject GameLeftTip_Root;
    //每日任务
    [SerializeField] private UnityEngine.GameObject Task_New;

    [SerializeField] private UILabel lbGameTipName;
    [SerializeField] private UITexture lbgamebg;
    [SerializeField] private Texture[] bg;
    [SerializeField] private UILabel lbDijingAndPaiMing;
    [SerializeField] private UnityEngine.GameObject BtnFenx;
    [SerializeField] private UnityEngine.GameObject CharteredJfq;				//包房计分表
    [SerializeField] private UILabel[] CharteredJfqName;								//名字
    [SerializeField] private UILabel[] CharteredjfqMoney;								//金币
    [SerializeField] private UILabel[] CharteredjfqWinloes;							//胜负
    [SerializeField] private UILabel lblGameNums;										//局数

    [SerializeField] private DayTaskItem[] myDayTaskItem;							//每日任务
    [SerializeField] private UnityEngine.Transform DayTaskItemT;
    [SerializeField] private UIPanel DayTaskItemP;
    [SerializeField] private UnityEngine.GameObject PrizeListObj;
    [SerializeField] private UnityEngine.GameObject TaskCom;
    /// <summary>
    /// Static copy of DayTaskWWW.CurDayTaskNew made by RefreshList; FchangeShow pages through it
    /// six entries at a time.
    /// </summary>
    public static List<TaskItemNew> RoomindexTask = new List<TaskItemNew> { };								//当前获取的任务
    [SerializeField] private UIScrollView ScrollView;
    [SerializeField] private UnityEngine.GameObject root;
    /// <summary>
    /// Last instance that ran Awake, so other frames can reach this panel without a reference.
    /// </summary>
    public static UIFrmGameMatch Self;
    [SerializeField] TweenAlpha lbTw;
    [SerializeField] UILabel uilb;
    /// <summary>
    /// First index of the six-entry window of RoomindexTask shown in myDayTaskItem; FchangeShow
    /// moves it in steps of 3.
    /// </summary>
    private int curFriendStartid = 0;		//当前获取好友列表的id
    /// <summary>
    /// Last index (inclusive) of that window; starts at 5, so the window first holds entries 0 to
    /// 5.
    /// </summary>
    private int curFriendEndid = 5;			//当前获取好友列表的id

    private void Awake()
    {
        // Set before anything else so that handlers and other frames using Self see this instance.
        Self = this;
        //每日任务
        MessageLogic.event_MatchState += MessageLogic_event_MatchState;
        MessageLogic.event_DecodeMsg_2_11 += MessageLogic_event_DecodeMsg_2_11;
        MessageLogic.event_DecodeMsg_2_20 += MessageLogic_event_DecodeMsg_2_20;
        MessageLogic.event_Desk += MessageLogic_event_Desk;
        MessageLogic.event_DecodeMsg_2_76 += MessageLogic_event_DecodeMsg_2_76;
        MessageLogic.event_DecodeMsg_2_23 += MessageLogic_event_DecodeMsg_2_23;
        // --------------------
        var lisgamename = UIEventListener.Get(lbGameTipName.gameObject);
        lisgamename.onPress = ShowGameRoomInfo_Event;
        lisgamename.onHover = ShowGameRoomInfo_Event;
        var lis = UIEventListener.Get(lbDijingAndPaiMing.gameObject);
        lis.onPress = ShowRooomInfoOrMatchInfo;

        // All match panels start hidden; later events and the heartbeat decide which one to show.
        MatchStartRoot.SetActive(false);
        MatchSoonStartRoot.SetActive(false);
        MatchingRootToNn.SetActive(false);
        MachRongBtn.SetActive(false);
        MatchingRoot.SetActive(false);
        MatchEndRoot.SetActive(false);
        GameLeftTip_Root.SetActive(false);
        MatchStartTiShi.SetActive(false);
        // The heartbeat runs on UIManage rather than on this component, so it follows UIManage's
        // lifetime, not this panel's active state.
        UIManage.Self.StartCoroutine(MatchHeart());

        root.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

        // A room index above -1 means a room is already set, so the left tip is filled right away
        // instead of waiting for the first desk event.
        if (Room.currRoomInfo.roomIndex > -1)
        {
            ShowGameBtnTip();
        }
    }

    /// <summary>
    /// Shows the server's text for 5 seconds when it is not empty; the match and option arguments
    /// are not read here.
    /// </summary>
    private void MessageLogic_event_DecodeMsg_2_23(GameMatchInfo match, byte opt, string desc)
    {

        if (desc.Length > 0)
        {
            UIManage.Self.ShowAllSuccesTips(desc, 5);
        }
    }

    /// <summary>
    /// Item id 2 is the same bag item UseBSK counts, so a successful change of it refreshes the
    /// button text while the signup panel is open.
    /// </summary>
    private void MessageLogic_event_DecodeMsg_2_76(int ret, int itemid, int num, int ucoin, int giveitem, long givenum, string desc)
    {
        if (ret == 1 && itemid == 2 && MatchSoonStartRoot.activeSelf)
        {
            Set_lbMsBskTip();
        }
    }

    /// <summary>
    /// Desk event type 1 refreshes the left tip; type 2 is accepted and ignored.
    /// </summary>
    private void MessageLogic_event_Desk(int type, string desc)
    {
        if (type == 1)
        {
            ShowGameBtnTip();
        }
        else if (type == 2)
        {
        }
    }

    private void MessageLogic_event_DecodeMsg_2_20()
    {

    }

    /// <summary>
    /// On success, option 1 refreshes the left tip and any other option hides it.
    /// </summary>
    private void MessageLogic_event_DecodeMsg_2_11(int ret, int opt, CurrRoomInfo roomInfo, string desc)
    {
        if (ret == 1)
        {
            if (opt == 1)
            {
                ShowGameBtnTip();
            }
            else
            {
                GameLeftTip_Root.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Handles match state changes only for matches the player has joined (PlayerState 1); matches
    /// not found or not joined are ignored.
    /// </summary>
    private void MessageLogic_event_MatchState(int bs_type, int bs_index, int bs_state)
    {
        var curr = GameMatchs.GetGameMatchByTypeAndID((byte)bs_type, bs_index);
        if (curr != null && curr.PlayerState == 1)
        {
            // State 3: shows the start notice, refreshes the tip, sends the item-2 total saved in
            // BSKNum, then asks for match info; BSKNum is zeroed right after sending so it is sent
            // once.
            if (bs_state == 3)
            {
                ShowMatchTip(curr, 1);
                ShowGameBtnTip();
                if (BSKNum > 0)
                {
                    MessageLogic.SendMsg_2_74(2, BSKNum, 0, 0, 0, string.Empty);
                    BSKNum = 0;
                }
                        MessageLogic.SendMsg_2_22(curr.match_type, curr.bsIndex);
            }
            else if (bs_state == 4)
            {
                //取开赛状态
                curr.event_matchInfo += match_event_matchInfo;
                MessageLogic.SendMsg_2_22((byte)bs_type, bs_index);
            }
            else if (bs_state == 5)
            {
                ShowMatchTip(curr, 2);
            }

        }
    }

    /// <summary>
    /// Unsubscribes itself once the match reports state 4, so the result is shown once per
    /// subscription; other states leave the handler attached for the next reply.
    /// </summary>
    private void match_event_matchInfo(GameMatchInfo matchinfo)
    {
        if (matchinfo.matchState == 4)
        {
            matchinfo.event_matchInfo -= match_event_matchInfo;
            if (Room.currRoomInfo.roomIndex != 3)
            {
                ShowMatchEnd(matchinfo);
            }
        }
    }

    /// <summary>
    /// Sets the notice text and shows it with no automatic hide, unlike ShowMatchTip.
    /// </summary>
    public void SetLbStart(string str)
    {
        Debug.LogError("11111111111111111");
        lbStart.text = str;
        MatchStartRoot.SetActive(true);
        Debug.LogError("11111111111111111111111111111111111111111111111");
    }
    //比赛提示
    public void ShowMatchTip(GameMatchInfo match, int State)
    {
        if (State == 1)
        {
            lbStart.text = string.Format("[ffff00]{0}[-]{1}", match.matchName, ConstString.Constring.strMatchTip16);
            if (Room.currRoomInfo.roomIndex == 3 && match.PlayerState == 1)
            {
                MessageLogic.SendMsg_3_1(1, 0, 0);
                UIFrmGameInfo.Self.ISshow(false);
                UIManage.Self.GetFrm<UIFrmBegin>().Show(ConstString.Constring.strBIPei);
            }
        }
        else if (State == 2)
        {
            lbStart.text = string.Format("[ffff00]{0}[-]{1}", match.matchName, ConstString.Constring.strMatchTip12);
            BSKNum = 0;
            SelectBskNum = 0;
            UseBSKTime = 0;
            if (Room.currRoomInfo.roomIndex == 3)
            {
                if (UIFrmGameInfo.Self != null)
                {
                    UIFrmGameInfo.Self.ISshow(false);
                    UIFrmGameInfo.Self.ExitGame();
                }
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, ConstString.Constring.strBishiRenNum);
            }
        }
        Debug.LogError("2222222222222222");
        MatchStartRoot.SetActive(true);
        Debug.LogError("2222222222222222222222222222222222222222222222");
        // The notice hides after DalyHiddenTime seconds, but only if it is still active then.
        HiddenGameObjectDely(DalyHiddenTime, MatchStartRoot);
    }
    //比赛即将开始
    public void ShowMatchSoonStart(GameMatchInfo match)
    {
        if (match.matchState == 3)
        {
            lbMsMatchName.text = match.matchName + ConstString.Constring.strMatchTip16;
        }
        else
        {
            lbMsMatchName.text = match.matchName;
        }
        lbMsStartRanking[0].text = match.GetAllPrizeDesc();
        if (match != null)
        {
            // PlayerState 0 means not yet joined: the signup button is shown and the item-2 button
            // hidden.
            if (match.PlayerState == 0)
            {
                btnBaoMing.SetActive(true);
                btnBSK.SetActive(false);
                Vip.SetActive(false);
                LbBskBaofei.gameObject.SetActive(true);
                // When applyNum has reached match_maxnum the signup sprite is drawn at alpha 120
                // of 255 and the label shows the full-match text.
                if (match.applyNum >= match.match_maxnum)
                {
                    lbBskNum.text = ConstString.Constring.strCanSai;
                    spbtnBaoMing.spriteName = "haoyou";
                    spbtnBaoMing.color = new Color32(255, 255, 255, 120);
                }
                else
                {
                    spbtnBaoMing.spriteName = "haoyou";
                    spbtnBaoMing.color = new Color32(255, 255, 255, 255);
                    // Shows the fee whose coinType is 0; if several entries have coinType 0 the
                    // last one wins, and if none do the label keeps its old text.
                    for (var i = 0; i < match.applyMoney.Count; i++)
                    {
                        if (match.applyMoney[i].coinType == 0)
                        {
                            lbBskNum.text = string.Format(ConstString.Constring.LbBskBaofei, match.applyMoney[i].coinNum.ToString());
                        }
                    }
                }
            }
            else
            {
                // Already joined: shows the same fee text, swaps to the item-2 button and redraws
                // its tier text.
                for (var i = 0; i < match.applyMoney.Count; i++)
                {
                    if (match.applyMoney[i].coinType == 0)
                    {
                        lbBskNum.text = string.Format(ConstString.Constring.LbBskBaofei, match.applyMoney[i].coinNum.ToString());
                    }
                }
                btnBaoMing.SetActive(false);
                btnBSK.SetActive(true);
                Set_lbMsBskTip();
            }
        }
        MatchSoonStartRoot.SetActive(true);
        // Each call starts another countdown coroutine on UIManage, and each stops on its own once
        // btime is reached.
        UIManage.Self.StartCoroutine(CutDownTime(match));
    }

    /// <summary>
    /// Recomputes seconds left (btime minus server time) every 5 seconds; at zero or below it hides
    /// the label and ends.
    /// </summary>
    IEnumerator CutDownTime(GameMatchInfo match)
    {
        while (true)
        {
            var t = match.btime - MessageLogic.Time_Server;
            if (t > 0)
            {
                lbMsStartCutDown.enabled = true;
                lbMsStartCutDown.text = GetBeginTimeDesc(t);
            }
            else
            {
                lbMsStartCutDown.enabled = false;
                break;
            }
            yield return new WaitForSeconds(5);
        }
    }

    public void btn_Close_MatchSoonStart()
    {
        MatchSoonStartRoot.SetActive(false);
    }

    /// <summary>
    /// Joins the current room's match without leaving the room, but only if the player has not
    /// joined and CheckApplyMatch returns 0; any other result leaves the panel unchanged.
    /// </summary>
    public void btn_baoming()
    {
        var curr = GameMatchs.GetCurrRoomMatch();
        if (curr != null && curr.PlayerState == 0)
        {
            if (GameMatchInfo.CheckApplyMatch(curr, Desk.Players[0]) == 0)
            {
                GameMatchInfo.ApplyMatchNoEnterRoom(curr, Desk.Players[0], -1);
                btnBaoMing.SetActive(false);
                btnBSK.SetActive(true);
                Set_lbMsBskTip();
                velnetraTalkingData.Self.SetUserEvent(UserWant.Bisai, Desk.Players[0], Room.GetCurrRoomType(), "Bisai BaoMing");
            }
        }
    }
    /// <summary>
    /// Sends a signup request for the match from GetRoomMatchTiShi with the caller's value as the
    /// last field, and swaps the buttons at once without waiting for a reply.
    /// </summary>
    public void baomingXuanzhe(int jinle)
    {
        var Shanghjinle = GameMatchs.GetRoomMatchTiShi();
        if (Shanghjinle != null && Shanghjinle.PlayerState == 0)
        {
            MessageLogic.SendMsg_2_23(1, Shanghjinle.match_type, Shanghjinle.bsIndex, Shanghjinle.matchId, jinle);
            btnBaoMing.SetActive(false);
            btnBSK.SetActive(true);
            velnetraTalkingData.Self.SetUserEvent(UserWant.Bisai, Desk.Players[0], Room.GetCurrRoomType(), "Bisai BaoMing");
        }
    }

    /// <summary>
    /// Sends the leave request only for a joined match, using option 2 and type 2 instead of the
    /// match's own type.
    /// </summary>
    public void ExitMacth()
    {
        var curr = GameMatchs.GetCurrRoomMatch();
        if (curr != null && curr.PlayerState == 1)
        {
            MessageLogic.SendMsg_2_23(2, 2, curr.bsIndex, curr.matchId, -1);
            velnetraTalkingData.Self.SetUserEvent(UserWant.Bisai, Desk.Players[0], Room.GetCurrRoomType(), "Bisai ExitMacth");
        }
    }

    /// <summary>
    /// The four buttons ask for a fixed amount of 1 to 4 item-2 uses through UseBSK.
    /// </summary>
    public void btn_bsk1()
    {
        UseBSK(1);
    }

    public void btn_bsk2()
    {
        UseBSK(2);
    }

    public void btn_bsk3()
    {
        UseBSK(3);
    }

    public void btn_bsk4()
    {
        UseBSK(4);
    }

    /// <summary>
    /// Without VIP info the use count is capped at normalMaxNum and a message is shown at the cap;
    /// otherwise the cap is vipMaxNum and reaching it only redraws the button text.
    /// </summary>
    public void btn_BSK()
    {
        var curr = GameMatchs.GetCurrRoomMatch();

        // The VIP check comes first, so a null match with no VIP info falls into the else branch.
        if (Desk.Players[0].VipInfo == null && curr != null)
        {
            if (UseBSKTime < curr.normalMaxNum)
            {
                UseBSK(curr.bskCount);
            }
            else
            {
                UIManage.Self.ShowAllSuccesTips(ConstString.Constring.strCanSai2, 3);//不能再赛了，请购买VIP
            }
        }
        else
        {
            if (UseBSKTime < curr.vipMaxNum)
            {
                UseBSK(curr.bskCount);
            }
            else
            {
                Set_lbMsBskTip();
            }
        }
    }

    /// <summary>
    /// Checks that the bag holds at least num plus the already chosen BSKNum of item 2, e.g. 3
    /// held, BSKNum 2 and num 2 needs 4, so the shop opens for item 2 and the panel closes.
    /// </summary>
    private void UseBSK(int num)
    {
        if (num > 0)
        {
            var hascount = Desk.Players[0].Bag.FindItem(2);
            if (hascount == null || hascount.Count < (num + BSKNum))
            {
                var tmpitemshop = ShopConfig.GetShopItemByID(2);
                UIManage.Self.GetFrm<UIFrmShopBuyItem>().ShowBuyItem(tmpitemshop);
                btn_Close_MatchSoonStart();
                return;
            }
            // A player who has not joined is signed up first; if CheckApplyMatch rejects, the call
            // returns before any counter changes.
            var curr = GameMatchs.GetCurrRoomMatch();
            if (curr != null && curr.PlayerState == 0)
            {
                if (GameMatchInfo.CheckApplyMatch(curr, Desk.Players[0]) == 0)
                {
                    GameMatchInfo.ApplyMatchNoEnterRoom(curr, Desk.Players[0]);
                }
                else
                {
                    return;
                }
            }
        }
        // Reached also with num 0 or less, which skips the checks but still counts a use.
        SelectBskNum = num;
        BSKNum += SelectBskNum;
        UseBSKTime++;
        Set_lbMsBskTip();
    }

    /// <summary>
    /// Chooses the item-2 button text by tier: no uses yet, under normalMaxNum, under vipMaxNum
    /// (VIP marker shown), or capped (grey sprite). The cost shown is (UseBSKTime + 1) * bsk_Value,
    /// e.g. 2 uses and bsk_Value 10 show 30. curr must not be null here.
    /// </summary>
    private void Set_lbMsBskTip()
    {
        var curr = GameMatchs.GetCurrRoomMatch();
        if (UseBSKTime == 0)
        {
            Vip.SetActive(false);
            lbBtnBskEff.text = string.Format(ConstString.Constring.strCanSai4, curr.bskCount,"\n",curr.bsk_Value);
            spbtnBSK.spriteName = "gbtn2";
        }
        else if (UseBSKTime < curr.normalMaxNum)
        {
            Vip.SetActive(false);
            lbBtnBskEff.text = string.Format(ConstString.Constring.strCanSai5, curr.bskCount, "\n", ((UseBSKTime + 1) * curr.bsk_Value));
            spbtnBSK.spriteName = "gbtn2";
        }
        else if (UseBSKTime < curr.vipMaxNum)
        {
            Vip.SetActive(true);
            lbBtnBskEff.text = string.Format(ConstString.Constring.strCanSai5, curr.bskCount, "\n", ((UseBSKTime + 1) * curr.bsk_Value));
            spbtnBSK.spriteName = "gbtn2";
        }
        else
        {
            Vip.SetActive(false);
            lbBtnBskEff.text = string.Format(ConstString.Constring.strCanSai6, "\n");
            spbtnBSK.spriteName = "gback1";
        }
        var hasbskcount = Desk.Players[0].Bag.FindItem(2);
    }

    /// <summary>
    /// Fills the in-progress ranking: the top three rows, the player's score, the gap to first
    /// place and the time left, then starts the 5-second refresh.
    /// </summary>
    public void ShowMatching(GameMatchInfo match)
    {
        string name;

        // Rows are drawn only when there are at least three entries; with fewer, only the rank
        // labels are cleared and the other columns keep old text.
        if (match.matchRanking.Count >= 3)
        {
            for (var i = 0; i < 3; i++)
            {
                name = match.matchRanking[i].Nick;

                // Nicknames are cut at the first NUL character, so padding after it is not shown.
                int t = name.IndexOf('\0', 0);
                if (t >= 0)
                {
                    name = name.Substring(0, t);
                }

                // A positive BskValue adds a bonus column for that row; otherwise the column is
                // blanked.
                if (match.matchRanking[i].BskValue > 0)
                {
                    lbMiRanking[i].text = string.Format(ConstString.Constring.strBiSaiRank, i + 1);
                    // PadRight to 15 and 8 characters keeps names and scores in aligned columns.
                    lbMiName[i].text = name.PadRight(15);
                    lbMijifen[i].text = match.matchRanking[i].JiFen.ToString().PadRight(8);
                    lbMijiacheng[i].text = string.Format(ConstString.Constring.strCanSai8, match.matchRanking[i].BskValue);
                }
                else
                {
                    lbMiRanking[i].text = string.Format(ConstString.Constring.strBiSaiRank, i + 1);
                    lbMiName[i].text = name.PadRight(15);
                    lbMijifen[i].text = match.matchRanking[i].JiFen.ToString().PadRight(8);
                    lbMijiacheng[i].text = string.Empty;
                }
            }
        }
        else
        {
            for (var i = 0; i < 3; i++)
            {
                lbMiRanking[i].text = string.Empty;
            }
        }

        lbMiMyJiFen.text = match.myJiFen.ToString();
        // The gap is the first entry's score minus the player's, shown only below first place;
        // e.g. leader 900 and player 750 gives 150.
        if (match.myRanking > 1)
        {
            lbMiJiFenCha.text = string.Format(ConstString.Constring.strDescChaju, match.matchRanking[0].JiFen - match.myJiFen);
            lbMiJiFenCha.enabled = true;
        }
        else
        {
            lbMiJiFenCha.enabled = false;
        }
        // A rank of 0 or less shows the not-ranked text instead of "rank / total".
        if (match.myRanking > 0)
        {
            lbMiMyPaiMing.text = match.myRanking + " / " + match.MatchAllNum;
        }
        else
        {
            lbMiMyPaiMing.text = ConstString.Constring.strBiSaiTips;
        }
        var shi = string.Format(ConstString.Constring.strBiSaiOver, GetEndTimeDesc(match.etime - MessageLogic.Time_Server));
        ShowTip(TipMiRoot, shi);
        MatchingRoot.SetActive(true);
        // Each call starts another refresh coroutine on UIManage.
        UIManage.Self.StartCoroutine(UptateTime(match));
    }

    /// <summary>
    /// Every 5 seconds rewrites the end-time tip from etime minus server time; at zero or below it
    /// hides TipMiRoot and ends.
    /// </summary>
    IEnumerator UptateTime(GameMatchInfo match)
    {
        while (true)
        {
            var t = match.etime - MessageLogic.Time_Server;
            if (t > 0)
            {

                var tip = string.Format(ConstString.Constring.strBiSaiOver, GetEndTimeDesc(match.etime - MessageLogic.Time_Server));
                ShowTip(TipMiRoot, tip);
            }
            else
            {
                TipMiRoot.SetActive(false);
                break;
            }
            yield return new WaitForSeconds(5);
        }
    }

    public void MatchingRoot_Close()
    {
        MatchingRoot.SetActive(false);
    }
    //比赛结果
    public void ShowMatchEnd(GameMatchInfo match)
    {
        if (Room.currRoomInfo.roomIndex != 3)
        {
            // Ranks 1 to 3 pick a title from strWinerTitle by rank and the prize at index rank -
            // 1; both rank branches write the same date and match-name line.
            if (match.myRanking > 0 && match.myRanking < 4)
            {
                MatchNomal.SetActive(false);
                MatchWiner.SetActive(false);
                lbWinerTitle.text = ConstString.Constring.strWinerTitle[match.myRanking];
                lbWinerPrize.text = match.GetMatchPrizeByIndex(match.myRanking - 1);
                if (match.myRanking == 1)
                {
                    // The start time is written as year-month-day hour:minute without zero
                    // padding.
                    DateTime t = GameSDK.GetNoralTime(match.btime.ToString());
                    lbWinerTip.text = t.Year + "-" + t.Month + "-" + t.Day + " " + t.Hour + ":" + t.Minute + "  " + match.matchName;
                }
                else
                {
                    DateTime t = GameSDK.GetNoralTime(match.btime.ToString());
                    lbWinerTip.text = t.Year + "-" + t.Month + "-" + t.Day + " " + t.Hour + ":" + t.Minute + "  " + match.matchName;
                }
            }
            else
            {
                MatchNomal.SetActive(true);
                MatchWiner.SetActive(false);
                lbRank1Name.text = string.Empty;
                lbMyRnk.text = string.Empty;
                lbMyPrize.text = string.Empty;
                string name;
                // With at least three ranking entries the first entry's name (cut at NUL) and
                // first prize are shown; otherwise the winner rank labels are cleared.
                if (match.matchRanking.Count >= 3)
                {
                    name = match.matchRanking[0].Nick;
                    int t = name.IndexOf('\0', 0);
                    if (t >= 0)
                    {
                        name = name.Substring(0, t);
                    }
                    lbRank1Name.text = name;
                    lbRank1Prize.text = match.GetMatchPrizeByIndex(0);
                }
                else
                {
                    for (var i = 0; i < 3; i++)
                    {
                        lbMeRanking[i].text = string.Empty;
                    }
                }

                lbMyRnk.text = string.Empty;
                lbMyPrize.text = string.Empty;
                if (match.myRanking > 0)
                {
                    lbMyRnk.text = match.myRanking + " / " + match.MatchAllNum;
                }
                else
                {
                    lbMyRnk.text = ConstString.Constring.strBiSaiTips;
                }
                // A rank below peopleWinNum shows that rank's prize; any other positive rank shows
                // bsk_PrizeValue times MyBskCount in the currency chosen by bsk_PrizeCoin, or a
                // fixed text when that count is 0.
                if (match.myRanking < match.peopleWinNum)
                {
                    lbMyPrize.text = match.GetMatchPrizeByIndex(match.myRanking - 1);
                    lbMyPrize.enabled = true;
                }
                else if (match.myRanking > 0)
                {
                    if (match.MyBskCount > 0)
                    {
                        lbMyPrize.text = ConstString.Constring.strBiSaiTips3 + (match.bsk_PrizeValue * match.MyBskCount) + ConstString.CoinName[match.bsk_PrizeCoin];
                    }
                    else
                    {
                        lbMyPrize.text = ConstString.Constring.strBiSaiTips4;
                    }
                    lbMyPrize.enabled = true;
                }
                else
                {
                    lbMyPrize.enabled = false;
                }
            }
        }
        else if (Room.currRoomInfo.roomIndex == 3)
        {
            if (match.myRanking > 0 && match.myRanking < 4)
            {


                if (match.myRanking == 1)
                {
                    MatchTome.SetActive(true);

                    MatchJiangli.text = string.Format(ConstString.Constring.BishaiJl,
                        Desk.Players[0].Nick,
                        GameConfig.GameName,
                        Mathf.FloorToInt((match.MatchAllNum - match.match_minnum) / match.GuJNumber) * match.GuJReward + match.GuJHuafei,
                        match.myRanking,
                        match.myRanking,
                        match.MatchAllNum,
                        ConstString.Constring.strWinerTitle[match.myRanking],
                        match.GetMatchPrizeByIndex(match.myRanking - 1, match));
                    // etime is read as Unix seconds through StampToDateTime and shown in local
                    // time.
                    MatchShowtime.text = StampToDateTime(match.etime.ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {

                    MatchTome.SetActive(true);


                    MatchJiangli.text = string.Format(ConstString.Constring.BishaiJl,
                        Desk.Players[0].Nick,
                        GameConfig.GameName,
                        Mathf.FloorToInt((match.MatchAllNum - match.match_minnum) / match.GuJNumber) * match.GuJReward + match.GuJHuafei,
                        match.myRanking,
                        match.myRanking,
                        match.MatchAllNum,
                        ConstString.Constring.strWinerTitle[match.myRanking],
                        match.GetMatchPrizeByIndex(match.myRanking - 1, match)
                    );
                    MatchShowtime.text = StampToDateTime(match.etime.ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                }
            }
            else
            {
                MatchTome.SetActive(true);

                // Players outside the top three get the BishaiJIYX format, which has no title
                // argument.
                MatchJiangli.text = string.Format(ConstString.Constring.BishaiJIYX,
                        Desk.Players[0].Nick,
                        GameConfig.GameName,
                        Mathf.FloorToInt((match.MatchAllNum - match.match_minnum) / match.GuJNumber) * match.GuJReward + match.GuJHuafei,
                        match.myRanking,
                        match.myRanking,
                        match.MatchAllNum,					
                        match.GetMatchPrizeByIndex(match.myRanking - 1, match)
                    );
                MatchShowtime.text = StampToDateTime(match.etime.ToString()).ToString("yyyy-MM-dd HH:mm:ss"); ;

            }
            // In room 3 the result panel closes itself after 100 seconds through TimeMatchEnd,
            // which runs on this component.
            StartCoroutine(TimeMatchEnd());
            var cs = GameMatchs.GameMatch(2);
            DateTime t2 = GameSDK.GetNoralTime(cs);
            string tt = t2.Year + "-" + t2.Month + "-" + t2.Day + " " + t2.Hour + ":" + t2.Minute;
        }

        BtnMacFx.gameObject.SetActive(true);
        // The item-2 counters are cleared so the next match starts with no uses.
        BSKNum = 0;
        SelectBskNum = 0;
        UseBSKTime = 0;

        // Only room 3 ends with the result panel visible; for other rooms the labels above are
        // filled but MatchEndRoot and MatchTome are turned off.
        if (Room.currRoomInfo.roomIndex == 3)
        {
            MatchEndRoot.SetActive(true);
            MatchTome.SetActive(true);
            MatchNomal.SetActive(false);
            MatchWiner.SetActive(false);
        }
        else
        {
            MatchTome.SetActive(false);
            MatchEndRoot.SetActive(false);
        }
      
        velnetraTalkingData.Self.SetUserEvent(UserWant.Bisai, Desk.Players[0], Room.GetCurrRoomType(), "Bisai over");
    }
    /// <summary>
    /// Appending seven zeros multiplies the seconds by 10,000,000, the number of 100-nanosecond
    /// ticks in a second, e.g. "60" becomes 600,000,000 ticks = 60 s, then adds that span to
    /// 1970-01-01 converted to local time. The string must be digits that fit in a long.
    /// </summary>
    private DateTime StampToDateTime(string timeStamp)
    {
        DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)); // 当地时区
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime); // 10000000
        return dateTimeStart.Add(toNow);

    }
    /// <summary>
    /// Waits 100 seconds and closes the result panel only if it is still open, so a manual close
    /// first is not repeated.
    /// </summary>
    public IEnumerator TimeMatchEnd()
    {
        yield return new WaitForSeconds(100);
        if (MatchEndRoot.activeSelf)
        {
            MatchEndRoot_Close();
        }
    }

    /// <summary>
    /// Hides the score UI and the result panel; in room 3 it also closes the game info frame, sends
    /// SendMsg_3_1(2, deskid, 0) and SendMsg_4_1(false), then leaves the game, in that order.
    /// </summary>
    public void MatchEndRoot_Close()
    {
        if (uiSuanfen.Self != null)
        {
            uiSuanfen.Self.hide();
        }
        MatchEndRoot.SetActive(false);
        if (Room.currRoomInfo.roomIndex == 3)
        {
            if (UIFrmGameInfo.Self != null)
            {
                UIFrmGameInfo.Self.Sm_close_exit();
            }
            velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_LeaveGame");
            MessageLogic.SendMsg_3_1(2, Desk.Deskid, 0);
            GameMsg.Self.SendMsg_4_1(false);
            UIManage.Self.LeaveGame();
        }
    }

    public void MactrcMyFX()
    {
        uiBtnFunction.Self.sm_share_click();
    }

    /// <summary>
    /// Starts the web request on this component, so it stops if this object is deactivated.
    /// </summary>
    public void MatcMyRong()
    {

        StartCoroutine(Rongyu());
    }

    /// <summary>
    /// Posts the player's uid as a form field, waits for the reply, and parses the body as
    /// Json_Rongyu_type; on a request error the text stays empty and that empty text is what gets
    /// parsed and passed on.
    /// </summary>
    public IEnumerator Rongyu()
    {
        string cc = string.Empty;
        Json_Rongyu_type tobj = null;
        WWWForm form = new WWWForm();
        Player p = Desk.Players[0];
        form.AddField("uid", p.Uid);
        WWW www = new WWW(GameConfig.Url_Rongjilv, form);
        yield return www;
        if (www.error == null)
        {
            cc = www.text;
        }
        Debug.LogError(cc);
        tobj = JsonMapper.ToObject<Json_Rongyu_type>(cc);
        UIManage.Self.RongYu(tobj);
    }
    /// <summary>
    /// Redraws the left tip panel from the desk and match state; called by events, by the heartbeat
    /// and after showing notices.
    /// </summary>
    private void ShowGameBtnTip()
    {
        // Desk type 1 shows the desk password and base rate, closes the daily-task frame, and
        // moves and shrinks the task button, then returns before any match logic.
        if (Desk.DeskType == 1)
        {
            lbGameTipName.text = ConstString.Constring.strBaoFangHao + ":" + Desk.DeskPwd;
            lbDijingAndPaiMing.text = ConstString.Constring.strDijin + ":[ffff00]" + Desk.BaseRate + "[-]";
            GameLeftTip_Root.SetActive(true);
            UIManage.Self.GetFrm<UIFrmDayTask>().sm_click_close();
            GameLeftTip_Root.gameObject.transform.FindChild("root/btnTask").localPosition = new Vector3(50, -115, -142);
            GameLeftTip_Root.gameObject.transform.FindChild("root/btnTask").localScale = new Vector3(1, 0.8f, 1);
            return;
        }
        var curr = GameMatchs.GetCurrRoomMatch();
        var currroomtype = Room.GetCurrRoomType();
        var currmyMatch = GameMatchs.gameMatch(); //我的比赛
        if (currroomtype != null)
        {
            lbGameTipName.text = currroomtype.RoomName;
        }

        // Outside room 3: a joined match shows live rank (state 3), the signup count (other
        // states) or the match name; with no joined match the base rate and daily tasks are shown
        // instead.
        if (Room.currRoomInfo.roomIndex != 3)
        {
            MachRongBtn.SetActive(false);
            GameLeftShai.SetActive(false);
            if (curr != null && currmyMatch != null && currmyMatch.PlayerState == 1)
            {
                if (curr.PlayerState == 1)
                {
                    if (curr.matchState == 3)
                    {
                        if (curr.myRanking > 0)
                        {
                            // Each call in this state starts another one-second rank coroutine,
                            // and each ends when etime passes.
                            StartCoroutine(PTDSTime(curr));
                        }
                        else
                        {
                            lbDijingAndPaiMing.text = ConstString.Constring.strBiSaiTips5 + ConstString.Constring.strBiSaiTips;
                        }
                    }
                    else
                    {
                        lbDijingAndPaiMing.text = ConstString.Constring.strBiSaiTips6 + curr.applyNum;
                    }
                }
                else if (curr.PlayerState == 0)
                {
                    lbDijingAndPaiMing.text = curr.matchName;
                }
                GameLeftTip_Root.SetActive(true);
                Task_New.SetActive(true);

                GameLeftTip_Root.gameObject.transform.FindChild("root/btnTask").localPosition = new Vector3(50, -119, -142);
                GameLeftTip_Root.gameObject.transform.FindChild("root/btnTask").localScale = new Vector3(1, 1, 1);
            }
            else if (currroomtype != null)
            {
                lbDijingAndPaiMing.text = ConstString.Constring.strDijin + ":[ffff00]" + currroomtype.DiJin + "[-]";
                GameLeftTip_Root.SetActive(true);
                DayTask_Show();
                GameLeftTip_Root.gameObject.transform.FindChild("root/btnTask").localPosition = new Vector3(50, -119, -142);
                GameLeftTip_Root.gameObject.transform.FindChild("root/btnTask").localScale = new Vector3(1, 1, 1);
            }
        }
        else
        {
            // Room 3 with a joined match shows the share and ranking buttons, hides the tip panel,
            // and shows the progress bar only while ISMacthTime2 is true.
            if (curr != null)
            {
                if (curr.PlayerState == 1)
                {
                    BtnFenx.SetActive(true);
                    MachRongBtn.SetActive(true);
                    if (GameMatchs.ISMacthTime2())
                    {

                        GameLeftTip_Root.SetActive(false);
                        GameLeftShai.SetActive(true);
                    }
                    else
                    {
                        GameLeftTip_Root.SetActive(false);
                        GameLeftShai.SetActive(false);
                    }
                    if (curr.MatchAllNum > 0)
                    {
                        // Shows players over the next step target: floor((all - min) / step + 1) *
                        // step + min, e.g. 25 players, min 10, step 5 gives (3 + 1) * 5 + 10 = 30,
                        // so "25/30" and the slider gets 25 / 30 = 0.83.
                        GameHuaFeibi.text = curr.MatchAllNum + "/" + ((Mathf.FloorToInt((curr.MatchAllNum - curr.match_minnum) / curr.GuJNumber) + 1) * curr.GuJNumber + curr.match_minnum);
                        var amount = Mathf.FloorToInt((curr.MatchAllNum - curr.match_minnum) / curr.GuJNumber) * curr.GuJReward + curr.GuJHuafei;
                        var mount = Mathf.FloorToInt((curr.MatchAllNum - curr.match_minnum) / curr.GuJNumber) * curr.GuJReward + curr.GuJHuafei;
                        GameDangHuaFei.text = string.Format(ConstString.Constring.BaomingShoe, amount, mount);
                        // Players still needed for the next step: 30 - 25 = 5 in the same example;
                        // the second value shown is the current amount plus GuJReward.
                        int tmpminweight = Mathf.FloorToInt((curr.MatchAllNum - curr.match_minnum) / curr.GuJNumber + 1) * curr.GuJNumber + curr.match_minnum - curr.MatchAllNum;
                        int tmpweight1 = int.Parse(amount.ToString()) + curr.GuHReward;
                        int tmpweight2 = int.Parse(mount.ToString()) + curr.GuJReward;
                        GameShengHuaFei.text = string.Format(ConstString.Constring.BaomingRen, tmpminweight, tmpweight2);
                        GameHuaFeibivule.value = (float)curr.MatchAllNum / ((Mathf.FloorToInt((curr.MatchAllNum - curr.match_minnum) / curr.GuJNumber) + 1) * curr.GuJNumber + curr.match_minnum);
                    }
                    else
                    {
                        // With no players counted yet the minimum is shown against min + step, and
                        // the amounts are the base GuJHuafei and GuJHuafei + GuJReward.
                        GameHuaFeibi.text = curr.match_minnum.ToString() + "/" + ((Mathf.FloorToInt((curr.match_minnum - curr.match_minnum) / curr.GuJNumber) + 1) * curr.GuJNumber + curr.match_minnum);
                        GameDangHuaFei.text = string.Format(ConstString.Constring.BaomingShoe, curr.GuJHuafei, curr.GuJHuafei);
                        GameShengHuaFei.text = string.Format(ConstString.Constring.BaomingRen, curr.GuJNumber, curr.GuJHuafei + curr.GuJReward);
                        GameHuaFeibivule.value = (float)curr.match_minnum / ((Mathf.FloorToInt((curr.MatchAllNum - curr.match_minnum) / curr.GuJNumber) + 1) * curr.GuJNumber + curr.match_minnum);
                    }

                }
                else
                {
                    GameLeftTip_Root.SetActive(false);
                    GameLeftShai.SetActive(false);
                    MachRongBtn.SetActive(false);
                }
            }
        }

    }
    /// <summary>
    /// Once a second writes "rank/total" and the time left from GetEndTImeDesc2 until etime passes
    /// server time; the label keeps its last text after that.
    /// </summary>
    IEnumerator PTDSTime(GameMatchInfo curr)
    {
        while (curr.etime - MessageLogic.Time_Server >= 0)
        {
            lbDijingAndPaiMing.text = (ConstString.Constring.strBiSaiTips5 + curr.myRanking + "/" + curr.MatchAllNum + " " + (string.Format(ConstString.Constring.strBiSaiOver, GetEndTImeDesc2(curr.etime - MessageLogic.Time_Server))));

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Forwards only the pressed or hovered-in state (true); release and hover-out are ignored.
    /// </summary>
    private void ShowGameRoomInfo_Event(GameObject obj, bool state)
    {
        if (state)
        {
            ShowGameRoomInfo();
        }
    }

    private void ShowGameRoomInfo()
    {
    }

    /// <summary>
    /// On press, shows ranking for a joined match in state 3 and the signup panel in any other
    /// case; desk type 1 is ignored and the ranking button is always off outside room 3.
    /// </summary>
    private void ShowRooomInfoOrMatchInfo(GameObject obj, bool state)
    {
        if (state)
        {
            if (Desk.DeskType == 1)
            {
                return;
            }
            var curr = GameMatchs.GetCurrRoomMatch();
            if (curr != null)
            {
                if (curr.PlayerState == 1)
                {
                    if (curr.matchState == 3)
                    {
                        ShowMatching(curr);
                        MachRongBtn.SetActive(true);
                    }
                    else
                    {
                        ShowMatchSoonStart(curr);
                        MachRongBtn.SetActive(false);
                    }
                }
                else
                {
                    ShowMatchSoonStart(curr);
                    MachRongBtn.SetActive(false);
                }
            }

            if (Room.currRoomInfo.roomIndex != 3)
            {
                MachRongBtn.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Runs on UIManage so the hide still happens if this panel is deactivated in between.
    /// </summary>
    void HiddenGameObjectDely(float time, GameObject obj)
    {
        UIManage.Self.StartCoroutine(IE_HiddenGameObjectDely(time, obj));
    }

    IEnumerator IE_HiddenGameObjectDely(float time, GameObject obj)
    {
        yield return new WaitForSeconds(time);
        if (obj.activeSelf)
        {
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// The MessageLogic events are static, so without removing these handlers they would keep
    /// calling this destroyed instance.
    /// </summary>
    private void OnDestroy()
    {
        MessageLogic.event_MatchState -= MessageLogic_event_MatchState;
        MessageLogic.event_DecodeMsg_2_11 -= MessageLogic_event_DecodeMsg_2_11;
        MessageLogic.event_DecodeMsg_2_20 -= MessageLogic_event_DecodeMsg_2_20;
        MessageLogic.event_Desk -= MessageLogic_event_Desk;
        MessageLogic.event_DecodeMsg_2_76 -= MessageLogic_event_DecodeMsg_2_76;
        MessageLogic.event_DecodeMsg_2_23 -= MessageLogic_event_DecodeMsg_2_23;
    }
    //剩余时间显示
    public static string GetEndTimeDesc(int tim)
    {
        string timeDesc = string.Empty;
        if (tim <= 60)
        {
            return ConstString.Constring.strBiSaiTips7;
        }
        int hour = tim / 3600;
        tim -= hour * 3600;
        int fen = tim / 60;
        if (hour > 0)
        {
            timeDesc += hour + ConstString.Constring.strXiaoShi;
        }
        if (fen > 0)
        {
            timeDesc += fen + ConstString.Constring.strFen;
        }
        timeDesc = ConstString.Constring.strBiSaiTips8 + timeDesc;
        return timeDesc;
    }
    /// <summary>
    /// Formats seconds left as a clock: 0 to 60 gives a seconds-only text, negatives give a fixed
    /// text, else e.g. 3725 gives "1:2:05". Zero hours or minutes are left out, so 3605 gives
    /// "1:05".
    /// </summary>
    public static string GetEndTImeDesc2(int tim)
    {
        string timeDesc = string.Empty;
        if (tim <= 60 && tim >= 0)
        {


            return timeDesc = ConstString.Constring.strBiSaiTips8 + tim + ConstString.Constring.strMiao;
        }
        else if (tim < 0)
        {
            return ConstString.Constring.strBiSaiTips7;
        }
        int hour = tim / 3600;
        tim -= hour * 3600;
        int fen = tim / 60;
        int miao = tim % 60;
        if (hour > 0)
        {
            timeDesc += hour + ":";
        }
        if (fen > 0)
        {
            timeDesc += fen + ":";
        }
        if (miao >= 0)
        {
            if (miao < 10)
            {
                timeDesc += "0" + miao;
            }
            else
            {
                timeDesc += miao;
            }

        }
        return timeDesc;
    }
    /// <summary>
    /// Same hour and minute split as GetEndTimeDesc but wrapped in strBiSaiTips10, e.g. 7260 gives
    /// 2 hours 1 minute; 60 or less, including negatives, returns strBiSaiTips9.
    /// </summary>
    public static string GetBeginTimeDesc(int tim)
    {
        string timeDesc = string.Empty;
        if (tim <= 60)
        {
            return ConstString.Constring.strBiSaiTips9;
        }
        int hour = tim / 3600;
        tim -= hour * 3600;
        int fen = tim / 60;
        if (hour > 0)
        {
            timeDesc += hour + ConstString.Constring.strXiaoShi;
        }
        if (fen > 0)
        {
            timeDesc += fen + ConstString.Constring.strFen;
        }
        timeDesc = string.Format(ConstString.Constring.strBiSaiTips10, timeDesc);
        return timeDesc;
    }

    /// <summary>
    /// Writes the text into the first UILabel found under the object, if any, and then activates
    /// the object.
    /// </summary>
    private void ShowTip(GameObject obj, string tip)
    {
        UILabel lab;
        lab = obj.GetComponentInChildren<UILabel>();
        if (lab != null)
        {
            lab.text = tip;
        }
        obj.SetActive(true);
    }

    /// <summary>
    /// Opens the ranking panel only for a joined match in state 3 on a non-type-1 desk, after
    /// hiding the score UI.
    /// </summary>
    public void Sm_Rongpai()
    {
        if (Desk.DeskType == 1)
        {
            return;
        }
        var cur = GameMatchs.GetCurrRoomMatch();
        if (cur != null && cur.PlayerState == 1 && cur.matchState == 3)
        {
            uiSuanfen.Self.suanFenFrm.Suan_hide_qitUI(true, true);
            MatchingRootToNn.SetActive(true);
            MatchingRootToNn.transform.GetComponent<MatchingRootToNoe>().ShowMatching(cur);
        }
    }

    /// <summary>
    /// One-second loop on desk type 0: every 20 ticks (while matchState is below 3) requests match
    /// data, every 5 ticks requests rankings when a joined match is running, and every tick sets
    /// the ranking button. Count starts at 0, so both requests fire on the first pass.
    /// </summary>
    IEnumerator MatchHeart()
    {
        int Count = 0;
        while (true)
        {
            if (Desk.DeskType == 0)
            {
                var curr = GameMatchs.GetCurrRoomMatch();
                if (curr != null)
                {
                    // The modulo uses the float constants, but Count is whole, so the test is true
                    // exactly on multiples of 20.
                    if (Count % MaxUpdateTIme == 0 && curr.matchState < 3)
                    {
                        SendUpdate(curr);
                        ShowGameBtnTip();
                    }
                    if (Count % MaxUpdatePaiMing == 0)
                    {
                        // Outside room 3 a running match means matchState 3; in room 3 the
                        // ISMacthTime2 window is used instead.
                        if (Room.currRoomInfo.roomIndex != 3)
                        {
                            if (curr.matchState == 3 && curr.PlayerState == 1)
                            {
                                MessageLogic.SendMsg_2_22(curr.match_type, curr.bsIndex);
                                ShowGameBtnTip();
                            }

                        }
                        else
                        {
                            if (GameMatchs.ISMacthTime2() && curr.PlayerState == 1)
                            {
                                MessageLogic.SendMsg_2_22(curr.match_type, curr.bsIndex);
                                ShowGameBtnTip();
                            }
                        }

                    }

                    // The ranking button is on only in room 3 for a joined match that is running
                    // or inside the ISMacthTime2 window.
                    if (curr.PlayerState == 1)
                    {
                        if (curr.matchState == 3 && Room.currRoomInfo.roomIndex == 3)
                        {
                            MachRongBtn.SetActive(true);
                        }
                        else if (GameMatchs.ISMacthTime2() && Room.currRoomInfo.roomIndex == 3)
                        {
                            MachRongBtn.SetActive(true);
                        }
                        else
                        {
                            MachRongBtn.SetActive(false);
                        }
                    }
                    else
                    {
                        MachRongBtn.SetActive(false);
                    }
                }
            }
            yield return new WaitForSeconds(1f);
            Count++;
        }
    }
    //延迟报名
    IEnumerator ApplyMatch(GameMatchInfo match, float time)
    {
        yield return new WaitForSeconds(time);
        var curr = GameMatchs.GetCurrRoomMatch();
        if (curr != null && curr.bsIndex == match.bsIndex && match.PlayerState == 0)
        {
            if (Desk.DeskType == 0)
            {
                if (GameMatchInfo.CheckApplyMatch(match, Desk.Players[0]) == 0)
                {
                    GameMatchInfo.ApplyMatchNoEnterRoom(match, Desk.Players[0]);
                    velnetraTalkingData.Self.SetUserEvent(UserWant.Bisai, Desk.Players[0], Room.GetCurrRoomType(), "Bisai BaoMing_Auto");
                }
            }
        }
    }

    private void SendUpdate(GameMatchInfo matchinfo)
    {
        if (matchinfo != null)
        {
            MessageLogic.SendMsg_2_21(matchinfo.match_type, matchinfo.bsIndex, matchinfo.matchId);
        }
    }
    public void sm_test()
    {
        UIManage.Self.GetFrm<UIFrmDayTask>().Show();
    }
    //每日任务

    void Self_event_BeginDayTask(int oper)
    {
        if (DayTaskWWW.canGet)
        {
            lbTw.enabled = true;
        }
        else
        {
            uilb.color = Color.white;
            lbTw.enabled = false;
        }
    }
    public void MatchTishiHide()
    {
        MatchStartTiShi.SetActive(false);
    }

    /// <summary>
    /// Shows the match prompt once: rooms 3 and RoomList.Count are skipped, the match must have
    /// MatchState 1 and both time checks must pass, and MatchState is then set to -1 whether or not
    /// the panel was shown.
    /// </summary>
    public void MatchTiShiShow()
    {
        if (Room.currRoomInfo.roomIndex != 3 && Room.currRoomInfo.roomIndex != Room.RoomList.Count)
        {
            var matchtimeTishi = GameMatchs.GetRoomMatchTiShi();
            if (matchtimeTishi != null && matchtimeTishi.MatchState == 1 && GameMatchs.ISMacthTimeEtime() && GameMatchs.ISMacthTime2())
            {
                if (matchtimeTishi != null && matchtimeTishi.PlayerState == 1)
                {
                    if (uiSuanfen.Self != null)
                    {
                        uiSuanfen.Self.ShowSuanfen(false);
                    }
                    MatchTiShiTime.text = GetNoralTimeShow(matchtimeTishi.applyTime.ToString()) + "----" + GetNoralTimeShow(matchtimeTishi.etime.ToString());
                    // Uses the same pool formula as ShowMatchEnd, e.g. 25 players, min 10, step 5,
                    // reward 2, base 20 gives 26.
                    int amout = Mathf.FloorToInt((matchtimeTishi.MatchAllNum - matchtimeTishi.match_minnum) / matchtimeTishi.GuJNumber) * matchtimeTishi.GuJReward + matchtimeTishi.GuJHuafei;
                    MatchTiShiHuaFei.text = string.Format(ConstString.Constring.strHuafeiTi, amout.ToString());
                    MatchStartTiShi.SetActive(true);
                }
                matchtimeTishi.MatchState = -1;
            }
        }
    }

    /// <summary>
    /// Sets the desk's isBiSai flag first; inside the ISMacthTime2 window it enters RoomList[2] and
    /// hides all four user slots, otherwise it shows a message.
    /// </summary>
    public void MatchTiShiOK()
    {
        GameRun.self.currDeskData.isBiSai = true;
        if (GameMatchs.ISMacthTime2())
        {
            MatchTishiHide();
            var play = Desk.Players[0];
            var roomlisg = Room.RoomList[2];
            UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadingGame);
            UIManage.Self.EnterRoom(roomlisg, 0, 0);
            velnetraTalkingData.Self.SetUserEvent(UserWant.InRoom, Desk.Players[0], roomlisg, "in room begin");

            for (byte i = 0; i < 4; i++)
            {
                uiUserinfo.Self.HideUser(i);
            }
        }
        else
        {
            MatchTishiHide();
            UIManage.Self.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strBiShiGame);

        }
    }

    /// <summary>
    /// Zero-pads hour and minute only, so 9:05 prints as "09:05" while month and day stay unpadded.
    /// </summary>
    public string GetNoralTimeShow(string time)
    {
        DateTime t = GameSDK.GetNoralTime(time);
        string uio = string.Empty;
        string tyu = string.Empty;
        if (t.Hour < 10)
        {
            uio = "0" + t.Hour.ToString();
        }
        else
        {
            uio = t.Hour.ToString();
        }
        if (t.Minute < 10)
        {
            tyu = "0" + t.Minute.ToString();
        }
        else
        {
            tyu = t.Minute.ToString();
        }
        string str = t.Year + "-" + t.Month + "-" + t.Day + " " + uio + ":" + tyu;
        return str;
    }
    /// <summary>
    /// 显示任务列表
    /// </summary>
    public void DayTask_Show()
    {
        TaskCom.SetActive(false);
        if (this.gameObject.activeSelf && UIManage.Self.GetFrm<uiGameMain>().gameObject.activeSelf)
        {
            StartCoroutine(DayTasktime());
        }

    }
    #region
    /// <summary>
    /// Normal desks show the list at once if tasks are loaded, or after one second otherwise;
    /// password desks and desk type 1 clear every item and hide the task panel.
    /// </summary>
    public IEnumerator DayTasktime()
    {
        if (!Desk.IsdeskPwd)
        {
            Task_New.SetActive(true);
            if (DayTaskWWW.CurDayTaskNew.Count > 0)
            {
                RefreshList();
            }
            else
            {
                yield return new WaitForSeconds(1);
                RefreshList();
            }
        }
        else
        {
            Desk.IsdeskPwd = true;
            foreach (DayTaskItem title in myDayTaskItem)
            {
                title.Show(null);
            }
            Task_New.SetActive(false);
        }
        if (Desk.DeskType == 1)
        {
            Desk.IsdeskPwd = true;
            foreach (DayTaskItem title in myDayTaskItem)
            {
                title.Show(null);
            }
            Task_New.SetActive(false);
        }
    }
    #endregion
    #region
    /// <summary>
    /// 包房当局游戏
    /// </summary>
    /// <param name="currGames"></param>
    /// <param name="allGames"></param>
    public void CharteredGameNums(int currGames, int allGames)
    {
        lblGameNums.text = currGames.ToString() + "/" + allGames.ToString();
    }
    /// <summary>
    /// 包房当局游戏各玩家输赢
    /// </summary>
    /// <param name="i"></param>
    /// <param name="name"></param>
    /// <param name="money"></param>
    /// <param name="winloes"></param>
    public void CharteredRoom(int i, string name, long money, long winloes)
    {
        if (Desk.IsdeskPwd)
        {
            CharteredJfq.SetActive(true);
            if (name != "fuck")
            {
                CharteredJfqName[i].text = name.ToString();
            }
            CharteredjfqMoney[i].text = money.ToString();
            if (winloes > 0)
            {
                CharteredjfqWinloes[i].text = "+" + winloes.ToString();
            }
            else
            {
                CharteredjfqWinloes[i].text = winloes.ToString();
            }
        }
        else
        {
            CharteredJfq.SetActive(false);
        }
        if (Desk.DeskType == 1)
        {
            CharteredJfq.SetActive(true);
            if (name != "fuck")
            {
                CharteredJfqName[i].text = name.ToString();
            }
            CharteredjfqMoney[i].text = money.ToString();
            if (winloes > 0)
            {
                CharteredjfqWinloes[i].text = "+" + winloes.ToString() ;
            }
            else
            {
                CharteredjfqWinloes[i].text = winloes.ToString();
            }
        }
        else
        {
            CharteredJfq.SetActive(false);
        }
    }
    /// <summary>
    /// 计分隐藏
    /// </summary>
    public void CharteredHide()
    {
        CharteredJfq.SetActive(false);
    }
    /// <summary>
    /// Resets scroll position and the window to entries 0 to 5, clears every item, copies the
    /// current tasks and shows at most six of them; myDayTaskItem needs at least six entries.
    /// </summary>
    public void RefreshList()
    {
        DayTaskItemT.localPosition = new Vector3(-9.87f, 5f, 0);
        DayTaskItemP.clipOffset = new Vector2(0, -5);

        curFriendStartid = 0;
        curFriendEndid = 5;
        foreach (DayTaskItem title in myDayTaskItem)
        {
            title.Show();
        }
        int curFListCount = 6;
        bool canCick = true;
        RoomindexTask.Clear();
        for (int i = 0; i < DayTaskWWW.CurDayTaskNew.Count; i++)
        {
            RoomindexTask.Add(DayTaskWWW.CurDayTaskNew[i]);
        }
        if (RoomindexTask.Count < 6)
        {
            curFListCount = RoomindexTask.Count;
        }
        for (int i = 0; i < curFListCount; i++)
        {
            myDayTaskItem[i].Show(RoomindexTask[i]);
        }
        PrizeListObj.SetActive(true);
        // With tasks the tip panel is shown; with none the completion marker is shown instead.
        if (DayTaskWWW.CurDayTaskNew.Count > 0)
        {
            GameLeftTip_Root.SetActive(true);
        }
        if (DayTaskWWW.CurDayTaskNew.Count == 0)
        {
            TaskCom.SetActive(true);
        }
    }
    /// <summary>
    /// Moves the six-entry window by three. Moving up (down false) with 10 tasks goes 0-5 to 3-8 to
    /// 6-11, and slots past the last task are cleared; moving down reverses this, and the end index
    /// never goes below 5.
    /// </summary>
    private void FchangeShow(bool down)
    {
        int i = 0;
        if (down)
        {
            if (curFriendStartid != 0)
            {
                curFriendEndid = curFriendEndid - 3;
                curFriendStartid = curFriendStartid - 3;
                DayTaskItemT.localPosition = new Vector3(-9.87f, 65f, 0);
                DayTaskItemP.clipOffset = new Vector2(0, -65);
                if (curFriendEndid < 5)
                {
                    curFriendEndid = 5;
                }
                // Entries are read without a count check, so at least end + 1 tasks must be in
                // RoomindexTask.
                for (int a = curFriendStartid; a <= curFriendEndid; a++)
                {
                    myDayTaskItem[i].Show(RoomindexTask[a]);
                    i++;
                }
            }
        }
        else
        {
            if (curFriendEndid < RoomindexTask.Count - 1)
            {
                curFriendStartid = curFriendStartid + 3;
                curFriendEndid = curFriendEndid + 3;
                DayTaskItemT.localPosition = new Vector3(-9.87f, 5f, 0);
                DayTaskItemP.clipOffset = new Vector2(0, -5);
                for (int a = curFriendStartid; a <= curFriendEndid; a++)
                {
                    if (a > RoomindexTask.Count - 1)
                    {
                        myDayTaskItem[i].Show();
                    }
                    else
                    {
                        myDayTaskItem[i].Show(RoomindexTask[a]);
                    }
                    i++;
                }
            }
        }
    }
    #endregion
    public void GetPrzie(TaskItemNew val)
    {

        velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0], null, "DayTask GetPrz");
    }
    /// <summary>
    /// Called while dragging: a local y below 6 pages back and above 64 pages forward; FchangeShow
    /// then resets y to 65 or 5, between the two thresholds.
    /// </summary>
    public void DragFriend()
    {
        if (DayTaskItemT.localPosition.y < 6)
        {
            FchangeShow(true);
        }
        else if (DayTaskItemT.localPosition.y > 64)
        {
            FchangeShow(false);
        }
    }
}
