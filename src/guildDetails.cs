/// <summary>
/// Eighteen string fields held by GuildlistInfo.list, including Lv, impall and bi, which
/// BenifitList also carries.
/// </summary>
public class guildDetails
{
	public string id;

	public string uid;

	public string g_name;

	public string impall;

	public string c_time;

	public string num;

	public string notice;

	public string img;

	public string introduce;

	public string nick;

	public string jfen;

	public string head;

	public string vip;

	public string headindx;

	public string sex;

	public string Lv;

	public string bi;

	public string sum_num;
}
