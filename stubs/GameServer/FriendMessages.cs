// Part of the game server stand-in: the private messages between players (URL_Friend ops 4, 5, 10), in memory.
using System.Collections.Generic;
using System.Linq;

class FriendMessages
{
    public class Message
    {
        public int From, To, Stime;
        public string Sms;
        public bool Read;
    }

    public readonly List<Message> All = new List<Message>();

    public IEnumerable<Message> To(int uid)
    {
        return All.Where(m => m.To == uid);
    }
}
