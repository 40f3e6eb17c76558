// Stand-in for the game's servers: the game server. 2_1 logs the player in with the token of
// the 1_1 reply; the hall messages the client sends at login (MessageLogic.OnLoginGame) get the
// replies its DecodeMsg_X_Y read, field by field, computed from the hall's state.
using System;
using System.Collections.Generic;
using System.Linq;

class GameHandlers
{
    readonly Hall hall;
    readonly MessageServer server;

    public GameHandlers(Hall hall, MessageServer server)
    {
        this.hall = hall;
        this.server = server;
        server.Handlers[(2, 1)] = Login;
        server.SessionOpened += s => hall.GameSessions.Add(s);
        server.SessionClosed += Closed;
        On(100, 1, KeepLive);
        On(2, 10, RoomList);
        On(2, 12, RoomDesc);
        On(2, 14, RoomPeople);
        On(2, 30, Relief);
        On(2, 32, PhoneInfo);
        On(2, 33, ReliefInfo);
        On(2, 72, Bag);
        On(2, 73, Car);
        On(2, 81, ScoreInfo);
        On(3, 5, UserInfo);
        On(6, 5, HongLimits);
    }

    // Handlers for logged-in players only.
    void On(int cmd, int scmd, Action<Session, MessageDate> handler)
    {
        server.Handlers[(cmd, scmd)] = (s, m) =>
        {
            if (s.Account != null)
                handler(s, m);
        };
    }

    void Closed(Session session)
    {
        hall.GameSessions.Remove(session);
        if (session.Account != null && session.Account.GameSession == session)
            session.Account.GameSession = null;
    }

    // 2_1: i32 sp, i32 gameid, s32 uname, s32 pwdMd5, 4 x u8, u8 platform, i32 version; the head carries uid and token.
    void Login(Session session, MessageDate msg)
    {
        msg.ReadInt32();
        msg.ReadInt32();
        Account account = hall.FindAccount(msg.ReadUTf8String(32));
        string pwdMd5 = msg.ReadUTf8String(32).ToLower();
        MessageDate reply;
        if (account == null || account.PwdMd5 != pwdMd5 || msg.MessageUid != account.Uid || msg.MessageToken != account.HeadToken)
        {
            reply = session.NewMessage(2, 1);
            reply.WriteDate((byte)2);
            session.Send(reply);
            return;
        }
        if (account.GameSession != session)
            hall.Kick(account);
        account.GameSession = session;
        session.Account = account;
        account.CheckReliefDay(Hall.ReliefTimes);

        reply = session.NewMessage(2, 1);
        reply.WriteDate((byte)1);
        reply.WriteDate(account.Token);
        reply.WriteDate(account.Nick, 32);
        reply.WriteDate(account.Uid);
        reply.WriteDate((int)account.Head);
        reply.WriteDate(account.Sex);
        for (int i = 0; i < 7; i++)
            reply.WriteDate(account.Coins[i]);
        reply.WriteDate(account.Win);
        reply.WriteDate(account.Lose);
        reply.WriteDate(0L);
        reply.WriteDate(0L);
        reply.WriteDate(account.GameWin);
        reply.WriteDate(account.GameLose);
        reply.WriteDate(0);
        reply.WriteDate(0);                     // chat level
        reply.WriteDate(0);                     // player type
        reply.WriteDate((byte)0);               // siteid
        reply.WriteDate(0);                     // deskid
        reply.WriteDate(session.RoomIndex);     // > 0 would resume a game
        reply.WriteDate((byte)1);               // 0 = server full
        reply.WriteDate(0);                     // guild
        session.Send(reply);
    }

    // 100_1: u16 counter in a 4-byte slot -> i32 counter, i32 server time
    void KeepLive(Session session, MessageDate msg)
    {
        int count = (ushort)msg.ReadInt16();
        MessageDate reply = session.NewMessage(100, 1);
        reply.WriteDate(count);
        reply.WriteDate(Hall.Now);
        session.Send(reply);
    }

    // 2_10 -> u8 n, n x room
    void RoomList(Session session, MessageDate msg)
    {
        MessageDate reply = session.NewMessage(2, 10);
        reply.WriteDate((byte)hall.Rooms.Count);
        foreach (Room room in hall.Rooms)
        {
            reply.WriteDate(room.Index);
            reply.WriteDate(room.Type);
            reply.WriteDate(room.CoinType);
            reply.WriteDate(room.Dijin);
            reply.WriteDate(room.LimitLevel);
            reply.WriteDate(hall.PeopleInRoom(room.Index));
            reply.WriteDate(room.Power);
            reply.WriteDate((byte)(room.IsCreate ? 1 : 0));
            reply.WriteDate(room.State);
            reply.WriteDate(room.FengDing);
            reply.WriteDate(room.Name, 36);
            reply.WriteDate((byte)room.LimitMin.Length);
            foreach (int v in room.LimitMin)
                reply.WriteDate(v);
            foreach (int v in room.LimitMax)
                reply.WriteDate(v);
            reply.WriteDate((byte)room.VipNum.Length);
            foreach (int v in room.VipNum)
                reply.WriteDate(v);
            foreach (int v in room.VipCoin)
                reply.WriteDate(v);
        }
        session.Send(reply);
    }

    // 2_12: i32 roomIndex -> i32 roomIndex, u8 maxDijin, 8 x u8, 3 x s128 description
    void RoomDesc(Session session, MessageDate msg)
    {
        int index = msg.ReadInt32();
        Room room = hall.Rooms.FirstOrDefault(r => r.Index == index);
        if (room == null)
            return;
        MessageDate reply = session.NewMessage(2, 12);
        reply.WriteDate(room.Index);
        reply.WriteDate(room.MaxDijin);
        reply.WriteDate(new byte[8]);
        reply.WriteDate(room.Desc1, 128);
        reply.WriteDate(room.Desc2, 128);
        reply.WriteDate(room.Desc3, 128);
        session.Send(reply);
    }

    // 2_14 -> u8 n, n x (i32 roomIndex, i32 people)
    void RoomPeople(Session session, MessageDate msg)
    {
        MessageDate reply = session.NewMessage(2, 14);
        reply.WriteDate((byte)hall.Rooms.Count);
        foreach (Room room in hall.Rooms)
        {
            reply.WriteDate(room.Index);
            reply.WriteDate(hall.PeopleInRoom(room.Index));
        }
        session.Send(reply);
    }

    // 2_30: u8 opt, i64 -> u8 opt, u8 result, i64 money, u8 times left today; results as
    // UIManage.MessageLogic_event_DecodeMsg_2_30 shows them: 0 granted, 2 none left today, 5 low on hand but
    // not with the bank's, 1 not low (shown nothing)
    void Relief(Session session, MessageDate msg)
    {
        byte opt = msg.ReadByte();
        Account account = session.Account;
        account.CheckReliefDay(Hall.ReliefTimes);
        long money = 0;
        byte result = 1;
        if (account.ReliefLeft <= 0)
            result = 2;
        else if (account.Coins[0] < Hall.ReliefLimit && account.Coins[0] + account.Coins[2] >= Hall.ReliefLimit)
            result = 5;
        else if (account.Coins[0] < Hall.ReliefLimit)
        {
            money = Hall.ReliefAmount;
            account.Coins[0] += money;
            account.ReliefLeft--;
            result = 0;
        }
        MessageDate reply = session.NewMessage(2, 30);
        reply.WriteDate(opt);
        reply.WriteDate(result);
        reply.WriteDate(money);
        reply.WriteDate((byte)account.ReliefLeft);
        session.Send(reply);
    }

    // 2_32 -> u64 phone, u8 identity bound
    void PhoneInfo(Session session, MessageDate msg)
    {
        MessageDate reply = session.NewMessage(2, 32);
        reply.WriteDate((long)session.Account.Phone);
        reply.WriteDate((byte)0);
        session.Send(reply);
    }

    // 2_33 -> u8 1, u8 coin type (1 = relief), i64 amount, i64 all left today
    void ReliefInfo(Session session, MessageDate msg)
    {
        session.Account.CheckReliefDay(Hall.ReliefTimes);
        MessageDate reply = session.NewMessage(2, 33);
        reply.WriteDate((byte)1);
        reply.WriteDate((byte)1);
        reply.WriteDate((long)Hall.ReliefAmount);
        reply.WriteDate((long)Hall.ReliefAmount * session.Account.ReliefLeft);
        session.Send(reply);
    }

    // 2_72 -> u8 1, i16 n, n x (i32 item, i32 num), i16 m, m x (i32 item, i32 num)
    void Bag(Session session, MessageDate msg)
    {
        MessageDate reply = session.NewMessage(2, 72);
        reply.WriteDate((byte)1);
        WriteItems(reply, session.Account.Items);
        WriteItems(reply, session.Account.RecItems);
        session.Send(reply);
    }

    static void WriteItems(MessageDate reply, Dictionary<int, int> items)
    {
        reply.WriteDate((short)items.Count);
        foreach (KeyValuePair<int, int> item in items)
        {
            reply.WriteDate(item.Key);
            reply.WriteDate(item.Value);
        }
    }

    // 2_73: u8 opt -> u8 result, u8 opt, i16 car, i32 car time
    void Car(Session session, MessageDate msg)
    {
        MessageDate reply = session.NewMessage(2, 73);
        reply.WriteDate((byte)1);
        reply.WriteDate(msg.ReadByte());
        reply.WriteDate(session.Account.CarId);
        reply.WriteDate(session.Account.CarTime);
        session.Send(reply);
    }

    // 2_81 -> i32 score, i64 accumulated
    void ScoreInfo(Session session, MessageDate msg)
    {
        MessageDate reply = session.NewMessage(2, 81);
        reply.WriteDate(session.Account.Score);
        reply.WriteDate(session.Account.Accumulated);
        session.Send(reply);
    }

    // 3_5: i32 type -> the player's money and record
    void UserInfo(Session session, MessageDate msg)
    {
        SendUserInfo(session, msg.ReadInt32(), 0, 0, 0);
    }

    // 3_5 push: opt, site type, oper (1 add, 2 take), money changed; opt 3 + site type 5 = recharge credited
    public static void SendUserInfo(Session session, int opt, byte siteType, byte oper, long money)
    {
        Account account = session.Account;
        MessageDate reply = session.NewMessage(3, 5);
        reply.WriteDate(opt);
        reply.WriteDate(siteType);
        reply.WriteDate(oper);
        reply.WriteDate(money);
        reply.WriteDate((byte)0);               // siteid
        reply.WriteDate(0);
        reply.WriteDate(0);
        reply.WriteDate(account.Uid);
        reply.WriteDate(0);                     // chat level
        reply.WriteDate(0);                     // player type
        reply.WriteDate((long)Hall.ReliefAmount);
        reply.WriteDate((byte)0);
        reply.WriteDate(0);
        reply.WriteDate(account.GameWin);
        reply.WriteDate(account.GameLose);
        reply.WriteDate(account.Win);
        reply.WriteDate(account.Lose);
        for (int i = 0; i < 7; i++)
            reply.WriteDate(account.Coins[i]);
        reply.WriteDate(0);                     // title
        reply.WriteDate(0L);
        reply.WriteDate((byte)0);
        session.Send(reply);
    }

    // 6_5 -> i64 min, i64 max, i32 count min, i32 count max, i32 packets a day, i32, i32
    void HongLimits(Session session, MessageDate msg)
    {
        MessageDate reply = session.NewMessage(6, 5);
        reply.WriteDate(Hall.HongMin);
        reply.WriteDate(Hall.HongMax);
        reply.WriteDate(Hall.HongNumMin);
        reply.WriteDate(Hall.HongNumMax);
        reply.WriteDate(Hall.HongNumPerDay);
        reply.WriteDate(0);
        reply.WriteDate(0);
        session.Send(reply);
    }
}
