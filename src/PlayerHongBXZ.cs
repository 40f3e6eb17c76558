/// <summary>
/// Red packet limits of the player (6_5): coins and packet count a sent red packet must keep within.
/// </summary>
public class PlayerHongBXZ
{
    public long Hong_coin_min;
    public long Hong_coin_max;
    public int Hong_num_min;
    public int Hong_num_max;
    public int Hong_num_num;
}
