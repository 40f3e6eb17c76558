/// <summary>
/// The mail of a push (status "7"): autoid matches giftinfoNew.autoid, state "0" is unread.
/// </summary>
public class MailInfo
{
    public string autoid { get; set; }
    public string state { get; set; }
}
