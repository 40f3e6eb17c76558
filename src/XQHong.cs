/// <summary>
/// One grab of a red packet: yqw "1" marks the luckiest, dy 1..5 picks the message.
/// </summary>
public class XQHong
{
    public string nickname;
    public string grab_coin;
    public string is_grab;
    public string yqw;
    public string dy;
}
