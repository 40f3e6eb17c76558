/// <summary>
/// Eight string fields, each defaulting to "0" except c_time, which defaults to "-1".
/// </summary>
public class cardUers_json
{
	public string uid = "0";

	public string card_id = "0";

	public string yb = "0";

	public string jb = "0";

	public string gailv = "0";

	public string c_time = "-1";

	public string c_times = "0";

	public string nick = "0";
}
