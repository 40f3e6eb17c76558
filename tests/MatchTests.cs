using System;
using UnityEngine;
using Xunit;

// Matches of the match room, through the match list's and the match screens' own code against the stand-in:
// the list, signing up and withdrawing, a round played to its end.
public class MatchTests
{
    static MatchTests()
    {
        Environment.SetEnvironmentVariable("GAMESERVER_ROBOT_MS", "30");
        Environment.SetEnvironmentVariable("GAMESERVER_MATCH_SECS", "10");
    }

    static T Widget<T>(object screen, string name) => MoneyTests.Widget<T>(screen, name);
    static Player Me => Desk.Players[0];

    // The hall's match list button: the match screen shows the match open for sign-up, its fees and its description.
    static (UIFrmGameInfo info, GameMatchInfo match) OpenList()
    {
        UIManage.Self.GetFrm<UIFrmRoom_txt>().sm_roomItem1();
        UIFrmGameInfo info = UIManage.Self.GetFrm<UIFrmGameInfo>();
        Assert.True(Frames.RunUntil(() => Widget<GameObject>(info, "RoomShow").activeSelf && Widget<UILabel>(info, "MatchDesc").text.Length > 0, 20f));
        return (info, GameMatchs.gameMatch());
    }

    [Fact]
    public void TheListShowsTheMatchASignUpTakesTheFeeAndAWithdrawalGivesItBack()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        long coins = Me.GetCoin(0);
        var (info, match) = OpenList();
        int fee = match.applyMoney[0].coinNum;
        Assert.Equal(string.Format(ConstString.Constring.strGetCoin, fee), Widget<UILabel[]>(info, "MoneyNum")[0].text);
        Assert.Equal(match.MatchDesc, Widget<UILabel>(info, "MatchDesc").text);
        info.ok();
        Assert.True(Frames.RunUntil(() => match.PlayerState == 1 && Me.GetCoin(0) == coins - fee, 20f));
        Assert.Equal(1, match.applyNum);
        info.ExitGame();
        Assert.True(Frames.RunUntil(() => match.PlayerState == 0 && Me.GetCoin(0) == coins, 20f));
        Assert.Equal(1, standIn.Logged("withdraws, fee " + fee + " back"));
    }

    [Fact]
    public void ARoundIsPlayedToItsEndAndTheRankingAndPrizeShown()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        long coins = Me.GetCoin(0);
        var (info, match) = OpenList();
        info.ok();
        Assert.True(Frames.RunUntil(() => match.PlayerState == 1, 20f));
        // The round starts and the player, seated with robots, plays its hand: it discards and lets every claim pass.
        // At the match's table the client seats itself anew 12 s of game time after it sits (GameRun.dengdai, then
        // uiMainOper.UptateTime): at the normal time scale a hand's robots and messages take little of that time.
        Time.timeScale = 1f;
        GameObject end = Widget<GameObject>(UIFrmGameMatch.Self, "MatchEndRoot");
        Assert.True(Frames.RunUntil(() =>
        {
            if (TableTests.Button("btnGuo"))
            {
                uiGameOper.Self.sm_guo_click();
                TableTests.Answered(standIn);
            }
            else if (TableTests.MyTurn() && GameRun.Self.CanChupai && TableTests.MyTile() is Majiang tile)
                tile.SendMessage("OnClick");
            return end.activeSelf;
        }, 120f));
        Assert.Equal(1, standIn.Logged("-> 4_50"));
        Assert.Equal(4, match.matchRanking.Count);
        Assert.Equal(4, match.MatchAllNum);
        int rank = match.myRanking;
        Assert.Equal(Me.Uid, match.matchRanking[rank - 1].uid);
        Assert.Contains(rank + "/" + match.MatchAllNum, Widget<UILabel>(UIFrmGameMatch.Self, "MatchJiangli").text);
        long prize = rank <= match.GuJRen ? match.GuJHuafei * match.GuJGiving[rank - 1] / 10 : 0;
        Assert.True(Frames.RunUntil(() => Me.GetCoin(0) == coins - match.applyMoney[0].coinNum + prize, 20f));
        // The end screen's honours list the round: the player's place, points and prize.
        UIFrmGameMatch.Self.MatcMyRong();
        Assert.True(Frames.RunUntil(() => UIManage.Self.GetFrm<UIFrmRongYuHang>().gameObject.activeSelf, 20f));
        Rongyu honour = Assert.Single(UIFrmRongYuHang.CoinRankList);
        Assert.Equal((string.Format(ConstString.Constring.strBiSaiRank, rank), match.matchRanking[rank - 1].JiFen.ToString(), prize.ToString()),
            (honour.rank_honor, honour.rank_points, honour.rank_reward_jq));
        UIFrmGameMatch.Self.MatchEndRoot_Close();
        Assert.True(Frames.RunUntil(() => Room.currRoomInfo.roomIndex == -1 && !end.activeSelf, 20f));
    }

    [Fact]
    public void ASignUpWithTooFewDiamondsIsRefusedByTheScreenAndByTheStandIn()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        long diamonds = Me.GetCoin(1);
        var (info, match) = OpenList();
        Assert.True(match.applyMoney[1].coinNum > diamonds);
        info.ledou();
        info.ok();
        Assert.Equal(ConstString.Constring.HongLeDnum, Widget<UILabel>(UIManage.Self.GetFrm<UIFrmGirlTips>(), "lbMsg").text);
        // Entering the match room signs up with the fee chosen on the screen, unchecked: the stand-in refuses it.
        byte result = 0;
        MessageLogic.event_DecodeMsg_2_23 += (m, r, desc) => result = r;
        UIManage.Self.EnterRoom(Room.RoomList[2], 0, 0);
        Assert.True(Frames.RunUntil(() => result != 0, 20f));
        Assert.Equal(2, result);
        Assert.Equal(0, match.PlayerState);
        Assert.Equal(diamonds, Me.GetCoin(1));
        Assert.Equal(1, standIn.Logged("signs up, result 2"));
    }

    [Fact]
    public void APlayerLeavingTheRunningMatchIsOutAndTheRoundEnds()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        var (info, match) = OpenList();
        info.ok();
        Assert.True(Frames.RunUntil(() => match.PlayerState == 1 && Desk.currDeskPlayerNum == 4, 30f));
        UIManage.Self.GetFrm<INdexBang>().OKTxit();
        Assert.True(Frames.RunUntil(() => match.PlayerState == 100, 20f));
        Assert.True(Frames.RunUntil(() => standIn.Logged("1. " + Me.Nick + " 0") == 1, 20f));
        Assert.Equal(0, standIn.Logged("-> 4_50"));
        Assert.False(Widget<GameObject>(UIFrmGameMatch.Self, "MatchEndRoot").activeSelf);
    }
}
