/*
 * Record with defaults of rmb 50, coin 500000 and val "500", plus texts formatted from ConstString
 * with 50. Every constructed instance joins the static mysmoneylist.
 */
using System.Collections.Generic;

public class smoney
{
	public static List<smoney> mysmoneylist = new List<smoney>();

	public int cointype;

	public int idx;

	public int sb;

	public int rmb = 50;

	/// <summary>
	/// These texts are formatted with 50 when the object is constructed, so changing rmb later does
	/// not update st or coindes. ConstString.Constring must be ready before the first instance is
	/// created.
	/// </summary>
	public string st = string.Format(ConstString.Constring.strSmoneyst, 50);

	public string kefu = ConstString.Constring.strSmoneyKefu;

	public long coin = 500000L;

	public string coindes = string.Format(ConstString.Constring.strSmoneyCoindes, 50);

	public string val = "500";

	public string val2 = ConstString.Constring.strSmoneyval2;

	public smoney()
	{
		mysmoneylist.Add(this);
	}
}
