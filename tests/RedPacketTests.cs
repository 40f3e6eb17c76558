using UnityEngine;
using Xunit;

// Red packets: sent from the hall's red packet screen, pushed to the players in the room, grabbed.
public class RedPacketTests
{
    // Sends a red packet of the coins in one share from the hall's red packet screen.
    internal static void Send(long coins)
    {
        Assert.True(Frames.RunUntil(() => Desk.Players[0].Hongbzx.Hong_coin_min > 0, 10f));
        UIManage.Self.GetFrm<UIFrmSystem>();
        UIfrmFHongB send = UIManage.Self.GetFrm<UIfrmFHongB>();
        send.Show(0, "4");
        send.transform.Find("Jinbi").GetComponent<UILabel>().text = coins.ToString();
        send.transform.Find("RenNum").GetComponent<UILabel>().text = "1";
        send.sm_ok_click();
    }

    [Fact]
    public void ARedPacketSentIsPushedAndGrabbedAndAnEmptyOneGivesNothing()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        long coins = RewardTests.CoinsOnServer(standIn);
        Send(2000);
        Assert.True(Frames.RunUntil(() => Room.DQHong.Count == 1, 10f));
        Assert.Equal(coins - 2000, Desk.Players[0].m_Coin0);
        Assert.True(RewardTests.CoinsOnServerAre(standIn, coins - 2000));

        UIFrmCHB open = UIManage.Self.GetFrm<UIFrmCHB>();
        open.sm_chaiJ();
        UILabel share = open.transform.Find("Jinbi").GetComponent<UILabel>();
        Assert.True(Frames.RunUntil(() => share.text == "2000", 10f));
        Assert.Empty(Room.DQHong);
        Assert.True(RewardTests.CoinsOnServerAre(standIn, coins));

        // Its one share is gone: a second grab gets nothing.
        open.sm_chaiJ();
        Assert.True(Frames.RunUntil(() => standIn.Logged("-> 6_30") == 2, 10f));
        Assert.True(RewardTests.CoinsOnServerAre(standIn, coins));
    }
}
