// Stand-in for the game's servers: the web side (HttpListener on 127.0.0.1). A URL of the hall
// config (game/hallurl_w) is served at /<its HallURL field name>; each path answers from the
// request's fields (query string and urlencoded form) and the hall's state:
//   /check               -> "flag|url" of the config check (root@check of game/gameconfigver_w)
//   /configlist          -> the master XML list      /configfile -> one config file by fid
//   /URL_AUTOREGEST_INFO -> a fresh trial name and password
//   /REG_URL             -> creates the account
//   /URL_CheckVer        -> the app update check, against the app version Settings.AppVercode
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

class WebServer
{
    readonly Hall hall;
    readonly ConfigFiles config;
    readonly HttpListener listener = new HttpListener();
    public readonly Dictionary<string, Func<NameValueCollection, string>> Routes = new Dictionary<string, Func<NameValueCollection, string>>();
    public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();     // path -> bytes served as they are
    public readonly Dictionary<string, Func<NameValueCollection, byte[]>> FileRoutes = new Dictionary<string, Func<NameValueCollection, byte[]>>();  // path -> bytes from the request, null none
    int guestCount = 1000;

    public WebServer(Hall hall, ConfigFiles config)
    {
        this.hall = hall;
        this.config = config;
        Routes["/check"] = ConfigCheck;
        Routes["/configlist"] = f => config.MasterXml(hall.Settings.HttpRoot);
        Routes["/configfile"] = f => config.GetText(int.Parse(f["fid"] ?? "0"));
        Routes["/URL_AUTOREGEST_INFO"] = AutoRegest;
        Routes["/REG_URL"] = Regist;
        Routes["/URL_CheckVer"] = CheckVer;
    }

    public void Start()
    {
        listener.Prefixes.Add(hall.Settings.HttpRoot);
        listener.Start();
        Thread thread = new Thread(Run);
        thread.IsBackground = true;
        thread.Start();
        Console.WriteLine("web server on " + hall.Settings.HttpRoot);
        // The host names that screens write in their code reach port 80 here (stubs/GameServer/hosts): while
        // another stand-in holds it, this one waits.
        Thread named = new Thread(() =>
        {
            HttpListener port80 = new HttpListener();
            port80.Prefixes.Add("http://*:80/");
            while (!TryStart(port80))
            {
                port80 = new HttpListener();
                port80.Prefixes.Add("http://*:80/");
                Thread.Sleep(200);
            }
            Console.WriteLine("web server on port 80");
            while (true)
            {
                HttpListenerContext context = port80.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        });
        named.IsBackground = true;
        named.Start();
    }

    static bool TryStart(HttpListener listener)
    {
        try
        {
            listener.Start();
            return true;
        }
        catch (HttpListenerException)
        {
            return false;
        }
    }

    void Run()
    {
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            ThreadPool.QueueUserWorkItem(_ => Answer(context));
        }
    }

    void Answer(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        NameValueCollection fields = new NameValueCollection(request.QueryString);
        if ((request.ContentType ?? string.Empty).StartsWith("multipart/form-data"))
            Multipart.Read(request.ContentType, request.InputStream, fields);
        else
        if (request.HasEntityBody)
        {
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                fields.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
        }
        string path = request.Url.AbsolutePath.TrimEnd('/');
        string text = null;
        Func<NameValueCollection, string> route;
        if (Routes.TryGetValue(path, out route))
        {
            lock (hall.Lock)
                text = route(fields);
        }
        byte[] file = null;
        lock (hall.Lock)
            if (text == null && Files.TryGetValue(path, out file))
                text = string.Empty;
        Func<NameValueCollection, byte[]> fileRoute;
        lock (hall.Lock)
            if (text == null && FileRoutes.TryGetValue(path, out fileRoute) && (file = fileRoute(fields)) != null)
                text = string.Empty;
        Console.WriteLine("[web] " + request.HttpMethod + " " + path + (text == null ? " -> 404" : ""));
        byte[] body = Encoding.UTF8.GetBytes(text ?? "not found");
        if (file != null)
            body = file;
        context.Response.StatusCode = text == null ? 404 : 200;
        context.Response.ContentType = "text/plain; charset=utf-8";
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    // ?gameid&sp&plat&chanel&ver&fid=0 -> "0|" when the client's master version is current, else "1|<list url>"
    string ConfigCheck(NameValueCollection f)
    {
        if (int.Parse(f["ver"] ?? "-1") == config.MasterVer)
            return "0|";
        return "1|" + hall.Settings.HttpRoot + "configlist";
    }

    // ?gid&sp&math&qdid&ver&vercode&pname -> <root><data upstate url title/><share msg surl/></root>: upstate 2 (an update
    // offered, url the download link) for an app older than the current version, else 0
    string CheckVer(NameValueCollection f)
    {
        int vercode;
        int.TryParse(f["vercode"], out vercode);
        bool older = vercode < Settings.AppVercode;
        string link = ShareRoutes.DownloadLink(hall, f["sp"]);
        return "<root><data upstate=\"" + (older ? 2 : 0) + "\" url=\"" + (older ? link : string.Empty) + "\" title=\"" + (older ? "发现新版本，是否更新？" : string.Empty)
            + "\"/><share msg=\"\" surl=\"" + link + "\"/></root>";
    }

    // type, sp, gameid, channel, ver -> {uid (login name), pwd, nick, sp, sex, head}; REG_URL creates the account
    string AutoRegest(NameValueCollection f)
    {
        string uname;
        do
        {
            guestCount++;
            uname = "guest" + guestCount;
        } while (hall.FindAccount(uname) != null);
        string pwd = hall.Rand.Next(100000, 1000000).ToString();
        Console.WriteLine("trial account " + uname + " password " + pwd);
        return Json("uid", uname, "pwd", pwd, "nick", "游客" + guestCount, "sp", f["sp"] ?? "0",
            "sex", (guestCount % 2).ToString(), "head", (guestCount % 8).ToString());
    }

    // uname, nick, sp, pwd (md5), sex, head, gameid, type, channel, imei, ver, skey = md5(uname+sp+pwd+sex+head)
    // -> {ret ("0" ok), uname, sp, str}
    string Regist(NameValueCollection f)
    {
        string uname = (f["uname"] ?? string.Empty).ToLower();
        string sp = f["sp"] ?? "0";
        string pwd = f["pwd"] ?? string.Empty;
        string skey = MessageDate.LaiyouxiPwdMd5(f["uname"] + sp + pwd + f["sex"] + f["head"]);
        string ret = "0", str = "注册成功";
        if (uname.Length == 0 || uname.Length > 32 || pwd.Length != 32)
        {
            ret = "1";
            str = "账号或密码不合法";
        }
        else if (skey != f["skey"])
        {
            ret = "2";
            str = "校验失败";
        }
        else if (hall.FindAccount(uname) != null)
        {
            ret = "3";
            str = "账号已存在";
        }
        else
        {
            hall.CreateAccount(uname, pwd, f["nick"] ?? uname, int.Parse(sp), byte.Parse(f["sex"] ?? "0"), byte.Parse(f["head"] ?? "0"));
        }
        return Json("ret", ret, "uname", uname, "sp", sp, "str", str);
    }

    // A flat JSON object of string fields.
    static string Json(params string[] pairs)
    {
        StringBuilder sb = new StringBuilder("{");
        for (int i = 0; i < pairs.Length; i += 2)
        {
            if (i > 0)
                sb.Append(',');
            sb.Append(System.Text.Json.JsonSerializer.Serialize(pairs[i])).Append(':').Append(System.Text.Json.JsonSerializer.Serialize(pairs[i + 1]));
        }
        return sb.Append('}').ToString();
    }
}
