/// <summary>
/// A chat push (status "9"); GetChatInfo splits data.sms into data.jesonChatSMS.
/// </summary>
public class ChatInfo
{
    public string status { get; set; }
    public string info { get; set; }
    public ChatInfo_data data = new ChatInfo_data();
}
