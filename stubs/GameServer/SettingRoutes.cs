// Part of the game server stand-in: the settings screen's web calls and the portal pages: URL_getTelphone
// (the account's bound phone), Suggest (feedback, written to the stand-in's log with its sender), the
// agreement page (testwww.gameportal.example/tools/index/getAgreePage) and the profile check
// (portal.example/tools/index/checkIsReg.html, 0 complete, 1 to fill in).
using System.Collections.Specialized;

class SettingRoutes
{
    const string Agreement = "用户协议\n1. 本游戏仅供娱乐，禁止赌博。\n2. 请妥善保管账号和密码。\n3. 游戏币不能兑换为现金。";

    readonly Hall hall;

    public SettingRoutes(Hall hall, WebServer web)
    {
        this.hall = hall;
        web.Routes["/URL_getTelphone"] = Phone;
        web.Routes["/Suggest"] = Suggest;
        web.Routes["/tools/index/getAgreePage"] = f => Agreement;
        web.Routes["/tools/index/checkIsReg.html"] = f => RewardRoutes.ByUid(hall, f["uid"]) is Account a && a.Nick.Length > 0 && a.Phone != 0 ? "0" : "1";
    }

    // uid, pwdmd5 -> {info, status, data{telphone, is_tel}}
    string Phone(NameValueCollection f)
    {
        Account account = WebAccount.Of(hall, f["uid"], f["pwdmd5"]);
        if (account == null)
            return JsonText.Raw("info", JsonText.Text("用户不存在"), "status", JsonText.Text("1"), "data", "null");
        return JsonText.Raw("info", JsonText.Text(string.Empty), "status", JsonText.Text("0"),
            "data", JsonText.Object("telphone", account.Phone == 0 ? string.Empty : account.Phone.ToString(), "is_tel", account.Phone == 0 ? "0" : "1"));
    }

    // sig-B + arr7 text -> {status, info, data[]}
    string Suggest(NameValueCollection f)
    {
        Account account = WebAccount.Of(hall, f["arr1"], f["arr3"]);
        string text = (f["arr7"] ?? string.Empty).Trim();
        if (account == null || text.Length == 0)
            return JsonText.Raw("status", JsonText.Text("1"), "info", JsonText.Text(account == null ? "用户不存在" : "请输入内容"), "data", "[]");
        System.Console.WriteLine("feedback from " + account.Uid + ": " + text);
        return JsonText.Raw("status", JsonText.Text("0"), "info", JsonText.Text("感谢您的反馈"), "data", "[]");
    }
}
