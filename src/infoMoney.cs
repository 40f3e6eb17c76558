/// <summary>
/// Seven string fields, including rmb and coin with their description texts; user_infoMoney.data
/// holds one.
/// </summary>
public class infoMoney
{
	public string rmb;

	public string st;

	public string kefu;

	public string coin;

	public string coindes;

	public string coin2;

	public string coin2des;
}
