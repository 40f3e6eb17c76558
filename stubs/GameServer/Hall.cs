// Stand-in for the game's servers: the state the login, game and web servers share (accounts,
// rooms, who is online). All handlers run under Lock.
using System;
using System.Collections.Generic;
using System.Linq;

class Hall
{
    public const int NewAccountCoins = 5000;
    public const int NewAccountDiamonds = 100;  // coin1, what the shop sells for
    public const int ReliefLimit = 100;         // coin0 + coin2 below this may ask for relief
    public const int ReliefAmount = 2000;
    public const int ReliefTimes = 3;           // per day
    public const long HongMin = 1000, HongMax = 1000000;   // red packet limits (6_5)
    public const int HongNumMin = 1, HongNumMax = 100, HongNumPerDay = 10;

    public readonly object Lock = new object();
    public readonly Settings Settings;
    public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
    public readonly List<Room> Rooms = new List<Room>();
    public readonly List<Session> GameSessions = new List<Session>();
    public readonly Random Rand = new Random();
    int nextUid = 100001;                       // the client keeps accounts with uid > 10000

    public Hall(Settings settings)
    {
        Settings = settings;
        Rooms.Add(new Room(1, 1, "新手场", 100, 1000, 100000));
        Rooms.Add(new Room(2, 1, "高手场", 1000, 20000, 0) { MaxDijin = 5 });
        Rooms.Add(new Room(3, 2, "比赛场", 10, 0, 0));       // dijin: match points a fan scores
        Rooms.Add(new Room(5, 1, "包房", 100, 1000, 0) { IsCreate = true, VipNum = new int[] { 8, 16 }, VipCoin = new int[] { 1, 2 } });
    }

    public static int Now
    {
        get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }

    // Dotted quad to the int whose little-endian bytes are the quad in order (GameZXMath.IP2String).
    public static int IPToInt(string ip)
    {
        return BitConverter.ToInt32(System.Net.IPAddress.Parse(ip).GetAddressBytes(), 0);
    }

    public Account FindAccount(string uname)
    {
        Account account;
        Accounts.TryGetValue(uname.ToLower(), out account);
        return account;
    }

    public Account CreateAccount(string uname, string pwdMd5, string nick, int sp, byte sex, byte head)
    {
        Account account = new Account();
        account.Uname = uname.ToLower();
        account.PwdMd5 = pwdMd5.ToLower();
        account.Nick = nick;
        account.Sp = sp;
        account.Sex = sex;
        account.Head = head;
        account.Uid = nextUid++;
        account.Coins[0] = NewAccountCoins;
        account.Coins[1] = NewAccountDiamonds;
        Accounts.Add(account.Uname, account);
        return account;
    }

    // Someone else logs in with this account: the game connection gets 2_2 (the client closes it).
    public void Kick(Account account)
    {
        Session old = account.GameSession;
        if (old == null)
            return;
        account.GameSession = null;
        old.Send(old.NewMessage(2, 2));
    }

    public int PeopleInRoom(int roomIndex)
    {
        return GameSessions.Count(s => s.Account != null && s.RoomIndex == roomIndex);
    }
}
