using System.Linq;
using UnityEngine;
using Xunit;

// The hall's rewards and ranks, as the hall asks for them after login and as their screens run.
public class RewardTests
{
    // The day cell that the sign-in screen lays out for each day of the month.
    static void AddDayCell()
    {
        GameObject cell = new GameObject("lbname", typeof(UILabel));
        cell.SetActive(false);
        new GameObject("lbbg", typeof(UISprite)).transform.parent = cell.transform;
        Resources.AddPrefab("UIPrefabs/PayItems/lbname", cell);
    }

    // The player's coins as the game server counts them (3_5).
    public static long CoinsOnServer(StandIn standIn)
    {
        int replies = standIn.Logged("-> 3_5");
        MessageLogic.SendMsg_3_5(1);
        Assert.True(Frames.RunUntil(() => standIn.Logged("-> 3_5") > replies, 10f));
        Frames.Run(50);
        return Desk.Players[0].m_Coin0;
    }

    [Fact]
    public void LoginRewardAndSignInAddTheirPrizesOnceADay()
    {
        using StandIn standIn = new StandIn();
        AddDayCell();
        standIn.LoggedIn();
        UIFrmLoginPrize loginPrize = UIManage.Self.GetFrm<UIFrmLoginPrize>();
        Assert.True(Frames.RunUntil(() => Room.signin_reward.Count == 1 && Room.sign.reward[0] != null, 10f));
        Assert.Equal(0, Room.signin_reward[0].continue_day);
        long coins = CoinsOnServer(standIn);

        UIFrmDailyCheck daily = UIManage.Self.GetFrm<UIFrmDailyCheck>();
        Prefabs.Fill(daily, "Rewardrules", 13);
        loginPrize.btnClose();
        Assert.True(daily.Visible);
        daily.Clike_qianDao();
        Assert.True(Frames.RunUntil(() => Room.signin_reward[0].reward > 0, 10f));
        Assert.Equal(int.Parse(Room.sign.reward[0]), Room.signin_reward[0].reward);
        Assert.Equal(1, Room.signin_reward[0].continue_day);
        Assert.True(UIManage.Self.GetFrm<UIFrmGetCoin>().Visible);
        Assert.Equal(coins + Room.signin_reward[0].reward, CoinsOnServer(standIn));

        // A second sign-in the same day gives nothing.
        daily.Clike_qianDao();
        Assert.True(Frames.RunUntil(() => standIn.Logged("POST /signin_reward") == 3, 10f));
        Frames.Run(50);
        Assert.Equal(coins + Room.signin_reward[0].reward, CoinsOnServer(standIn));
        Assert.Equal(1, Room.signin_reward[0].continue_day);
    }

    [Fact]
    public void RanksListTheAccountsByCoinsDiamondsAndCharm()
    {
        using StandIn standIn = new StandIn();
        // A new process has no rank lists: an earlier test's login may have left some of its own.
        Room.rangk.Clear();
        for (int i = 0; i < 3; i++)
            RankStore.ClearList(i);
        standIn.LoggedIn();
        Assert.True(Frames.RunUntil(() => Room.rangk.Count == 3, 10f));
        UIFrmPaiHang ranks = UIManage.Self.GetFrm<UIFrmPaiHang>();
        Prefabs.Fill(ranks, "myPaiHangItem", 15);
        UIManage.Self.GetFrm<UIFrmSystem>().sm_PaiHang_click();

        // The trial account of the first start and this one, each with the new account's coins.
        Rank_New coins = Room.rangk.Single(r => r.data.type == "1");
        Assert.Equal(2, coins.data.list.Length);
        Assert.Equal(Desk.Players[0].m_Coin0.ToString(), coins.data.list[0].str);
        Assert.Equal(coins.data.user_rowno, ranks.transform.Find("myrank").GetComponent<UILabel>().text);
        Assert.Equal(RankStore.FindList(Room.rangk.IndexOf(coins)).Count, 2);
    }
}
