// The start: loads the first scene and runs frames, as Unity's player does, for the seconds given
// (30 by default) or until the program quits. It prints what the program reports through its events.
// With --user ID --pwd PWD it types that account into the login screen and presses OK, as a player
// would (the screen itself is a prefab made in Unity's editor and is not here).
// It builds the screens' prefabs (GameScene.AddScreens). With --play, once in the hall, presses the quick-start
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
        string user = null, pwd = null;
        bool play = false;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--user") user = args[++i];
            else if (args[i] == "--pwd") pwd = args[++i];
            else if (args[i] == "--play") play = true;
            else seconds = float.Parse(args[i], CultureInfo.InvariantCulture);
        }
        MessageLogic.event_FinishCheckconfig += (a, b) => Console.WriteLine("== config check finished");
        MessageLogic.event_BeginAutoReg += (a, b) => Console.WriteLine("== no saved account: registering a trial account");
        MessageLogic.event_EndAutoReg += (result, b) =>
        {
            Console.WriteLine("== trial registration result " + result);
            if (user != null) Login(user, pwd);
        };
        MessageLogic.event_Login += (ret, p, desc) => Console.WriteLine("== login server: result " + ret + " " + desc);
        MessageLogic.event_LoginGame += (ret, p) => Console.WriteLine("== game server: result " + ret + (ret == 1 ? ", " + p.Nick + " coins " + p.m_Coin0 : ""));
        MessageLogic.event_DecodeMsg_2_10 += rooms => Console.WriteLine("== hall: " + rooms.Count + " rooms");
        GameScene.AddScreens();
        if (play) Play.Start();
        FirstScene.Load();
        Frames.RunUntil(() => Application.isQuitting || play && Play.Step(), seconds);
    }

    // What the login screen's OK button does (UIFrmLogin.sm_OK_click).
    static void Login(string user, string pwd)
    {
        Console.WriteLine("== login as " + user);
        MessageLogic.CloseSocket();
        MessageLogic.m_LoginState = 0;
        MessageLogic.Login_server(user, pwd);
    }
}
