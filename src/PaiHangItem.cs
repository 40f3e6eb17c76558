/*
 * Shows one RankStore entry as a list row with rank, nick and value, and styles it by rank. Ranks
 * 1 to 3 get a tinted spjb and their own spLine sprite; later even ranks get a striped line and
 * odd ranks get none. A null entry hides the row, and drags go to the owning UIFrmPaiHang.
 */
using UnityEngine;

public class PaiHangItem : MonoBehaviour
{
	[SerializeField]
	private UIFrmPaiHang mypaihang;

	[SerializeField]
	private UILabel lbrank;

	[SerializeField]
	private UILabel lbnick;

	[SerializeField]
	private UILabel lbval;

	[SerializeField]
	private UISprite spjb;

	[SerializeField]
	private UISprite spLine;

	/// <summary>
	/// spLine height and spjb are reset first because UIFrmPaiHang reuses the same rows for
	/// different entries while paging.
	/// </summary>
	public void Show(RankStore val)
	{
		if (val != null)
		{
			spLine.height = 30;
			spjb.enabled = false;
			base.gameObject.SetActive(true);
			lbrank.text = val.Rank.ToString();
			lbnick.text = MessageLogic.NameRegex(val.Nick);
			lbval.text = val.val.ToString();
			if (val.Rank == 1)
			{
				spjb.enabled = true;
				spjb.color = Color.yellow;
				spLine.spriteName = "hondi";
			}
			else if (val.Rank == 2)
			{
				spjb.enabled = true;
				spjb.color = new Color32(210, byte.MaxValue, 246, byte.MaxValue);
				spLine.spriteName = "lvdi";
				spLine.enabled = true;
			}
			else if (val.Rank == 3)
			{
				spjb.enabled = true;
				spjb.color = new Color32(byte.MaxValue, 143, 41, byte.MaxValue);
				spLine.spriteName = "landi";
			}
			else
			{
				spjb.enabled = false;
				// From rank 4 on, even ranks show Bg_di_03 and odd ranks hide the line, so rank 6
				// gets the stripe and rank 7 shows plain.
				if (val.Rank % 2 == 0)
				{
					if (val.Rank != 2)
					{
						spLine.enabled = true;
						spLine.spriteName = "Bg_di_03";
					}
					else
					{
						spLine.enabled = true;
						spLine.spriteName = "lvdi";
					}
				}
				else
				{
					spLine.enabled = false;
				}
			}
			if (val.RankType == 2)
			{
				lbval.text = val.val;
			}
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}

	private void OnDrag()
	{
		mypaihang.BtnDrag();
	}
}
