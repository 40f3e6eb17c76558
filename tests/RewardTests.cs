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
        Frames.Run(10);
        return Desk.Players[0].m_Coin0;
    }

    [Fact]
    public void LoginRewardAndSignInAddTheirPrizesOnceADay()
    {
        using StandIn standIn = new StandIn();
        AddDayCell();
        standIn.LoggedIn();
        UIFrmLoginPrize loginPrize = UIManage.Self.GetFrm<UIFrmLoginPrize>();
        Assert.True(Frames.RunUntil(() => Room.signin_reward.Count == 1 && loginPrize.Visible && Room.sign.reward[0] != null, 10f));
        Assert.Equal(0, Room.signin_reward[0].continue_day);
        long coins = CoinsOnServer(standIn);

        UIFrmDailyCheck daily = UIManage.Self.GetFrm<UIFrmDailyCheck>();
        // The screen holds a label for each of the 13 rules.
        typeof(UIFrmDailyCheck).GetField("Rewardrules", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(daily, Enumerable.Range(0, 13).Select(i => new GameObject("rule" + i).AddComponent<UILabel>()).ToArray());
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
        Frames.Run(10);
        Assert.Equal(coins + Room.signin_reward[0].reward, CoinsOnServer(standIn));
        Assert.Equal(1, Room.signin_reward[0].continue_day);
    }
}
