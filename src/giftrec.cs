/// <summary>
/// Pairs an id string with a num string.
/// </summary>
public class giftrec
{
	public string id;

	public string num;
}
