// Stand-in for the game's servers: one desk of a room, its four seats (players or robots) and its hand,
// with the plain rules of the client's MJHelper: sets are triplets or runs (same suit in a row, 中发白,
// any three winds in the order 东南西北 round), a hand wins with four sets and a pair, laizi are wild.
using System;
using System.Collections.Generic;
using System.Linq;

class Seat
{
    public Session Session;             // null: a robot plays the seat
    public int Uid;
    public string Nick;
    public byte Sex;
    public bool Ready;
    public List<byte> Hand = new List<byte>();
    public List<byte> Discards = new List<byte>();
    public int Melds;                   // chi, peng and gang shown
    public long Score;                  // private desk: points over its games
    public long Won;                    // the last hand's score
    public long Charm;                  // a robot's charm (a player's is its account's coin3)

    public bool Robot { get { return Session == null; } }
}

class Table
{
    public static readonly byte[] Kinds = AllKinds();
    public const byte DiscardSecs = 15, ClaimSecs = 8, ShareSecs = 5;

    public int Id, Pwd, Owner, RoomIndex, Dijin, Games, TotalGames;
    public byte Kind;                   // private desk: its kind (Room.VipNum/VipCoin index)
    public int Fee;                     // private desk: its kind's fee in diamonds (coin1)
    public Seat[] Seats = new Seat[4];
    public List<byte> Wall = new List<byte>();
    public byte[] Dice = new byte[4];
    public byte Banker, Turn, Pizi;
    public List<byte> Laizi = new List<byte>();
    public bool Playing;
    public int Step;                    // each step of the hand; a robot's timer of an older step does nothing
    public byte Pai;                    // the discard the others may claim
    public int From = -1;               // who discarded it (-1: none pending)
    public Dictionary<int, (PaiOper oper, byte pai)> Answers = new Dictionary<int, (PaiOper, byte)>();
    public HashSet<int> Acks = new HashSet<int>();

    public bool Private { get { return Pwd > 0; } }

    public int SeatOf(Session s)
    {
        return Array.FindIndex(Seats, x => x != null && x.Session == s);
    }

    // Whether the seat plays now: the hand's first turn given, no discard waiting, its turn with a tile drawn.
    public bool PlaysNow(int site)
    {
        return Acks.Contains(-11) && From < 0 && Turn == site && Seats[site].Hand.Count % 3 == 2;
    }

    // Whether the seat may still answer the discard in play.
    public bool MayClaim(int site)
    {
        return From >= 0 && From != site && !Answers.ContainsKey(site);
    }

    static byte[] AllKinds()
    {
        List<byte> kinds = new List<byte>();
        for (byte i = 1; i <= 7; i++)
            kinds.Add(i);
        for (int h = 1; h <= 3; h++)
            for (int i = 0; i < 9; i++)
                kinds.Add((byte)(h * 10 + i));
        return kinds.ToArray();
    }

    // 136 tiles shuffled; the dealer gets 14, the others 13; a tile turned up names the two laizi (the next two kinds).
    public void Deal(Random rand)
    {
        Wall = Kinds.SelectMany(k => Enumerable.Repeat(k, 4)).OrderBy(k => rand.Next()).ToList();
        for (int i = 0; i < 4; i++)
            Dice[i] = (byte)rand.Next(1, 7);
        foreach (Seat s in Seats)
        {
            s.Hand = Take(13);
            s.Discards.Clear();
            s.Melds = 0;
            s.Won = 0;
        }
        Seats[Banker].Hand.AddRange(Take(1));
        Pizi = Wall[Wall.Count - 1];
        Wall.RemoveAt(Wall.Count - 1);
        Laizi = new List<byte> { NextKind(Pizi), NextKind(NextKind(Pizi)) };
        Turn = Banker;
        From = -1;
        Step++;
    }

    List<byte> Take(int n)
    {
        List<byte> tiles = Wall.GetRange(0, n);
        Wall.RemoveRange(0, n);
        return tiles;
    }

    static byte NextKind(byte p)
    {
        if (p <= 4)
            return (byte)(p % 4 + 1);
        if (p <= 7)
            return (byte)(p == 7 ? 5 : p + 1);
        return (byte)(p % 10 == 8 ? p - 8 : p + 1);
    }

    static byte Next(byte start, int k)
    {
        return start < 5 ? (byte)((start - 1 + k) % 4 + 1) : (byte)(start + k);
    }

    static bool RunStart(byte s)
    {
        return s <= 5 || (s >= 10 && s % 10 <= 6);
    }

    // The tiles besides the claimed one that a chi uses: oper CHI_L/M/R puts the claimed tile left, middle or right of the run from start.
    public static byte[] ChiOthers(PaiOper oper, byte start)
    {
        int pos = oper - PaiOper.OPER_CHI_L;
        return new byte[] { Next(start, (pos + 1) % 3), Next(start, (pos + 2) % 3) };
    }

    public static bool IsChi(PaiOper oper, byte start, byte claimed)
    {
        return oper >= PaiOper.OPER_CHI_L && oper <= PaiOper.OPER_CHI_R && RunStart(start) && Next(start, oper - PaiOper.OPER_CHI_L) == claimed;
    }

    public bool CanHu(List<byte> hand)
    {
        if (hand.Count % 3 != 2)
            return false;
        int[] num = new int[40];
        int wild = 0;
        foreach (byte p in hand)
            if (Laizi.Contains(p)) wild++; else num[p]++;
        foreach (byte k in Kinds)
            for (int use = Math.Min(num[k], 2); use >= 1; use--)
                if (2 - use <= wild)
                {
                    num[k] -= use;
                    bool ok = Sets(num, wild - (2 - use));
                    num[k] += use;
                    if (ok)
                        return true;
                }
        return wild >= 2 && Sets(num, wild - 2);
    }

    // Whether the hand waits once the discard is out of it: a tile of some kind would make it win (a ting, as MJHelper offers it).
    public bool WaitsAfter(List<byte> hand, byte discard)
    {
        List<byte> rest = new List<byte>(hand);
        return rest.Remove(discard) && Kinds.Any(k => CanHu(new List<byte>(rest) { k }));
    }

    static bool Sets(int[] num, int wild)
    {
        byte first = Kinds.FirstOrDefault(k => num[k] > 0);
        if (first == 0)
            return wild % 3 == 0;
        for (int use = Math.Min(num[first], 3); use >= 1; use--)
            if (3 - use <= wild)
            {
                num[first] -= use;
                bool ok = Sets(num, wild - (3 - use));
                num[first] += use;
                if (ok)
                    return true;
            }
        foreach (byte s in Kinds.Where(RunStart))
        {
            byte[] run = { Next(s, 0), Next(s, 1), Next(s, 2) };
            if (Array.IndexOf(run, first) < 0)
                continue;
            List<byte> used = run.Where(p => num[p] > 0).ToList();
            int need = 3 - used.Count;
            foreach (byte p in used)
                num[p]--;
            bool ok = need <= wild && Sets(num, wild - need);
            foreach (byte p in used)
                num[p]++;
            if (ok)
                return true;
        }
        return false;
    }

    // A robot's discard: not a laizi, the tile with the fewest like or neighbouring tiles in the hand.
    public byte RobotDiscard(Seat seat)
    {
        List<byte> hand = seat.Hand;
        return hand.Where(p => !Laizi.Contains(p)).DefaultIfEmpty(hand[0])
            .OrderBy(p => hand.Count(q => q == p) * 3 + (p >= 10 ? hand.Count(q => q != p && q / 10 == p / 10 && Math.Abs(q - p) <= 2) : 0))
            .First();
    }
}
