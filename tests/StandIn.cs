using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game server stand-in for one test on a loopback address and ports of its own, points a copy
// of the program's config at it, and loads the first scene as the host does.
public sealed class StandIn : IDisposable
{
    static readonly System.Random random = new System.Random();
    readonly Process server;
    readonly string originalRoot = Resources.Root;
    readonly List<string> output = new List<string>();
    public readonly string Host;

    // newer, if given, changes the stand-in's own copy of the config (a newer one than the program has).
    public StandIn(Action<string> newer = null)
    {
        Host = "127.0." + random.Next(1, 255) + "." + random.Next(2, 255);
        int gamePort = FreePort(), httpPort = FreePort();
        string Copy()
        {
            string root = Directory.CreateTempSubdirectory().FullName;
            foreach (string file in Directory.GetFiles(originalRoot, "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(root, Path.GetRelativePath(originalRoot, file));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.WriteAllText(to, File.ReadAllText(file).Replace("127.0.0.1:18080", Host + ":" + httpPort).Replace("127.0.0.1", Host));
            }
            return root;
        }
        string config = Resources.Root = Copy();
        if (newer != null) newer(config = Copy());
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Environment.SetEnvironmentVariable("GAMESERVER_ROBOT_MS", "30");     // robot seats play quickly
        server = Process.Start(new ProcessStartInfo("dotnet")
        {
            ArgumentList = { GameServerDll(), "--host", Host, "--game-port", gamePort.ToString(),
                "--http-port", httpPort.ToString(), "--parent", Environment.ProcessId.ToString(), "--config", config,
                "--push-port", "8292" },
            RedirectStandardOutput = true,
        });
        server.OutputDataReceived += (s, e) => { lock (output) output.Add(e.Data); };
        server.BeginOutputReadLine();
        Assert.True(SpinWait.SpinUntil(() => Logged("ready") > 0, 20000));
        Start();
    }

    // Starts the program as a new process would: the first scene loaded, its first frame run.
    public void Start()
    {
        ForgetEarlierScenes();
        ConfigManage.ClearConfigInfo();
        Room.rangk.Clear();     // a new process has no rank lists: an earlier test may have left part of its three
        Desk.Players[0].IsReConnect = false;     // nor a game to resume
        typeof(ConfigManage).GetField("MainText", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, "");     // nor a config list of an earlier check
        GameScene.AddScreens();
        MessageLogic.IsStart = false;
        MessageLogic.IsInGameing = false;
        FirstScene.Load();
        Frames.RunUntil(() => MessageLogic.IsStart);
    }

    // The program's scene ends, as when the program is closed.
    public void Stop()
    {
        MessageLogic.getInstance().OnClearGameInfo();
        Frames.Clear();
    }

    // Each test starts the program anew in this one process: the static events of the program's
    // classes lose the handlers of the scene an earlier test loaded, as a new process would.
    static void ForgetEarlierScenes()
    {
        foreach (Type type in typeof(MessageLogic).Assembly.GetTypes())
            foreach (System.Reflection.FieldInfo f in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsLiteral && !f.IsInitOnly && !type.ContainsGenericParameters)
                    f.SetValue(null, null);
                else if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) && !f.IsLiteral && !f.IsInitOnly && !type.ContainsGenericParameters)
                    f.SetValue(null, null);
    }

    static string GameServerDll()
    {
        foreach (System.Reflection.AssemblyMetadataAttribute a in typeof(StandIn).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyMetadataAttribute), false))
            if (a.Key == "GameServer") return a.Value;
        return null;
    }

    static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    internal string Tail()
    {
        lock (output) return string.Join("\n", output.GetRange(Math.Max(0, output.Count - 30), Math.Min(30, output.Count)));
    }

    // How many lines of the stand-in's log hold the text as a whole word or words.
    public int Logged(string text)
    {
        System.Text.RegularExpressions.Regex word = new System.Text.RegularExpressions.Regex(System.Text.RegularExpressions.Regex.Escape(text) + @"(\s|$)");
        lock (output) return output.FindAll(l => l != null && word.IsMatch(l)).Count;
    }

    // The last line of the stand-in's log that holds the text, or null.
    public string LastLogged(string text)
    {
        lock (output) return output.FindLast(l => l != null && l.Contains(text));
    }

    // A new trial account, registered through the program's own registration.
    public (string user, string pwd) Register()
    {
        string user = null, pwd = null;
        Regest.Auto_Regest(MessageLogic.getInstance(), (type, result, u, p, sp, desc) => { user = u; pwd = p; });
        Assert.True(Frames.RunUntil(() => user != null, 20f));
        return (user, pwd);
    }

    // The account typed into the login screen and OK pressed; runs frames until the login server answers.
    public int Login(string user, string pwd)
    {
        int login = -1;
        Event_Login done = (ret, p, desc) => login = ret;
        MessageLogic.event_Login += done;
        // A login under way (to the login or the game server) ends first, as the login screen is only shown then.
        Frames.RunUntil(() => MessageLogic.m_LoginState != 1 && MessageLogic.m_LoginState != 2, 20f);
        LoginScreen.Type(user, pwd);
        Assert.True(Frames.RunUntil(() => login != -1, 20f), "no login answer, the stand-in's log:\n" + Tail());
        MessageLogic.event_Login -= done;
        return login;
    }

    // A registered account logged in to the hall (login server, then game server).
    public (string user, string pwd) LoggedIn()
    {
        var account = Register();
        int asks = Logged("POST /login_reward");
        Assert.Equal(1, Login(account.user, account.pwd));
        Assert.True(Frames.RunUntil(() => MessageLogic.m_LoginState == 3 && Room.RoomList.Count > 0, 20f), "login state " + MessageLogic.m_LoginState + ", the stand-in's log:\n" + Tail());
        // The hall's asks after login have their answers (the login prize comes up over the other screens).
        Assert.True(Frames.RunUntil(() => Logged("POST /login_reward") > asks && !Frames.Downloading, 20f));
        return account;
    }

    public void Dispose()
    {
        Stop();
        server.Kill();
        Resources.Root = originalRoot;
        Time.timeScale = 1f;
    }
}
