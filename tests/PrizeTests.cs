using System.Linq;
using UnityEngine;
using Xunit;

// The prize exchange screen against the stand-in's prize list.
public class PrizeTests
{
    [Fact]
    public void ThePrizeListLoadsAndAnExchangeBeyondTheCardsHeldIsRefused()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        // Clearing first makes the Count == 1 wait below see only the list this click loads, not
        // one left from earlier.
        dataStore.lakalist.Clear();
        UIManage.Self.GetFrm<UIFrmSystem>().sm_convert_click();
        Assert.True(Frames.RunUntil(() => dataStore.lakalist.Count == 1, 10f));
        prizeListData prize = dataStore.lakalist[0].data.data[0];
        Assert.Equal("1", prize.pid);
        // The prize tab, clicked again, shows the prizes with their pictures.
        UIFrmHf hf = UIManage.Self.GetFrm<UIFrmHf>();
        UIToggle[] tabs = MoneyTests.Widget<UIToggle[]>(hf, "toggle");
        foreach (int tab in new[] { 1, 0 })
        {
            // Only the toggle at index tab is set, so the tab order 1 then 0 ends with the prize
            // tab selected.
            for (int i = 0; i < tabs.Length; i++) tabs[i].value = i == tab;
            hf.ToggleTypeOnClick();
        }
        var items = MoneyTests.Widget<System.Collections.Generic.List<LekaItem>>(hf, "lekalist");
        Assert.True(Frames.RunUntil(() => items.Count == 3 && items.TrueForAll(i => MoneyTests.Widget<UITexture>(i, "texture").mainTexture != null), 10f));

        UIfrmLekabuy buy = UIManage.Self.GetFrm<UIfrmLekabuy>();
        buy.SHow(prize, null, Desk.Players[0].m_Coin5);
        buy.Sm_clikc_buy();
        GameObject tip = buy.transform.Find("lbTishi").gameObject;
        // The refusal shows as lbTishi turning active; the log then holds one fill-info post and
        // no exchange post.
        Assert.True(Frames.RunUntil(() => tip.activeSelf, 10f));
        Assert.Equal(1, standIn.Logged("POST /URL_FillInfo"));
        Assert.Equal(0, standIn.Logged("POST /URL_ajaxExchangePrize_app"));
    }

    [Fact]
    public void CardsWonInADailyTaskBuyPrizesAndPhoneCreditGoesToANumber()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        TableTests.PlayHandInTheFirstRoom(standIn);
        Assert.True(Frames.RunUntil(() => standIn.Logged("day task 1 done by " + Desk.Players[0].Uid) == 1, 20f));
        RewardTests.CoinsOnServer(standIn);
        Assert.Equal(10, Desk.Players[0].m_Coin5);
        long tickets = Desk.Players[0].m_Coin2;

        // Tickets for five cards, then phone credit into the bag for the other five.
        dataStore.lakalist.Clear();
        UIManage.Self.GetFrm<UIFrmSystem>().sm_convert_click();
        Assert.True(Frames.RunUntil(() => dataStore.lakalist.Count == 1, 10f));
        UIfrmLekabuy buy = UIManage.Self.GetFrm<UIfrmLekabuy>();
        foreach (string pid in new[] { "1", "3" })
        {
            // Taken before each buy, so the wait compares against that buy's own start: 10 goes to
            // 5, then 5 to 0.
            long cards = Desk.Players[0].m_Coin5;
            buy.SHow(dataStore.lakalist[0].data.data.Single(p => p.pid == pid), null, cards);
            buy.Sm_clikc_buy();
            Assert.True(Frames.RunUntil(() => Desk.Players[0].m_Coin5 == cards - 5, 10f));
        }
        Assert.Equal(tickets + 10, Desk.Players[0].m_Coin2);
        Assert.True(Frames.RunUntil(() => Desk.Players[0].Bag.FindItem(31)?.Count == 5 && MessageLogic.DHhuafei == 5, 10f));
        RewardTests.CoinsOnServer(standIn);
        Assert.Equal(0, Desk.Players[0].m_Coin5);

        // The phone credit screen lists its amounts from the page its code names (port 80 of this machine).
        Assert.True(Frames.RunUntil(() => standIn.Logged("web server on port 80") == 1, 180f));
        UIFrmHf hf = UIManage.Self.GetFrm<UIFrmHf>();
        hf.Sm_clikc_hufei();
        Transform amounts = hf.transform.Find("itemRoot");
        Assert.True(Frames.RunUntil(() => amounts.childCount == 4, 10f));
        amounts.GetChild(0).GetComponent<HuafItem>().Sm_huafeiDH();
        UIFrmHFItem send = UIManage.Self.GetFrm<UIFrmHFItem>();
        send.transform.Find("phone").GetComponent<UIInput>().value = "13800138000";
        send.btnBuyItem();
        Assert.True(Frames.RunUntil(() => UIManage.Self.GetFrm<UIFrmBuyResult>().Visible, 10f));
        // The five units of item 31 are all sent, taking the bag's count from 5 to 0.
        Assert.Equal(0, Desk.Players[0].Bag.FindItem(31).Count);
        Assert.Equal(1, standIn.Logged("phone credit 5 to 13800138000"));
    }
}
