/// <summary>
/// One red packet the player grabbed: sender, its coins, coins grabbed, time.
/// </summary>
public class YSHong
{
    public string s_uid;
    public string from_user;
    public string send_coin;
    public string grab_coin;
    public string s_time;
}
