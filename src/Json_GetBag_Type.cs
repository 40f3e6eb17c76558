/// <summary>
/// Bag reply (URL_BuyItemNew op 2): result "0" ok, arr8 the items.
/// </summary>
public class Json_GetBag_Type
{
    public string result;
    public string msg;
    public BuyItem_data[] arr8;

    public int RetInt { get { return int.Parse(result); } }
}
