/// <summary>
/// Match description reply; data may be null.
/// </summary>
public class MatchDesc
{
	public string status;

	public string info;

	public Descs data;
}
