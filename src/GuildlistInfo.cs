/// <summary>
/// Pairs a type string with one guildDetails record.
/// </summary>
public class GuildlistInfo
{
	public string type;

	public guildDetails list;
}
