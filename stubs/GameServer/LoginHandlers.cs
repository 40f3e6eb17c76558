// Stand-in for the game's servers: the login server (port 4002). 1_1 checks the account and
// hands out the game server's address and a token; an account that is online already gets
// result 3, and the client's 1_2 then kicks the other connection (2_2) and lets this one retry.
using System;

class LoginHandlers
{
    readonly Hall hall;

    public LoginHandlers(Hall hall, MessageServer server)
    {
        this.hall = hall;
        server.Handlers[(1, 1)] = Login;
        server.Handlers[(1, 2)] = KickOther;
    }

    // 1_1: s32 uname, s32 pwdMd5, i16 sp, s32 nick, u8, i32 gameid, i32 version, u8, u8 matchflag, i16, i32, s50 device
    void Login(Session session, MessageDate msg)
    {
        string uname = msg.ReadUTf8String(32);
        string pwdMd5 = msg.ReadUTf8String(32);
        msg.ReadInt16();
        msg.ReadUTf8String(32);
        msg.ReadByte();
        int gameid = msg.ReadInt32();

        Account account = hall.FindAccount(uname);
        MessageDate reply = session.NewMessage(1, 1);
        if (account == null)
        {
            Fail(session, reply, 6, "账号不存在");
            return;
        }
        if (account.PwdMd5 != pwdMd5.ToLower())
        {
            Fail(session, reply, 5, "密码错误");
            return;
        }
        if (account.GameSession != null)
        {
            session.KickAccount = account;
            Fail(session, reply, 3, "您的账号已在别处登录");
            return;
        }

        session.Account = account;
        account.Token = hall.Rand.Next(1, int.MaxValue);
        int lastIP = account.LastLoginIP, lastTime = account.LastLoginTime;
        account.OnLogin(session.RemoteIP, Hall.Now);
        int gameIP = Hall.IPToInt(Settings.Host);

        reply.WriteDate((byte)1);
        reply.WriteDate(gameid);
        reply.WriteDate(account.Token);
        reply.WriteDate(account.Nick, 32);
        reply.WriteDate(account.Uid);
        for (int i = 0; i < 7; i++)
            reply.WriteDate(account.Coins[i]);
        reply.WriteDate(account.Head);
        reply.WriteDate(account.Sex);
        reply.WriteDate(0);                     // playerType
        reply.WriteDate(account.Win);
        reply.WriteDate(account.Lose);
        reply.WriteDate(lastIP);
        reply.WriteDate(lastTime);
        reply.WriteDate(0);
        reply.WriteDate(gameIP);
        reply.WriteDate(gameIP);
        reply.WriteDate(hall.Settings.GamePort);
        reply.WriteDate(Hall.Now);
        reply.WriteDate((byte)0);               // flags: nothing hidden
        reply.WriteDate(account.LoginDays);
        reply.WriteDate((byte)account.Sp);
        reply.WriteDate(0);                     // bank minimum
        reply.WriteDate((byte)(account.BankPwdMd5 != null ? 1 : 0));
        reply.WriteDate(account.Vip);           // vip value
        reply.WriteDate((byte)0);
        reply.WriteDate((byte)0);
        reply.WriteDate(0);
        reply.WriteDate((short)0);              // new head
        reply.WriteDate(account.Signature, 120);
        reply.WriteDate(0);
        session.Send(reply);
    }

    void Fail(Session session, MessageDate reply, byte result, string text)
    {
        reply.WriteDate(result);
        MessageServer.WriteText(reply, text);
        reply.WriteDate(0);
        session.Send(reply);
    }

    // 1_2 after result 3: the other connection goes, this client closes and logs in again after payload[2] seconds.
    void KickOther(Session session, MessageDate msg)
    {
        if (session.KickAccount == null)
            return;
        hall.Kick(session.KickAccount);
        session.KickAccount = null;
        MessageDate reply = session.NewMessage(1, 2);
        reply.WriteDate((byte)1);
        reply.WriteDate((byte)0);
        reply.WriteDate((byte)1);               // seconds until the new login
        session.Send(reply);
    }
}
