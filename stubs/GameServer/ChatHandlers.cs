// Part of the game server stand-in: chat on the game server. 3_10 text, quick phrases and emotions go to
// the players of the sender's room (the hall for range 1), the sender too; 3_11 announces a voice file the
// same way; the horn (2_74 item 101) takes one horn from the bag and goes to every player online as 3_10.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

class ChatHandlers
{
    public const int Horn = 101;
    const int HallFlag = 2;         // 3_10 ntype bit: a message to the whole hall (horn, notice)
    readonly Hall hall;

    public ChatHandlers(Hall hall, MessageServer server)
    {
        this.hall = hall;
        server.Handlers[(3, 10)] = (s, m) => { if (s.Account != null) Chat(s, m); };
        server.Handlers[(3, 11)] = (s, m) => { if (s.Account != null) Voice(s, m); };
        Action<Session, MessageDate> useItem;
        server.Handlers.TryGetValue((2, 74), out useItem);
        server.Handlers[(2, 74)] = (s, m) =>
        {
            if (s.Account != null && BitConverter.ToInt32(m.MessageValue, 0) == Horn)
                UseHorn(s, m);
            else if (useItem != null)
                useItem(s, m);
        };
    }

    IEnumerable<Session> Receivers(Session from, int range)
    {
        return hall.GameSessions.Where(s => s.Account != null && (range == 1 || s.RoomIndex == from.RoomIndex)).ToList();
    }

    // 3_10: u8 type1, u8 type2, u8 range, i32 uid, 3 x i32, i32 length, u8 site, text
    void Chat(Session session, MessageDate msg)
    {
        byte type1 = msg.ReadByte(), type2 = msg.ReadByte(), range = msg.ReadByte();
        for (int i = 0; i < 5; i++)
            msg.ReadInt32();
        byte site = msg.ReadByte();
        string text = Encoding.UTF8.GetString(msg.MessageValue, 24, msg.MessageSize - 24);
        foreach (Session s in Receivers(session, range))
            s.Send(ChatMessage(s, type1, type2, range, 0, session.Account, site, text));
    }

    // -> u8 type1, u8 type2, u8 range, i32 flags, i32 head, i32 uid, i32, i32, [type1 3: u8 site], text
    static MessageDate ChatMessage(Session to, byte type1, byte type2, byte range, int flags, Account from, byte site, string text)
    {
        MessageDate reply = to.NewMessage(3, 10);
        reply.WriteDate(type1);
        reply.WriteDate(type2);
        reply.WriteDate(range);
        reply.WriteDate(flags);
        reply.WriteDate((int)from.Head);
        reply.WriteDate(from.Uid);
        reply.WriteDate(0);
        reply.WriteDate(0);
        if (type1 == 3)
            reply.WriteDate(site);
        reply.WriteDate(Encoding.UTF8.GetBytes(text));
        return reply;
    }

    // 3_11: u8 type, i32 uid, u8 site, u8 autoplay, s32 nick, i16 length, file url -> the same to the room
    void Voice(Session session, MessageDate msg)
    {
        byte type = msg.ReadByte();
        msg.ReadInt32();
        byte site = msg.ReadByte(), autoplay = msg.ReadByte();
        msg.ReadUTf8String(32);
        short length = msg.ReadInt16();
        string file = msg.ReadUTf8String(length);
        foreach (Session s in Receivers(session, 3))
        {
            MessageDate reply = s.NewMessage(3, 11);
            reply.WriteDate(type);
            reply.WriteDate(session.Account.Uid);
            reply.WriteDate(site);
            reply.WriteDate(autoplay);
            reply.WriteDate(session.Account.Nick, 32);
            reply.WriteDate((short)Encoding.UTF8.GetByteCount(file));
            reply.WriteDate(Encoding.UTF8.GetBytes(file));
            s.Send(reply);
        }
    }

    // 2_74: i32 item, i32 num, u8 use type, i32 target, i32 target site, i32 length, text
    // -> u8 1 used (i32 item, i32 num, u8 use type, i32 target) | u8 2 refused (the same, then the reason)
    void UseHorn(Session session, MessageDate msg)
    {
        int item = msg.ReadInt32(), num = msg.ReadInt32();
        byte useType = msg.ReadByte();
        int target = msg.ReadInt32();
        msg.ReadInt32();
        string text = Encoding.UTF8.GetString(msg.MessageValue, 21, msg.ReadInt32());
        Account account = session.Account;
        bool used = account.Take(item, num);
        MessageDate reply = session.NewMessage(2, 74);
        reply.WriteDate((byte)(used ? 1 : 2));
        reply.WriteDate(item);
        reply.WriteDate(num);
        reply.WriteDate(useType);
        reply.WriteDate(target);
        if (!used)
        {
            reply.WriteDate(Encoding.UTF8.GetBytes("您的喇叭不足"));
            session.Send(reply);
            return;
        }
        session.Send(reply);
        foreach (Session s in Receivers(session, 1))
            s.Send(ChatMessage(s, 3, 2, 1, HallFlag, account, 0, text));
    }
}
