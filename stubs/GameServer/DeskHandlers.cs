// Stand-in for the game's servers: rooms and desks on the game server. Entering and leaving a room
// (2_11), sitting, changing and leaving a desk (3_1, 3_3), a player's detail (3_7), private desks found
// by number (2_13, 3_70, 3_71), items thrown at a player (2_75), and the hand (4_x, see HandHandlers). A player asking for a desk (3_1 1)
// waits in the room; its ready (4_1) seats it at a new desk with three robots.
using System;
using System.Collections.Generic;
using System.Linq;

partial class DeskHandlers
{
    readonly Hall hall;
    readonly MessageServer server;
    readonly List<Table> tables = new List<Table>();
    readonly HashSet<Session> waiting = new HashSet<Session>();
    int nextDesk = 1;
    int robotMs = Settings.RobotMs;
    public event Action<Table> HandSettled;     // a hand's settlement sent

    public DeskHandlers(Hall hall, MessageServer server)
    {
        this.hall = hall;
        this.server = server;
        server.SessionClosed += s => Leave(s, false);
        ResumeOnLogin();
        On(2, 11, EnterRoom);
        On(2, 13, FindDesk);
        On(3, 1, DeskOper);
        On(3, 3, DeskInfo);
        On(3, 7, PlayerDetail);
        On(2, 90, AskToLeave);
        On(3, 70, PrivateGoOn);
        On(4, 1, Ready);
        On(4, 10, Acked);
        On(4, 11, Acked);
        On(4, 21, Oper);
        On(4, 22, AskHu);
        On(4, 90, Scores);
        On(4, 100, TakeSettlement);
    }

    void On(int cmd, int scmd, Action<Session, MessageDate> handler)
    {
        server.Handlers[(cmd, scmd)] = (s, m) =>
        {
            if (s.Account != null)
                handler(s, m);
        };
    }

    Room RoomOf(int index)
    {
        return hall.Rooms.FirstOrDefault(r => r.Index == index);
    }

    Table TableOf(Session s)
    {
        return tables.FirstOrDefault(t => t.SeatOf(s) >= 0);
    }

    // 2_11: u8 opt (1 enter, 2 leave), i32 roomIndex, i32 roomId, u8, u8, i32, u8 createflag, i32 pwd
    void EnterRoom(Session session, MessageDate msg)
    {
        byte opt = msg.ReadByte();
        Room room = RoomOf(msg.ReadInt32());
        msg.ReadInt32();
        msg.ReadByte();
        msg.ReadByte();
        msg.ReadInt32();
        byte createflag = msg.ReadByte();
        int pwd = msg.ReadInt32();
        MessageDate reply = session.NewMessage(2, 11);
        if (opt == 2)
        {
            Leave(session, true);
            session.RoomIndex = 0;
            reply.WriteDate((byte)1);
            reply.WriteDate((byte)2);
        }
        else if (room == null || room.Type != 1)
        {
            reply.WriteDate((byte)0);
            MessageServer.WriteText(reply, "房间不存在");
        }
        else
        {
            session.RoomIndex = room.Index;
            reply.WriteDate((byte)1);
            reply.WriteDate((byte)1);
            reply.WriteDate(room.Index);
            reply.WriteDate((byte)0);               // match type
            reply.WriteDate(0);
            reply.WriteDate(0);
            reply.WriteDate(room.CoinType);
            reply.WriteDate(room.Dijin);
            reply.WriteDate((byte)0);
            reply.WriteDate(createflag);            // the client creates a private desk of type createflag - 2 (Room.vipRoomList index)
            reply.WriteDate(pwd);
        }
        session.Send(reply);
    }

    // 3_1: u8 opt (1 sit, 2 leave desk, 3 join by pwd, 4 create private, 5 leave game), i32 deskid, i32 pwd, u8 dijin, u8 type
    void DeskOper(Session session, MessageDate msg)
    {
        byte opt = msg.ReadByte();
        msg.ReadInt32();
        int pwd = msg.ReadInt32();
        byte dijin = msg.ReadByte();
        byte type = msg.ReadByte();
        Room room = RoomOf(session.RoomIndex);
        if (opt == 2 || opt == 5)
        {
            Leave(session, true);
            return;
        }
        if (room == null || TableOf(session) != null)
            return;
        if (opt == 1)
        {
            waiting.Add(session);
            SendSat(session, 1, 0, 0, 0, room.Dijin);
        }
        else if (opt == 3)
        {
            Table t = tables.FirstOrDefault(x => x.Pwd == pwd && x.Seats.Any(s => s == null));
            if (t == null)
                Refuse(session, "没有找到这个包房");
            else
                Sit(t, session, 3);
        }
        else if (opt == 4 && room.IsCreate)
        {
            // The kind's fee (2_10's vipCoin, in diamonds) is taken from its owner.
            int fee = type < room.VipCoin.Length ? room.VipCoin[type] : 0;
            if (session.Account.Coins[1] < fee)
            {
                Refuse(session, "元宝不足，不能创建包房");
                return;
            }
            session.Account.Coins[1] -= fee;
            Table t = NewTable(room, room.Dijin * Math.Max(1, (int)dijin));
            do t.Pwd = hall.Rand.Next(100000, 1000000); while (tables.Any(x => x != t && x.Pwd == t.Pwd));
            t.Owner = session.Account.Uid;
            t.Kind = type;
            t.Fee = fee;
            t.TotalGames = type < room.VipNum.Length ? room.VipNum[type] : 8;
            Sit(t, session, 4);
        }
    }

    // 3_1 refused: u8 0, the text
    void Refuse(Session session, string text)
    {
        Console.WriteLine(session.Account.Nick + ": 3_1 refused, " + text);
        MessageDate reply = session.NewMessage(3, 1);
        reply.WriteDate((byte)0);
        MessageServer.WriteText(reply, text);
        session.Send(reply);
    }

    Table NewTable(Room room, int dijin)
    {
        Table t = new Table { Id = nextDesk++, RoomIndex = room.Index, Dijin = dijin };
        tables.Add(t);
        return t;
    }

    void Sit(Table t, Session session, byte operType)
    {
        waiting.Remove(session);
        int site = Array.IndexOf(t.Seats, null);
        t.Seats[site] = new Seat { Session = session, Uid = session.Account.Uid, Nick = session.Account.Nick, Sex = session.Account.Sex };
        SendSat(session, operType, (byte)site, t.Id, t.Pwd, t.Dijin);
        Console.WriteLine("desk " + t.Id + ": " + session.Account.Nick + " sits at seat " + site + (t.Private ? ", private number " + t.Pwd + ", " + t.TotalGames + " games" : ""));
        PushDesk(t);
    }

    // 3_1 reply: u8 1, u8 operType, u8 siteid, i32 deskid, i32 pwd, i32 dijin
    void SendSat(Session session, byte operType, byte site, int deskid, int pwd, int dijin)
    {
        MessageDate reply = session.NewMessage(3, 1);
        reply.WriteDate((byte)1);
        reply.WriteDate(operType);
        reply.WriteDate(site);
        reply.WriteDate(deskid);
        reply.WriteDate(pwd);
        reply.WriteDate(dijin);
        session.Send(reply);
    }

    // Leaves the desk (a robot takes the seat while a hand is played); tell says 3_1 "left" to the player.
    void Leave(Session session, bool tell)
    {
        waiting.Remove(session);
        Table t = TableOf(session);
        if (t == null)
            return;
        int site = t.SeatOf(session);
        Console.WriteLine("desk " + t.Id + ": " + t.Seats[site].Nick + " leaves seat " + site);
        if (t.Playing)
        {
            t.Seats[site].Session = null;
            if (tell)
                t.Seats[site].Nick = "机器人";
            if (t.Turn == site || t.From >= 0)
                Robot(t, t.Step);
        }
        else
            t.Seats[site] = null;
        if (tell)
            SendLeft(session, t, 0);
        foreach (Seat s in t.Seats.Where(s => s != null && !s.Robot))
            SendLeft(s.Session, t, (byte)site);
        // A private desk stays to be found by its number until its owner closes it (3_70).
        if (!t.Private && !t.Seats.Any(s => s != null && !s.Robot) && (tell || !t.Playing))
            tables.Remove(t);
    }

    void SendLeft(Session session, Table t, byte site)
    {
        MessageDate reply = session.NewMessage(3, 1);
        reply.WriteDate((byte)1);
        reply.WriteDate((byte)2);
        reply.WriteDate(site);                      // 0: the player itself
        reply.WriteDate(t.Id);
        reply.WriteDate(t.Pwd);
        reply.WriteDate(t.Dijin);
        session.Send(reply);
    }

    // 3_3: i32 uid -> the desk of the asker
    void DeskInfo(Session session, MessageDate msg)
    {
        Table t = TableOf(session);
        MessageDate reply = session.NewMessage(3, 3);
        reply.WriteDate(t != null ? t.Id : 0);
        reply.WriteDate(t != null ? t.Dijin : 0);
        reply.WriteDate(1);
        reply.WriteDate(t != null ? t.Owner : 0);
        reply.WriteDate((byte)0);
        reply.WriteDate((byte)0);
        List<int> sites = t == null ? new List<int>() : Enumerable.Range(0, 4).Where(i => t.Seats[i] != null).ToList();
        reply.WriteDate((byte)sites.Count);
        foreach (int i in sites)
            WritePlayer(reply, t, i);
        session.Send(reply);
    }

    // An item given to a player at the giver's desk: every player there sees it thrown (2_75 in the order GameRun
    // takes it: i32 item, i32 num, i32 effect, i32 giver, i32 target, u8 coin type 3, i32 the target's charm, i32 0,
    // i32 text length 0); a flower adds its number to the target's charm.
    public void Thrown(Session session, int item, int num, int targetUid)
    {
        Table t = TableOf(session);
        Seat target = t == null ? null : t.Seats.FirstOrDefault(s => s != null && s.Uid == targetUid);
        if (target == null)
            return;
        if (item == Flower && target.Robot)
            target.Charm += num;
        else if (item == Flower)
            target.Session.Account.Coins[3] += num;
        long charm = target.Robot ? target.Charm : target.Session.Account.Coins[3];
        Console.WriteLine("desk " + t.Id + ": " + session.Account.Nick + " throws " + num + " of item " + item + " at " + target.Nick + ", charm " + charm);
        ToAll(t, 2, 75, (m, to) =>
        {
            m.WriteDate(item);
            m.WriteDate(num);
            m.WriteDate(0);
            m.WriteDate(session.Account.Uid);
            m.WriteDate(targetUid);
            m.WriteDate((byte)3);
            m.WriteDate((int)charm);
            m.WriteDate(0);
            m.WriteDate(0);
        });
    }

    void PushDesk(Table t)
    {
        foreach (Seat s in t.Seats.Where(s => s != null && !s.Robot))
            DeskInfo(s.Session, null);
    }

    // One 122-byte player record of 3_3.
    void WritePlayer(MessageDate reply, Table t, int site)
    {
        Seat seat = t.Seats[site];
        Account a = seat.Robot ? null : seat.Session.Account;
        reply.WriteDate((byte)site);
        reply.WriteDate(new byte[4]);
        reply.WriteDate(t.Playing ? 30 : seat.Ready ? 20 : 10);
        reply.WriteDate(seat.Uid);
        reply.WriteDate(seat.Nick, 32);
        reply.WriteDate(a != null ? (int)a.Head : 0);
        reply.WriteDate(seat.Sex);
        reply.WriteDate(a != null ? a.Vip : 0);     // vip
        reply.WriteDate(0);                         // chat level
        reply.WriteDate(0);                         // player type
        reply.WriteDate(a != null ? a.Coins[0] : RobotCoins);
        reply.WriteDate(a != null ? a.Coins[5] : 0L);
        reply.WriteDate(a != null ? a.Coins[3] : seat.Charm);
        reply.WriteDate(a != null ? a.Coins[6] : 0L);
        reply.WriteDate(a != null ? a.GameWin : 0);
        reply.WriteDate(a != null ? a.GameLose : 0);
        reply.WriteDate(seat.Score);                // coin7: points at a private desk
        reply.WriteDate(a != null ? a.LastLoginIP : 0);
        reply.WriteDate((byte)0);                   // platform
        reply.WriteDate((byte)0);                   // jiabei
        reply.WriteDate((short)0);                  // car
        reply.WriteDate((short)0);                  // new head
        reply.WriteDate((byte)0);                   // muted
        reply.WriteDate((byte)0);
    }

    const long RobotCoins = 10000;
    const int Flower = 103;                 // game/srcitem: 鲜花, given to a player for charm

    // 3_7: u8 type, i32 uid, u8 siteid -> the player's detail (a seated robot's too)
    void PlayerDetail(Session session, MessageDate msg)
    {
        byte type = msg.ReadByte();
        int uid = msg.ReadInt32();
        byte site = msg.ReadByte();
        Account a = hall.Accounts.Values.FirstOrDefault(x => x.Uid == uid);
        Seat seat = tables.SelectMany(t => t.Seats).FirstOrDefault(s => s != null && s.Uid == uid);
        if (a == null && seat == null)
            return;
        MessageDate reply = session.NewMessage(3, 7);
        reply.WriteDate(type);
        reply.WriteDate((byte)(a == null || a.GameSession != null ? 1 : 0));
        reply.WriteDate(site);
        reply.WriteDate(0);
        reply.WriteDate(0);
        reply.WriteDate(uid);
        reply.WriteDate(0);                         // chat level
        reply.WriteDate(0);                         // player type
        reply.WriteDate((long)Hall.ReliefAmount);
        reply.WriteDate((byte)0);
        reply.WriteDate(0);
        reply.WriteDate(a != null ? a.GameWin : 0);
        reply.WriteDate(a != null ? a.GameLose : 0);
        reply.WriteDate(a != null ? a.Win : 0L);
        reply.WriteDate(a != null ? a.Lose : 0L);
        for (int i = 0; i < 7; i++)
            reply.WriteDate(a != null ? a.Coins[i] : i == 0 ? RobotCoins : 0L);
        reply.WriteDate(0);                         // title
        reply.WriteDate(0L);
        reply.WriteDate((byte)0);
        reply.WriteDate(a != null ? (int)a.Head : 0);
        reply.WriteDate(a != null ? a.Sex : seat.Sex);
        reply.WriteDate((short)0);
        reply.WriteDate(a != null ? a.Vip : 0);     // vip
        reply.WriteDate(0);                         // king hu
        reply.WriteDate(a != null ? a.Signature : string.Empty, 120);
        foreach (Dictionary<int, int> items in new[] { a != null ? a.Items : new Dictionary<int, int>(), a != null ? a.RecItems : new Dictionary<int, int>() })
        {
            reply.WriteDate((short)items.Count);
            foreach (KeyValuePair<int, int> item in items)
            {
                reply.WriteDate(item.Key);
                reply.WriteDate(item.Value);
            }
        }
        reply.WriteDate(0);                         // guild
        session.Send(reply);
    }

    // 2_13: i32 pwd, u8 opt -> u8 1 and the private desk, or u8 0 and a text
    void FindDesk(Session session, MessageDate msg)
    {
        int pwd = msg.ReadInt32();
        Table t = tables.FirstOrDefault(x => x.Private && x.Pwd == pwd);
        MessageDate reply = session.NewMessage(2, 13);
        if (t == null)
        {
            reply.WriteDate((byte)0);
            reply.WriteDate(System.Text.Encoding.UTF8.GetBytes("没有找到这个包房"));
        }
        else
        {
            reply.WriteDate((byte)1);
            reply.WriteDate(t.RoomIndex);
            reply.WriteDate(t.Id);
            reply.WriteDate(t.Pwd);
            reply.WriteDate(t.Dijin);
            reply.WriteDate((byte)0);
            reply.WriteDate(t.Owner.ToString(), 32);
            reply.WriteDate(t.Owner);
            reply.WriteDate(t.TotalGames);
            reply.WriteDate(0);
        }
        session.Send(reply);
    }

    // 3_70: i32 uid, u8 type, u8 isJixu (1 go on for more games: the owner pays the kind's fee again, and
    // with too few diamonds nothing goes on; 2/4 close the desk)
    void PrivateGoOn(Session session, MessageDate msg)
    {
        int uid = msg.ReadInt32();
        msg.ReadByte();
        byte jixu = msg.ReadByte();
        Table t = TableOf(session);
        if (t == null || !t.Private)
            return;
        List<Session> players = t.Seats.Where(s => s != null && !s.Robot).Select(s => s.Session).ToList();
        if (jixu == 1)
        {
            Console.WriteLine("desk " + t.Id + ": private desk " + t.Pwd + " goes on, fee " + t.Fee + (session.Account.Coins[1] < t.Fee ? " refused" : ""));
            if (session.Account.Coins[1] < t.Fee)
                return;
            session.Account.Coins[1] -= t.Fee;
            GameHandlers.SendUserInfo(session, 1, 0, 0, 0);
            t.Games = 0;
            foreach (Session s in players)
            {
                MessageDate reply = s.NewMessage(3, 70);
                reply.WriteDate(uid);
                reply.WriteDate((int)t.Kind);
                reply.WriteDate(t.Pwd);
                reply.WriteDate(t.Fee);
                reply.WriteDate(uid);
                s.Send(reply);
            }
            return;
        }
        tables.Remove(t);
        Console.WriteLine("desk " + t.Id + ": private desk " + t.Pwd + " closed");
        foreach (Session s in players)
        {
            MessageDate reply = s.NewMessage(3, 71);
            reply.WriteDate(jixu);
            s.Send(reply);
        }
    }
}
