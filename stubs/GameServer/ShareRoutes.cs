// Part of the game server stand-in: share and invite rewards. invitePrize_app_new records a share that the
// phone's share service reports back (type 1 WeChat with fx_type is_py to a friend or is_kj to the moments,
// 2 moments, 3 QQ friend, 4 QQ zone, 5 Weibo) and gives the share prize once a day; a share to a friend is
// an invitation. URl_canInvite_app lists the milestones of shares (type 1) or invitations (type 0),
// get_invite_achievement gives a reached milestone's prize once, URl_LingQjl answers 0 while today's share
// prize is still there, get_invite_Erwm is the QR code of the game's download link for an sp.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

class ShareRoutes
{
    const long SharePrize = 200;
    static readonly (int time, long coin)[] ShareSteps = { (1, 500), (3, 1000), (5, 2000), (10, 5000) };
    static readonly (int time, long coin)[] InviteSteps = { (1, 1000), (3, 3000), (5, 5000), (10, 10000) };

    class Shares
    {
        public int Count, Invites;
        public DateTime PrizeDay;
        public HashSet<(int type, int time)> Taken = new HashSet<(int, int)>();
    }

    readonly Hall hall;
    readonly WebServer web;
    readonly Dictionary<int, Shares> shares = new Dictionary<int, Shares>();

    public ShareRoutes(Hall hall, WebServer web)
    {
        this.hall = hall;
        this.web = web;
        web.Routes["/invitePrize_app_new"] = Shared;
        web.Routes["/URl_canInvite_app"] = Steps;
        web.Routes["/get_invite_achievement"] = TakeStep;
        web.Routes["/URl_LingQjl"] = PrizeLeft;
        web.Routes["/get_invite_Erwm"] = QrCode;
    }

    Shares Of(Account account)
    {
        Shares s;
        if (!shares.TryGetValue(account.Uid, out s))
            shares[account.Uid] = s = new Shares();
        return s;
    }

    static string Reply(string status, string info, long coin)
    {
        return JsonText.Raw("status", JsonText.Text(status), "info", JsonText.Text(info), "data", JsonText.Object("coin", coin.ToString()));
    }

    // uid, pwdmd5, type[, fx_type] -> {status, info, data{coin}}
    string Shared(NameValueCollection f)
    {
        Account account = WebAccount.Of(hall, f["uid"], f["pwdmd5"]);
        if (account == null)
            return Reply("1", "用户不存在", 0);
        Shares s = Of(account);
        s.Count++;
        if (f["type"] == "1" && f["fx_type"] == "is_py" || f["type"] == "3")
            s.Invites++;
        if (s.PrizeDay == DateTime.Today)
            return Reply("2", "今日分享奖励已领取", 0);
        s.PrizeDay = DateTime.Today;
        account.Coins[0] += SharePrize;
        return Reply("0", "分享成功，金豆+", SharePrize);
    }

    // uid -> 0 while today's share prize is there, else 1
    string PrizeLeft(NameValueCollection f)
    {
        Account account = RewardRoutes.ByUid(hall, f["uid"]);
        return account != null && Of(account).PrizeDay != DateTime.Today ? "0" : "1";
    }

    // uid, pwdmd5, type -> {status, info, data{leiji_data[{time, coin, coin_str, state 1 taken}], user_info{utime, sutime}, time, coin}}
    string Steps(NameValueCollection f)
    {
        Account account = WebAccount.Of(hall, f["uid"], f["pwdmd5"]);
        if (account == null)
            return Reply("1", "用户不存在", 0);
        Shares s = Of(account);
        int type = f["type"] == "1" ? 1 : 0;
        string count = (type == 1 ? s.Count : s.Invites).ToString();
        var steps = (type == 1 ? ShareSteps : InviteSteps).Select(st => JsonText.Object("time", st.time.ToString(), "coin", st.coin.ToString(),
            "coin_str", st.coin + "金豆", "state", s.Taken.Contains((type, st.time)) ? "1" : "0"));
        return JsonText.Raw("status", JsonText.Text("0"), "info", JsonText.Text(string.Empty), "data", JsonText.Raw(
            "leiji_data", JsonText.Array(steps), "user_info", JsonText.Object("utime", count, "sutime", count),
            "time", JsonText.Text("1"), "coin", JsonText.Text(SharePrize.ToString())));
    }

    // uid, pwdmd5, type, time -> {status, info, data{coin}}: a milestone reached and not taken yet
    string TakeStep(NameValueCollection f)
    {
        Account account = WebAccount.Of(hall, f["uid"], f["pwdmd5"]);
        if (account == null)
            return Reply("1", "用户不存在", 0);
        Shares s = Of(account);
        int type = f["type"] == "1" ? 1 : 0, time = int.Parse(f["time"] ?? "0");
        var step = (type == 1 ? ShareSteps : InviteSteps).FirstOrDefault(st => st.time == time);
        if (step.time == 0 || (type == 1 ? s.Count : s.Invites) < time)
            return Reply("2", "还未达成", 0);
        if (!s.Taken.Add((type, time)))
            return Reply("3", "奖励已领取", 0);
        account.Coins[0] += step.coin;
        return Reply("0", "领取成功，金豆+", step.coin);
    }

    // ?sp -> PNG: the QR code of the download link for the sp, served as a file
    string QrCode(NameValueCollection f)
    {
        web.Files["/get_invite_Erwm"] = Pictures.Png(DownloadLink(hall, f["sp"]));
        return null;
    }

    // The game's download link for an sp.
    public static string DownloadLink(Hall hall, string sp)
    {
        return hall.Settings.HttpRoot + "URL_UpdateVer?sp=" + sp;
    }
}
