/// <summary>
/// One msg with ToOrRecive and stime strings; Smsdetail keeps a list of them.
/// </summary>
public class smstotime
{
	public string msg;

	public string ToOrRecive;

	public string stime;
}
