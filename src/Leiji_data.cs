/// <summary>
/// One leiji_data entry; all fields default to "0".
/// </summary>
public class Leiji_data
{
	public string time = "0";

	public string coin = "0";

	public string coin_str = "0";

	public string state = "0";
}
