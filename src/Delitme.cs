/// <summary>
/// Wraps a single jfen string, which delHeadImgs carries as its data.
/// </summary>
public class Delitme
{
	public string jfen;
}
