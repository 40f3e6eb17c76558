using System.Reflection;
using UnityEngine;
using Xunit;

// The account and money jobs of the hall: bank, shop, bag, profile, head image, recharge and relief.
public class MoneyTests
{
    // A widget of a screen, as the prefab holds it.
    internal static T Widget<T>(object screen, string name)
    {
        return (T)screen.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(screen);
    }

    static UIManage UI => UIManage.Self;
    static Player Me => Desk.Players[0];

    // Sets the bank password from the hall's bank button, as a player types it into the password screen.
    static void SetBankPassword(string pwd)
    {
        UI.GetFrm<UIFrmSystem>().sm_bank_click();
        Widget<UIInput>(UI.GetFrm<UIFrmInputPwd>(), "txtVal").value = pwd;
        UI.GetFrm<UIFrmInputPwd>().sm_ok_click();
        Assert.True(Frames.RunUntil(() => Me.IsBankPwd, 10f));
    }

    static void BankOper(System.Action click, string amount, string pwd)
    {
        UIFrmBank bank = UI.GetFrm<UIFrmBank>();
        Widget<UILabel>(bank, "MongNum").text = amount;
        Widget<UIInput>(bank, "MimaInput").value = pwd;
        click();
    }

    [Fact]
    public void BankSetsAPasswordThenDepositsAndWithdraws()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        long coins = Me.m_Coin0;
        SetBankPassword("123456");
        UIFrmBank bank = UI.GetFrm<UIFrmBank>();
        BankOper(bank.sm_btnIn_click, "3000", "123456");
        Assert.True(Frames.RunUntil(() => Me.m_Coin2 == 3000, 10f));
        Assert.Equal(coins - 3000, Me.m_Coin0);
        Assert.Equal("3,000", Widget<UILabel>(bank, "lbBankCoin").text);
        BankOper(bank.sm_btnOut_click, "1000", "123456");
        Assert.True(Frames.RunUntil(() => Me.m_Coin2 == 2000, 10f));
        Assert.Equal(coins - 2000, Me.m_Coin0);
        Assert.Equal(string.Format("{0:N0}", coins - 2000), Widget<UILabel>(bank, "lbHaveCoin").text);
    }

    [Fact]
    public void BankRefusesAWrongPasswordAndMoreThanThereIs()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        long coins = Me.m_Coin0;
        SetBankPassword("123456");
        UIFrmBank bank = UI.GetFrm<UIFrmBank>();
        UILabel tip = Widget<UILabel>(UI.GetFrm<UIFrmGirlTips>(), "lbMsg");
        BankOper(bank.sm_btnIn_click, (coins + 1).ToString(), "123456");
        Assert.True(Frames.RunUntil(() => tip.text == ConstString.Constring.strSafeBoxTip17, 10f));
        BankOper(bank.sm_btnIn_click, "1000", "123456");
        Assert.True(Frames.RunUntil(() => Me.m_Coin2 == 1000, 10f));
        BankOper(bank.sm_btnOut_click, "500", "654321");
        Assert.True(Frames.RunUntil(() => tip.text == ConstString.Constring.strSafeBoxTip15, 10f));
        tip.text = string.Empty;
        BankOper(bank.sm_btnOut_click, "5000", "123456");
        Assert.True(Frames.RunUntil(() => tip.text == ConstString.Constring.strSafeBoxTip17, 10f));
        Assert.Equal(1000, Me.m_Coin2);
        Assert.Equal(coins - 1000, Me.m_Coin0);
    }

    // The shop's item of the given shop item id, as the shop screen lists it on the tab of the shop.
    static UIShopItem ShopItem(int shopid, int itemid)
    {
        if (UI.GetFrmState<UIFrmShop>() != 1) UI.GetFrm<UIFrmSystem>().sm_shop_click();
        Assert.True(Frames.RunUntil(() => !Widget<bool>(UI.GetFrm<UIFrmShop>(), "IsShowing"), 10f));
        UIToggle[] tabs = Widget<UIToggle[]>(UI.GetFrm<UIFrmShop>(), "UIShopType");
        for (int i = 0; i < tabs.Length; i++) tabs[i].value = i == shopid - 1;
        UI.GetFrm<UIFrmShop>().OnCheck();
        var items = Widget<System.Collections.Generic.List<UIShopItem>>(UI.GetFrm<UIFrmShop>(), "itemList");
        Assert.True(Frames.RunUntil(() => items.Exists(i => Widget<ShopItem>(i, "shopItem").Itemid == itemid), 10f));
        return items.Find(i => Widget<ShopItem>(i, "shopItem").Itemid == itemid);
    }

    [Fact]
    public void ShopBuysAnItemThatTheBagThenHolds()
    {
        using StandIn standIn = new StandIn();
        var (user, pwd) = standIn.LoggedIn();
        long diamonds = Me.m_Coin1;
        BuyInShop(1, 20, 2);
        UILabel result = Widget<UILabel>(UI.GetFrm<UIFrmBuyResult>(), "lbName");
        Assert.True(Frames.RunUntil(() => result.text == "自行车  x2", 10f));

        Assert.Equal(1, standIn.Login(user, pwd));
        Assert.True(Frames.RunUntil(() => Me.Bag.FindItem(20) != null, 10f));
        Assert.Equal(2, Me.Bag.FindItem(20).Count);
        Assert.Equal(diamonds - 40, Me.m_Coin1);
    }

    static void BuyInShop(int shopid, int itemid, int count)
    {
        ShopItem(shopid, itemid).BtnBuy_OnClick();
        UIFrmShopBuyItem buy = UI.GetFrm<UIFrmShopBuyItem>();
        Widget<UIInput>(buy, "InputCount").value = count.ToString();
        buy.sm_On_Change();
        buy.btnBuyItem();
    }

    static void Exchange(int diamonds)
    {
        UI.GetFrm<UIFrmSystem>().Sm_click_ledou();
        UIFrmExchange exchange = UI.GetFrm<UIFrmExchange>();
        Widget<UIInput>(exchange, "InputCount").value = diamonds.ToString();
        exchange.sm_On_Change();
        exchange.btnBuyItem();
    }

    [Fact]
    public void ExchangeTurnsDiamondsIntoCoins()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        long coins = Me.m_Coin0, diamonds = Me.m_Coin1;
        Exchange(30);
        Assert.True(Frames.RunUntil(() => Me.m_Coin1 == diamonds - 30, 10f));
        Assert.Equal(coins + 30, Me.m_Coin0);
        Assert.Equal("金豆  x30", Widget<UILabel>(UI.GetFrm<UIFrmBuyResult>(), "lbName").text);
    }

    // The web buy leaves the program's own diamond count as it was: buys beyond what the stand-in holds are refused.
    [Fact]
    public void BuysBeyondTheBalanceAreRefusedWithTheStandInsText()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        long diamonds = Me.m_Coin1;
        BuyInShop(1, 20, 2);
        UILabel result = Widget<UILabel>(UI.GetFrm<UIFrmBuyResult>(), "lbName");
        Assert.True(Frames.RunUntil(() => result.text == "自行车  x2", 10f));
        BuyInShop(1, 20, 4);
        UILabel tip = Widget<UILabel>(UI.GetFrm<AllSuccesTips>(), "lbtip");
        Assert.True(Frames.RunUntil(() => tip.text == "余额不足", 10f));
        Assert.False(UI.GetFrm<UIFrmShopBuyItem>().gameObject.activeSelf);
        Exchange((int)diamonds);
        UILabel exchangeResult = Widget<UILabel>(UI.GetFrm<UIFrmExchange>(), "lbResult");
        Assert.True(Frames.RunUntil(() => exchangeResult.text == "余额不足", 10f));
        Assert.Equal(diamonds, Me.m_Coin1);
    }

    [Fact]
    public void BagUsesAnItemBought()
    {
        using StandIn standIn = new StandIn();
        var (user, pwd) = standIn.LoggedIn();
        BuyInShop(2, 1, 2);
        Assert.True(Frames.RunUntil(() => standIn.Logged("POST /URL_BuyItemNew") == 1, 10f));
        Assert.Equal(1, standIn.Login(user, pwd));
        Assert.True(Frames.RunUntil(() => Me.Bag.FindItem(1) != null, 10f));

        UI.GetFrm<UIFrmSystem>().sm_bag_click();
        UIFrmPlayerinfo bag = UI.GetFrm<UIFrmPlayerinfo>();
        Widget<System.Collections.Generic.List<UIBagItem>>(bag, "ListBagItem").Find(i => i.mItemSrc.Srcid == 1).SelectItem();
        bag.btnUseOnClick();
        Assert.True(Frames.RunUntil(() => Me.Bag.FindItem(1).Count == 1, 10f));
        Assert.True(Frames.RunUntil(() => standIn.Logged("<- 3_5") == 3, 10f));
    }

    [Fact]
    public void ProfileTakesARandomNickAndShowsIt()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        UI.GetFrm<UIFrmSystem>().sm_PlayerClick();
        UIFrmPlayerinfo info = UI.GetFrm<UIFrmPlayerinfo>();
        info.sm_btn1_click();
        UIFrmEditNick edit = UI.GetFrm<UIFrmEditNick>();
        edit.sm_Rdm_click();
        UIInput nick = Widget<UIInput>(edit, "txtNick");
        Assert.True(Frames.RunUntil(() => nick.value != string.Empty, 10f));
        string chosen = nick.value;
        edit.sm_OK_click();
        Assert.True(Frames.RunUntil(() => Me.Nick == chosen && Widget<UILabel>(info, "lbNick").text == chosen, 10f));
        Assert.Equal(chosen, MessageLogic.AccountList.GetAccountInfoByUid(Me.Uid).nick);
    }

    [Fact]
    public void ProfileEditRefusedShowsTheStandInsText()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        string before = Me.Nick;
        UI.GetFrm<UIFrmSystem>().sm_PlayerClick();
        UI.GetFrm<UIFrmPlayerinfo>().sm_btn1_click();
        Widget<UIInput>(UI.GetFrm<UIFrmEditNick>(), "txtNick").value = new string('长', 31);
        UI.GetFrm<UIFrmEditNick>().sm_OK_click();
        UILabel tip = Widget<UILabel>(UI.GetFrm<UIFrmGirlTips>(), "lbMsg");
        Assert.True(Frames.RunUntil(() => tip.text == "修改的内容不合法", 10f));
        Assert.Equal(before, Me.Nick);
    }
}
