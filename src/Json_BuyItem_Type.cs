/// <summary>
/// Reply of a shop buy (sig-A): result "0" ok, arr8 the item got.
/// </summary>
public class Json_BuyItem_Type
{
    public string result;
    public string msg;
    public BuyItem_data arr8;

    public int RetInt { get { return int.Parse(result); } }
}
