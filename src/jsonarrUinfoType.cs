/// <summary>
/// A count string with an array of Uinfo entries.
/// </summary>
public class jsonarrUinfoType
{
	public string count;

	public Uinfo[] jsonarr;
}
