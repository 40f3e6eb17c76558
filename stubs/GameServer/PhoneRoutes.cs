// Part of the game server stand-in: registration with a mobile phone. URL_regValiCode makes a code for the
// phone number (kept here and written to the log, as the SMS would carry it); URL_regResult checks it and
// creates the account named by the phone number. The user agreement the form links to is served at the
// page's path on the host name the program writes (port 80).
using System.Collections.Generic;
using System.Collections.Specialized;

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
    }

    // tel, sp, opt 1, skey = md5(tel + sp + opt) -> "0" sent, "1" refused (the client shows only a failed call)
    string SendCode(NameValueCollection f)
    {
        string tel = f["tel"] ?? string.Empty;
        if (tel.Length != 11 || !ulong.TryParse(tel, out _) || MessageDate.JalrevexPwdMd5(tel + f["sp"] + f["opt"]) != f["skey"])
            return "1";
        codes[tel] = hall.Rand.Next(100000, 1000000).ToString();
        System.Console.WriteLine("sms code for " + tel + ": " + codes[tel]);
        return "0";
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
