/// <summary>
/// Wraps a single str text, which MatchDesc carries as its data.
/// </summary>
public class Descs
{
	public string str;
}
