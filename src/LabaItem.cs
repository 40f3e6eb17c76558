/*
 * Shows one NotiocTiemLaba entry as a list row with its nick and message text. The row's
 * background sprite alternates with the row index, and drags on the row go to the owning
 * UiFrmLabawindow.
 */
using UnityEngine;

public class LabaItem : MonoBehaviour
{
	[SerializeField]
	private UiFrmLabawindow mylabawindow;

	[SerializeField]
	private UITexture txhead;

	[SerializeField]
	private UILabel lbsms;

	[SerializeField]
	private UILabel nick;

	[SerializeField]
	private UILabel time;

	[SerializeField]
	private UISprite Bg;

	public void btnHead()
	{
	}

	/// <summary>
	/// A null val hides the row. Otherwise even indices get shezhi_10 and odd indices get
	/// chongzhi_27, so 3 gives chongzhi_27. Any negative index, such as -1 or -3, leaves the
	/// background as it was.
	/// </summary>
	public void Show(NotiocTiemLaba val, int i)
	{
		if (val != null)
		{
			base.gameObject.SetActive(true);
			nick.text = val.name;
			lbsms.text = val.NeiRou;
			if (i != -1 && i % 2 == 0)
			{
				Bg.spriteName = "shezhi_10";
			}
			else if (i != -1 && i % 2 == 1)
			{
				Bg.spriteName = "chongzhi_27";
			}
		}
		else
		{
			if (i != -1 && i % 2 == 0)
			{
				Bg.spriteName = "shezhi_10";
			}
			else if (i != -1 && i % 2 == 1)
			{
				Bg.spriteName = "chongzhi_27";
			}
			base.gameObject.SetActive(false);
		}
	}

	private void OnDrag()
	{
		mylabawindow.BtnDrag();
	}
}
