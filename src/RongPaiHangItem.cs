/*
 * Shows one GameMatchInfo ranking entry as rank, name and score labels. On request it posts that
 * player's uid to GameConfig.Url_Rongjilv and passes the parsed reply to UIManage. Show stores the
 * name and uid that Sm_test_MyRong uses later, so Show must run first. The first instance to start
 * is kept in the static Self.
 */
using System.Collections;
using UnityEngine;

public class RongPaiHangItem : MonoBehaviour
{
	private static RongPaiHangItem self;

	[SerializeField]
	private UILabel lbMiRanking;

	[SerializeField]
	private UILabel lbMiName;

	[SerializeField]
	private UILabel lbMijifen;

	[SerializeField]
	private int Uid;

	private string rongyuPlayerName = string.Empty;

	public static RongPaiHangItem Self
	{
		get
		{
			return self;
		}
	}

	private void Start()
	{
		// Only the first instance to run Start becomes Self; later instances leave it unchanged.
		if (self == null)
		{
			self = this;
		}
	}

	private void Update()
	{
	}

	public void Show(GameMatchInfo match, int i)
	{
		// The nick is cut at its first NUL character, so "Tom\0\0" becomes "Tom", and the trimmed
		// text also renames the GameObject.
		base.name = match.matchRanking[i].Nick;
		int num = base.name.IndexOf('\0', 0);
		if (num >= 0)
		{
			base.name = base.name.Substring(0, num);
		}
		// The displayed rank is the index plus one, so index 0 shows as rank 1.
		lbMiRanking.text = string.Format(ConstString.Constring.strBiSaiRank, i + 1);
		// Name and score are padded to fixed widths of 15 and 8 characters, so "Tom" gets 12
		// trailing spaces.
		lbMiName.text = base.name.PadRight(15);
		rongyuPlayerName = base.name;
		lbMijifen.text = match.matchRanking[i].JiFen.ToString().PadRight(8);
		Uid = match.matchRanking[i].uid;
	}

	public void Sm_test_MyRong()
	{
		UIManage.Self.RongYuName = rongyuPlayerName;
		StartCoroutine(Rongyu(Uid));
	}

	/// <summary>
	/// On a request error rongyutext stays empty; it is still handed to LitJson and the result is
	/// still passed to UIManage.RongYu.
	/// </summary>
	public IEnumerator Rongyu(int uid)
	{
		string rongyutext = string.Empty;
		Json_Rongyu_type autoinfo = null;
		WWWForm rongyuform = new WWWForm();
		Debug.LogError("uid" + uid);
		rongyuform.AddField("uid", uid);
		WWW rongyuwww = new WWW(GameConfig.Url_Rongjilv, rongyuform);
		yield return rongyuwww;
		if (rongyuwww.error == null)
		{
			rongyutext = rongyuwww.text;
		}
		Debug.LogError(rongyutext);
		autoinfo = LitJson.JsonMapper.ToObject<Json_Rongyu_type>(rongyutext);
		UIManage.Self.RongYu(autoinfo);
	}
}
