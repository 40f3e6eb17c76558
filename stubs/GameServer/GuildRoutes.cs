// Part of the game server stand-in: guilds (URL_GuildInfo, sig-B form with arr0 the operation): 4 the
// benefits of each guild level, 3 a guild's details (arr7 guild id; list id "0" when the asker is not of
// that guild), 7 ask to join a guild (arr7; its head decides), 11 leave one's guild.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

class GuildRoutes
{
    // level -> members it holds, share of members' recharges given back
    static readonly (int lv, int num, string bi)[] Levels = { (1, 20, "0.01"), (2, 50, "0.02"), (3, 100, "0.03"), (4, 200, "0.05") };

    class Guild
    {
        public int Id, Lv;
        public string Name, Notice;
        public List<int> Members = new List<int>();
        public List<int> Asking = new List<int>();
    }

    readonly Hall hall;
    readonly List<Guild> guilds = new List<Guild>
    {
        new Guild { Id = 1, Lv = 2, Name = "雀神会", Notice = "每晚八点包房约战" },
        new Guild { Id = 2, Lv = 1, Name = "新手之家", Notice = "新人互助" },
    };

    public GuildRoutes(Hall hall, WebServer web)
    {
        this.hall = hall;
        web.Routes["/URL_GuildInfo"] = GuildInfo;
    }

    static string Reply(string status, string info, string data)
    {
        return JsonText.Raw("status", JsonText.Text(status), "info", JsonText.Text(info), "data", data);
    }

    string GuildInfo(NameValueCollection f)
    {
        Account account = WebAccount.Of(hall, f["arr1"], f["arr3"]);
        if (account == null)
            return Reply("1", "用户不存在", "null");
        Guild mine = guilds.FirstOrDefault(g => g.Members.Contains(account.Uid));
        Guild asked = guilds.FirstOrDefault(g => g.Id.ToString() == f["arr7"]);
        switch (f["arr0"])
        {
            case "4":
                return Reply("0", string.Empty, JsonText.Array(Levels.Select(l => JsonText.Object("Lv", l.lv.ToString(), "impall", "0", "bi", l.bi, "num", l.num.ToString()))));
            case "3":
                if (asked == null)
                    return Reply("1", "公会不存在", "null");
                var level = Levels.First(l => l.lv == asked.Lv);
                return Reply("0", string.Empty, JsonText.Raw("type", JsonText.Text(mine == asked ? "1" : "0"), "list", JsonText.Object(
                    "id", mine == asked ? asked.Id.ToString() : "0", "uid", account.Uid.ToString(), "g_name", asked.Name, "impall", "0",
                    "c_time", "0", "num", asked.Members.Count.ToString(), "notice", asked.Notice, "img", string.Empty, "introduce", asked.Notice,
                    "nick", account.Nick, "jfen", "0", "head", account.Head.ToString(), "vip", "0", "headindx", "0", "sex", account.Sex.ToString(),
                    "Lv", asked.Lv.ToString(), "bi", level.bi, "sum_num", level.num.ToString())));
            case "7":
                if (asked == null)
                    return Reply("1", "公会不存在", "null");
                if (mine != null)
                    return Reply("2", "你已加入公会" + mine.Name, "null");
                if (asked.Asking.Contains(account.Uid))
                    return Reply("3", "已申请加入" + asked.Name + "，请等待会长审核", "null");
                asked.Asking.Add(account.Uid);
                return Reply("0", "已申请加入" + asked.Name, "null");
            case "11":
                if (mine == null)
                    return Reply("1", "你还没有加入公会", "null");
                mine.Members.Remove(account.Uid);
                return Reply("0", "已退出" + mine.Name, "null");
        }
        return Reply("1", "未知操作", "null");
    }
}
