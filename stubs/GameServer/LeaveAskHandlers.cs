// Part of the game server stand-in: a player asks another at its desk to leave (2_90, the player's panel at the
// table), not while a hand is played. Every player at the desk is told who goes; a player goes as if it left,
// a robot's seat is taken by another robot, as a player of the room would sit down.
using System;
using System.Linq;

partial class DeskHandlers
{
    // 2_90: i32 site, i32 uid -> u8 cmd, u8 type 2: cmd 1 i32 uid, text nick (to the desk), cmd 2 text why (to the asker)
    void AskToLeave(Session session, MessageDate msg)
    {
        int site = msg.ReadInt32(), uid = msg.ReadInt32();
        Table t = TableOf(session);
        Seat seat = t != null && site >= 0 && site < 4 ? t.Seats[site] : null;
        string why = seat == null || seat.Uid != uid ? "该玩家已不在座位上" : seat.Session == session ? "不能请离自己" : t.Playing ? "游戏中不能请离玩家" : null;
        if (why != null)
        {
            MessageDate reply = session.NewMessage(2, 90);
            reply.WriteDate((byte)2);
            reply.WriteDate((byte)2);
            MessageServer.WriteText(reply, why);
            session.Send(reply);
            return;
        }
        Console.WriteLine("desk " + t.Id + ": " + session.Account.Nick + " asks " + seat.Nick + " to leave seat " + site);
        ToAll(t, 2, 90, (m, to) =>
        {
            m.WriteDate((byte)1);
            m.WriteDate((byte)2);
            m.WriteDate(uid);
            MessageServer.WriteText(m, seat.Nick);
        });
        if (!seat.Robot)
        {
            Leave(seat.Session, true);
            return;
        }
        // A desk number not given to a desk makes a robot uid that no other robot has.
        t.Seats[site] = Robot(nextDesk++, site);
        foreach (Seat s in t.Seats.Where(s => s != null && !s.Robot))
            SendLeft(s.Session, t, (byte)site);
        PushDesk(t);
    }
}
