/// <summary>
/// Status and info strings plus an array of BenifitList entries.
/// </summary>
public class GuildBenifits
{
	public string status;

	public string info;

	public BenifitList[] data;
}
