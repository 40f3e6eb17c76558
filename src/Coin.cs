/// <summary>
/// Wraps a single coin string, which invite carries as its data.
/// </summary>
public class Coin
{
	public string coin;
}
