// Part of the game server stand-in: recharge. URL_PayConfig lists the packages (yuan -> diamonds, coin1, at
// DiamondsPerYuan). No payment is ever made here: every payment is unpaid, and nothing the program does
// credits coins. Only /pay/notify, the payment provider's notice that a payment was made, which a test
// calls and nothing in the program does, credits the package and tells the player with 3_5 (opt 3: site
// type 1 with the yuan paid, then site type 5, the recharge credited).
using System.Collections.Specialized;
using System.Linq;
using System.Text;

class PayRoutes
{
    const int DiamondsPerYuan = 10;
    static readonly int[] Packages = { 6, 30, 100, 500 };       // yuan

    readonly Hall hall;

    public PayRoutes(Hall hall, WebServer web)
    {
        this.hall = hall;
        web.Routes["/URL_PayConfig"] = PayList;
        web.Routes["/pay/notify"] = Paid;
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

    // uid, rmb (a package's yuan) -> "0" credited, "1" no such account or package
    string Paid(NameValueCollection f)
    {
        Account account = hall.Accounts.Values.FirstOrDefault(a => a.Uid.ToString() == f["uid"]);
        int rmb;
        if (account == null || !int.TryParse(f["rmb"], out rmb) || !Packages.Contains(rmb))
            return "1";
        account.Coins[1] += rmb * DiamondsPerYuan;
        if (account.GameSession != null)
        {
            GameHandlers.SendUserInfo(account.GameSession, 3, 1, 1, rmb);
            GameHandlers.SendUserInfo(account.GameSession, 3, 5, 1, 0);
        }
        return "0";
    }
}
