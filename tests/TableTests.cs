using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Rooms, desks and a hand of mahjong, through the hall's and the table's own code against the stand-in.
public class TableTests
{
    [Fact]
    public void QuickStartEntersTheFirstRoomAndSitsAtADeskWithRobots()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        UIManage.Self.GetFrm<UIFrmSystem>().Sm_Clikc_begin();
        Assert.True(Frames.RunUntil(() => Desk.Deskid > 0 && Desk.currDeskPlayerNum == 4, 20f));
        Assert.Equal(Room.RoomList[0].RoomIndex, Room.currRoomInfo.roomIndex);
        Assert.NotNull(GameRun.Self);
        Assert.StartsWith("机器人", Desk.Players[1].Nick);
    }

    // With coins for the higher room too, quick start enters the room whose check they passed.
    [Fact]
    public void QuickStartEntersTheHigherRoomThatTheCoinsAllow()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        for (int i = 0; i < 3; i++) MoneyTests.Paid(500);
        Assert.True(Frames.RunUntil(() => Desk.Players[0].m_Coin1 >= 15000, 10f));
        MoneyTests.Exchange(15000);
        Assert.True(Frames.RunUntil(() => Desk.Players[0].m_Coin0 == 20000, 10f));
        UIManage.Self.GetFrm<UIFrmSystem>().Sm_Clikc_begin();
        Assert.True(Frames.RunUntil(() => Desk.Deskid > 0, 20f));
        Assert.Equal(2, Room.currRoomInfo.roomIndex);
    }

    [Fact]
    public void AHandIsPlayedToItsSettlement()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        (int discards, int opers) = PlayHandInTheFirstRoom(standIn);
        Assert.True(discards > 0 && opers > 0);
        Assert.Equal(1, standIn.Logged("-> 4_50"));
        Assert.True(standIn.Logged("[game] <- 4_21") >= discards + opers);
    }

    [Fact]
    public void AfterAHandARobotIsAskedToLeaveAndTheTableChangesDeskAndGoesBackToTheHallButNotDuringOne()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        Time.timeScale = 5f;
        UIManage.Self.GetFrm<UIFrmSystem>().Sm_Clikc_begin();
        PlayHand(standIn);
        int desk = Desk.Deskid;
        Assert.True(Frames.RunUntil(() => !MessageLogic.IsInGameing && uiMainOper.Self.gameObject.activeSelf, 30f));
        // A robot asked to leave (the player's panel) goes, told by name, and another robot takes its seat.
        int robot = Desk.Players[1].Uid;
        string nick = Desk.Players[1].Nick.TrimEnd('\0');
        UILabel tip = MoneyTests.Widget<UILabel>(UIManage.Self.GetFrm<AllSuccesTips>(), "lbtip");
        uiUserfrm.Self.ShowPlayer(1);
        uiUserfrm.Self.sm_nospeak_click();
        Assert.True(Frames.RunUntil(() => tip.text == nick + ConstString.Constring.kickingstring && Desk.Players[1].Uid != robot && Desk.currDeskPlayerNum == 4, 10f));
        uiMainOper.Self.sm_Leave_Click();
        Assert.True(Frames.RunUntil(() => Desk.Deskid > desk && Desk.currDeskPlayerNum == 4 && MessageLogic.IsInGameing, 20f));
        Assert.Equal(1, standIn.Logged("desk " + desk + ": " + Desk.Players[0].Nick + " leaves seat 0"));
        // Leaving while a hand is played is refused with a tip, and so is asking a robot to leave.
        uiBtnFunction.Self.sm_btnBack_click();
        Assert.True(UIManage.Self.GetFrm<UIFrmGirlTips>().gameObject.activeSelf);
        uiUserfrm.Self.ShowPlayer(1);
        uiUserfrm.Self.sm_nospeak_click();
        Assert.True(Frames.RunUntil(() => tip.text == "游戏中不能请离玩家", 10f));
        PlayHand(standIn);
        Assert.True(Frames.RunUntil(() => !MessageLogic.IsInGameing, 30f));
        uiBtnFunction.Self.sm_btnBack_click();
        Assert.True(Frames.RunUntil(() => Room.currRoomInfo.roomIndex == -1 && Desk.Deskid == 0, 20f));
        Assert.False(GameRun.Self.gameObject.activeSelf);
        Assert.Equal(2, standIn.Logged(Desk.Players[0].Nick + " leaves seat 0"));
    }

    [Fact]
    public void APrivateDeskIsCreatedClosedByItsOwnerAndFoundByItsNumber()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        int pwd = CreateDesk();
        Assert.True(Frames.RunUntil(() => standIn.Logged("private number " + pwd + ", " + Room.vipRoomList[0].num + " games") == 1, 10f));
        // Its owner closes it before a game, and is back in the hall when the tip is closed; its number is then refused.
        Assert.True(Frames.RunUntil(() => uiVIPRoomOper.Self.gameObject.activeSelf, 10f));
        uiVIPRoomOper.Self.sm_click_exit();
        Assert.True(Frames.RunUntil(() => standIn.Logged("private desk " + pwd + " closed") == 1 && UIManage.Self.GetFrm<AllSuccesTips>().gameObject.activeSelf, 10f));
        UIManage.Self.GetFrm<AllSuccesTips>().btnClose();
        Assert.True(Frames.RunUntil(() => Room.currRoomInfo.roomIndex == -1 && Desk.Deskid == 0, 20f));
        Assert.Equal("没有找到这个包房", FindDesk(pwd));
        // A desk left open is found from the hall by its number and sat at again.
        pwd = CreateDesk();
        uiBtnFunction.Self.sm_btnBack_click();
        Assert.True(Frames.RunUntil(() => Room.currRoomInfo.roomIndex == -1 && Desk.Deskid == 0, 20f));
        Assert.Null(FindDesk(pwd));
        Assert.True(Frames.RunUntil(() => Desk.DeskPwd == pwd && Desk.DeskType == 1 && Desk.Owner == Desk.Players[0].Uid, 20f));
        Assert.Equal(2, standIn.Logged("sits at seat 0, private number " + pwd + ","));
    }

    [Fact]
    public void APrivateDeskCostsItsKindsFeeInDiamondsAndIsRefusedWithTooFew()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        Player me = Desk.Players[0];
        long diamonds = me.m_Coin1;
        CreateDesk();
        // The fee that the chartered-room screen shows for the kind is taken, and again when the desk goes on for more games (3_70).
        int fee = Room.vipRoomList[0].coin;
        Transform kind = MoneyTests.Widget<GameObject[]>(UIManage.Self.GetFrm<UIFrmCharteredRoom>(), "RoomType")[0].transform;
        Assert.Equal("桌费" + fee + "元宝", kind.Find("BackGround/lblCost").GetComponent<UILabel>().text);
        Assert.True(Frames.RunUntil(() => me.m_Coin1 == diamonds - fee, 10f));
        MessageLogic.SendMsg_3_70(me.Uid, 0, 1);
        Assert.True(Frames.RunUntil(() => MessageLogic.isXuFei == fee && me.m_Coin1 == diamonds - 2 * fee, 10f));
        uiBtnFunction.Self.sm_btnBack_click();
        Assert.True(Frames.RunUntil(() => Room.currRoomInfo.roomIndex == -1 && Desk.Deskid == 0, 20f));
        // With fewer diamonds than the fee the desk is refused with the stand-in's text.
        MoneyTests.Exchange((int)me.m_Coin1 - fee + 1);
        Assert.True(Frames.RunUntil(() => me.m_Coin1 == fee - 1, 10f));
        UIManage.Self.GetFrm<UIFrmRoom_txt>().sm_roomItem2();
        UIManage.Self.GetFrm<UIFrmCharteredRoom>().btnCreate1OnClick();
        AllSuccesTips tip = UIManage.Self.GetFrm<AllSuccesTips>();
        Assert.True(Frames.RunUntil(() => tip.gameObject.activeSelf && Room.currRoomInfo.roomIndex == -1, 20f));
        Assert.Equal("元宝不足，不能创建包房", MoneyTests.Widget<UILabel>(tip, "lbtip").text);
        Assert.Equal(0, Desk.DeskPwd);
        Assert.Equal(fee - 1, me.m_Coin1);
    }

    [Fact]
    public void AnotherPlayerAtTheTableIsShownWithTheirDetailTakesAThrownFlowerAndARobotIsNotFollowed()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        UIManage.Self.GetFrm<UIFrmSystem>().Sm_Clikc_begin();
        Assert.True(Frames.RunUntil(() => Desk.Deskid > 0 && Desk.currDeskPlayerNum == 4, 20f));
        uiUserfrm.Self.ShowPlayer(1);
        Assert.True(uiUserfrm.Self.gameObject.activeSelf);
        Assert.Equal(Desk.Players[1].Uid.ToString(), MoneyTests.Widget<UILabel>(uiUserfrm.Self, "txtID").text);
        // The detail asked for (3_7) comes back.
        Assert.True(Frames.RunUntil(() => Desk.Players[1].DiBao > 0, 10f));
        Assert.Equal(1, standIn.Logged("-> 3_7"));
        uiUserfrm.Self.sm_guanzhu_click();
        AllSuccesTips tip = UIManage.Self.GetFrm<AllSuccesTips>();
        Assert.True(Frames.RunUntil(() => tip.gameObject.activeSelf && MoneyTests.Widget<UILabel>(tip, "lbtip").text == "用户不存在", 10f));
        // A flower from the bag (the login reward's), thrown at it one at a time, is shown at the desk and adds to its charm.
        uiUserfrm.Self.ShowPlayer(1);
        MoneyTests.Widget<UISprite>(uiUserfrm.Self, "ShiLianfa").gameObject.SetActive(false);
        uiUserfrm.Self.Sm_DaoJu_click0();
        Assert.True(Frames.RunUntil(() => Desk.Players[1].m_Coin3 == 1, 10f));
        Assert.Equal(1, standIn.Logged("throws 1 of item 103 at " + Desk.Players[1].Nick + ", charm 1"));
    }

    [Fact]
    public void APlayerLoggingInAgainDuringAHandIsBackAtItsDeskAndPlaysItOn()
    {
        using StandIn standIn = new StandIn();
        var account = standIn.LoggedIn();
        Time.timeScale = 5f;
        UIManage.Self.EnterRoom(Room.RoomList[0], 0, 0);
        Assert.True(Frames.RunUntil(() => MessageLogic.IsInGameing && standIn.Logged("plays first") == 1, 30f));
        int desk = Desk.Deskid;
        // The connection closes and the player logs in again: the stand-in tells of the desk and the hand as it stands.
        Assert.Equal(1, standIn.Login(account.user, account.pwd));
        Assert.True(Frames.RunUntil(() => standIn.Logged("[game] -> 4_60") == 1 && Desk.Players[0].Deskid == desk, 20f));
        string back = standIn.LastLogged("is back at seat");
        string hand = back.Substring(back.IndexOf(": ", back.IndexOf("seat")) + 2);
        Assert.True(Frames.RunUntil(() => string.Join(" ", MyTiles()) == hand, 20f), hand + " / " + string.Join(" ", MyTiles()));
        PlayHand(standIn);
        Assert.Equal(1, standIn.Logged("-> 4_50"));
    }

    [Fact]
    public void ATingIsTakenOnlyWhenTheHandWaitsOnceItsTileIsDiscarded()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        Time.timeScale = 5f;
        UIManage.Self.EnterRoom(Room.RoomList[0], 0, 0);
        // Hands are played, every option passed, until the table offers a ting on the player's turn (its tiles to discard).
        PlayerOper ting = null;
        int state = 0;
        MessageLogic.event_GameState += s => state = s;
        Assert.True(Frames.RunUntil(() =>
        {
            if (GameRun.Self != null && (ting = GameRun.Self.mjHelper.CurrOper.Find(o => o.Oper == PaiOper.OPER_TING)) != null)
                return MyTurn() && GameRun.Self.CanChupai;
            if (Button("btnGuo"))
            {
                uiGameOper.Self.sm_guo_click();
                Answered(standIn);
            }
            else if (MyTurn() && GameRun.Self.CanChupai && MyTile() != null)
            {
                // The tile with the fewest like or neighbouring tiles, as the stand-in's robots choose theirs.
                Majiang[] hand = GameRun.Self.playerHandsPai.keyPoint[0].GetComponentsInChildren<Majiang>().Where(m => m.Visible && m.EventsEnable).ToArray();
                hand.OrderBy(m => hand.Count(o => o.PaiVal == m.PaiVal || m.PaiVal >= 10 && o.PaiVal / 10 == m.PaiVal / 10 && Math.Abs(o.PaiVal - m.PaiVal) <= 2)).First().SendMessage("OnClick");
            }
            else if (state >= 2 && uiMainOper.Self.gameObject.activeSelf)
            {
                state = 0;
                uiMainOper.Self.sm_Ready_Click();
            }
            return false;
        }, 90f));
        // A tile after whose discard the hand does not wait is refused: no ting is shown; one of the ting's is taken.
        byte other = MyTiles().First(p => !ting.tingPaiDic.ContainsKey(p));
        GameMsg.Self.SendMsg_4_21(PaiOper.OPER_TING, other);
        Assert.True(Frames.RunUntil(() => standIn.Logged("OPER_TING " + other + " refused") == 1, 10f));
        Assert.False(GameRun.Self.currDeskData.Tingpaizhuangtai[0]);
        GameMsg.Self.SendMsg_4_21(PaiOper.OPER_TING, ting.tingPaiDic.Keys.First());
        Assert.True(Frames.RunUntil(() => GameRun.Self.currDeskData.Tingpaizhuangtai[0], 10f));
    }

    static System.Collections.Generic.IEnumerable<byte> MyTiles()
    {
        return GameRun.Self == null ? Enumerable.Empty<byte>() : GameRun.Self.playerHandsPai.keyPoint[0].GetComponentsInChildren<Majiang>().Where(m => m.Visible).Select(m => m.PaiVal).OrderBy(p => p);
    }

    // The chartered-room screen's create button (the first kind of private desk); the desk's number.
    static int CreateDesk()
    {
        UIManage.Self.GetFrm<UIFrmRoom_txt>().sm_roomItem2();
        UIFrmCharteredRoom create = UIManage.Self.GetFrm<UIFrmCharteredRoom>();
        create.btnCreate1OnClick();
        Assert.True(Frames.RunUntil(() => Desk.DeskType == 1 && Desk.DeskPwd > 0 && !create.gameObject.activeSelf, 20f));
        return Desk.DeskPwd;
    }

    // What the number pad's OK does on the find-desk screen: the refusal shown, or null when the desk was found.
    static string FindDesk(int pwd)
    {
        UIFrmGirlTips tips = UIManage.Self.GetFrm<UIFrmGirlTips>();
        tips.Hide();
        UIFrmFindDesk.InputNumFinish(pwd.ToString(), 1);
        Frames.RunUntil(() => tips.gameObject.activeSelf || UIManage.Self.GetFrm<UIFrmFindDesk>().gameObject.activeSelf, 10f);
        return tips.gameObject.activeSelf ? MoneyTests.Widget<UILabel>(tips, "lbMsg").text : null;
    }

    // Enters the first room (UIManage.EnterRoom) and plays a hand there, at five times the game speed.
    public static (int discards, int opers) PlayHandInTheFirstRoom(StandIn standIn)
    {
        Time.timeScale = 5f;
        UIManage.Self.EnterRoom(Room.RoomList[0], 0, 0);
        return PlayHand(standIn);
    }

    // Plays the player's seat of a hand to its settlement as a player would: an option shown is taken (hu, peng,
    // gang) or passed, else a tile of the hand is clicked when it may be discarded.
    public static (int discards, int opers) PlayHand(StandIn standIn)
    {
        int state = 0, discards = 0, opers = 0;
        Event_GameState settled = s => state = s;
        MessageLogic.event_GameState += settled;
        Assert.True(Frames.RunUntil(() =>
        {
            if (Button("btnHu")) uiGameOper.Self.sm_hu_click();
            else if (Button("btnPeng")) uiGameOper.Self.sm_peng_click();
            else if (Button("btnGang")) uiGameOper.Self.sm_gang_click();
            else if (Button("btnGuo")) uiGameOper.Self.sm_guo_click();
            else if (MyTurn() && GameRun.Self.CanChupai && MyTile() is Majiang tile)
            {
                tile.SendMessage("OnClick");
                discards++;
                return false;
            }
            else return state == 2;
            opers++;
            Answered(standIn);
            return false;
        }, 90f), "the hand did not end, the stand-in's log:\n" + standIn.Tail());
        MessageLogic.event_GameState -= settled;
        Assert.True(Frames.RunUntil(() => uiSuanfen.Self.suanFenFrm.gameObject.activeSelf, 20f));
        return (discards, opers);
    }

    // Runs frames until the stand-in has been quiet a while: the answer to an operation (its echo, a replacement
    // draw) is in before a tile is clicked, as a player sees it before playing on.
    internal static void Answered(StandIn standIn)
    {
        int lines = -1;
        System.Diagnostics.Stopwatch quiet = System.Diagnostics.Stopwatch.StartNew();
        Frames.RunUntil(() =>
        {
            if (standIn.Logged("[game]") != lines) { lines = standIn.Logged("[game]"); quiet.Restart(); }
            return quiet.ElapsedMilliseconds > 300;
        });
    }

    internal static bool Button(string name)
    {
        return uiGameOper.Self != null && uiGameOper.Self.transform.Find("objBtnArr/" + name).gameObject.activeSelf;
    }

    // The player's turn as the table shows it: its countdown runs (a tile left clickable from the last hand is not played during the deal).
    internal static bool MyTurn()
    {
        return uiDaojishi.Self != null && uiDaojishi.Self.gameObject.activeSelf && uiDaojishi.Self.currOperType == 2;
    }

    internal static Majiang MyTile()
    {
        return GameRun.Self.playerHandsPai.keyPoint[0].GetComponentsInChildren<Majiang>().FirstOrDefault(m => m.Visible && m.EventsEnable);
    }
}
