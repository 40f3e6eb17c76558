// Stand-in for the game's servers: the web calls of the hall's rewards and ranks: login reward and
// daily sign-in (login_reward, signin_reward, URl_signin_new), ranks (URL_Rank_new,
// Url_Rongjilv). sig-B requests carry arr1 uid, sig-A requests arr0 op, arr1 uid.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Text.Json;

class RewardRoutes
{
    // Sign-in rewards: from the day of the streak on, each sign-in gives coin of the coin type (1 = coin0).
    static readonly (int day, int coin, int type)[] SignInRewards = { (1, 500, 1), (2, 800, 1), (3, 1000, 1), (5, 1500, 1), (7, 2000, 1), (15, 3000, 1) };
    static readonly string[] SignInRules = { "每天签到可领取金豆", "连续签到天数越多奖励越多", "断签后连续天数从1算起" };
    // Login reward items: item id -> count, given once a day (100 is charm, coin3).
    static readonly Dictionary<int, int> LoginRewardItems = new Dictionary<int, int> { [100] = 1, [101] = 1, [103] = 2, [104] = 2 };

    readonly Hall hall;
    readonly Dictionary<int, DateTime> loginRewardDay = new Dictionary<int, DateTime>();
    readonly Dictionary<int, List<DateTime>> signIns = new Dictionary<int, List<DateTime>>();

    public RewardRoutes(Hall hall, WebServer web)
    {
        this.hall = hall;
        web.Routes["/login_reward"] = LoginReward;
        web.Routes["/signin_reward"] = SignInReward;
        web.Routes["/URl_signin_new"] = SignInXml;
        web.Routes["/URL_Rank_new"] = Rank;
        web.Routes["/Url_Rongjilv"] = Honours;
    }

    public static Account ByUid(Hall hall, string uid)
    {
        return hall.Accounts.Values.FirstOrDefault(a => a.Uid.ToString() == uid);
    }

    public static string Json(object value)
    {
        return JsonSerializer.Serialize(value, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
    }

    // sig-B -> {status, data{seven_day_reward_msg, login_reward{toolsN}}}; the items go into the bag once a day
    string LoginReward(NameValueCollection f)
    {
        Account account = ByUid(hall, f["arr1"]);
        DateTime day;
        if (account == null || loginRewardDay.TryGetValue(account.Uid, out day) && day == DateTime.Today)
            return Json(new { status = "1", info = "今日已领取" });
        loginRewardDay[account.Uid] = DateTime.Today;
        foreach (var item in LoginRewardItems)
        {
            if (item.Key == 100)
            {
                account.Coins[3] += item.Value;
                continue;
            }
            int n;
            account.Items.TryGetValue(item.Key, out n);
            account.Items[item.Key] = n + item.Value;
        }
        return Json(new
        {
            status = "0",
            data = new
            {
                seven_day_reward_msg = "已连续登录" + account.LoginDays + "天",
                login_reward = new { tools100 = LoginRewardItems[100].ToString(), tools101 = LoginRewardItems[101].ToString(), tools103 = LoginRewardItems[103].ToString(), tools104 = LoginRewardItems[104].ToString() },
            },
        });
    }

    // sig-B + arr7 1 (state) / 2 (sign in today, arr8 1) -> {status, data{month_day[], continue_day, month_day_len, reward}}
    string SignInReward(NameValueCollection f)
    {
        Account account = ByUid(hall, f["arr1"]);
        if (account == null)
            return Json(new { status = "1", info = "用户不存在" });
        List<DateTime> days;
        if (!signIns.TryGetValue(account.Uid, out days))
            signIns[account.Uid] = days = new List<DateTime>();
        int reward = 0;
        if (f["arr7"] == "2")
        {
            if (days.Contains(DateTime.Today))
                return Json(new { status = "2", info = "今日已签到" });
            days.Add(DateTime.Today);
            var row = SignInRewards.Last(r => r.day <= Streak(days));
            reward = row.coin;
            account.Coins[row.type - 1] += reward;
        }
        string[] month = days.Where(d => d.Year == DateTime.Today.Year && d.Month == DateTime.Today.Month).Select(d => d.Day.ToString()).ToArray();
        return Json(new
        {
            status = "0",
            data = new { month_day = month, continue_day = Streak(days).ToString(), month_day_len = month.Length.ToString(), reward = reward.ToString() },
        });
    }

    // Days signed in a row up to today (or yesterday, when today is not signed yet).
    static int Streak(List<DateTime> days)
    {
        DateTime d = days.Contains(DateTime.Today) ? DateTime.Today : DateTime.Today.AddDays(-1);
        int n = 0;
        while (days.Contains(d.AddDays(-n)))
            n++;
        return n;
    }

    // GET -> <root><rule><r str/></rule><reward><r day coin type/></reward></root>
    string SignInXml(NameValueCollection f)
    {
        StringBuilder sb = new StringBuilder("<root><rule>");
        foreach (string rule in SignInRules)
            sb.Append("<r str=\"").Append(rule).Append("\"/>");
        sb.Append("</rule><reward>");
        foreach (var r in SignInRewards)
            sb.Append("<r day=\"" + r.day + "\" coin=\"" + r.coin + "\" type=\"" + r.type + "\"/>");
        return sb.Append("</reward></root>").ToString();
    }

    // sig-B + arr0 1 coins (coin0 + bank) / 2 diamonds (coin1) / 3 charm (coin3)
    // -> {status, info, data{user_rowno, list[{uid, nick, str}], type}}
    string Rank(NameValueCollection f)
    {
        string type = f["arr0"] ?? "1";
        Func<Account, long> value = type == "1" ? a => a.Coins[0] + a.Coins[6] : type == "2" ? a => a.Coins[1] : a => a.Coins[3];
        List<Account> ranked = hall.Accounts.Values.OrderByDescending(value).ThenBy(a => a.Uid).ToList();
        int row = ranked.FindIndex(a => a.Uid.ToString() == f["arr1"]) + 1;
        return Json(new
        {
            status = "0",
            info = string.Empty,
            data = new
            {
                user_rowno = row.ToString(),
                list = ranked.Take(50).Select(a => new { uid = a.Uid.ToString(), nick = a.Nick, str = value(a).ToString() }).ToArray(),
                type,
            },
        });
    }

    // uid -> {data[Rongyu{bg_time, bs_endt, rank_points, rank_honor, rank_reward_hf, rank_reward_jq}]}: the account's match
    // rounds, their start and end, its points, its place, its prizes (phone credit: none; coins)
    string Honours(NameValueCollection f)
    {
        Account account = ByUid(hall, f["uid"]);
        if (account == null)
            return Json(new { data = new object[0] });
        return Json(new
        {
            data = account.Honours.Select(h => new
            {
                bg_time = h.begin.ToString(),
                bs_endt = h.end.ToString(),
                rank_points = h.score.ToString(),
                rank_honor = "第" + h.place + "名",
                rank_reward_hf = "0",
                rank_reward_jq = h.prize.ToString(),
            }).ToArray(),
        });
    }
}
