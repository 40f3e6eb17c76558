// Part of the game server stand-in: the god of wealth draw (URL_MoneyCost, sig-A arr0 6, arr7 1). Each draw
// costs LbsCaiShenCost of game/gameconfig ("cost_cointype"); half the draws win one of the prizes in coin0.
using System.Collections.Specialized;
using System.Xml;

class CaishenRoutes
{
    static readonly long[] Prizes = { 1000, 2000, 3000, 5000, 10000 };
    readonly Hall hall;
    readonly long cost;
    readonly int costType;

    public CaishenRoutes(Hall hall, WebServer web, ConfigFiles config)
    {
        this.hall = hall;
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(config.GetText(config.Keys.IndexOf("game/gameconfig") + 1));
        string[] parts = doc.SelectSingleNode("//LbsCaiShenCost").InnerText.Split('_');
        cost = long.Parse(parts[0]);
        costType = int.Parse(parts[1]);
        web.Routes["/URL_MoneyCost"] = Draw;
    }

    static string Reply(int ret, long value, string msg)
    {
        return JsonText.Raw("ret", ret.ToString(), "value", value.ToString(), "type", JsonText.Text("0"),
            "result", JsonText.Text(ret == 2 ? "1" : "0"), "msg", JsonText.Text(msg));
    }

    // -> {ret 0 won value of coin type (coin0), 1 not won, 2 refused (msg), value, type, result, msg}
    string Draw(NameValueCollection f)
    {
        Account account = WebAccount.Of(hall, f["arr1"], f["arr3"]);
        if (account == null || f["arr0"] != "6")
            return Reply(2, 0, "用户不存在");
        if (account.Coins[costType] < cost)
            return Reply(2, 0, "金豆不足，拜财神需要" + cost + "金豆");
        account.Coins[costType] -= cost;
        if (hall.Rand.Next(2) == 0)
            return Reply(1, 0, "财神爷保佑你下次好运");
        long prize = Prizes[hall.Rand.Next(Prizes.Length)];
        account.Coins[0] += prize;
        return Reply(0, prize, "恭喜获得" + prize + "金豆");
    }
}
