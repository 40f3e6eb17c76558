/// <summary>
/// Result and msg strings plus arr fields, where arr8 holds an array of Uinfo.
/// </summary>
public class jdUidinfor
{
	public string arr0;

	public string arr1;

	public string result;

	public string msg;

	public string arr7;

	public Uinfo[] arr8;
}
