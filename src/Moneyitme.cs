/// <summary>
/// Prize item fields, all kept as raw strings.
/// </summary>
public class Moneyitme
{
	public string pid;

	public string pname;

	public string ptype;

	public string val;

	public string sum;

	public string outnum;

	public string uptime;

	public string str;

	public string addrtype;
}
