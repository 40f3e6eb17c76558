// Stand-in for the game's servers: the prize exchange. URL_prizeList_app lists the prizes,
// URL_ajaxExchangePrize_app exchanges one for the account's exchange cards (coin5), refused when it
// holds too few; URL_FillInfo tells whether the player's details are there for a delivery. Phone credit
// (bag item 31) goes to a phone number (URl_hfDh) in the amounts /game/hf/gethfinfo.php lists. A prize's
// picture (URL_Prize_texture) is a picture of its name; the prizes are on the exchange screen's first tab (tag 1).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

class PrizeRoutes
{
    class Prize
    {
        public int Pid, Price, Sum, Stock, Out, Item, ItemNum;
        public string Name, Desc, AddrType;
    }

    // addrtype 0 = credited at once (sum tickets to coin2, ItemNum of the bag item Item), 3 = sent to an address
    readonly List<Prize> prizes = new List<Prize>
    {
        new Prize { Pid = 1, Name = "奖券x10", Price = 5, Sum = 10, Stock = 1000, Desc = "5乐卡兑换10奖券", AddrType = "0" },
        new Prize { Pid = 2, Name = "话费10元", Price = 100, Sum = 0, Stock = 100, Desc = "100乐卡兑换10元话费", AddrType = "3" },
        new Prize { Pid = 3, Name = "话费5元", Price = 5, Item = 31, ItemNum = 5, Stock = 100, Desc = "5乐卡兑换5元话费", AddrType = "0" },
    };
    static readonly string[] PhoneCredits = { "5", "10", "30", "50" };
    readonly Hall hall;

    public PrizeRoutes(Hall hall, WebServer web)
    {
        this.hall = hall;
        web.Routes["/URL_prizeList_app"] = List;
        web.Routes["/URL_ajaxExchangePrize_app"] = Exchange;
        web.Routes["/URL_FillInfo"] = f => RewardRoutes.ByUid(hall, f["uid"]) != null && RewardRoutes.ByUid(hall, f["uid"]).Nick.Length > 0 ? "0" : "1";
        web.Routes["/URl_hfDh"] = PhoneCredit;
        web.Routes["/game/hf/gethfinfo.php"] = f => RewardRoutes.Json(PhoneCredits);
        foreach (Prize p in prizes)
            web.Files["/URL_Prize_texture/" + PType(p) + "/" + p.Pid + "_125x125_1.png"] = Pictures.Png(p.Name);
    }

    static string PType(Prize p)
    {
        return p.AddrType == "0" ? "1" : "2";
    }

    // uid, pwdmd5, sp -> {status, info, data{totalCount, data[prizeListData]}}
    string List(NameValueCollection f)
    {
        var data = prizes.Select(p => new
        {
            pid = p.Pid.ToString(), pname = p.Name, ptype = PType(p), pcoint = "5", val = p.Price.ToString(), sum = p.Sum.ToString(),
            outnum = (p.Stock - p.Out).ToString(), uptime = Hall.Now.ToString(), str = p.Desc, addrtype = p.AddrType, tag = "1", vip = "0",
        }).ToArray();
        return RewardRoutes.Json(new { status = "0", info = string.Empty, data = new { totalCount = data.Length.ToString(), data } });
    }

    // uid, pwdmd5, pid, type 1 [, uname, telephone, addr, code] -> {status, info, data{dhk (cards left), prizePo{...}}}
    string Exchange(NameValueCollection f)
    {
        Account account = RewardRoutes.ByUid(hall, f["uid"]);
        Prize prize = prizes.FirstOrDefault(p => p.Pid.ToString() == f["pid"]);
        if (account == null || prize == null)
            return RewardRoutes.Json(new { status = "1", info = "奖品不存在" });
        if (account.Coins[5] < prize.Price)
            return RewardRoutes.Json(new { status = "2", info = "乐卡不足" });
        if (prize.Out >= prize.Stock)
            return RewardRoutes.Json(new { status = "3", info = "奖品已兑完" });
        account.Coins[5] -= prize.Price;
        account.Coins[2] += prize.Sum;
        if (prize.Item > 0)
            account.Give(prize.Item, prize.ItemNum);
        prize.Out++;
        return RewardRoutes.Json(new
        {
            status = "0",
            info = string.Empty,
            data = new
            {
                dhk = account.Coins[5].ToString(),
                prizePo = new { pid = prize.Pid.ToString(), pname = prize.Name, ptype = "1", val = prize.Price.ToString(), sum = prize.Sum.ToString(),
                    outnum = (prize.Stock - prize.Out).ToString(), uptime = Hall.Now.ToString(), str = "兑换成功：" + prize.Name, addrtype = prize.AddrType },
            },
        });
    }

    // uid, gameid, vgameid, sp, mach, type, imei, num (yuan), phone, ckey, vcode -> {status, info}: num of the
    // phone credit in the bag (item 31) is sent to the phone
    string PhoneCredit(NameValueCollection f)
    {
        Account account = RewardRoutes.ByUid(hall, f["uid"]);
        int num;
        int.TryParse(f["num"], out num);
        string ckey = MessageDate.JalrevexPwdMd5(f["uid"] + f["gameid"] + f["vgameid"] + f["sp"] + f["mach"] + f["type"] + f["imei"] + f["num"] + f["phone"]);
        if (account == null || ckey != f["ckey"])
            return RewardRoutes.Json(new { status = "1", info = "校验失败" });
        if (!account.Take(31, num))
            return RewardRoutes.Json(new { status = "2", info = "话费不足" });
        Console.WriteLine("phone credit " + num + " to " + f["phone"]);
        return RewardRoutes.Json(new { status = "0", info = num + "元话费已充值到" + f["phone"] });
    }
}
