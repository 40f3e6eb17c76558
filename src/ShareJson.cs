/// <summary>
/// Status and info strings with a Share_data payload that is created up front.
/// </summary>
public class ShareJson
{
	public string status;

	public string info;

	public Share_data data = new Share_data();
}
