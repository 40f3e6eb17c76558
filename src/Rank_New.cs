/// <summary>
/// Status and info strings with a RankListNew payload.
/// </summary>
public class Rank_New
{
	public string status;

	public string info;

	public RankListNew data;
}
