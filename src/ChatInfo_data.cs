/// <summary>
/// Body of a chat push: read "0" is a new message, fuid the sender.
/// </summary>
public class ChatInfo_data
{
    public string sms { get; set; }
    public string read { get; set; }
    public string fuid { get; set; }
    public string stime { get; set; }
    public ChatSMS jesonChatSMS = new ChatSMS();
}
