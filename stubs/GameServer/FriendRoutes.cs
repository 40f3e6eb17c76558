// Stand-in for the game's servers: friends, the mailbox and gifts. A friend request (URL_Friend op 2,
// URL_lbs_game_1_new arr0 2) is a mail of type 3 to the other player, who accepts or refuses it from
// the mailbox (URL_lbs_game_1_new arr0 3); an item given (Url_tool_send) leaves the giver's bag as a
// mail of type 1 that lands in the other's bag when taken (Url_tool_revice). A mail is pushed to its receiver
// when online (PushServer.SendMail).
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

class FriendRoutes
{
    class Mail
    {
        public int Autoid, To, From, Toolid, Num, Time;
        public string Type, Text;
        public bool Read;
    }

    readonly Hall hall;
    readonly PushServer push;
    readonly Dictionary<int, HashSet<int>> friends = new Dictionary<int, HashSet<int>>();
    readonly List<Mail> mails = new List<Mail>();
    int nextAutoid = 1;

    public FriendRoutes(Hall hall, WebServer web, PushServer push)
    {
        this.hall = hall;
        this.push = push;
        web.Routes["/URL_lbs_game_1_new"] = Lbs;
        web.Routes["/URL_Friend"] = Friend;
        web.Routes["/URL_Tool_gift_list"] = GiftList;
        web.Routes["/Url_tool_revice"] = Receive;
        web.Routes["/Url_tool_msg"] = MailOper;
        web.Routes["/Url_tool_send"] = Send;
        web.Routes["/URL_Lbs"] = Lbs5;
    }

    HashSet<int> FriendsOf(int uid)
    {
        HashSet<int> set;
        if (!friends.TryGetValue(uid, out set))
            friends[uid] = set = new HashSet<int>();
        return set;
    }

    Account ByUid(int uid)
    {
        return RewardRoutes.ByUid(hall, uid.ToString());
    }

    static int Int(string s)
    {
        int n;
        int.TryParse(s, out n);
        return n;
    }

    // Asks the other player to be friends: null when done, else why not.
    string Request(Account account, Account other)
    {
        if (other == null)
            return "用户不存在";
        if (other == account)
            return "不能加自己为好友";
        if (FriendsOf(account.Uid).Contains(other.Uid))
            return "已经是好友";
        if (!mails.Any(m => m.Type == "3" && m.From == account.Uid && m.To == other.Uid))
            Post(new Mail { Autoid = nextAutoid++, To = other.Uid, From = account.Uid, Type = "3", Time = Hall.Now, Text = account.Nick + "请求加您为好友" });
        return null;
    }

    // sig-B + arr0 1 (friends, arr8 gameid) -> MyFriendJson_New; 2 (ask arr7 uid) -> Gift_new;
    // 3 (answer the request arr10 from arr7: arr9 1 accept / 2 refuse) -> tool_sendJson; 6 (a player's record, arr7 uid)
    // -> GetuersInfo_json; 8 (arr9 1, coins paid through Lakala to collect) -> Money_leka_Json
    string Lbs(NameValueCollection f)
    {
        Account account = RewardRoutes.ByUid(hall, f["arr1"]);
        if (account == null)
            return RewardRoutes.Json(new { status = "1", info = "用户不存在" });
        switch (f["arr0"])
        {
            case "1":
                var list = FriendsOf(account.Uid).Select(ByUid).Where(a => a != null).Select(a => new
                {
                    uid = a.Uid.ToString(), sex = a.Sex.ToString(), nick = a.Nick, head = a.Head.ToString(), headindx = "0", coin1 = a.Coins[0].ToString(),
                    gname = a.GameSession != null ? "麻将" : string.Empty, read = "0", msg = string.Empty,
                }).ToArray();
                return RewardRoutes.Json(new { status = "0", info = string.Empty, data = new { count = list.Length.ToString(), jsonarr = list } });
            case "2":
                string why = Request(account, ByUid(Int(f["arr7"])));
                return RewardRoutes.Json(new { status = why == null ? "0" : "1", info = why ?? string.Empty, data = new object[0] });
            case "3":
                Mail mail = mails.FirstOrDefault(m => m.Autoid == Int(f["arr10"]) && m.To == account.Uid && m.Type == "3");
                if (mail == null)
                    return RewardRoutes.Json(new { status = "1", info = "请求不存在", data = new string[0] });
                mails.Remove(mail);
                if (f["arr9"] == "1")
                {
                    FriendsOf(account.Uid).Add(mail.From);
                    FriendsOf(mail.From).Add(account.Uid);
                }
                return RewardRoutes.Json(new { status = "0", info = string.Empty, data = new string[0] });
            case "6":
                Account other = ByUid(Int(f["arr7"]));
                if (other == null)
                    return RewardRoutes.Json(new { status = "1", info = "用户不存在" });
                return RewardRoutes.Json(new { status = "0", info = string.Empty, data = UserInfo(other) });
            case "8":
                // Coins paid through a Lakala terminal that wait to be collected: payments are answered unpaid, so none.
                return RewardRoutes.Json(new { status = "0", info = string.Empty, data = new { opt = "0", info = string.Empty } });
        }
        return null;
    }

    // A player's record as GameWWW.UesinfoJson reads it (coin1 = coins, coin2 = diamonds, jfen = charm, dhk = exchange
    // cards, integral = score, stool3..8 = the gifts 103..108 received).
    static Dictionary<string, string> UserInfo(Account a)
    {
        Dictionary<string, string> d = new Dictionary<string, string>
        {
            ["uid"] = a.Uid.ToString(), ["uname"] = a.Uname, ["nick"] = a.Nick, ["sp"] = a.Sp.ToString(), ["sex"] = a.Sex.ToString(),
            ["credit"] = a.Coins[6].ToString(), ["coin1"] = a.Coins[0].ToString(), ["coin2"] = a.Coins[1].ToString(), ["jfen"] = a.Coins[3].ToString(),
            ["dhk"] = a.Coins[5].ToString(), ["uinfo"] = a.Signature, ["viplv"] = "0", ["usecar"] = a.CarId.ToString(), ["HeadImgName"] = a.Head.ToString(),
            ["gname"] = a.GameSession != null ? "麻将" : string.Empty, ["gwin"] = a.GameWin.ToString(), ["glose"] = a.GameLose.ToString(),
            ["integral"] = a.Score.ToString(), ["unionName"] = string.Empty, ["unionId"] = "0",
        };
        for (int item = 103; item <= 108; item++)
        {
            int n;
            a.RecItems.TryGetValue(item, out n);
            d["stool" + (item - 100)] = n.ToString();
        }
        return d;
    }

    static object Uinfo(Account a)
    {
        return new
        {
            uid = a.Uid.ToString(), uname = a.Uname, nick = a.Nick, sp = a.Sp.ToString(), game = "0", logind = a.LoginDays.ToString(), sex = a.Sex.ToString(),
            head = a.Head.ToString(), credit = "0", coin1 = a.Coins[0].ToString(), coin2 = a.Coins[6].ToString(), money = "0", dsk = "0", jfen = a.Score.ToString(),
            dhk = a.Coins[5].ToString(), telphone = a.Phone.ToString(), referrer = "0", impstate = "0", caoshen = "0", gm = "0", fhao = "0", headindx = "0",
            uinfo = a.Signature, utiger = "0", viplv = "0",
        };
    }

    // sig-A op 1 (friends) -> jdUinfo; 2 (ask arr7) / 3 (delete arr7) -> {arr0, arr1, result, msg}; 6 (find arr7) -> jdUidinfor
    string Friend(NameValueCollection f)
    {
        Account account = RewardRoutes.ByUid(hall, f["arr1"]);
        string op = f["arr0"];
        if (account == null)
            return RewardRoutes.Json(new { arr0 = op, arr1 = f["arr1"], result = "1", msg = "用户不存在" });
        Account other = ByUid(Int(f["arr7"]));
        switch (op)
        {
            case "1":
                object[] list = FriendsOf(account.Uid).Select(ByUid).Where(a => a != null).Select(Uinfo).ToArray();
                return RewardRoutes.Json(new { arr0 = op, arr1 = f["arr1"], result = "0", msg = string.Empty, arr7 = string.Empty, arr8 = new { count = list.Length.ToString(), jsonarr = list } });
            case "2":
                string why = Request(account, other);
                return RewardRoutes.Json(new { arr0 = op, arr1 = f["arr1"], result = why == null ? "0" : "1", msg = why ?? "好友请求已发送" });
            case "3":
                if (other == null || !FriendsOf(account.Uid).Remove(other.Uid))
                    return RewardRoutes.Json(new { arr0 = op, arr1 = f["arr1"], result = "1", msg = "不是好友" });
                FriendsOf(other.Uid).Remove(account.Uid);
                return RewardRoutes.Json(new { arr0 = op, arr1 = f["arr1"], result = "0", msg = "已删除好友" });
            case "6":
                if (other == null)
                    return RewardRoutes.Json(new { arr0 = op, arr1 = f["arr1"], result = "1", msg = "用户不存在", arr7 = f["arr7"] });
                return RewardRoutes.Json(new { arr0 = op, arr1 = f["arr1"], result = "0", msg = string.Empty, arr7 = f["arr7"], arr8 = new[] { Uinfo(other) } });
        }
        return null;
    }

    // sig-B -> Gift_new: the player's mail, newest first
    string GiftList(NameValueCollection f)
    {
        int uid = Int(f["arr1"]);
        var data = mails.Where(m => m.To == uid).OrderByDescending(m => m.Autoid).Select(m => new
        {
            autoid = m.Autoid.ToString(), senduserid = m.From.ToString(), toolid = m.Toolid.ToString(), num = m.Num.ToString(), sendt = m.Time.ToString(),
            str = m.Text, ml = "0", fy = "0", type = m.Type, nick = ByUid(m.From) != null ? ByUid(m.From).Nick : string.Empty, state = false,
            is_read = m.Read ? "1" : "0", readstate = m.Read ? "1" : "0",
        }).ToArray();
        return RewardRoutes.Json(new { status = "0", info = string.Empty, data });
    }

    // sig-B + arr7 autoid, arr8 item -> tool_sendJson: the gift goes into the bag
    string Receive(NameValueCollection f)
    {
        Account account = RewardRoutes.ByUid(hall, f["arr1"]);
        Mail mail = mails.FirstOrDefault(m => account != null && m.To == account.Uid && m.Autoid == Int(f["arr7"]) && m.Type == "1");
        if (mail == null)
            return RewardRoutes.Json(new { status = "1", info = "礼物不存在", data = new string[0] });
        mails.Remove(mail);
        int n;
        account.Items.TryGetValue(mail.Toolid, out n);
        account.Items[mail.Toolid] = n + mail.Num;
        return RewardRoutes.Json(new { status = "0", info = string.Empty, data = new string[0] });
    }

    // sig-B + arr7 1 (read) / 2 (delete), arr8 autoids (comma list) -> tool_sendJson
    string MailOper(NameValueCollection f)
    {
        int uid = Int(f["arr1"]);
        HashSet<int> ids = new HashSet<int>((f["arr8"] ?? string.Empty).Split(',').Select(Int));
        List<Mail> mine = mails.Where(m => m.To == uid && ids.Contains(m.Autoid)).ToList();
        foreach (Mail m in mine)
        {
            if (f["arr7"] == "2")
                mails.Remove(m);
            else
                m.Read = true;
        }
        return RewardRoutes.Json(new { status = mine.Count > 0 ? "0" : "1", info = string.Empty, data = mine.Select(m => m.Autoid.ToString()).ToArray() });
    }

    // sig-B + arr7 uid, arr8 item, arr9 count, arr10 type -> tool_sendJson: the items leave the giver's bag as a mail
    string Send(NameValueCollection f)
    {
        Account account = RewardRoutes.ByUid(hall, f["arr1"]);
        Account other = ByUid(Int(f["arr7"]));
        int item = Int(f["arr8"]), num = Int(f["arr9"]);
        if (account == null || other == null || !account.Take(item, num))
            return RewardRoutes.Json(new { status = "1", info = "赠送失败", data = new string[0] });
        Gift(account, other, item, num, account.Nick + "赠送给您的礼物");
        return RewardRoutes.Json(new { status = "0", info = string.Empty, data = new string[0] });
    }

    // sig-A op 5 + arr7 uid, arr8 the gift's text fields joined by "υσξ" (the fifth is the words), arr9 item
    // -> {arr0, arr1, result, msg, arr7, arr8{tid, sms, stime}}: one of the item leaves the giver's bag as a mail
    string Lbs5(NameValueCollection f)
    {
        if (f["arr0"] != "5")
            return null;
        Account account = RewardRoutes.ByUid(hall, f["arr1"]);
        Account other = ByUid(Int(f["arr7"]));
        int item = Int(f["arr9"]);
        if (account == null || other == null || !account.Take(item, 1))
            return RewardRoutes.Json(new { arr0 = "5", arr1 = f["arr1"], result = "1", msg = "赠送失败" });
        int time = Gift(account, other, item, 1, GiftWords(account, f["arr8"]));
        return RewardRoutes.Json(new { arr0 = "5", arr1 = f["arr1"], result = "0", msg = string.Empty, arr7 = f["arr7"],
            arr8 = new { tid = item.ToString(), sms = f["arr8"] ?? string.Empty, stime = time.ToString() } });
    }

    // The words of a gift's text fields joined by "υσξ" (the fifth), else the plain words.
    public static string GiftWords(Account from, string sms)
    {
        string[] fields = (sms ?? string.Empty).Split("υσξ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
        return fields.Length > 4 ? fields[4] : from.Nick + "赠送给您的礼物";
    }

    // The items go to the other player's mailbox as a gift; returns its time.
    public int Gift(Account from, Account to, int item, int num, string text)
    {
        int now = Hall.Now;
        Post(new Mail { Autoid = nextAutoid++, To = to.Uid, From = from.Uid, Toolid = item, Num = num, Type = "1", Time = now, Text = text });
        return now;
    }

    // The mail lands in the receiver's mailbox and is pushed to it (status 7) when it is online.
    void Post(Mail mail)
    {
        mails.Add(mail);
        push.SendMail(mail.To, mail.Autoid.ToString(), mail.Text);
    }
}
