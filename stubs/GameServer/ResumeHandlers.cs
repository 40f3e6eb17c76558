// Stand-in for the game's servers: a hand resumed. A player whose connection closed during a hand keeps
// its seat (a robot plays it meanwhile); its next game-server login (2_1) is followed by its room and desk
// (2_99), the desk (3_3) and the hand as it stands (4_60).
using System;
using System.Linq;

partial class DeskHandlers
{
    void ResumeOnLogin()
    {
        Action<Session, MessageDate> login = server.Handlers[(2, 1)];
        server.Handlers[(2, 1)] = (s, m) =>
        {
            Table t = tables.FirstOrDefault(x => x.Playing && x.Seats.Any(p => p.Robot && p.Uid == m.MessageUid));
            if (t != null)
                s.RoomIndex = t.RoomIndex;          // the login reply tells of a game to resume
            login(s, m);
            if (t != null && s.Account != null && s.Account.Uid == m.MessageUid)
                Resume(t, s);
        };
    }

    void Resume(Table t, Session session)
    {
        int site = Array.FindIndex(t.Seats, p => p.Robot && p.Uid == session.Account.Uid);
        Seat seat = t.Seats[site];
        seat.Session = session;
        seat.Nick = session.Account.Nick;
        Console.WriteLine("desk " + t.Id + ": " + seat.Nick + " is back at seat " + site + ": " + string.Join(" ", seat.Hand.OrderBy(p => p)));
        // 2_99: i32 roomIndex, u8 match type, i32 bsIndex, i32 matchId, u8 coin type, i32 dijin, u8 in match, u8 site, i32 deskid, i32 pwd
        Room room = RoomOf(t.RoomIndex);
        MessageDate msg = session.NewMessage(2, 99);
        msg.WriteDate(t.RoomIndex);
        msg.WriteDate((byte)0);
        msg.WriteDate(0);
        msg.WriteDate(0);
        msg.WriteDate(room.CoinType);
        msg.WriteDate(t.Dijin);
        msg.WriteDate((byte)0);
        msg.WriteDate((byte)site);
        msg.WriteDate(t.Id);
        msg.WriteDate(t.Pwd);
        session.Send(msg);
        DeskInfo(session, null);
        session.Send(Snapshot(t, site, session));
    }

    // 4_60 in the order GameMsg reads it and GameRun.G_ReConnect takes it: u8, 4 x hand count, the own hand as
    // (tile, count) pairs, 4 dice, pizi, laizi, u8 0 u8 0, the discards as [oper, site, tile, 0] (the pending
    // one last), u8 waitfor (1 the seat's own turn, 2 a discard to answer), u8 tiles left, u8 dealer, i32 power,
    // u8 the tile drawn, i32 dijin.
    MessageDate Snapshot(Table t, int site, Session session)
    {
        Seat seat = t.Seats[site];
        MessageDate m = session.NewMessage(4, 60);
        m.WriteDate((byte)1);
        foreach (Seat s in t.Seats)
            m.WriteDate((byte)s.Hand.Count);
        foreach (IGrouping<byte, byte> g in seat.Hand.GroupBy(p => p))
        {
            m.WriteDate(g.Key);
            m.WriteDate((byte)g.Count());
        }
        m.WriteDate(t.Dice);
        m.WriteDate(t.Pizi);
        m.WriteDate((byte)t.Laizi.Count);
        foreach (byte p in t.Laizi)
            m.WriteDate(p);
        m.WriteDate((byte)0);
        m.WriteDate((byte)0);
        int last = t.From >= 0 ? t.From : t.Turn;
        int[] order = Enumerable.Range(1, 4).Select(k => (last + k) % 4).ToArray();
        m.WriteDate((byte)order.Sum(i => t.Seats[i].Discards.Count));
        foreach (int i in order)
            foreach (byte p in t.Seats[i].Discards)
                m.WriteDate(new byte[] { (byte)PaiOper.OPER_CHUPAI, (byte)i, p, 0 });
        bool myTurn = t.PlaysNow(site);
        m.WriteDate((byte)(myTurn ? 1 : t.MayClaim(site) ? 2 : 0));
        m.WriteDate((byte)t.Wall.Count);
        m.WriteDate(t.Banker);
        m.WriteDate(1);
        m.WriteDate(myTurn ? seat.Hand.Last() : (byte)0);
        m.WriteDate(t.Dijin);
        return m;
    }
}
