/*
 * Record of amounts, ids and texts; every instance that is constructed adds itself to the static
 * myPaylist.
 */
using System.Collections.Generic;

public class money
{
	public static List<money> myPaylist = new List<money>();

	public int m;

	public int rmb;

	public string lddes;

	public int pic;

	public long ldval;

	public int ldtype;

	public string vip;

	public string giftbag;

	public string cid;

	public string pid;

	public string shopid;

	public string desc;

	public int souccs;

	/// <summary>
	/// Any construction, even of a temporary instance, registers the object in myPaylist.
	/// </summary>
	public money()
	{
		myPaylist.Add(this);
	}
}
