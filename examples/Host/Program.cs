// The start: builds the screens' prefabs (GameScene.AddScreens), loads the first scene and runs frames, as
// Unity's player does, for the seconds given (30 by default) or until the program quits. It prints what the
// program reports through its events, the login screen's name and password as it opens and the tips shown.
// With --user ID --pwd PWD it types that account into the login screen and presses OK, as a player would.
// With --third TEXT it hands the program a third-party login's result as the platform's SDK does
// (SendMessage "callbackLogin" to the object holding MessageLogic), TEXT as the SDK writes it:
// "type#id#nick#…#head url" (type 1 Weibo, 2 WeChat, 3 QQ).
// With --play, once in the hall, it presses the quick-start
// button, then plays its seat of the hand: an option offered is taken (hu, peng, gang, else pass), on its
// turn a hand tile is clicked; it prints the deal, the turns, the operations and the settlement.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        float seconds = 30f;
        string user = null, pwd = null, third = null;
        GameObject scene = null;
        bool play = false;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--user") user = args[++i];
            else if (args[i] == "--pwd") pwd = args[++i];
            else if (args[i] == "--play") play = true;
            else if (args[i] == "--third") third = args[++i];
            else seconds = float.Parse(args[i], CultureInfo.InvariantCulture);
        }
        MessageLogic.event_FinishCheckconfig += (a, b) => Console.WriteLine("== config check finished");
        MessageLogic.event_BeginAutoReg += (a, b) => Console.WriteLine("== no saved account: registering a trial account");
        MessageLogic.event_EndAutoReg += (result, b) =>
        {
            Console.WriteLine("== trial registration result " + result);
            if (third != null) scene.SendMessage("callbackLogin", third);
        };
        MessageLogic.event_Login += (ret, p, desc) => Console.WriteLine("== login server: result " + ret + " " + desc);
        MessageLogic.event_LoginGame += (ret, p) => Console.WriteLine("== game server: result " + ret + (ret == 1 ? ", " + p.Nick + " coins " + p.m_Coin0 : ""));
        MessageLogic.event_DecodeMsg_2_10 += rooms => Console.WriteLine("== hall: " + rooms.Count + " rooms");
        GameScene.AddScreens();
        if (play) Play.Start();
        scene = FirstScene.Load();
        Frames.RunUntil(() => Application.isQuitting || Watch(user, pwd) && play && Play.Step(), seconds);
    }

    static bool loginShown;
    static string tip;

    // What the player sees: the login screen as it opens (with the account typed in, if given) and each tip.
    static bool Watch(string user, string pwd)
    {
        if (UIManage.Self == null) return true;
        if (!loginShown && UIManage.Self.GetFrmState<UIFrmLogin>() == 1)
        {
            loginShown = true;
            Console.WriteLine("== login screen: name " + LoginScreen.Input("txtName").value + " password " + LoginScreen.Input("txtPwd").value);
            if (user != null)
            {
                Console.WriteLine("== login as " + user);
                LoginScreen.Type(user, pwd);
            }
        }
        string shown = UIManage.Self.GetFrmState<UIFrmGirlTips>() == 1 ? UIManage.Self.GetFrm<UIFrmGirlTips>().transform.Find("lbMsg").GetComponent<UILabel>().text : null;
        if (shown != null && shown != tip) Console.WriteLine("== tip: " + shown);
        tip = shown;
        return true;
    }
}

// The login screen as a player uses it: its name and password inputs, and OK pressed (UIFrmLogin.sm_OK_click).
public static class LoginScreen
{
    public static UIInput Input(string name)
    {
        return UIManage.Self.GetFrm<UIFrmLogin>().transform.Find(name).GetComponent<UIInput>();
    }

    public static void Type(string user, string pwd)
    {
        Input("txtName").value = user;
        Input("txtPwd").value = pwd;
        UIManage.Self.GetFrm<UIFrmLogin>().sm_OK_click();
    }
}
