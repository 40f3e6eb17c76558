/// <summary>
/// Fixed-size string arrays: 11 entries for signinVipMultiple, 13 for rule, and six each for
/// reward, day and rewardtype.
/// </summary>
public class signinxml
{
	public string[] signinVipMultiple = new string[11];

	public string[] rule = new string[13];

	public string[] reward = new string[6];

	public string[] day = new string[6];

	public string[] rewardtype = new string[6];
}
