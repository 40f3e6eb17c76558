/// <summary>
/// One message header; every field is a string.
/// </summary>
public class Msginfo
{
	public string tid;

	public string tcount;

	public string viplv;

	public string fuid;

	public string sms;

	public string stime;

	public string stype;

	public string otime;

	public string gm;

	public string fhao;

	public string read;
}
