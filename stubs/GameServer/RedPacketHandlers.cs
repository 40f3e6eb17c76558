// Stand-in for the game's servers: red packets. 6_1 sends one (the coins leave the sender's account
// and the others in the same room get 6_20), 6_2 grabs a share (6_2 with the new coins and 6_30 with
// the share, or 6_30 with why not), 6_3 lists the player's own; the web calls URL_SDHongBao (what the
// player grabbed) and URL_HongBXQ (who grabbed one packet).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

class RedPacketHandlers
{
    class Packet
    {
        public int Index, FromUid, RoomIndex, Count, State, Type, Time;
        public string FromNick;
        public long Coins, Left;
        public readonly List<(Account who, long coins, int time)> Grabs = new List<(Account, long, int)>();
    }

    readonly Hall hall;
    readonly MessageServer server;
    readonly List<Packet> packets = new List<Packet>();
    int nextIndex = 1;

    public RedPacketHandlers(Hall hall, MessageServer server, WebServer web)
    {
        this.hall = hall;
        this.server = server;
        On(6, 1, Send);
        On(6, 2, Grab);
        On(6, 3, MyPackets);
        web.Routes["/URL_SDHongBao"] = Grabbed;
        web.Routes["/URL_HongBXQ"] = Details;
    }

    void On(int cmd, int scmd, Action<Session, MessageDate> handler)
    {
        server.Handlers[(cmd, scmd)] = (s, m) =>
        {
            if (s.Account != null)
                handler(s, m);
        };
    }

    // 6_1: u8 1, i64 coins, i32 count, i32 bonus_state, i32 bonus_type, i32 roomIndex
    // -> u8 1, u8 1, i32 packets sent today, i64 coins left | u8 2, u8 0, text why not
    void Send(Session session, MessageDate msg)
    {
        Account account = session.Account;
        msg.ReadByte();
        long coins = msg.ReadInt64();
        int count = msg.ReadInt32();
        int state = msg.ReadInt32();
        int type = msg.ReadInt32();
        msg.ReadInt32();
        int today = packets.Count(p => p.FromUid == account.Uid && DateTimeOffset.FromUnixTimeSeconds(p.Time).LocalDateTime.Date == DateTime.Today);
        string why = null;
        if (coins < Hall.HongMin || coins > Hall.HongMax)
            why = "红包金额须在" + Hall.HongMin + "到" + Hall.HongMax + "之间";
        else if (count < Hall.HongNumMin || count > Hall.HongNumMax || count > coins)
            why = "红包个数不对";
        else if (today >= Hall.HongNumPerDay)
            why = "今天发的红包已达上限";
        else if (account.Coins[0] < coins)
            why = "金豆不足";
        MessageDate reply = session.NewMessage(6, 1);
        if (why != null)
        {
            reply.WriteDate((byte)2);
            reply.WriteDate((byte)0);
            MessageServer.WriteText(reply, why);
            session.Send(reply);
            return;
        }
        account.Coins[0] -= coins;
        Packet packet = new Packet { Index = nextIndex++, FromUid = account.Uid, FromNick = account.Nick, RoomIndex = session.RoomIndex,
            Count = count, State = state, Type = type, Time = Hall.Now, Coins = coins, Left = coins };
        packets.Add(packet);
        reply.WriteDate((byte)1);
        reply.WriteDate((byte)1);
        reply.WriteDate(today + 1);
        reply.WriteDate(account.Coins[0]);
        session.Send(reply);
        foreach (Session other in hall.GameSessions.Where(s => s.Account != null && s.RoomIndex == packet.RoomIndex))
        {
            MessageDate push = other.NewMessage(6, 20);
            push.WriteDate(packet.FromNick, 32);
            push.WriteDate(packet.FromUid);
            push.WriteDate(packet.Count);
            push.WriteDate(packet.RoomIndex);
            push.WriteDate(packet.Index);
            push.WriteDate(1);                      // can be grabbed
            push.WriteDate(packet.Time);
            push.WriteDate(packet.Type);
            push.WriteDate(packet.Coins);
            other.Send(push);
        }
    }

    // 6_2: u8 1, i32 sender uid, i32 uIndex, i32 socketIndex, i32 packet index
    // -> 6_2 u8 1, u8 1, i32 shares left, i64 coins, then 6_30 u8 1, u8 1, i32 index, i32 sender, i64 share, s32 sender nick;
    //    6_30 result 2 (all grabbed) / 3 (grabbed already) / 4 (no such packet), then 6_2 u8 1, u8 2
    void Grab(Session session, MessageDate msg)
    {
        Account account = session.Account;
        msg.ReadByte();
        int fromUid = msg.ReadInt32();
        msg.ReadInt32();
        msg.ReadInt32();
        int index = msg.ReadInt32();
        Packet packet = packets.FirstOrDefault(p => p.FromUid == fromUid && p.Index == index);
        byte result = packet == null ? (byte)4 : packet.Grabs.Count >= packet.Count ? (byte)2 : packet.Grabs.Any(g => g.who == account) ? (byte)3 : (byte)1;
        long share = 0;
        MessageDate reply = session.NewMessage(6, 2);
        reply.WriteDate((byte)1);
        if (result == 1)
        {
            int left = packet.Count - packet.Grabs.Count;
            share = left == 1 ? packet.Left : Math.Max(1, Math.Min(packet.Left - (left - 1), hall.Rand.NextInt64(1, 2 * packet.Left / left + 1)));
            packet.Left -= share;
            packet.Grabs.Add((account, share, Hall.Now));
            account.Coins[0] += share;
            reply.WriteDate((byte)1);
            reply.WriteDate(left - 1);
            reply.WriteDate(account.Coins[0]);
            session.Send(reply);
        }
        MessageDate got = session.NewMessage(6, 30);
        got.WriteDate((byte)1);
        got.WriteDate(result);
        got.WriteDate(index);
        got.WriteDate(fromUid);
        if (result == 1)
        {
            got.WriteDate(share);
            got.WriteDate(packet.FromNick, 32);
        }
        session.Send(got);
        if (result != 1)
        {
            reply.WriteDate((byte)2);
            session.Send(reply);
        }
    }

    // 6_3: u8 1 -> i32 n, i32 uid, n x (i32 index, i32 shares left, i32 shares, i32 time, i32 state, i32 last grab time, i32 room, i64 coins)
    void MyPackets(Session session, MessageDate msg)
    {
        List<Packet> mine = packets.Where(p => p.FromUid == session.Account.Uid).ToList();
        MessageDate reply = session.NewMessage(6, 3);
        reply.WriteDate(mine.Count);
        reply.WriteDate(session.Account.Uid);
        foreach (Packet p in mine)
        {
            reply.WriteDate(p.Index);
            reply.WriteDate(p.Count - p.Grabs.Count);
            reply.WriteDate(p.Count);
            reply.WriteDate(p.Time);
            reply.WriteDate(p.Grabs.Count < p.Count ? 1 : 2);
            reply.WriteDate(p.Grabs.Count > 0 ? p.Grabs.Last().time : 0);
            reply.WriteDate(p.RoomIndex);
            reply.WriteDate(p.Coins);
        }
        session.Send(reply);
    }

    // uid, gameid -> {data[{s_uid, from_user, send_coin, grab_coin, s_time}]}: the packets the player grabbed
    string Grabbed(NameValueCollection f)
    {
        var data = packets.SelectMany(p => p.Grabs.Where(g => g.who.Uid.ToString() == f["uid"]).Select(g => new
        {
            s_uid = p.FromUid.ToString(), from_user = p.FromNick, send_coin = p.Coins.ToString(), grab_coin = g.coins.ToString(), s_time = g.time.ToString(),
        })).ToArray();
        return RewardRoutes.Json(new { data });
    }

    // uid (the sender), index, gameid -> {data[{nickname, grab_coin, is_grab, yqw, dy}]}: the grabs of that packet, yqw 1 the largest
    string Details(NameValueCollection f)
    {
        Packet packet = packets.FirstOrDefault(p => p.FromUid.ToString() == f["uid"] && p.Index.ToString() == f["index"]);
        if (packet == null)
            return RewardRoutes.Json(new { data = new object[0] });
        long best = packet.Grabs.Count == 0 ? 0 : packet.Grabs.Max(g => g.coins);
        var data = packet.Grabs.Select((g, i) => new
        {
            nickname = g.who.Nick, grab_coin = g.coins.ToString(), is_grab = "1", yqw = g.coins == best ? "1" : "0", dy = (i % 5 + 1).ToString(),
        }).ToArray();
        return RewardRoutes.Json(new { data });
    }
}
