/// <summary>
/// Status and info strings with a prizedate payload that is created up front.
/// </summary>
public class prizeList_appJson
{
	public string status;

	public string info;

	public prizedate data = new prizedate();
}
