/// <summary>
/// Holds an array of Leiji_data, a user_info, and time and coin strings that default to "0".
/// </summary>
public class Share_data
{
	public Leiji_data[] leiji_data;

	public user_info user_info = new user_info();

	public string time = "0";

	public string coin = "0";
}
