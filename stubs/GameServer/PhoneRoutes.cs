// Part of the game server stand-in: registration with a mobile phone. URL_regValiCode makes a code for the
// phone number (kept here and written to the log, as the SMS would carry it); URL_regResult checks it and
// creates the account named by the phone number. The share screen binds a phone to the account that is logged
// in the same way: URl_getValiCodeByTel_app makes the code, URl_ajaxCheckBandTelephone_app checks it. The user
// agreement the form links to is served at the page's path on the host name the program writes (port 80).
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

class PhoneRoutes
{
    readonly Hall hall;
    const string Agreement = "用户协议：注册即表示您同意遵守本游戏的服务条款，妥善保管账号和密码。";
    readonly Dictionary<string, string> codes = new Dictionary<string, string>();     // phone -> code sent

    public PhoneRoutes(Hall hall, WebServer web)
    {
        this.hall = hall;
        web.Routes["/URL_regValiCode"] = SendCode;
        web.Routes["/URL_regResult"] = Register;
        web.Routes["/tools/index/getAgreePage"] = f => Agreement;
        web.Routes["/URl_getValiCodeByTel_app"] = SendBindCode;
        web.Routes["/URl_ajaxCheckBandTelephone_app"] = Bind;
    }

    static bool IsPhone(string tel)
    {
        return tel.Length == 11 && ulong.TryParse(tel, out _);
    }

    void NewCode(string tel)
    {
        codes[tel] = hall.Rand.Next(100000, 1000000).ToString();
        System.Console.WriteLine("sms code for " + tel + ": " + codes[tel]);
    }

    // tel, sp, opt 1, skey = md5(tel + sp + opt) -> "0" sent, "1" refused (the client shows only a failed call)
    string SendCode(NameValueCollection f)
    {
        string tel = f["tel"] ?? string.Empty;
        if (!IsPhone(tel) || MessageDate.JalrevexPwdMd5(tel + f["sp"] + f["opt"]) != f["skey"])
            return "1";
        NewCode(tel);
        return "0";
    }

    // uid, pwdmd5, tel, type 3 -> {status ("0" sent), info}
    string SendBindCode(NameValueCollection f)
    {
        string tel = f["tel"] ?? string.Empty;
        if (WebAccount.Of(hall, f["uid"], f["pwdmd5"]) == null)
            return JsonText.Object("status", "1", "info", "用户不存在");
        if (!IsPhone(tel))
            return JsonText.Object("status", "3", "info", "手机号格式错误");
        NewCode(tel);
        return JsonText.Object("status", "0", "info", string.Empty);
    }

    // uid, tel, nick, code, pwd (the password itself), sign = md5(uid + code + tel + pwd), type 1 -> {status}: "0" the
    // phone, nick and password are the account's, "1" wrong code, "2" the phone has an account, "3" not a phone
    // number, "7" no such account (UIFrmShare.ShowWait shows each); the program then makes the phone its login
    // name (REG_UPDATE_URL)
    string Bind(NameValueCollection f)
    {
        string tel = f["tel"] ?? string.Empty, nick = (f["nick"] ?? string.Empty).Trim(), pwd = f["pwd"] ?? string.Empty;
        Account account = RewardRoutes.ByUid(hall, f["uid"]);
        string code, status = "0";
        if (account == null || MessageDate.JalrevexPwdMd5(f["uid"] + f["code"] + tel + pwd) != f["sign"])
            status = "7";
        else if (!IsPhone(tel))
            status = "3";
        else if (!codes.TryGetValue(tel, out code) || code != f["code"])
            status = "1";
        else if (hall.FindAccount(tel) != null || hall.Accounts.Values.Any(a => a.Phone.ToString() == tel))
            status = "2";
        else
        {
            codes.Remove(tel);
            account.Phone = ulong.Parse(tel);
            account.Nick = nick;
            account.PwdMd5 = MessageDate.JalrevexPwdMd5(pwd).ToLower();
        }
        return JsonText.Object("status", status);
    }

    // uname (the phone), nick, sp, pwd (md5), sex, head, code, skey, imei -> "0" registered, "1" wrong code,
    // "7" the phone has an account, "8" fields not valid (UIFrmPhoneBinding.ShouWait shows each). The skey
    // hashes the plain password, which is not sent: it cannot be checked here.
    string Register(NameValueCollection f)
    {
        string tel = f["uname"] ?? string.Empty, pwd = f["pwd"] ?? string.Empty, nick = (f["nick"] ?? string.Empty).Trim();
        string code;
        if (!codes.TryGetValue(tel, out code) || code != f["code"])
            return "1";
        if (hall.FindAccount(tel) != null)
            return "7";
        if (pwd.Length != 32 || nick.Length == 0 || nick.Length > 30 || !byte.TryParse(f["sex"], out byte sex) || !byte.TryParse(f["head"], out byte head))
            return "8";
        codes.Remove(tel);
        hall.CreateAccount(tel, pwd, nick, int.Parse(f["sp"] ?? "0"), sex, head).Phone = ulong.Parse(tel);
        return "0";
    }
}
