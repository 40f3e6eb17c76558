/// <summary>
/// Carries only status and info strings and has no data payload.
/// </summary>
public class GuildInfoV2
{
	public string status;

	public string info;
}
