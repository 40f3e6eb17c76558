/*
 * Keeps a list of gameid entries and looks one up by its numeric id.
 */
using System.Collections.Generic;

public class GamelistRoot
{
	public List<gameid> Gamelist = new List<gameid>();

	/// <summary>
	/// Compares each entry's string id with id.ToString(), so 7 matches "7" but not "07". The first
	/// match wins on duplicates, and null comes back when nothing matches.
	/// </summary>
	public gameid FindGameByID(int id)
	{
		for (int i = 0; i < Gamelist.Count; i++)
		{
			if (Gamelist[i].id == id.ToString())
			{
				return Gamelist[i];
			}
		}
		return null;
	}
}
