/// <summary>
/// Result and msg strings plus arr fields, where arr8 holds a jsonarrUinfoType.
/// </summary>
public class jdUinfo
{
	public string arr0;

	public string arr1;

	public string result;

	public string msg;

	public string arr7;

	public jsonarrUinfoType arr8;
}
