using System.Reflection;
using UnityEngine;
using Xunit;

// The account and money jobs of the hall: bank, shop, bag, profile, head image, recharge and relief.
public class MoneyTests
{
    // A widget of a screen, as the prefab holds it.
    static T Widget<T>(object screen, string name)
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
}
