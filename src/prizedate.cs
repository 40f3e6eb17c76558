/*
 * A totalCount string with a list of prizeListData entries that starts empty.
 */
using System.Collections.Generic;

public class prizedate
{
	public string totalCount;

	public List<prizeListData> data = new List<prizeListData>();
}
