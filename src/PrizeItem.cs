/// <summary>
/// One prize of a config (VIP, login prize): PrizeType under 10000 is an item id, 10000 + n is coin type n.
/// </summary>
public class PrizeItem
{
    public int PrizeType;
    public long PrizeVal;
}
