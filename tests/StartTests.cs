using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

// The program's start and login, as the host loads it, against the game server stand-in.
public class StartTests
{
    [Fact]
    public void StartChecksTheConfigThenRegistersATrialAccount()
    {
        // The server has a newer config (master version 2) in which one file (version 1) has a changed string.
        const string tip = "密码错误，请重新登录";
        using StandIn standIn = new StandIn(config =>
        {
            File.WriteAllText(config + "/game/gameconfigver_w.xml", File.ReadAllText(config + "/game/gameconfigver_w.xml").Replace("ver=\"1\"", "ver=\"2\""));
            File.WriteAllText(config + "/game/hallstring.xml", File.ReadAllText(config + "/game/hallstring.xml")
                .Replace("<ConstChinese>", "<ConstChinese ver=\"1\">").Replace("登录已失效，请重新登录", tip));
        });
        int registered = -1;
        MessageLogic.event_EndAutoReg += (a, b) => registered = a;
        Assert.True(Frames.RunUntil(() => registered != -1, 20f));
        Assert.Contains(tip, File.ReadAllText(Application.persistentDataPath + "/game/hallstring"));
        Assert.Equal(tip, ConstString.Constring.strLoginTip8);
        Assert.Equal(0, registered);
        Assert.Equal(1, standIn.Logged("POST /REG_URL"));
    }

    [Fact]
    public void LoginIsRefusedOnAWrongPasswordWithTheServersText()
    {
        using StandIn standIn = new StandIn();
        var (user, pwd) = standIn.Register();
        string text = null;
        MessageLogic.event_Login += (ret, p, desc) => text = desc;
        Assert.Equal(5, standIn.Login(user, pwd + "x"));
        Assert.False(string.IsNullOrEmpty(text));
    }

    [Fact]
    public void LoginReachesTheHallAndASecondStartLogsInWithTheSavedAccount()
    {
        using StandIn standIn = new StandIn();
        var (user, pwd) = standIn.LoggedIn();
        Assert.Equal(user, Desk.Players[0].Userid);
        Assert.NotEmpty(Room.RoomList);

        int registrations = standIn.Logged("POST /REG_URL");
        standIn.Stop();
        standIn.Start();
        Assert.True(Frames.RunUntil(() => MessageLogic.m_LoginState == 3, 20f));
        Assert.Equal(2, standIn.Logged("<- 2_1"));
        Assert.Equal(registrations, standIn.Logged("POST /REG_URL"));
    }

    [Fact]
    public void KeepAliveRunsAndAKickFromAnotherDeviceClosesTheHall()
    {
        using StandIn standIn = new StandIn();
        var (user, pwd) = standIn.LoggedIn();
        Time.timeScale = 20f;
        Assert.True(Frames.RunUntil(() => standIn.Logged("<- 100_1") >= 3, 10f));
        Time.timeScale = 1f;

        bool closed = false;
        MessageLogic.event_DecodeMsg_2_2 += () => closed = true;
        clientSocket other = new clientSocket(standIn.Host, 4002, 9);
        other.SockConnect();
        other.SendMessage(Login_1_1(user, pwd));
        Assert.True(Frames.RunUntil(() => other.pre_Decode() is MessageDate m && m.ReadByte() == 3, 10f));
        MessageDate kick = new MessageDate();
        kick.InitMessageHead(1, 2, 1024, 0, 0);
        kick.MessageSize = 3;
        other.SendMessage(kick);
        Assert.True(Frames.RunUntil(() => closed, 10f));
        other.DisConnect();
        Assert.False(MessageManage.IsConnected);

        Assert.Equal(1, standIn.Login(user, pwd));
    }

    // The login message another device sends: account name and password hash.
    static MessageDate Login_1_1(string user, string pwd)
    {
        MessageDate msg = new MessageDate();
        msg.InitMessageHead(1, 1, 1024, 0, 0);
        Encoding.UTF8.GetBytes(user).CopyTo(msg.MessageValue, 0);
        Encoding.UTF8.GetBytes(MessageDate.JalrevexPwdMd5(pwd)).CopyTo(msg.MessageValue, 32);
        msg.MessageSize = 200;
        return msg;
    }
}
