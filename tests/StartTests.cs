using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The program's start as the host loads it, against the game server stand-in.
public class StartTests
{
    static Process StartServer()
    {
        string dir = AppContext.BaseDirectory;
        Process server = Process.Start(new ProcessStartInfo("dotnet")
        {
            ArgumentList = { Path.Combine(dir, "GameServer.dll"), "--config", Path.Combine(dir, "Resources") },
            RedirectStandardOutput = true,
        });
        while (server.StandardOutput.ReadLine() != "ready") { }
        return server;
    }

    [Fact]
    public void StartChecksTheConfigThenRegistersATrialAccount()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Process server = StartServer();
        try
        {
            int checkedConfig = -1, registered = -1;
            MessageLogic.event_FinishCheckconfig += (a, b) => checkedConfig = a;
            MessageLogic.event_EndAutoReg += (a, b) => registered = a;
            FirstScene.Load();
            Assert.True(Frames.RunUntil(() => registered != -1, 20f));
            Assert.Equal(2, checkedConfig);
            Assert.Equal(0, registered);
        }
        finally
        {
            Frames.Clear();
            server.Kill();
        }
    }

    [Fact]
    public void LoginIsRefusedOnAWrongPasswordWithTheServersText()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Process server = StartServer();
        try
        {
            FirstScene.Load();
            Frames.RunUntil(() => MessageLogic.IsStart);
            string user = null, pwd = null;
            Regest.Auto_Regest(MessageLogic.getInstance(), (type, result, u, p, sp, desc) => { user = u; pwd = p; });
            Assert.True(Frames.RunUntil(() => user != null, 20f));

            int login = -1;
            string text = null;
            MessageLogic.event_Login += (ret, p, desc) => { login = ret; text = desc; };
            MessageLogic.Login_server(user, pwd + "x");
            Assert.True(Frames.RunUntil(() => login != -1, 20f));
            Assert.Equal(5, login);
            Assert.False(string.IsNullOrEmpty(text));
        }
        finally
        {
            Frames.Clear();
            server.Kill();
        }
    }
}
