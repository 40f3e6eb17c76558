/*
 * Holds a list of userInfo entries that starts empty.
 */
using System.Collections.Generic;

public class allUserInfo
{
	public List<userInfo> info = new List<userInfo>();
}
