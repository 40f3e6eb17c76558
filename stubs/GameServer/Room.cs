// Stand-in for the game's servers: one room of the hall as 2_10 and 2_12 describe it.
class Room
{
    public int Index;
    public byte Type;               // 1 practice, 2 match
    public byte CoinType;
    public int Dijin;
    public int LimitLevel;          // VIP level needed
    public int Power = 1;
    public bool IsCreate;           // private desks can be created
    public byte State;              // 0 open
    public byte FengDing;
    public string Name;
    public int[] LimitMin, LimitMax;            // per coin type
    public int[] VipNum = new int[0], VipCoin = new int[0];     // private room: games and fee per level
    public byte MaxDijin = 1;
    public string Desc1 = string.Empty, Desc2 = string.Empty, Desc3 = string.Empty;

    public Room(int index, byte type, string name, int dijin, int limitMin, int limitMax)
    {
        Index = index;
        Type = type;
        Name = name;
        Dijin = dijin;
        LimitMin = new int[] { limitMin };
        LimitMax = new int[] { limitMax };
        Desc1 = name + "：底金" + dijin;
    }
}
