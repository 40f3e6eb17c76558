/*
 * Serializable record held in Gift_new.data, made of string fields plus a bool state. is_read and
 * readstate default to "0", and the other strings start null.
 */
using System;

[System.Serializable]
public class giftinfoNew
{
	public string autoid;

	public string senduserid;

	public string toolid;

	public string num;

	public string sendt;

	public string str;

	public string ml;

	public string fy;

	public string type;

	public string nick;

	public bool state;

	public string is_read = "0";

	public string readstate = "0";


}
