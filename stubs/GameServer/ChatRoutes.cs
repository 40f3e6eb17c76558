// Part of the game server stand-in: the web calls of chat: private messages (URL_Friend ops 4 read,
// 5 send, 10 delete; the other ops go to the route registered before) and voice files (URL_UpLoadYuYin,
// served back at /voice/<n>).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;

class ChatRoutes
{
    readonly Hall hall;
    readonly WebServer web;
    readonly PushServer push;
    int voiceCount;

    public ChatRoutes(Hall hall, WebServer web, PushServer push)
    {
        this.hall = hall;
        this.web = web;
        this.push = push;
        Func<NameValueCollection, string> before;
        web.Routes.TryGetValue("/URL_Friend", out before);
        web.Routes["/URL_Friend"] = f => f["arr0"] == "4" || f["arr0"] == "5" || f["arr0"] == "10" ? Friend(f) : before == null ? null : before(f);
        web.Routes["/URL_UpLoadYuYin"] = UpLoadVoice;
    }

    // The account of a call signed arr0..arr6: op, uid, sp, pwdMd5, platform, time, md5 of the six; else null.
    public static Account SignedA(Hall hall, NameValueCollection f)
    {
        Account account = hall.Accounts.Values.FirstOrDefault(a => a.Uid.ToString() == f["arr1"]);
        string skey = MessageDate.JalrevexPwdMd5(f["arr0"] + f["arr1"] + f["arr2"] + f["arr3"] + f["arr4"] + f["arr5"]);
        return account != null && account.PwdMd5 == (f["arr3"] ?? "").ToLower() && skey == f["arr6"] ? account : null;
    }

    // -> {arr0, arr1, result ("0" done), msg, arr7, arr8}: op 4 arr8 = {count, jsonarr[message]} (then read),
    // op 5 arr8 = {stime} (pushed to the receiver), op 10 none (deletes the message from arr7 sent at time arr8)
    string Friend(NameValueCollection f)
    {
        Account me = SignedA(hall, f);
        string op = f["arr0"];
        if (me == null)
            return JsonText.Object("arr0", op, "arr1", f["arr1"], "result", "1", "msg", "校验失败");
        if (op == "4")
        {
            List<FriendMessages.Message> mine = push.Messages.To(me.Uid).ToList();
            string list = JsonText.Array(mine.Select(m => JsonText.Object("tid", "0", "tcount", "0", "viplv", "0", "fuid", m.From.ToString(),
                "sms", m.Sms, "stime", m.Stime.ToString(), "stype", "1", "otime", m.Stime.ToString(), "gm", "0", "fhao", "0", "read", m.Read ? "1" : "0")));
            mine.ForEach(m => m.Read = true);
            return JsonText.Raw("arr0", JsonText.Text(op), "arr1", JsonText.Text(f["arr1"]), "result", "\"0\"", "msg", "\"\"", "arr7", "\"\"",
                "arr8", JsonText.Raw("count", JsonText.Text(mine.Count.ToString()), "jsonarr", list));
        }
        int other;
        int.TryParse(f["arr7"], out other);
        if (op == "5")
        {
            if (!hall.Accounts.Values.Any(a => a.Uid == other))
                return JsonText.Object("arr0", op, "arr1", f["arr1"], "result", "2", "msg", "该用户不存在", "arr7", f["arr7"]);
            FriendMessages.Message m = new FriendMessages.Message { From = me.Uid, To = other, Sms = f["arr8"] ?? "", Stime = Hall.Now };
            push.Messages.All.Add(m);
            push.SendChat(m);
            return JsonText.Raw("arr0", JsonText.Text(op), "arr1", JsonText.Text(f["arr1"]), "result", "\"0\"", "msg", "\"\"", "arr7", JsonText.Text(f["arr7"]),
                "arr8", JsonText.Object("stime", m.Stime.ToString()));
        }
        push.Messages.All.RemoveAll(m => m.To == me.Uid && m.From == other && m.Stime.ToString() == f["arr8"]);
        return JsonText.Object("arr0", op, "arr1", f["arr1"], "result", "0", "msg", "删除成功", "arr7", f["arr7"]);
    }

    // uid, utime, pwdmd5, sound (the zipped recording) -> {reg ("0" stored), name (its url)}
    string UpLoadVoice(NameValueCollection f)
    {
        Account account = hall.Accounts.Values.FirstOrDefault(a => a.Uid.ToString() == f["uid"]);
        if (account == null || account.PwdMd5 != (f["pwdmd5"] ?? "").ToLower() || string.IsNullOrEmpty(f["sound"]))
            return JsonText.Object("reg", "1", "name", "");
        string path = "/voice/" + (++voiceCount);
        web.Files[path] = Encoding.Latin1.GetBytes(f["sound"]);
        return JsonText.Object("reg", "0", "name", hall.Settings.HttpRoot.TrimEnd('/') + path);
    }
}
