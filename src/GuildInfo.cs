/// <summary>
/// Status and info strings plus one GuildlistInfo, which holds a type and a guildDetails record.
/// </summary>
public class GuildInfo
{
	public string status;

	public string info;

	public GuildlistInfo data;
}
