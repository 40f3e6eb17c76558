// Part of the game server stand-in: recharge. URL_PayConfig lists the packages (yuan -> diamonds, coin1, at
// DiamondsPerYuan). No payment is ever made here: every payment is unpaid, and nothing the program does
// credits coins. Only /pay/notify, the payment provider's notice that a payment was made, which a test
// calls and nothing in the program does, credits the package and tells the player with 3_5 (opt 3: site
// type 1 with the yuan paid, then site type 5, the recharge credited). URl_user_infoMoney offers the quick
// pay's package: the first package's yuan in coins (coin0, at CoinsPerYuan). The payments credited make the
// account's VIP value (Account.Vip).
using System.Collections.Specialized;
using System.Linq;
using System.Text;

class PayRoutes
{
    const int DiamondsPerYuan = 10, CoinsPerYuan = 10000;
    static readonly int[] Packages = { 6, 30, 100, 500 };       // yuan

    readonly Hall hall;

    public PayRoutes(Hall hall, WebServer web)
    {
        this.hall = hall;
        web.Routes["/URL_PayConfig"] = PayList;
        web.Routes["/pay/notify"] = Paid;
        web.Routes["/URl_user_infoMoney"] = QuickPay;
    }

    // ?uid&gameid&vgameid&sp&mach&type&imei&ckey&vcode -> XML root/list: money@rmb,lddes,pic,vip,giftbag,st,sb
    // (sb 1: first recharge) and label@val,val2,bl (diamonds a yuan)
    string PayList(NameValueCollection f)
    {
        Account account = hall.Accounts.Values.FirstOrDefault(a => a.Uid.ToString() == f["uid"]);
        if (account == null)
            return string.Empty;
        StringBuilder xml = new StringBuilder("<root><list>");
        for (int i = 0; i < Packages.Length; i++)
            xml.Append("<money rmb=\"" + Packages[i] + "\" lddes=\"" + Packages[i] * DiamondsPerYuan + "钻石\" pic=\"" + (i + 1)
                + "\" vip=\"0\" giftbag=\"\" st=\"" + Packages[i] + "元\" sb=\"" + (i == 0 ? 1 : 0) + "\"/>");
        xml.Append("<label val=\"1元可得" + DiamondsPerYuan + "钻石\" val2=\"\" bl=\"" + DiamondsPerYuan + "\"/>");
        return xml.Append("</list></root>").ToString();
    }

    // sig-B arr0 2: arr1 uid, arr2 sp, arr3 pwdMd5, arr4 oper 11, arr5 time, arr6 md5(arr1..arr5)
    // -> {status, info, data {rmb, st, kefu, coin, coindes, coin2, coin2des}}
    string QuickPay(NameValueCollection f)
    {
        Account account = hall.Accounts.Values.FirstOrDefault(a => a.Uid.ToString() == f["arr1"] && a.PwdMd5 == (f["arr3"] ?? "").ToLower());
        if (account == null || MessageDate.JalrevexPwdMd5(f["arr1"] + f["arr2"] + f["arr3"] + f["arr4"] + f["arr5"]) != f["arr6"])
            return JsonText.Object("status", "1", "info", "校验失败");
        string coins = (Packages[0] * CoinsPerYuan).ToString();
        return JsonText.Raw("status", "\"0\"", "info", "\"\"", "data", JsonText.Object("rmb", Packages[0].ToString(), "st", "充值" + Packages[0] + "元",
            "kefu", "客服", "coin", coins, "coindes", coins + "金豆", "coin2", coins, "coin2des", coins));
    }

    // uid, rmb (a package's yuan) -> "0" credited, "1" no such account or package
    string Paid(NameValueCollection f)
    {
        Account account = hall.Accounts.Values.FirstOrDefault(a => a.Uid.ToString() == f["uid"]);
        int rmb;
        if (account == null || !int.TryParse(f["rmb"], out rmb) || !Packages.Contains(rmb))
            return "1";
        account.Coins[1] += rmb * DiamondsPerYuan;
        account.Payments.Add((Hall.Now, rmb, rmb * DiamondsPerYuan));
        if (account.GameSession != null)
        {
            GameHandlers.SendUserInfo(account.GameSession, 3, 1, 1, rmb);
            GameHandlers.SendUserInfo(account.GameSession, 3, 5, 1, 0);
        }
        return "0";
    }
}
