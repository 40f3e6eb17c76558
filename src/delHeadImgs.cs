/// <summary>
/// Status and info strings with a Delitme payload that is created up front.
/// </summary>
public class delHeadImgs
{
	public string status;

	public string info;

	public Delitme data = new Delitme();
}
