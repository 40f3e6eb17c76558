// Part of the game server stand-in: the hall's activities, ads and recommendations. Active_adsUrl_new
// (?arr0 uid ... &_type) answers the home banner (_type 0: the first activity with a link) or the activity
// list (_type 1); URL_TuijianDIZ the hall's buttons (button_type 0 recommended game, 1 one-yuan offer,
// 2 exchange, 3 red packets, 7 ranks; -1 all); URL_GameXml the hall's game list (arr1 this game, listed
// first, with the players online). Their pictures are served beside them, and the hall's logo (LogoResPath).
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

class AdsRoutes
{
    // id "0" opens the daily sign-in, "-1" the god of wealth; the others open their link
    static readonly (string id, string title, string describes, string path)[] Activities =
    {
        ("2", "首充礼包", "首次充值送双倍金豆", "URL_InputMoney"),
        ("0", "每日签到", "连续签到奖励越来越多", ""),
        ("-1", "拜财神", "拜一拜财神，金豆送不停", ""),
    };
    static readonly (string type, string name, string visable)[] Buttons =
    {
        ("0", "推荐游戏", "Y"), ("1", "一元购", "Y"), ("2", "兑换", "Y"), ("3", "红包", "Y"), ("7", "排行榜", "Y"),
    };
    static readonly (int id, string name)[] Games = { (20, "麻将"), (21, "斗地主"), (22, "象棋"), (23, "五子棋") };

    readonly Hall hall;

    public AdsRoutes(Hall hall, WebServer web)
    {
        this.hall = hall;
        web.Routes["/Active_adsUrl_new"] = Ads;
        web.Routes["/URL_TuijianDIZ"] = Recommended;
        web.Routes["/URL_GameXml"] = GameList;
        foreach (var a in Activities)
            web.Files["/ads/" + a.id + ".png"] = Pictures.Png(a.title);
        foreach (var b in Buttons)
            web.Files["/URL_GameIco/button" + b.type + ".png"] = Pictures.Png(b.name);
        foreach (var g in Games)
            web.Files["/URL_GameIco/" + g.id + ".png"] = Pictures.Png(g.name);
        web.Files["/Public/Images/Game"] = Pictures.Png("游戏大厅");
        web.Files["/LogoResPath"] = Pictures.Png("标志");
    }

    string Link(string path)
    {
        return path.Length == 0 ? string.Empty : hall.Settings.HttpRoot + path;
    }

    // _type 0 -> {status, info, data{img, url, action_flag, duijiang_flag}}; 1 -> {status, info, data{list[...]}}
    string Ads(NameValueCollection f)
    {
        string root = hall.Settings.HttpRoot;
        if (f["_type"] == "0")
        {
            var first = Activities.First(a => a.path.Length > 0);
            return JsonText.Raw("status", JsonText.Text("0"), "info", JsonText.Text(string.Empty), "data", JsonText.Object(
                "img", root + "ads/" + first.id + ".png", "url", Link(first.path), "action_flag", "0", "duijiang_flag", "0"));
        }
        string start = (Hall.Now - Hall.Now % 86400).ToString(), end = (Hall.Now - Hall.Now % 86400 + 30 * 86400).ToString();
        IEnumerable<string> list = Activities.Select(a => JsonText.Object("id", a.id, "title", a.title, "describes", a.describes,
            "img", root + "ads/" + a.id + ".png", "url", Link(a.path), "stime", start, "etime", end, "bname", "查看详情"));
        return JsonText.Raw("status", JsonText.Text("0"), "info", JsonText.Text(string.Empty), "data", JsonText.Raw(
            "list", JsonText.Array(list), "action_flag", JsonText.Text("0"), "duijiang_flag", JsonText.Text("0")));
    }

    // game_id, type, button_type -> {status, info, data[{name, pic, link, visable, fexe, act, button_type}]}
    string Recommended(NameValueCollection f)
    {
        string which = f["button_type"] ?? "-1";
        IEnumerable<string> data = Buttons.Where(b => which == "-1" || b.type == which).Select(b => JsonText.Object("name", b.name,
            "pic", hall.Settings.HttpRoot + "URL_GameIco/button" + b.type + ".png", "link", string.Empty, "visable", b.visable,
            "fexe", string.Empty, "act", string.Empty, "button_type", b.type));
        return JsonText.Raw("status", JsonText.Text("0"), "info", JsonText.Text(string.Empty), "data", JsonText.Array(data));
    }

    // ?arr0&arr1 game id&arr2 -> {Gamelist[{id, name, ico, num, state}]}
    string GameList(NameValueCollection f)
    {
        IEnumerable<string> games = Games.OrderBy(g => g.id.ToString() != f["arr1"]).Select(g => JsonText.Raw("id", JsonText.Text(g.id.ToString()),
            "name", JsonText.Text(g.name), "ico", JsonText.Text(g.id + ".png"), "num", (g.id.ToString() == f["arr1"] ? hall.GameSessions.Count(s => s.Account != null) : 0).ToString(), "state", JsonText.Text("1")));
        return JsonText.Raw("Gamelist", JsonText.Array(games));
    }
}
