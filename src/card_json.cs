/// <summary>
/// Four string fields, id, yb, jb and gailv, each defaulting to "0".
/// </summary>
public class card_json
{
	public string id = "0";

	public string yb = "0";

	public string jb = "0";

	public string gailv = "0";
}
