// Stand-in for the game's servers: the match of the match room on the game server. It runs in rounds:
// sign-up opens, the round starts Settings.MatchSecs later if someone has signed up (else it is put
// off), each entrant plays one hand at a desk with three robots (DeskHandlers), and when every
// entrant's hand is over the round ends: the ranking, the prizes, the next round. List (2_20), detail
// (2_21), ranking (2_22), sign-up and withdrawal (2_23: the fee taken and given back), my sign-ups
// (2_24), leaving the match (2_88), my match state (2_89), the round's state pushed (2_26), entering
// the match room (2_11) and the description (URL_GetMatchdesc).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

class MatchHandlers
{
    class Entrant
    {
        public int Uid;
        public string Nick;
        public Account Account;         // null: a robot of a match desk
        public byte CoinType;
        public int Fee;
        public long Score;
        public bool Done;               // its hand is over, or it left
        public bool Out;                // it left the running match
    }

    const byte Type = 2;                // gold match
    const int BsIndex = 2, MinNum = 1, MaxNum = 100, PlaySecs = 1800;
    const string Name = "金币赛", Desc = "每轮一局，与机器人同桌，按得分排名，前三名分金币奖池";
    static readonly int[] Fee = { 500, 200, 0, 0, 0, 0, 0 };           // per coin type: coin0 or coin1
    // The gold pool (2_21's gold block): Pool, and PoolAdd more for each PoolStep entrants beyond MinNum;
    // place i of the first Paid places gets Giving[i] tenths of it.
    const int Pool = 1000, PoolStep = 10, PoolAdd = 500, Paid = 3;
    static readonly byte[] Giving = { 5, 3, 2, 0 };

    readonly Hall hall;
    readonly MessageServer server;
    readonly Room room;
    readonly List<Entrant> entrants = new List<Entrant>();
    int matchId, applyTime, btime, etime;
    byte state;                         // 1 sign-up, 3 playing
    readonly Timer ticker;

    public MatchHandlers(Hall hall, MessageServer server, WebServer web, DeskHandlers desks)
    {
        this.hall = hall;
        this.server = server;
        room = hall.Rooms.First(r => r.Type == 2);
        Action<Session, MessageDate> enterRoom = server.Handlers[(2, 11)];
        server.Handlers[(2, 11)] = (s, m) =>
        {
            if (s.Account != null && m.MessageValue[0] == 1 && BitConverter.ToInt32(m.MessageValue, 1) == room.Index)
                EnterRoom(s);
            else
                enterRoom(s, m);
        };
        On(2, 20, List);
        On(2, 21, Detail);
        On(2, 22, Ranking);
        On(2, 23, SignUp);
        On(2, 24, MySignUps);
        On(2, 88, LeaveMatch);
        On(2, 89, MyState);
        server.SessionClosed += s => { if (state == 3 && Find(s.Account) != null) LeaveMatch(s, null); };
        desks.HandSettled += HandSettled;
        web.Routes["/URL_GetMatchdesc"] = f => RewardRoutes.Json(new { status = "0", info = string.Empty, data = new { str = Desc } });
        OpenRound();
        ticker = new Timer(_ => { lock (hall.Lock) Tick(); }, null, 1000, 1000);
    }

    void On(int cmd, int scmd, Action<Session, MessageDate> handler)
    {
        server.Handlers[(cmd, scmd)] = (s, m) =>
        {
            if (s.Account != null)
                handler(s, m);
        };
    }

    Entrant Find(Account account)
    {
        return entrants.FirstOrDefault(e => e.Account != null && e.Account == account);
    }

    List<Entrant> Ranked()
    {
        return entrants.OrderByDescending(e => e.Score).ToList();
    }

    int PoolNow
    {
        get { return Math.Max(0, entrants.Count - MinNum) / PoolStep * PoolAdd + Pool; }
    }

    void OpenRound()
    {
        entrants.Clear();
        matchId++;
        applyTime = Hall.Now;
        btime = applyTime + Settings.MatchSecs;
        etime = btime + PlaySecs;
        state = 1;
        Console.WriteLine("match " + matchId + ": sign-up open, starts in " + Settings.MatchSecs + " s");
    }

    // Each second: a round nobody has signed up for is put off a little before its start (the list pushed
    // to the hall); a round with entrants starts at its time, and they then sit (3_1) at desks of the match room.
    void Tick()
    {
        if (state != 1)
            return;
        if (entrants.Count < MinNum && Hall.Now >= btime - 5)
        {
            btime = Hall.Now + Settings.MatchSecs;
            etime = btime + PlaySecs;
            foreach (Session s in hall.GameSessions.Where(s => s.Account != null))
                List(s, null);
        }
        else if (entrants.Count >= MinNum && Hall.Now >= btime)
        {
            state = 3;
            Console.WriteLine("match " + matchId + ": starts with " + string.Join(", ", entrants.Select(e => e.Nick)));
            foreach (Entrant e in entrants)
                if (e.Account.GameSession != null)
                    PushState(e.Account, 3);
                else
                    e.Done = e.Out = true;
            CheckEnd();
        }
    }

    // An entrant's hand in the match room is over: its seats score; the robots of the desk become entrants.
    void HandSettled(Table t)
    {
        if (state != 3 || t.RoomIndex != room.Index || !t.Seats.Any(s => !s.Robot && Find(s.Session.Account) is Entrant e && !e.Done))
            return;
        foreach (Seat seat in t.Seats)
        {
            Entrant e = seat.Robot ? null : Find(seat.Session.Account);
            if (e == null)
                entrants.Add(e = new Entrant { Uid = seat.Uid, Nick = seat.Nick });
            e.Score += seat.Won;
            e.Done = true;
        }
        CheckEnd();
    }

    // When every entrant's hand is over: prizes to the first places, each player's place kept among its honours,
    // the final ranking and the end to each player still in.
    void CheckEnd()
    {
        if (entrants.Any(e => !e.Done))
            return;
        List<Entrant> ranked = Ranked();
        int pool = PoolNow;
        for (int i = 0; i < ranked.Count; i++)
            if (ranked[i].Account != null)
            {
                int prize = i < Paid ? pool * Giving[i] / 10 : 0;
                ranked[i].Account.Coins[0] += prize;
                ranked[i].Account.Honours.Add((btime, Hall.Now, ranked[i].Score, i + 1, prize));
            }
        Console.WriteLine("match " + matchId + ": ends, " + string.Join(", ", ranked.Select((e, i) => (i + 1) + ". " + e.Nick + " " + e.Score)));
        foreach (Entrant e in entrants.Where(e => e.Account != null && !e.Out && e.Account.GameSession != null))
        {
            SendRanking(e.Account.GameSession);
            PushState(e.Account, 4);
        }
        OpenRound();
    }

    // 2_26: i32 opt, i32 match type, i32 bsIndex, i32 state (3 started, 4 ended, 6 out, 7 entry cancelled)
    void PushState(Account account, int matchState)
    {
        Session s = account.GameSession;
        if (s == null)
            return;
        MessageDate m = s.NewMessage(2, 26);
        m.WriteDate(1);
        m.WriteDate((int)Type);
        m.WriteDate(BsIndex);
        m.WriteDate(matchState);
        s.Send(m);
    }

    // 2_11 into the match room: u8 1, u8 1, i32 roomIndex, u8 match type, i32 bsIndex, i32 matchId, u8 coin type, i32 dijin, u8 isMatch, u8 0, i32 0
    void EnterRoom(Session session)
    {
        session.RoomIndex = room.Index;
        MessageDate reply = session.NewMessage(2, 11);
        reply.WriteDate((byte)1);
        reply.WriteDate((byte)1);
        reply.WriteDate(room.Index);
        reply.WriteDate(Type);
        reply.WriteDate(BsIndex);
        reply.WriteDate(matchId);
        reply.WriteDate(room.CoinType);
        reply.WriteDate(room.Dijin);
        reply.WriteDate((byte)1);
        reply.WriteDate((byte)0);
        reply.WriteDate(0);
        session.Send(reply);
    }

    // 2_20: u8 match type -> u8 isMatch, u8 n, n x match, u8 n bsk entries (none)
    void List(Session session, MessageDate msg)
    {
        bool mine = msg == null || msg.ReadByte() == Type;
        MessageDate reply = session.NewMessage(2, 20);
        reply.WriteDate((byte)1);
        reply.WriteDate((byte)(mine ? 1 : 0));
        if (mine)
        {
            reply.WriteDate(Type);
            reply.WriteDate(BsIndex);
            reply.WriteDate(matchId);
            reply.WriteDate(applyTime);
            reply.WriteDate(btime);
            reply.WriteDate(etime);
            reply.WriteDate(MinNum);
            reply.WriteDate(MaxNum);
            reply.WriteDate(entrants.Count);
            reply.WriteDate(1);                 // order
            reply.WriteDate(room.Index);
            reply.WriteDate(Name, 32);
        }
        reply.WriteDate((byte)0);
        session.Send(reply);
    }

    // 2_21: u8 type, i32 bsIndex, i32 matchId -> the rules: fees, prizes, the gold pool
    void Detail(Session session, MessageDate msg)
    {
        if (msg.ReadByte() != Type || msg.ReadInt32() != BsIndex)
            return;
        MessageDate reply = session.NewMessage(2, 21);
        reply.WriteDate(Type);
        reply.WriteDate(BsIndex);
        reply.WriteDate(matchId);
        reply.WriteDate(entrants.Count);
        reply.WriteDate(1);
        reply.WriteDate(Desc, 100);
        for (int i = 0; i < 7; i++)
            reply.WriteDate(i == 0 ? Pool : 0);     // award
        foreach (int fee in Fee)
            reply.WriteDate(fee);
        for (int i = 0; i < 7; i++)
            reply.WriteDate(0);                     // first place extra
        reply.WriteDate(Giving);
        reply.WriteDate(Paid);
        reply.WriteDate(Ranked().Select(e => e.Nick).FirstOrDefault() ?? string.Empty, 32);
        foreach (int block in new[] { 0, 1, 2 })    // phone credit (none), gold, Q coins (none)
        {
            bool gold = block == 1;
            reply.WriteDate(gold ? Pool : 0);
            reply.WriteDate(PoolStep);
            reply.WriteDate(gold ? PoolAdd : 0);
            reply.WriteDate(gold ? Paid : 0);
            reply.WriteDate(gold ? Giving : new byte[4]);
        }
        session.Send(reply);
    }

    // 2_22: u8 type, i32 bsIndex -> u8 type, i32 bsIndex, i32 total, i32 my rank, i32 my score, i32 n, n x (s32 nick, i32 uid, i32 score), i16, u8, i16 0
    void Ranking(Session session, MessageDate msg)
    {
        if (msg.ReadByte() == Type && msg.ReadInt32() == BsIndex)
            SendRanking(session);
    }

    void SendRanking(Session session)
    {
        List<Entrant> ranked = Ranked();
        Entrant me = Find(session.Account);
        MessageDate reply = session.NewMessage(2, 22);
        reply.WriteDate(Type);
        reply.WriteDate(BsIndex);
        reply.WriteDate(ranked.Count);
        reply.WriteDate(ranked.IndexOf(me) + 1);
        reply.WriteDate(me != null ? (int)me.Score : 0);
        reply.WriteDate(Math.Min(ranked.Count, 10));
        foreach (Entrant e in ranked.Take(10))
        {
            reply.WriteDate(e.Nick, 32);
            reply.WriteDate(e.Uid);
            reply.WriteDate((int)e.Score);
        }
        reply.WriteDate((short)0);
        reply.WriteDate((byte)0);
        reply.WriteDate((short)0);
        session.Send(reply);
    }

    // 2_23: u8 opt (1 sign up, 2 withdraw), u8 type, i32 bsIndex, i32 matchId, i32 fee's coin type (-1: the first)
    void SignUp(Session session, MessageDate msg)
    {
        byte opt = msg.ReadByte();
        msg.ReadByte();
        msg.ReadInt32();
        msg.ReadInt32();
        int koufei = msg.ReadInt32();
        Account account = session.Account;
        Entrant me = Find(account);
        MessageDate reply = session.NewMessage(2, 23);
        reply.WriteDate(opt);
        if (opt == 1)
        {
            byte coinType = (byte)(koufei >= 0 && koufei < 7 && Fee[koufei] > 0 ? koufei : Array.FindIndex(Fee, f => f > 0));
            byte result = me != null ? (byte)10 : state != 1 ? (byte)3 : entrants.Count >= MaxNum ? (byte)4 : account.Coins[coinType] < Fee[coinType] ? (byte)2 : (byte)1;
            if (result == 1)
            {
                account.Coins[coinType] -= Fee[coinType];
                entrants.Add(new Entrant { Uid = account.Uid, Nick = account.Nick, Account = account, CoinType = coinType, Fee = Fee[coinType] });
            }
            Console.WriteLine("match " + matchId + ": " + account.Nick + " signs up, result " + result);
            reply.WriteDate(result);
            reply.WriteDate(Type);
            reply.WriteDate(BsIndex);
            reply.WriteDate(matchId);
            reply.WriteDate(0);
            reply.WriteDate((int)coinType);
            reply.WriteDate(account.Coins[coinType]);
            reply.WriteDate(entrants.Count);
            session.Send(reply);
            return;
        }
        if (me == null || state != 1)
        {
            reply.WriteDate((byte)0);
            MessageServer.WriteText(reply, me == null ? "您没有报名这场比赛" : "比赛已开始，不能退赛");
            session.Send(reply);
            return;
        }
        entrants.Remove(me);
        account.Coins[me.CoinType] += me.Fee;
        Console.WriteLine("match " + matchId + ": " + account.Nick + " withdraws, fee " + me.Fee + " back");
        reply.WriteDate((byte)7);
        reply.WriteDate((int)me.CoinType);
        reply.WriteDate(account.Coins[me.CoinType]);
        MessageServer.WriteText(reply, "退赛成功，报名费已退还");
        session.Send(reply);
        PushState(account, 7);
    }

    // 2_24 -> u8, u8 n, n x (u8 type, i32 bsIndex, i32 matchId, u8 state)
    void MySignUps(Session session, MessageDate msg)
    {
        bool signed = Find(session.Account) != null;
        MessageDate reply = session.NewMessage(2, 24);
        reply.WriteDate((byte)1);
        reply.WriteDate((byte)(signed ? 1 : 0));
        if (signed)
        {
            reply.WriteDate(Type);
            reply.WriteDate(BsIndex);
            reply.WriteDate(matchId);
            reply.WriteDate(state);
        }
        session.Send(reply);
    }

    // 2_88: u8 type, i32 bsIndex: the player leaves the running match (out, with its score so far); no reply
    void LeaveMatch(Session session, MessageDate msg)
    {
        Entrant me = Find(session.Account);
        if (me == null || state != 3 || me.Done)
            return;
        me.Done = me.Out = true;
        Console.WriteLine("match " + matchId + ": " + me.Nick + " leaves");
        PushState(me.Account, 6);
        CheckEnd();
    }

    // 2_89 -> u8 type (0 = in no match), u8; type 1: u8 match type, i32 bsIndex, i32 matchId, u8 result, u8 state (1 in, 0 out), u8 0
    void MyState(Session session, MessageDate msg)
    {
        Entrant me = Find(session.Account);
        MessageDate reply = session.NewMessage(2, 89);
        reply.WriteDate((byte)(me != null ? 1 : 0));
        reply.WriteDate((byte)0);
        if (me != null)
        {
            reply.WriteDate(Type);
            reply.WriteDate(BsIndex);
            reply.WriteDate(matchId);
            reply.WriteDate((byte)1);
            reply.WriteDate((byte)(me.Out ? 0 : 1));
            reply.WriteDate((byte)0);
        }
        session.Send(reply);
    }
}
