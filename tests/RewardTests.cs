using System.Linq;
using UnityEngine;
using Xunit;

// The hall's rewards and ranks, as the hall asks for them after login and as their screens run.
public class RewardTests
{
    // The player's coins as the game server counts them (3_5).
    public static long CoinsOnServer(StandIn standIn)
    {
        int replies = standIn.Logged("-> 3_5");
        Desk.Players[0].m_Coin0 = -1;
        MessageLogic.SendMsg_3_5(1);
        Assert.True(Frames.RunUntil(() => standIn.Logged("-> 3_5") > replies && Desk.Players[0].m_Coin0 != -1, 20f));
        return Desk.Players[0].m_Coin0;
    }

    // Whether the player's coins as the game server counts them (3_5) come to be this many.
    public static bool CoinsOnServerAre(StandIn standIn, long coins)
    {
        int replies = standIn.Logged("-> 3_5");
        MessageLogic.SendMsg_3_5(1);
        return Frames.RunUntil(() => standIn.Logged("-> 3_5") > replies && Desk.Players[0].m_Coin0 == coins, 20f);
    }

    [Fact]
    public void LoginRewardAndSignInAddTheirPrizesOnceADay()
    {
        using StandIn standIn = new StandIn();
        dataStore.leka_json.Clear();
        standIn.LoggedIn();
        UIFrmLoginPrize loginPrize = UIManage.Self.GetFrm<UIFrmLoginPrize>();
        // No coins paid through Lakala wait to be collected: closing the login prize shows no tip of them.
        Assert.True(Frames.RunUntil(() => dataStore.leka_json.Count == 1, 10f));
        Assert.Equal("0", dataStore.leka_json[0].data.opt);
        Assert.True(Frames.RunUntil(() => Room.signin_reward.Count == 1 && Room.sign.reward[0] != null, 10f));
        Assert.Equal(0, Room.signin_reward[0].continue_day);
        long coins = CoinsOnServer(standIn);

        UIFrmDailyCheck daily = UIManage.Self.GetFrm<UIFrmDailyCheck>();
        GameScene.Fill(daily, "Rewardrules", 13);
        loginPrize.btnClose();
        Assert.True(daily.Visible);
        daily.Clike_qianDao();
        Assert.True(Frames.RunUntil(() => Room.signin_reward[0].reward > 0, 10f));
        Assert.Equal(int.Parse(Room.sign.reward[0]), Room.signin_reward[0].reward);
        Assert.Equal(1, Room.signin_reward[0].continue_day);
        Assert.True(UIManage.Self.GetFrm<UIFrmGetCoin>().Visible);
        Assert.True(CoinsOnServerAre(standIn, coins + Room.signin_reward[0].reward));

        // A second sign-in the same day gives nothing.
        daily.Clike_qianDao();
        Assert.True(Frames.RunUntil(() => standIn.Logged("POST /signin_reward") == 3 && !Frames.Downloading, 20f));
        Assert.True(CoinsOnServerAre(standIn, coins + Room.signin_reward[0].reward));
        Assert.Equal(1, Room.signin_reward[0].continue_day);
    }

    [Fact]
    public void RanksListTheAccountsByCoinsDiamondsAndCharm()
    {
        using StandIn standIn = new StandIn();
        // A new process has no rank lists: an earlier test's login may have left some of its own.
        for (int i = 0; i < 3; i++)
            RankStore.ClearList(i);
        standIn.LoggedIn();
        Assert.True(Frames.RunUntil(() => Room.rangk.Count == 3, 10f));
        UIFrmPaiHang ranks = UIManage.Self.GetFrm<UIFrmPaiHang>();
        GameScene.Fill(ranks, "myPaiHangItem", 15);
        UIManage.Self.GetFrm<UIFrmSystem>().sm_PaiHang_click();

        // The trial account of the first start and this one, each with the new account's coins.
        Rank_New coins = Room.rangk.Single(r => r.data.type == "1");
        Assert.Equal(2, coins.data.list.Length);
        Assert.Equal(Desk.Players[0].m_Coin0.ToString(), coins.data.list[0].str);
        Assert.Equal(coins.data.user_rowno, ranks.transform.Find("myrank").GetComponent<UILabel>().text);
        Assert.Equal(RankStore.FindList(Room.rangk.IndexOf(coins)).Count, 2);
    }

    [Fact]
    public void AHandPlayedCompletesTheDailyTaskWhoseRewardIsTakenOnce()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        Assert.True(Frames.RunUntil(() => DayTaskWWW.CurDayTaskNew.Count == 2, 10f));
        TaskItemNew play = DayTaskWWW.CurDayTaskNew.Single(t => t.rule_id == "2");
        Assert.Equal(0, Desk.Players[0].m_Coin5);

        TableTests.PlayHandInTheFirstRoom(standIn);
        Assert.True(Frames.RunUntil(() => standIn.Logged("day task " + play.id + " done by " + Desk.Players[0].Uid) == 1, 20f));
        CoinsOnServer(standIn);
        Assert.Equal(long.Parse(play.prize_num), Desk.Players[0].m_Coin5);

        // Its reward is taken: the list that comes with the room list leaves the task out.
        int lists = standIn.Logged("POST /URL_DaytaskNew");
        MessageLogic.SendMsg_2_10();
        Assert.True(Frames.RunUntil(() => standIn.Logged("POST /URL_DaytaskNew") > lists, 20f));
        Frames.Run(50);
        Assert.DoesNotContain(DayTaskWWW.CurDayTaskNew, t => t.id == play.id);
    }

    [Fact]
    public void ALuckyCardPaysByItsOddsAndShowsInTheRecordsAndTenBeyondTheDiamondsAreRefused()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        long coins = CoinsOnServer(standIn), diamonds = Desk.Players[0].m_Coin1;
        UIManage.Self.GetFrm<UIFrmSystem>().Sm_clike_jinbfff();
        UIFrmluckycard card = UIManage.Self.GetFrm<UIFrmluckycard>();
        card.Sm_clike_ledouYiH();
        Assert.True(Frames.RunUntil(() => UIManage.Self.GetFrm<UIFrmrecordJV>().Visible, 10f));
        card.Sm_clike_record();
        Assert.True(Frames.RunUntil(() => UIManage.Self.GetFrm<UIFrmrecord>().Visible, 10f));
        cardUers_json drawn = Room.cardUersJson.Single();
        Assert.Equal(((int)CardID.ledouyiH).ToString(), drawn.card_id);
        Assert.True(CoinsOnServerAre(standIn, coins + long.Parse(drawn.jb)));
        Assert.Equal(diamonds - long.Parse(drawn.yb), Desk.Players[0].m_Coin1);
        Assert.Contains(Room.cardUersmoreJson, r => r.c_time == drawn.c_time && r.uid == Desk.Players[0].Uid.ToString());

        card.Sm_clike_ledouShij();
        UILabel tip = UIManage.Self.GetFrm<AllSuccesTips>().transform.Find("lbtip").GetComponent<UILabel>();
        Assert.True(Frames.RunUntil(() => tip.text == "钻石不足", 10f));
        Assert.True(card.transform.Find("btnyuan0").GetComponent<BoxCollider>().enabled);
        Assert.True(CoinsOnServerAre(standIn, coins + long.Parse(drawn.jb)));

        // With a second kind of card drawn, the winners ticker goes from one record to the next; hidden
        // while the second scrolls and shown again, it starts again at the first.
        int draws = standIn.Logged("POST /URL_lucky_card");
        card.Sm_clike_ledouyiy();
        Assert.True(Frames.RunUntil(() => standIn.Logged("POST /URL_lucky_card") > draws && !Frames.Downloading, 10f));
        GameWWW.Lucky_card(2, 2, 0);
        Assert.True(Frames.RunUntil(() => Room.cardUersmoreJson.Count == 2, 10f), standIn.Tail());
        Time.timeScale = 20f;
        card.Show();
        UILabel ticker = MoneyTests.Widget<UILabel>(card, "lbMsg");
        string first = ticker.text;
        Assert.True(Frames.RunUntil(() => ticker.text != first, 10f));
        card.Hide();
        Assert.True(Frames.RunUntil(() => !card.Visible, 10f));
        card.Show();
        Assert.True(Frames.RunUntil(() => ticker.text == first, 10f));
    }
}
