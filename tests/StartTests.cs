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
        // The server has a newer config (master version 2) in which one file (version 1) has a changed string,
        // and one file that the program has not at all.
        const string tip = "密码错误，请重新登录";
        using StandIn standIn = new StandIn(config =>
        {
            // Raising the master version from 1 to 2 makes the server's config newer than the
            // program's, so the start's config check has something to fetch.
            File.WriteAllText(config + "/game/gameconfigver_w.xml", File.ReadAllText(config + "/game/gameconfigver_w.xml").Replace("ver=\"1\"", "ver=\"2\""));
            // The changed string is later found both in the saved copy under persistentDataPath
            // and in ConstString, showing the file was downloaded and then loaded.
            File.WriteAllText(config + "/game/hallstring.xml", File.ReadAllText(config + "/game/hallstring.xml")
                .Replace("<ConstChinese>", "<ConstChinese ver=\"1\">").Replace("登录已失效，请重新登录", tip));
            // This file exists only in the server's copy, so finding it on disk after the start
            // shows that files the program lacks are fetched too.
            File.WriteAllText(config + "/game/newlist.xml", "<?xml version=\"1.0\"?><root ver=\"1\"/>");
        });
        int registered = -1;
        // The event's first argument is kept as the registration result, asserted below to be 0.
        MessageLogic.event_EndAutoReg += (a, b) => registered = a;
        Assert.True(Frames.RunUntil(() => registered != -1, 20f));
        Assert.Contains(tip, File.ReadAllText(Application.persistentDataPath + "/game/hallstring"));
        Assert.True(File.Exists(Application.persistentDataPath + "/game/newlist"));
        Assert.Equal(tip, ConstString.Constring.strLoginTip8);
        Assert.Equal(0, registered);
        // Exactly one REG_URL post shows the start registers its trial account once.
        Assert.Equal(1, standIn.Logged("POST /REG_URL"));
    }

    [Fact]
    public void LoginIsRefusedOnAWrongPasswordWithTheServersText()
    {
        using StandIn standIn = new StandIn();
        // Only registered, not logged in, so the wrong-password attempt below is the first login.
        var (user, pwd) = standIn.Register();
        string text = null;
        MessageLogic.event_Login += (ret, p, desc) => text = desc;
        // Login returns the first argument of event_Login; a wrong password is expected to give 5,
        // where LoggedIn expects 1.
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
        // The saved account holds the password's hash, not the password.
        string saved = File.ReadAllText(GameConfig.AccountDataPath) + File.ReadAllText(Application.persistentDataPath + "/PlayerPrefs.json");
        // Quoting each value makes it match a whole JSON string, not part of a longer one.
        Assert.DoesNotContain("\"" + pwd + "\"", saved);
        Assert.Contains("\"" + MessageDate.JalrevexPwdMd5(pwd) + "\"", saved);

        int registrations = standIn.Logged("POST /REG_URL");
        // No Register or Login follows, so reaching state 3 with a second "<- 2_1" and no new
        // REG_URL shows the saved account was used.
        standIn.Stop();
        standIn.Start();
        Assert.True(Frames.RunUntil(() => MessageLogic.m_LoginState == 3, 20f));
        Assert.Equal(2, standIn.Logged("<- 2_1"));
        Assert.Equal(registrations, standIn.Logged("POST /REG_URL"));
    }

    [Fact]
    public void AThirdPartyLoginLogsInWithTheAccountOfItsIdEachTime()
    {
        using StandIn standIn = new StandIn();
        // Waits for the start's own trial registration to end so the third-party login does not
        // overlap it.
        Assert.True(Frames.RunUntil(() => standIn.Logged("POST /REG_URL") == 1 && !Frames.Downloading, 20f));
        // The platform's SDK hands its result to the object that holds MessageLogic: type#id#nick#…#head url.
        MessageLogic.getInstance().gameObject.SendMessage("callbackLogin", "2#wx-7#微信玩家#0#http://head.example/7.png");
        Assert.True(Frames.RunUntil(() => MessageLogic.m_LoginState == 3 && standIn.Logged("<- 2_1") == 1, 20f));
        int uid = Desk.Players[0].Uid;
        Assert.StartsWith("third", Desk.Players[0].Userid);
        // TrimEnd removes any trailing NUL characters from Nick before comparing.
        Assert.Equal("微信玩家", Desk.Players[0].Nick.TrimEnd('\0'));
        MessageLogic.getInstance().gameObject.SendMessage("callbackLogin", "2#wx-7#微信玩家#0#http://head.example/7.png");
        Assert.True(Frames.RunUntil(() => MessageLogic.m_LoginState == 3 && standIn.Logged("<- 2_1") == 2, 20f));
        // The same uid on the second callback shows the id leads to the existing account, not a
        // new registration.
        Assert.Equal(uid, Desk.Players[0].Uid);
        // The SDK's head went to the new account's album once.
        Assert.Equal(1, standIn.Logged("POST /URL_reUserHeadImg"));
    }

    [Fact]
    public void TheLaunchersVersionIsCheckedAndOnlyAnOlderAppIsOfferedTheUpdate()
    {
        // The server process inherits the environment when started, so the variable is set just
        // before StandIn and cleared right after, keeping it from later tests' servers.
        Environment.SetEnvironmentVariable("GAMESERVER_APP_VERCODE", "3");
        using StandIn standIn = new StandIn();
        Environment.SetEnvironmentVariable("GAMESERVER_APP_VERCODE", null);
        UIFrmTop top = UIManage.Self.GetFrm<UIFrmTop>();
        // What the Android launcher sends the scene's object: "x_pname_qdid_vercode".
        MessageLogic.getInstance().gameObject.SendMessage("appupdate", "x_pname_0_3");
        // Version code 3 equals the server's, so after the check the top screen stays inactive.
        Assert.True(Frames.RunUntil(() => standIn.Logged("GET /URL_CheckVer") == 1 && !Frames.Downloading, 10f));
        Assert.False(top.gameObject.activeSelf);
        // Version code 2 is older than the server's 3, so the top screen comes up with the update
        // text.
        MessageLogic.getInstance().gameObject.SendMessage("appupdate", "x_pname_0_2");
        Assert.True(Frames.RunUntil(() => top.gameObject.activeSelf, 10f));
        Assert.Equal("发现新版本，是否更新？", MoneyTests.Widget<UILabel>(top, "lbDesc").text);
    }

    [Fact]
    public void KeepAliveRunsAndAKickFromAnotherDeviceClosesTheHall()
    {
        using StandIn standIn = new StandIn();
        var (user, pwd) = standIn.LoggedIn();
        // At twenty times speed the keep-alive repeats quickly; three "<- 100_1" lines show it
        // runs more than once, and the scale is reset so later waits run normally.
        Time.timeScale = 20f;
        Assert.True(Frames.RunUntil(() => standIn.Logged("<- 100_1") >= 3, 10f));
        Time.timeScale = 1f;

        bool closed = false;
        MessageLogic.event_DecodeMsg_2_2 += () => closed = true;
        // A second client connects straight to the game server and logs in the same account, as
        // another device would.
        clientSocket other = new clientSocket(standIn.Host, 4002, 9);
        other.SockConnect();
        other.SendMessage(Login_1_1(user, pwd));
        Assert.True(Frames.RunUntil(() => other.pre_Decode() is MessageDate m && m.ReadByte() == 3, 10f));
        MessageDate kick = new MessageDate();
        kick.InitMessageHead(1, 2, 1024, 0, 0);
        kick.MessageSize = 3;
        other.SendMessage(kick);
        // The program's handler for the 2_2 message marks the hall closed, after which its
        // connection is asserted gone.
        Assert.True(Frames.RunUntil(() => closed, 10f));
        other.DisConnect();
        Assert.False(MessageManage.IsConnected);

        // A fresh login through the login screen still succeeds after the kick.
        Assert.Equal(1, standIn.Login(user, pwd));
    }

    // The login message another device sends: account name and password hash.
    static MessageDate Login_1_1(string user, string pwd)
    {
        MessageDate msg = new MessageDate();
        msg.InitMessageHead(1, 1, 1024, 0, 0);
        // The name is written from byte 0 and the hash from byte 32 of MessageValue, so a name
        // over 32 UTF-8 bytes would run into the hash.
        Encoding.UTF8.GetBytes(user).CopyTo(msg.MessageValue, 0);
        Encoding.UTF8.GetBytes(MessageDate.JalrevexPwdMd5(pwd)).CopyTo(msg.MessageValue, 32);
        msg.MessageSize = 200;
        return msg;
    }
}
