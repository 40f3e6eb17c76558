/// <summary>
/// Pairs status and info strings with a uersInfo_json payload that is created up front.
/// </summary>
public class GetuersInfo_json
{
	public string status;

	public string info;

	public uersInfo_json data = new uersInfo_json();
}
