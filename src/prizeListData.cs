/// <summary>
/// Twelve string fields held in prizedate.data; Moneyitme has the same fields except pcoint, tag
/// and vip.
/// </summary>
public class prizeListData
{
	public string pid;

	public string pname;

	public string ptype;

	public string pcoint;

	public string val;

	public string sum;

	public string outnum;

	public string uptime;

	public string str;

	public string addrtype;

	public string tag;

	public string vip;
}
