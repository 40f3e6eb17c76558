/// <summary>
/// The fields of a chat sms, in the order they are joined with υ σ ξ.
/// </summary>
public class ChatSMS
{
    public string nick;
    public string head;
    public string level;
    public string stime;
    public string msg;
    public string suid;
    public string coin;
    public string charm;
    public string keep;
}
