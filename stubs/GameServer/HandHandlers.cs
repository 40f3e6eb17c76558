// Stand-in for the game's servers: the hand at a desk. Ready (4_1), the deal (4_9, 4_12, 4_10, acked
// by 4_10), the laizi (4_11, acked by 4_11), turns (4_20), the operations a player sends (4_21) checked
// and shown to every seat (a wrong hu comes back as a false hu), the hu query (4_22), the settlement
// (4_50, then 4_100), and a private desk's scores (4_90). Robots draw and discard after Settings.RobotMs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

partial class DeskHandlers
{
    // A robot at a seat of a desk; its uid (1000 + desk * 4 + seat) is no other robot's.
    static Seat Robot(int desk, int site)
    {
        return new Seat { Uid = 1000 + desk * 4 + site, Nick = "机器人" + site, Sex = (byte)(site % 2), Ready = true };
    }

    // 4_1: u8 20 ready / 10 not ready. A player waiting in the room is seated at a new desk with three robots.
    void Ready(Session session, MessageDate msg)
    {
        bool ready = msg.ReadByte() == 20;
        Table t = TableOf(session);
        if (t == null && ready && waiting.Contains(session))
        {
            t = NewTable(RoomOf(session.RoomIndex), RoomOf(session.RoomIndex).Dijin);
            for (int i = 1; i < 4; i++)
                t.Seats[i] = Robot(t.Id, i);
            Sit(t, session, 1);
        }
        if (t == null || t.Playing)
            return;
        int site = t.SeatOf(session);
        t.Seats[site].Ready = ready;
        for (int i = 0; i < 4; i++)
            if (t.Seats[i] != null && t.Seats[i].Ready)
                ToAll(t, 4, 1, (m, to) => { m.WriteDate((byte)i); m.WriteDate((byte)20); });
        if (t.Seats.All(s => s != null && s.Ready))
            StartHand(t);
    }

    void ToAll(Table t, ushort cmd, ushort scmd, Action<MessageDate, int> body)
    {
        for (int to = 0; to < 4; to++)
        {
            Seat s = t.Seats[to];
            if (s == null || s.Robot)
                continue;
            MessageDate m = s.Session.NewMessage(cmd, scmd);
            body(m, to);
            s.Session.Send(m);
        }
    }

    void StartHand(Table t)
    {
        t.Playing = true;
        t.Deal(hall.Rand);
        t.Acks.Clear();
        Console.WriteLine("desk " + t.Id + ": deal, dealer seat " + t.Banker + ", laizi " + t.Laizi[0]);
        foreach (Seat s in t.Seats)
            Console.WriteLine("desk " + t.Id + ":   " + s.Nick + " " + string.Join(" ", s.Hand.OrderBy(p => p)));
        ToAll(t, 4, 9, (m, to) => { m.WriteDate((byte)4); m.WriteDate(Table.DiscardSecs); m.WriteDate(Table.ClaimSecs); m.WriteDate(Table.ShareSecs); });
        ToAll(t, 4, 12, (m, to) => { m.WriteDate(1); m.WriteDate(t.Dijin); m.WriteDate(0); m.WriteDate(0); });
        ToAll(t, 4, 10, (m, to) =>
        {
            m.WriteDate(t.Banker);
            m.WriteDate(t.Banker);
            m.WriteDate(t.Dice);
            m.WriteDate((byte)t.Wall.Count);
            m.WriteDate((byte)t.Seats[to].Hand.Count);
            m.WriteDate(t.Seats[to].Hand.ToArray());
        });
        AllAcked(t);
    }

    // 4_10 (deal shown) and 4_11 (laizi shown): u8 siteid
    void Acked(Session session, MessageDate msg)
    {
        Table t = TableOf(session);
        if (t == null || !t.Playing)
            return;
        t.Acks.Add(msg.MessageSCmd * 10 + t.SeatOf(session));
        AllAcked(t);
    }

    bool Acked(Table t, int scmd)
    {
        return Enumerable.Range(0, 4).All(i => t.Seats[i].Robot || t.Acks.Contains(scmd * 10 + i));
    }

    void AllAcked(Table t)
    {
        if (!t.Acks.Contains(-10) && Acked(t, 10))
        {
            t.Acks.Add(-10);
            // u8 site, u8 pizi, u8 n, laizi, u8 n, tips, u8 online, u8 4, 4 x (u8 site, u8 hand, u8 discards, u8 cpg, u8 shown, i32), 4 x i32
            ToAll(t, 4, 11, (m, to) =>
            {
                m.WriteDate(t.Banker);
                m.WriteDate(t.Pizi);
                m.WriteDate((byte)t.Laizi.Count);
                m.WriteDate(t.Laizi.ToArray());
                m.WriteDate((byte)t.Laizi.Count);       // the tiles shown for the lower jing: the laizi again
                m.WriteDate(t.Laizi.ToArray());
                m.WriteDate((byte)1);
                m.WriteDate((byte)4);
                for (int i = 0; i < 4; i++)
                {
                    m.WriteDate((byte)i);
                    m.WriteDate((byte)t.Seats[i].Hand.Count);
                    m.WriteDate(new byte[3]);
                    m.WriteDate(0);
                }
                for (int i = 0; i < 4; i++)
                    m.WriteDate(0);
            });
        }
        if (!t.Acks.Contains(-11) && t.Acks.Contains(-10) && Acked(t, 11))
        {
            t.Acks.Add(-11);
            Console.WriteLine("desk " + t.Id + ": " + t.Seats[t.Banker].Nick + " plays first");
            ToAll(t, 4, 20, (m, to) => { m.WriteDate(t.Banker); m.WriteDate(0); m.WriteDate((byte)0); m.WriteDate(t.Wall.Count); });
            Robot(t, t.Step);
        }
    }

    // A draw (4_20: u8 site, i32 oper, u8 tile, i32 tiles left); the others see a face-down tile. The last tile is the seabed's.
    void Draw(Table t, int site, PaiOper oper)
    {
        t.From = -1;
        t.Turn = (byte)site;
        t.Step++;
        if (t.Wall.Count == 0)
        {
            Settle(t, -1, -1);
            return;
        }
        byte pai = oper == PaiOper.OPER_NULL ? t.Wall[0] : t.Wall[t.Wall.Count - 1];
        t.Wall.Remove(pai);
        if (t.Wall.Count == 0)
            oper = PaiOper.OPER_HAIDILAO;
        t.Seats[site].Hand.Add(pai);
        Console.WriteLine("desk " + t.Id + ": " + t.Seats[site].Nick + " draws " + pai + (oper != PaiOper.OPER_NULL ? " (" + oper + ")" : "") + ", " + t.Wall.Count + " left");
        ToAll(t, 4, 20, (m, to) => { m.WriteDate((byte)site); m.WriteDate((int)oper); m.WriteDate(to == site ? pai : (byte)100); m.WriteDate(t.Wall.Count); });
        Robot(t, t.Step);
    }

    // Robots act a moment later: the seat whose turn it is hus or discards; on a discard, every robot answers.
    void Robot(Table t, int step)
    {
        Task.Delay(robotMs).ContinueWith(_ =>
        {
            lock (hall.Lock)
            {
                if (t.Step != step || !t.Playing || !tables.Contains(t))
                    return;
                if (t.From >= 0)
                {
                    for (int i = 0; i < 4; i++)
                        if (i != t.From && t.Seats[i].Robot && !t.Answers.ContainsKey(i))
                            t.Answers[i] = (t.CanHu(With(t.Seats[i].Hand, t.Pai)) ? PaiOper.OPER_HU : PaiOper.OPER_GUO, t.Pai);
                    Resolve(t);
                }
                else if (t.Seats[t.Turn].Robot)
                {
                    Seat seat = t.Seats[t.Turn];
                    if (t.CanHu(seat.Hand))
                        Hu(t, t.Turn, -1);
                    else if (t.Wall.Count == 0)
                        Settle(t, -1, -1);
                    else
                        Discard(t, t.Turn, t.RobotDiscard(seat));
                }
            }
        });
    }

    static List<byte> With(List<byte> hand, byte pai)
    {
        return new List<byte>(hand) { pai };
    }

    void Discard(Table t, int site, byte pai)
    {
        Seat seat = t.Seats[site];
        seat.Hand.Remove(pai);
        seat.Discards.Add(pai);
        t.Pai = pai;
        t.From = site;
        t.Answers.Clear();
        t.Step++;
        Console.WriteLine("desk " + t.Id + ": " + seat.Nick + " discards " + pai);
        Echo(t, site, PaiOper.OPER_CHUPAI, pai, 0);
        Robot(t, t.Step);
    }

    // 4_21 to every seat: u8 site, u8 oper, u8 tile, u8 tile
    void Echo(Table t, int site, PaiOper oper, byte pai, byte pai2)
    {
        ToAll(t, 4, 21, (m, to) => { m.WriteDate((byte)site); m.WriteDate((byte)oper); m.WriteDate(pai); m.WriteDate(pai2); });
    }

    // 4_21: u8 site, u8 oper, u8 tile, u8 type; checked against the seat's hand and the turn.
    void Oper(Session session, MessageDate msg)
    {
        Table t = TableOf(session);
        if (t == null || !t.Playing)
            return;
        msg.ReadByte();
        PaiOper oper = (PaiOper)msg.ReadByte();
        byte pai = msg.ReadByte();
        int site = t.SeatOf(session);
        Seat seat = t.Seats[site];
        bool myTurn = t.PlaysNow(site);
        bool claim = t.MayClaim(site);
        List<byte> hand = seat.Hand;
        bool ok;
        switch (oper)
        {
            case PaiOper.OPER_CHUPAI:
                ok = myTurn && hand.Contains(pai) && t.Wall.Count > 0;
                if (ok)
                    Discard(t, site, pai);
                break;
            case PaiOper.OPER_HU:
                ok = myTurn ? t.CanHu(hand) : claim && t.CanHu(With(hand, t.Pai));
                if (ok && myTurn)
                    Hu(t, site, -1);
                else if (ok)
                    Answer(t, site, oper, t.Pai);
                else
                    ToAll(t, 4, 21, (m, to) => { if (to == site) { m.WriteDate((byte)site); m.WriteDate((byte)PaiOper.OPER_ZHAHU); m.WriteDate(pai); m.WriteDate((byte)0); } });
                break;
            case PaiOper.OPER_PENG:
            case PaiOper.OPER_MGANG:
                ok = claim && pai == t.Pai && !t.Laizi.Contains(pai) && hand.Count(p => p == pai) >= (oper == PaiOper.OPER_PENG ? 2 : 3) && (oper == PaiOper.OPER_PENG || t.Wall.Count > 0);
                if (ok)
                    Answer(t, site, oper, pai);
                break;
            case PaiOper.OPER_CHI_L:
            case PaiOper.OPER_CHI_M:
            case PaiOper.OPER_CHI_R:
                ok = claim && site == (t.From + 1) % 4 && Table.IsChi(oper, pai, t.Pai) && !t.Laizi.Contains(t.Pai)
                    && Table.ChiOthers(oper, pai).All(p => hand.Contains(p) && !t.Laizi.Contains(p)) && Table.ChiOthers(oper, pai).Distinct().Count() == 2;
                if (ok)
                    Answer(t, site, oper, pai);
                break;
            case PaiOper.OPER_AGANG:
            case PaiOper.OPER_BGANG:
            case PaiOper.OPER_LAIZIG:
            case PaiOper.OPER_PIZI:
                ok = myTurn && t.Wall.Count > 0 && hand.Count(p => p == pai) >= (oper == PaiOper.OPER_AGANG ? 4 : 1)
                    && (oper != PaiOper.OPER_LAIZIG || t.Laizi.Contains(pai)) && (oper != PaiOper.OPER_PIZI || pai == t.Pizi);
                if (ok)
                {
                    hand.RemoveAll(p => p == pai && oper == PaiOper.OPER_AGANG);
                    if (oper != PaiOper.OPER_AGANG)
                        hand.Remove(pai);
                    seat.Melds++;
                    Console.WriteLine("desk " + t.Id + ": " + seat.Nick + " " + oper + " " + pai);
                    Echo(t, site, oper, pai, 0);
                    Draw(t, site, oper);
                }
                break;
            case PaiOper.OPER_GUO:
                ok = claim || t.Turn == site && t.Wall.Count == 0;
                if (claim)
                    Answer(t, site, oper, 0);
                else if (ok)
                    Settle(t, -1, -1);
                break;
            case PaiOper.OPER_TING:
                ok = myTurn && t.WaitsAfter(hand, pai);
                if (ok)
                    Echo(t, site, oper, pai, 0);
                break;
            default:
                ok = false;
                break;
        }
        if (!ok)
            Console.WriteLine("desk " + t.Id + ": " + seat.Nick + " " + oper + " " + pai + " refused");
    }

    void Answer(Table t, int site, PaiOper oper, byte pai)
    {
        t.Answers[site] = (oper, pai);
        Resolve(t);
    }

    // When every other seat has answered a discard: a hu (the nearest seat), else a peng or gang, else a chi, else the next seat draws.
    void Resolve(Table t)
    {
        if (t.From < 0 || Enumerable.Range(0, 4).Any(i => i != t.From && !t.Answers.ContainsKey(i)))
            return;
        int from = t.From;
        List<int> order = Enumerable.Range(1, 3).Select(k => (from + k) % 4).ToList();
        int hu = order.FirstOrDefault(i => t.Answers[i].oper == PaiOper.OPER_HU, -1);
        if (hu >= 0)
        {
            t.Seats[hu].Hand.Add(t.Pai);
            Hu(t, hu, from);
            return;
        }
        int who = order.FirstOrDefault(i => t.Answers[i].oper == PaiOper.OPER_PENG || t.Answers[i].oper == PaiOper.OPER_MGANG, -1);
        if (who < 0)
            who = order.FirstOrDefault(i => t.Answers[i].oper >= PaiOper.OPER_CHI_L && t.Answers[i].oper <= PaiOper.OPER_CHI_R, -1);
        if (who < 0)
        {
            Draw(t, (from + 1) % 4, PaiOper.OPER_NULL);
            return;
        }
        (PaiOper oper, byte pai) = t.Answers[who];
        Seat seat = t.Seats[who];
        t.Seats[from].Discards.Remove(t.Pai);
        if (oper == PaiOper.OPER_PENG || oper == PaiOper.OPER_MGANG)
            for (int k = oper == PaiOper.OPER_PENG ? 2 : 3; k > 0; k--)
                seat.Hand.Remove(pai);
        else
            foreach (byte p in Table.ChiOthers(oper, pai))
                seat.Hand.Remove(p);
        seat.Melds++;
        Console.WriteLine("desk " + t.Id + ": " + seat.Nick + " " + oper + " " + pai + " on " + t.Seats[from].Nick + "'s " + t.Pai);
        Echo(t, who, oper, pai, t.Pai);
        if (oper == PaiOper.OPER_MGANG)
        {
            Draw(t, who, oper);
            return;
        }
        t.From = -1;
        t.Turn = (byte)who;
        t.Step++;
        Robot(t, t.Step);
    }

    void Hu(Table t, int site, int from)
    {
        Console.WriteLine("desk " + t.Id + ": " + t.Seats[site].Nick + " hu " + (from < 0 ? "zimo" : "on " + t.Seats[from].Nick + "'s discard") + ": " + string.Join(" ", t.Seats[site].Hand.OrderBy(p => p)));
        Echo(t, site, PaiOper.OPER_HU, from < 0 ? t.Seats[site].Hand.Last() : t.Pai, 0);
        Settle(t, site, from);
    }

    // 4_50: the winner (or the dealer on a draw) in the dealer field, the hand's kind bits, then one record per seat in seat order.
    // Fan 1 for a plain hu, 2 self-drawn; each other seat (self-drawn) or the discarder pays fan x base.
    void Settle(Table t, int winner, int from)
    {
        const long PIHU = 0x0080, HFO_ZM = 0x0400, HFO_DP = 0x0200;
        int fan = winner < 0 ? 0 : from < 0 ? 2 : 1;
        for (int i = 0; i < 4; i++)
            if (winner >= 0 && i != winner && (from < 0 || i == from))
            {
                t.Seats[i].Won -= fan * t.Dijin;
                t.Seats[winner].Won += fan * t.Dijin;
            }
        foreach (Seat s in t.Seats)
        {
            s.Score += s.Won;
            if (s.Robot)
                continue;
            Account a = s.Session.Account;
            if (!t.Private && RoomOf(t.RoomIndex).Type == 1)     // a match room's hands score match points
                a.Coins[0] += s.Won;
            if (!t.Private)
                a.Hands.Add((DateTime.Today, s.Won > 0));
            if (s.Won > 0) { a.Win += s.Won; a.GameWin++; }
            if (s.Won < 0) { a.Lose -= s.Won; a.GameLose++; }
        }
        t.Playing = false;
        t.Step++;
        t.Games++;
        byte shown = winner < 0 ? t.Banker : (byte)winner;
        long kind = winner < 0 ? 0 : PIHU | (from < 0 ? HFO_ZM : HFO_DP);
        Console.WriteLine("desk " + t.Id + ": settlement " + (winner < 0 ? "draw" : "") + string.Join(", ", t.Seats.Select(s => s.Nick + " " + (s.Won >= 0 ? "+" : "") + s.Won)));
        ToAll(t, 4, 50, (m, to) =>
        {
            m.WriteDate((byte)(winner < 0 ? 2 : 1));
            m.WriteDate((byte)0);
            m.WriteDate(0);
            m.WriteDate(t.Dijin);
            m.WriteDate(0);
            m.WriteDate(new byte[3]);
            m.WriteDate(shown);
            m.WriteDate(kind);
            m.WriteDate(0L);
            m.WriteDate(0L);
            m.WriteDate((byte)t.Laizi.Count);
            foreach (byte p in t.Laizi)
            {
                m.WriteDate(p);
                m.WriteDate((byte)1);
            }
            m.WriteDate(t.Turn);
            m.WriteDate((byte)4);                   // no seat pays for all
            m.WriteDate((byte)(from < 0 ? 4 : from));
            m.WriteDate((byte)4);
            for (int i = 0; i < 4; i++)
            {
                Seat s = t.Seats[i];
                m.WriteDate((byte)i);
                m.WriteDate((byte)s.Hand.Count);
                m.WriteDate((byte)s.Discards.Count);
                m.WriteDate((byte)s.Melds);
                m.WriteDate((byte)0);
                m.WriteDate(0);
                m.WriteDate(0);
                m.WriteDate(0);
                m.WriteDate(0);
                m.WriteDate(i == winner ? fan : 0);
                m.WriteDate(0);
                m.WriteDate(s.Won);
                m.WriteDate(i == winner ? 1 : 0);
                m.WriteDate(0L);
                m.WriteDate((byte)(winner < 0 ? 1 : 0));
                m.WriteDate((byte)0);
                m.WriteDate((byte)0);
                m.WriteDate((byte)(i == from ? 1 : 0));
                m.WriteDate((byte)(i == t.Banker ? 1 : 0));
                m.WriteDate((byte)Math.Max(fan, 1));
                if (t.Private)
                {
                    m.WriteDate(s.Score - s.Won);
                    m.WriteDate(s.Score);
                    m.WriteDate(s.Score);
                    m.WriteDate(s.Won);
                }
            }
        });
        ToAll(t, 4, 100, (m, to) => m.WriteDate((byte)1));
        foreach (Seat s in t.Seats)
            s.Ready = s.Robot;
        if (winner >= 0)
            t.Banker = (byte)winner;
        if (HandSettled != null)
            HandSettled(t);
    }

    // 4_22: u8 site, u8 -> u8 site, u8 hu only (the seabed tile), i64 time limit, i64 now, i64 now (ms)
    void AskHu(Session session, MessageDate msg)
    {
        Table t = TableOf(session);
        if (t == null || !t.Playing)
            return;
        long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        MessageDate reply = session.NewMessage(4, 22);
        reply.WriteDate((byte)t.SeatOf(session));
        reply.WriteDate((byte)(t.Wall.Count == 0 ? 1 : 0));
        reply.WriteDate(now + Table.ClaimSecs * 1000);
        reply.WriteDate(now);
        reply.WriteDate(now);
        session.Send(reply);
    }

    // 4_90: u8 site, u8 1 -> at a private desk: u8 4, 4 x (i64 points before, i64 points, i64 all won, i64 won now), i32 games left, i32 games, u8
    void Scores(Session session, MessageDate msg)
    {
        Table t = TableOf(session);
        if (t == null || !t.Private)
            return;
        MessageDate reply = session.NewMessage(4, 90);
        reply.WriteDate((byte)4);
        foreach (Seat s in t.Seats)
        {
            reply.WriteDate(s == null ? 0L : s.Score - s.Won);
            reply.WriteDate(s == null ? 0L : s.Score);
            reply.WriteDate(s == null ? 0L : s.Score);
            reply.WriteDate(s == null ? 0L : s.Won);
        }
        reply.WriteDate(t.TotalGames - t.Games);
        reply.WriteDate(t.TotalGames);
        reply.WriteDate((byte)0);
        session.Send(reply);
    }

    // 4_100: u8 1 (the settlement taken) -> 4_100 u8 2: the hand is closed, the desk waits for ready
    void TakeSettlement(Session session, MessageDate msg)
    {
        Table t = TableOf(session);
        if (t == null || t.Playing)
            return;
        MessageDate reply = session.NewMessage(4, 100);
        reply.WriteDate((byte)2);
        session.Send(reply);
        PushDesk(t);
    }
}
