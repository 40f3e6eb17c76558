/// <summary>
/// Four strings, userId, userNick, userData and userRank; allUserInfo keeps a list of these
/// entries.
/// </summary>
public class userInfo
{
	public string userId;

	public string userNick;

	public string userData;

	public string userRank;
}
