/// <summary>
/// Pairs status and info strings with a telphoneJson payload that is created up front.
/// </summary>
public class GetTelphoneJson
{
	public string info;

	public string status;

	public telphoneJson data = new telphoneJson();
}
