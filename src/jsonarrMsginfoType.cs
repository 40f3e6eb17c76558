/// <summary>
/// A count string with an array of Msginfo entries.
/// </summary>
public class jsonarrMsginfoType
{
	public string count;

	public Msginfo[] jsonarr;
}
