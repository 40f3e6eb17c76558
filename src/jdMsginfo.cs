/// <summary>
/// Result and msg strings plus arr fields, where arr8 holds a jsonarrMsginfoType.
/// </summary>
public class jdMsginfo
{
	public string arr0;

	public string arr1;

	public string result;

	public string msg;

	public string arr7;

	public jsonarrMsginfoType arr8;
}
