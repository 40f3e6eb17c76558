/*
 * Keeps three static lists of ranking rows, indexed 0 for CoinRankList, 1 for LaidouRankList and 2
 * for CharmRankList. Constructing an entry adds it to the list for its index, and FindList and
 * ClearList pick a list by the same index.
 */
using System.Collections.Generic;

public class RankStore
{
	public static List<RankStore> CoinRankList = new List<RankStore>();

	public static List<RankStore> LaidouRankList = new List<RankStore>();

	public static List<RankStore> CharmRankList = new List<RankStore>();

	public string uid;

	public int Rank;

	public string Nick;

	public string val;

	public int RankType;

	/// <summary>
	/// A randtype other than 0, 1 or 2 builds an entry that joins no list.
	/// </summary>
	public RankStore(int randtype)
	{
		switch (randtype)
		{
		case 0:
			CoinRankList.Add(this);
			break;
		case 1:
			LaidouRankList.Add(this);
			break;
		case 2:
			CharmRankList.Add(this);
			break;
		}
	}

	/// <summary>
	/// Returns null for any index outside 0 to 2, so callers that index with other values get null
	/// instead of a list.
	/// </summary>
	public static List<RankStore> FindList(int val)
	{
		switch (val)
		{
		case 0:
			return CoinRankList;
		case 1:
			return LaidouRankList;
		case 2:
			return CharmRankList;
		default:
			return null;
		}
	}

	public static void ClearList(int val)
	{
		switch (val)
		{
		case 0:
			CoinRankList.Clear();
			break;
		case 1:
			LaidouRankList.Clear();
			break;
		case 2:
			CharmRankList.Clear();
			break;
		}
	}
}
