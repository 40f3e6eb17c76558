/// <summary>
/// Pairs a telphone string with an is_tel string.
/// </summary>
public class telphoneJson
{
	public string telphone;

	public string is_tel;
}
