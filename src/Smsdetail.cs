using System.Collections.Generic;

/// <summary>
/// Groups a list of smstotime entries under one fuid; the list starts empty.
/// </summary>
public class Smsdetail
{
	public string fuid;

	public List<smstotime> msgs = new List<smstotime>();
}
