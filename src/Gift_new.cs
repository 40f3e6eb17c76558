/*
 * Serializable status and info strings with an array of giftinfoNew records; data starts null.
 */
using System;

	
[System.Serializable]
public class Gift_new
{
	public string status;

	public string info;

	public giftinfoNew[] data;
}
