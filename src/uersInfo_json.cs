/// <summary>
/// User data held by GetuersInfo_json, with every field a string preset to a default. uid, uname,
/// nick, unionName and unionId start empty, HeadImgName starts at "1", uinfo starts as a single
/// space, and every other field starts at "0".
/// </summary>
public class uersInfo_json
{
	public string uid = string.Empty;

	public string uname = string.Empty;

	public string nick = string.Empty;

	public string sp = "0";

	public string sex = "0";

	public string credit = "0";

	public string coin1 = "0";

	public string coin2 = "0";

	public string money = "0";

	public string dsk = "0";

	public string jfen = "0";

	public string dhk = "0";

	public string caoshen = "0";

	public string gm = "0";

	public string fhao = "0";

	public string uinfo = " ";

	public string utiger = "0";

	public string viplv = "0";

	public string usecar = "0";

	public string HeadImgName = "1";

	public string gname = "0";

	public string gwin = "0";

	public string glose = "0";

	public string integral = "0";

	public string stool3 = "0";

	public string stool4 = "0";

	public string stool5 = "0";

	public string stool6 = "0";

	public string stool7 = "0";

	public string stool8 = "0";

	public string unionName = string.Empty;

	public string unionId = string.Empty;
}
