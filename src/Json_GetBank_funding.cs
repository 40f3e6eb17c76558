/// <summary>
/// Reply of a bank transfer: status "0" ok, info the message.
/// </summary>
public class Json_GetBank_funding
{
    public string status;
    public string info;
}
