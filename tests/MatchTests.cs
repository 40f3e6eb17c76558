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
        Environment.SetEnvironmentVariable("GAMESERVER_MATCH_SECS", "8");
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
}
