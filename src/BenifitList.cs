/// <summary>
/// Carries four strings, Lv, impall, bi and num; GuildBenifits.data holds an array of these
/// entries.
/// </summary>
public class BenifitList
{
	public string Lv;

	public string impall;

	public string bi;

	public string num;
}
