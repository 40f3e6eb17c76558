/// <summary>
/// Reply of a shop buy (sig-B): status "0" ok, data the item got.
/// </summary>
public class Json_BuyItem_TypeNew
{
    public string status;
    public string info;
    public BuyItem_data data;
}
