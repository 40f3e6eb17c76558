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
        dataStore.lakalist.Clear();
        UIManage.Self.GetFrm<UIFrmSystem>().sm_convert_click();
        Assert.True(Frames.RunUntil(() => dataStore.lakalist.Count == 1, 10f));
        prizeListData prize = dataStore.lakalist[0].data.data[0];
        Assert.Equal("1", prize.pid);

        UIfrmLekabuy buy = UIManage.Self.GetFrm<UIfrmLekabuy>();
        buy.SHow(prize, null, Desk.Players[0].m_Coin5);
        buy.Sm_clikc_buy();
        GameObject tip = buy.transform.Find("lbTishi").gameObject;
        Assert.True(Frames.RunUntil(() => tip.activeSelf, 10f));
        Assert.Equal(1, standIn.Logged("POST /URL_FillInfo"));
        Assert.Equal(0, standIn.Logged("POST /URL_ajaxExchangePrize_app"));
    }
}
