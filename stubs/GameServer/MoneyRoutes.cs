// Stand-in for the game's servers: the web calls of the account and money jobs (shop, bag, profile, bank gifts),
// answered from the accounts' state; head images, phone registration and recharge have files of their own.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json;
using System.Xml;

class MoneyRoutes
{
    readonly Hall hall;
    readonly MoneyHandlers money;

    public MoneyRoutes(Hall hall, WebServer web, MoneyHandlers money, ConfigFiles config)
    {
        this.hall = hall;
        this.money = money;
        web.Routes["/URL_BuyItemNew"] = BuyItem;
        web.Routes["/REG_UPDATE_URL"] = EditUser;
        web.Routes["/URL_Randomnick"] = RandomNicks;
        web.Routes["/bank_funding"] = BankFunding;
        // The item and shop icons (URL_ItemIco + game/srcitem's SrcPic, game/shop's ItemImg), pictures of their names.
        foreach (var (key, item, pic, name) in new[] { ("game/srcitem", "ItemSrc", "SrcPic", "SrcName"), ("game/shop", "ShopItem", "ItemImg", "ItemName") })
            foreach (XmlNode node in config.Nodes(key, item))
                web.Files["/URL_ItemIco/" + node[pic].InnerText] = Pictures.Png(node[name].InnerText);
    }

    // The account of the uid and password hash a request carries (arr1/arr3 or uid/pwdmd5).
    Account Find(string uid, string pwdMd5)
    {
        return hall.Accounts.Values.FirstOrDefault(a => a.Uid.ToString() == uid && (pwdMd5 == null || a.PwdMd5 == pwdMd5.ToLower()));
    }

    static string Json(object value)
    {
        return JsonSerializer.Serialize(value);
    }

    // sig-A arr0 2: the bag -> {result, msg, arr8 [{tid, tcount}]}
    // sig-A arr0 1: buy arr8 x shop item arr7 paid in coin type arr9 -> {result, msg, arr8 {tid, tcount, coin_type}}
    // sig-B (platform 11): buy arr8 x shop item arr7 paid in diamonds (coin1) -> {status, info, data {tid, tcount}}
    string BuyItem(NameValueCollection f)
    {
        Account account = Find(f["arr1"], f["arr3"]);
        bool sigA = f["arr0"] != null;
        if (account == null)
            return sigA ? Json(new { result = "1", msg = "用户不存在" }) : Json(new { status = "1", info = "用户不存在" });
        if (f["arr0"] == "2")
            return Json(new { result = "0", msg = "", arr8 = account.Items.Select(i => new { tid = i.Key.ToString(), tcount = i.Value.ToString() }).ToArray() });
        int itemid = int.Parse(f["arr7"] ?? "0"), num = int.Parse(f["arr8"] ?? "0");
        int coinType = sigA ? int.Parse(f["arr9"] ?? "0") : 1;
        MoneyHandlers.ShopPrice price;
        string refused = null;
        if (!money.Shop.TryGetValue(itemid, out price) || num <= 0 || coinType < 0 || coinType > 6)
            refused = "没有这个商品";
        else if (account.Coins[coinType] < price.CoinVal * num)
            refused = "余额不足";
        else
        {
            account.Coins[coinType] -= price.CoinVal * num;
            MoneyHandlers.Give(account, price.Srcid, (long)price.SrcNum * num);
        }
        if (sigA)
            return Json(new { result = refused == null ? "0" : "1", msg = refused ?? "购买成功",
                arr8 = new { tid = itemid.ToString(), tcount = num.ToString(), coin_type = coinType.ToString() } });
        return Json(new { status = refused == null ? "0" : "1", info = refused ?? "购买成功",
            data = new { tid = itemid.ToString(), tcount = num.ToString() } });
    }

    // sig-A arr0 1, arr7 edit type (1 login name, 2 nick, 3 head, 6 signature, 7 password hash, 8 sex), arr8 value
    // -> {arr0, arr1, result ("0" ok), msg, arr7, arr8}
    string EditUser(NameValueCollection f)
    {
        Account account = Find(f["arr1"], f["arr3"]);
        string type = f["arr7"] ?? string.Empty, value = (f["arr8"] ?? string.Empty).Trim();
        string msg = null;
        if (account == null)
            msg = "用户不存在";
        else if (value.Length == 0 || value.Length > 30)
            msg = "修改的内容不合法";
        else if (type == "1" && hall.FindAccount(value) != null)
            msg = "账号已存在";
        else if (type == "1")
        {
            hall.Accounts.Remove(account.Uname);
            account.Uname = value.ToLower();
            hall.Accounts.Add(account.Uname, account);
        }
        else if (type == "2")
            account.Nick = value;
        else if (type == "3" && byte.TryParse(value, out byte head))
            account.Head = head;
        else if (type == "6")
            account.Signature = value;
        else if (type == "7" && value.Length == 32)
            account.PwdMd5 = value.ToLower();
        else if (type == "8" && (value == "0" || value == "1"))
            account.Sex = byte.Parse(value);
        else
            msg = "修改的内容不合法";
        return Json(new { arr0 = "1", arr1 = f["arr1"], result = msg == null ? "0" : "1", msg = msg ?? "修改成功", arr7 = type, arr8 = value });
    }

    // sig-B arr7 3: arr9 coins from the bank to the bank of the account of uid arr8; arr10 the bank password's md5,
    // empty when none is set -> {status ("0" given), info, data [{after_coin (the bank left)}]}
    // sig-B arr7 6: the gifts given and taken -> {status, data [{bmoney, amoney (the bank before, after), opt (the
    // other's nick), btime}]}; sig-B arr7 5: the payments credited -> {data [{val (yuan), cval (diamonds), sp, dtime}]}
    string BankFunding(NameValueCollection f)
    {
        Account account = Find(f["arr1"], f["arr3"]);
        if (account == null)
            return Json(new { status = "1", info = "用户不存在" });
        if (f["arr7"] == "6")
            return Json(new { status = "0", data = account.BankGifts.Select(g => new { bmoney = g.before.ToString(), amoney = g.after.ToString(), opt = g.nick, btime = g.time.ToString() }).ToArray() });
        if (f["arr7"] == "5")
            return Json(new { status = "0", data = account.Payments.Select(p => new { val = p.rmb.ToString(), cval = p.diamonds.ToString(), sp = account.Sp.ToString(), dtime = p.time.ToString() }).ToArray() });
        Account to = RewardRoutes.ByUid(hall, f["arr8"]);
        long.TryParse(f["arr9"], out long coins);
        string refused = null;
        if (f["arr7"] != "3" || to == null)
            refused = "用户不存在";
        else if ((account.BankPwdMd5 ?? string.Empty) != (f["arr10"] ?? string.Empty).ToLower())
            refused = "密码错误";
        else if (coins <= 0 || coins > account.Coins[2])
            refused = "保险箱余额不足";
        if (refused != null)
            return Json(new { status = "1", info = refused });
        BankGift(account, to, -coins);
        BankGift(to, account, coins);
        return Json(new { status = "0", info = "转入成功", data = new[] { new { after_coin = account.Coins[2].ToString() } } });
    }

    // Coins into (or out of) the account's bank, kept as a gift record that names the other account.
    static void BankGift(Account account, Account other, long coins)
    {
        account.BankGifts.Add((Hall.Now, other.Nick, account.Coins[2], account.Coins[2] + coins));
        account.Coins[2] += coins;
    }

    static readonly string[] NickStart = { "快乐", "幸运", "逍遥", "无敌", "潇洒", "淡定" }, NickEnd = { "小子", "雀神", "侠客", "高手" }, NickEndGirl = { "姑娘", "美人", "仙子", "雀后" };

    // sig-A arr0 1, arr7 sex (0 girl) -> {ret [nicks no account holds]}
    string RandomNicks(NameValueCollection f)
    {
        string[] ends = f["arr7"] == "0" ? NickEndGirl : NickEnd;
        List<string> nicks = new List<string>();
        while (nicks.Count < 5)
        {
            string nick = NickStart[hall.Rand.Next(NickStart.Length)] + ends[hall.Rand.Next(ends.Length)] + hall.Rand.Next(10, 100);
            if (!nicks.Contains(nick) && !hall.Accounts.Values.Any(a => a.Nick == nick))
                nicks.Add(nick);
        }
        return Json(new { ret = nicks });
    }
}
