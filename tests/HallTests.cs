using UnityEngine;
using Xunit;

// The hall's other screens: the god of wealth, share and invite, ads and recommended games, guild, settings.
public class HallTests
{
    static string Tip()
    {
        return UIManage.Self.GetFrm<AllSuccesTips>().transform.Find("lbtip").GetComponent<UILabel>().text;
    }

    [Fact]
    public void TheGodOfWealthTakesItsCostAndPaysWhatTheDrawWins()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        long coins = RewardTests.CoinsOnServer(standIn);
        int ret = 0;
        string desc = null;
        UIfrmCaishen.event_oper += (oper, r, d) => { ret = r; desc = d; };
        UIManage.Self.GetFrm<UIFrmSystem>().sm_caishen_click();
        UIManage.Self.GetFrm<UIfrmCaishen>().btnBai();
        Assert.True(Frames.RunUntil(() => ret != 0, 10f));
        Assert.True(ret == 1 ? UIManage.Self.GetFrm<UIFrmGetCoin>().Visible : Tip() == ConstString.Constring.strCaishenZhufu + desc);
        // The client adds the prize it is told of; the stand-in took the cost as well.
        long shown = Desk.Players[0].m_Coin0;
        Assert.Equal(ret == 1 ? coins + long.Parse(desc.Split('_')[0]) : coins, shown);
        long cost = long.Parse(GameConfig.LbsCaiShenCost.Split('_')[0]);
        Assert.Equal(shown - cost, RewardTests.CoinsOnServer(standIn));

        // With fewer coins on hand than the cost (the rest in the bank), the screen asks nothing.
        long keep = cost - 1;
        UIManage.Self.GetFrm<UIFrmBank>().cback_setIn((Desk.Players[0].m_Coin0 - keep).ToString(), 1);
        Assert.True(Frames.RunUntil(() => Desk.Players[0].m_Coin0 == keep, 10f));
        UIManage.Self.GetFrm<UIFrmSystem>().sm_caishen_click();
        UIManage.Self.GetFrm<UIfrmCaishen>().btnBai();
        Assert.True(Frames.RunUntil(() => Tip() == ConstString.Constring.strRoomTip2, 10f));
        Assert.Equal(1, standIn.Logged("POST /URL_MoneyCost"));
    }
}
