/// <summary>
/// One login prize in the arr10 list of the login prize reply: type "0" is coins of type prizeid,
/// otherwise prizeid is an item id.
/// </summary>
public class LoginPrizeItem
{
    public string prizeid;
    public string type;
    public string val;
}
