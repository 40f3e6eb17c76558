// Part of the game server stand-in: the account of a third-party login (URL_iosThirdAccount). The platform's
// SDK signs the player in (not rebuilt here) and hands its id and nick to MessageLogic.callbackLogin, which
// posts them; the first login of an id creates its account, each later one finds it. The program logs in
// with the account's name as its password.
using System.Collections.Generic;
using System.Collections.Specialized;

class ThirdAccountRoutes
{
    readonly Hall hall;
    readonly HeadRoutes heads;
    readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();     // third-party id -> its account
    int count;

    public ThirdAccountRoutes(Hall hall, WebServer web, HeadRoutes heads)
    {
        this.hall = hall;
        this.heads = heads;
        web.Routes["/URL_iosThirdAccount"] = Login;
    }

    // uname, sp, pwd, mach, screen, ckey, imei, nick, type, channel, openid, sdktype, gameid -> XML
    // <root><user userid id pwd headindx/></root> (headindx: the pictures of the account's album; with none the
    // program uploads the SDK's head).
    string Login(NameValueCollection f)
    {
        string id = f["openid"] ?? string.Empty;
        if (id.Length == 0)
            return "<root/>";
        Account account;
        if (!accounts.TryGetValue(id, out account))
        {
            string uname;
            do uname = "third" + ++count; while (hall.FindAccount(uname) != null);
            account = hall.CreateAccount(uname, MessageDate.JalrevexPwdMd5(uname), f["nick"] ?? uname, int.Parse(f["sp"] ?? "0"), 0, 0);
            accounts[id] = account;
            System.Console.WriteLine("third-party id " + id + ": account " + uname);
        }
        return "<root><user userid=\"" + account.Uname + "\" id=\"" + account.Uid + "\" pwd=\"" + account.PwdMd5
            + "\" headindx=\"" + heads.PictureCount(account) + "\"/></root>";
    }
}
