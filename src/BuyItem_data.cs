/// <summary>
/// An item and its count in a shop/bag reply (tid item id, tcount count, coin_type the coin paid).
/// </summary>
public class BuyItem_data
{
    public string tid;
    public string tcount;
    public string coin_type;

    public int tidInt { get { return int.Parse(tid); } }
    public int tcountInt { get { return int.Parse(tcount); } }
    public int coin_typeInt { get { return int.Parse(coin_type); } }
}
