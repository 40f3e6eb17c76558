/// <summary>
/// Status and info strings with a Coin payload that is created up front.
/// </summary>
public class invite
{
	public string status;

	public string info;

	public Coin data = new Coin();
}
