// Stand-in for the game's servers: one player account, kept in memory from the register web call on.
using System;
using System.Collections.Generic;
using System.Linq;

class Account
{
    public string Uname;            // login name (lower case)
    public string PwdMd5;           // MessageDate.JalrevexPwdMd5 of the password
    public int Uid;
    public int Sp;
    public string Nick;
    public byte Sex;
    public byte Head;
    public string Signature = string.Empty;
    public ulong Phone;

    public string BankPwdMd5;               // null until 2_31 sets one
    public long[] Coins = new long[7];      // coin0..coin6 as 1_1/2_1/3_5 carry them (coin2 = bank)
    public long Win, Lose;
    public int GameWin, GameLose;
    public int Score;                       // 2_81
    public long Accumulated;                // 2_81

    public Dictionary<int, int> Items = new Dictionary<int, int>();      // bag: item id -> count
    public Dictionary<int, int> RecItems = new Dictionary<int, int>();   // received items
    public short CarId;
    public int CarTime;

    public int Token;                       // issued by the last 1_1
    public int LastLoginIP, LastLoginTime, LoginDays;
    public int ReliefLeft;                  // relief money left today
    public DateTime ReliefDay;

    public Session GameSession;             // connection to the game server while online
    public List<(DateTime day, bool won)> Hands = new List<(DateTime, bool)>();   // hands settled at public desks
    public List<(int time, int rmb, long diamonds)> Payments = new List<(int, int, long)>();    // credited by /pay/notify
    public List<(int time, string nick, long before, long after)> BankGifts = new List<(int, string, long, long)>();   // bank before and after a gift, the other's nick
    public List<(int begin, int end, long score, int place, long prize)> Honours = new List<(int, int, long, int, long)>();   // match rounds played: times unix seconds, coins won

    // The VIP value (Player.VipLevel): the fen paid, as the tiers of game/vipinfo count it.
    public int Vip
    {
        get { return Payments.Sum(p => p.rmb) * 100; }
    }

    // The token as the client puts it into the head: bytes 0, 1 and 3 inverted (MessageLogic.DecodeMsg_1_1).
    public int HeadToken
    {
        get { return Token ^ unchecked((int)0xFF00FFFF); }
    }

    public void OnLogin(int ip, int now)
    {
        DateTime last = DateTimeOffset.FromUnixTimeSeconds(LastLoginTime).LocalDateTime.Date;
        DateTime today = DateTimeOffset.FromUnixTimeSeconds(now).LocalDateTime.Date;
        if (LastLoginTime == 0 || today - last > TimeSpan.FromDays(1))
            LoginDays = 1;
        else if (today != last)
            LoginDays++;
        LastLoginIP = ip;
        LastLoginTime = now;
    }

    public void CheckReliefDay(int timesPerDay)
    {
        if (ReliefDay != DateTime.Today)
        {
            ReliefDay = DateTime.Today;
            ReliefLeft = timesPerDay;
        }
    }

    // A prize as the program's prize lists give it: under 10000 an item id, 10000 + n coin type n.
    public void Give(int prizeType, long num)
    {
        if (prizeType >= 10000)
        {
            Coins[prizeType - 10000] += num;
            return;
        }
        int n;
        Items.TryGetValue(prizeType, out n);
        Items[prizeType] = n + (int)num;
    }

    // Takes num of an item out of the bag when it holds that many; an item used up leaves the bag.
    public bool Take(int item, int num)
    {
        int held;
        Items.TryGetValue(item, out held);
        if (num <= 0 || held < num)
            return false;
        if (held == num)
            Items.Remove(item);
        else
            Items[item] = held - num;
        return true;
    }
}
