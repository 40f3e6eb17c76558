/// <summary>
/// Two time strings, utime and sutime, both defaulting to "0".
/// </summary>
public class user_info
{
	public string utime = "0";

	public string sutime = "0";
}
