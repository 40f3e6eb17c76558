/*
 * Runs the ranking window, which has three tabs indexed 0 to 2, the same indices RankStore uses.
 * Picking a tab resets paging, builds RankStore entries from Room.rangk the first time, and fills
 * the fifteen pooled PaiHangItem rows. Dragging near either end moves the shown slice, curStartid
 * to curEndid, by eight entries and resets the scroll, so only fifteen rows ever exist. myRank
 * holds the player's own rank for each tab.
 */
using UnityEngine;

public class UIFrmPaiHang : UIFrmBase
{
	[SerializeField]
	private UILabel myrank;

	[SerializeField]
	private UILabel lbval;

	[SerializeField]
	private Transform ScorTrans;

	[SerializeField]
	private UIPanel ScorPanel;

	[SerializeField]
	private PaiHangItem[] myPaiHangItem;

	[SerializeField]
	private UIScrollView ItewView;

	[SerializeField]
	private UIToggle coinrankToggle;

	private int curStartid;

	/// <summary>
	/// curStartid and curEndid bound the inclusive slice of entries on screen; 0 to 14 fills all
	/// fifteen rows.
	/// </summary>
	private int curEndid = 14;

	/// <summary>
	/// btncount is the current tab. Show sets it to -1, so the btnCoinRank call that follows always
	/// rebuilds.
	/// </summary>
	private int btncount = -1;

	/// <summary>
	/// 0 means the player was not found in that tab's list.
	/// </summary>
	private int[] myRank = new int[3];

	public override void Show()
	{
		btncount = -1;
		// myRank is reset only for tabs whose list is empty; filled lists keep the rank found when
		// they were built.
		for (int i = 0; i < myRank.Length; i++)
		{
			if (RankStore.FindList(i).Count == 0)
			{
				myRank[i] = 0;
			}
		}
		myrank.text = string.Empty;
		base.Show();
		btnCoinRank();
	}

	public void btnCoinRank()
	{
		// Clicking the tab that is already active does nothing. Setting coinrankToggle keeps the
		// toggle in step when Show selects this tab from code.
		if (btncount != 0)
		{
			btncount = 0;
			btnColor(btncount);
			curStartid = 0;
			curEndid = 14;
			coinrankToggle.value = true;
			velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0], null, "PHB click_jinbi");
		}
	}

	public void btnLadouRank()
	{
		if (btncount != 1)
		{
			btncount = 1;
			btnColor(btncount);
			curStartid = 0;
			curEndid = 14;
			velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0], null, "PHB click_laidou");
		}
	}

	public void btnCharmRank()
	{
		if (btncount != 2)
		{
			btncount = 2;
			btnColor(btncount);
			curStartid = 0;
			curEndid = 14;
			velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0], null, "PHB click_meili");
		}
	}

	private void btnColor(int val)
	{
		// Hides all fifteen rows first, so a tab with fewer entries leaves no stale rows.
		// myPaiHangItem must hold at least fifteen items.
		for (int i = 0; i < 15; i++)
		{
			myPaiHangItem[i].Show(null);
		}
		lbval.text = "Wait...";
		// Position y 70 with clip offset -115 is the top-of-list scroll state; changeShow sets the
		// same pair after paging forward.
		ScorTrans.localPosition = new Vector3(0f, 70f, 0f);
		ScorPanel.clipOffset = new Vector2(0f, -115f);
		lbval.text = rankUrl.lbVal[val];
		// When Room.rangk is empty GameWWW.RandList is called, and the loop below then runs over
		// whatever Room.rangk holds afterwards.
		if (Room.rangk.Count == 0)
		{
			GameWWW.RandList(btncount);
		}
		for (int j = 0; j < Room.rangk.Count; j++)
		{
			// Only entries whose data.type equals the tab plus one are used, so tab 1 matches "2".
			if (!(Room.rangk[j].data.type == (btncount + 1).ToString()))
			{
				continue;
			}
			// At most 20 entries are copied from a list.
			int num = 20;
			if (num > Room.rangk[j].data.list.Length)
			{
				num = Room.rangk[j].data.list.Length;
			}
			// The store list, RankType and FristShow use j, the position in Room.rangk, while
			// paging uses btncount. This requires index j of Room.rangk to hold type j+1.
			if (RankStore.FindList(j).Count == 0)
			{
				for (int k = 0; k < num; k++)
				{
					// Each constructor call appends the new entry to list j, so this loop is what
					// fills the store.
					RankStore rankStore = new RankStore(j);
					rankStore.uid = Room.rangk[j].data.list[k].uid;
					rankStore.Rank = k + 1;
					rankStore.Nick = Room.rangk[j].data.list[k].nick;
					rankStore.val = Room.rangk[j].data.list[k].str;
					rankStore.RankType = j;
					// When a row's uid matches the local player, their rank for this tab is
					// recorded.
					if (rankStore.uid == Desk.Players[0].Uid.ToString())
					{
						myRank[j] = rankStore.Rank;
					}
				}
			}
			FristShow(j);
			ItewView.UpdatePosition();
		}
	}

	private void FristShow(int val)
	{
		// Shows up to fifteen entries from the top of the list.
		int num = 15;
		if (RankStore.FindList(val).Count < 15)
		{
			num = RankStore.FindList(val).Count;
		}
		for (int i = 0; i < num; i++)
		{
			myPaiHangItem[i].Show(RankStore.FindList(val)[i]);
		}
		if (myRank[val] != 0)
		{
			myrank.text = myRank[val].ToString();
		}
		else
		{
			// A stored rank of 0 shows strRankMingHou formatted with 100 instead of a number.
			myrank.text = string.Format(ConstString.Constring.strRankMingHou, 100);
		}
	}

	public void BtnDrag()
	{
		// A y below 68 pages back toward the start, and a y above 327 pages forward.
		if (ScorTrans.localPosition.y < 68f)
		{
			changeShow(down: true);
		}
		else if (ScorTrans.localPosition.y > 327f)
		{
			changeShow(down: false);
		}
	}

	private void changeShow(bool down)
	{
		// num walks rows 0 to 14 while the slice is copied into them.
		int num = 0;
		if (down)
		{
			// Nothing happens at the start of the list. Otherwise the slice moves back by eight,
			// so 8..22 becomes 0..14, and the scroll jumps to its lower position at 325.
			if (curStartid != 0)
			{
				curEndid -= 8;
				curStartid -= 8;
				ScorTrans.localPosition = new Vector3(0f, 325f, 0f);
				ScorPanel.clipOffset = new Vector2(0f, -370f);
				// curEndid is kept at 14 or more, so all fifteen rows are filled.
				if (curEndid < 14)
				{
					curEndid = 14;
				}
				for (int i = curStartid; i <= curEndid; i++)
				{
					myPaiHangItem[num].Show(RankStore.FindList(btncount)[i]);
					num++;
				}
			}
		}
		else
		{
			// Stops once the last entry is already shown. With 20 entries and curEndid 14, the
			// slice moves to 8..22 and the rows for 20 to 22 are hidden; the next drag returns
			// here.
			if (curEndid >= RankStore.FindList(btncount).Count - 1)
			{
				return;
			}
			curStartid += 8;
			curEndid += 8;
			ScorTrans.localPosition = new Vector3(0f, 70f, 0f);
			ScorPanel.clipOffset = new Vector2(0f, -115f);
			for (int j = curStartid; j <= curEndid; j++)
			{
				if (j > RankStore.FindList(btncount).Count - 1)
				{
					myPaiHangItem[num].Show(null);
				}
				else
				{
					myPaiHangItem[num].Show(RankStore.FindList(btncount)[j]);
				}
				num++;
			}
		}
	}
}
