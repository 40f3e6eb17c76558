/// <summary>
/// Reply of a phone credit exchange: status "0" ok, info the message.
/// </summary>
public class Json_duihHF
{
    public string status;
    public string info;
}
