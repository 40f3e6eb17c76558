/// <summary>
/// Six plain string fields, including imei, with no behaviour.
/// </summary>
public class map
{
	public string sp;

	public string imei;

	public string vgameid;

	public string type;

	public string vcode;

	public string yys;
}
