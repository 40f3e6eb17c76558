/*
 * Builds a result screen from an amount, a multiplier and a tip text. The scaled coin figure is
 * coinVal times ChongZhiTemp.chongzhitemp.Toval, a leka line appears for players with VipInfo, and
 * a gift name is cut from the tip. While Toval is 0, Show first downloads an XML config, stores
 * its label attributes and only then displays the screen. A MessageLogic 2_77 listener applies
 * coin changes or closes the frame with a message.
 */
using System;
using System.Xml;
using UnityEngine;

public class UIFrmpay_finish : UIFrmBase
{
	[SerializeField]
	private GameObject finish0;

	[SerializeField]
	private UILabel lbtip;

	[SerializeField]
	private UILabel Lblekaval;

	[SerializeField]
	private UILabel lbgift;

	[SerializeField]
	private GameObject[] btns;

	[SerializeField]
	private GameObject step1;

	private string contxt = string.Empty;

	private long coinVal;

	private long leka;

	private int coinType;

	private ShopItem shopItemLedou;

	protected override void Init()
	{
		base.Init();
		// Hooks MessageLogic's 2_77 event so that its results are handled by this frame.
		MessageLogic.event_DecodeMsg_2_77 += MessageLogic_event_DecodeMsg_2_77;
	}

	private void MessageLogic_event_DecodeMsg_2_77(int ret, int cointype, int coinval, int revcointype, long revcoinVal, int len, string desc)
	{
		// When ret is 1, finish0 is hidden, cointype is lowered by coinval and revcointype is
		// raised by revcoinVal. Any other ret closes the frame and shows desc through
		// ShowAllSuccesTips.
		if (ret == 1)
		{
			finish0.SetActive(value: false);
			Desk.Players[0].UpdatePlayerCoin(cointype, -coinval, 1);
			Desk.Players[0].UpdatePlayerCoin(revcointype, revcoinVal, 1);
		}
		else
		{
			sm_close();
			UIManage.Self.ShowAllSuccesTips(desc, 5);
		}
	}

	public void Show(int cointype, long coinval, long yuanb)
	{
		coinType = cointype;
		// yuanb becomes coinVal and coinval becomes leka. Both pass through an int cast, so values
		// beyond the int range wrap.
		coinVal = (int)yuanb;
		leka = (int)coinval;
		// A Toval of 0 means the multiplier is not loaded yet; in that case the screen is shown
		// from downPayXmlResult after the download finishes.
		if (ChongZhiTemp.chongzhitemp.Toval == 0L)
		{
			string chongzhi_Url = OperWWW.GetChongzhi_Url();
			UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strWait);
			UIManage.Self.StartCoroutine(GameWWW.VelnetraWWW(chongzhi_Url, null, 5, 5f, 0f, downPayXmlResult, null));
		}
		else
		{
			showpay();
			base.Show();
		}
	}

	private void downPayXmlResult(int result, float btime, float etime, float delaytime, WWW www, object arg)
	{
		UIManage.Self.GetFrm<UIFrmTips>().Hide();
		Debug.LogError(www.text);
		// The XML is parsed only when result is 0, there is no error and the text is non-empty.
		// Otherwise the existing chongzhitemp is kept.
		if (result == 0 && www.error == null && www.text != string.Empty)
		{
			OperWWW.PushXML(www.text);
			XmlDocument xmlDocument = new XmlDocument();
			// A null XmlResolver stops XmlDocument from resolving external resources while
			// loading.
			xmlDocument.XmlResolver = null;
			xmlDocument.LoadXml(www.text);
			// Each label child under root/list replaces chongzhitemp, so with several labels the
			// last one wins. Toval comes from bl, and a missing attribute or a non-numeric bl
			// throws.
			XmlNode xmlNode = xmlDocument.SelectSingleNode("//root//list");
			XmlNodeList childNodes = xmlNode.ChildNodes;
			for (int i = 0; i < childNodes.Count; i++)
			{
				if (childNodes[i].Name == "label")
				{
					ChongZhiTemp.chongzhitemp = new ChongZhiTemp
					{
						Gift = string.Empty,
						Tip = childNodes[i].Attributes["val"].Value,
						Tip2 = childNodes[i].Attributes["val2"].Value,
						Toval = long.Parse(childNodes[i].Attributes["bl"].Value)
					};
				}
			}
		}
		// The screen is shown even after a failed download, using whatever chongzhitemp already
		// holds.
		showpay();
		base.Show();
	}

	private void showpay()
	{
		// If the class handle is zero, the method returns before any label is set; otherwise
		// cancelCard_View is called and any exception it throws is ignored.
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass(HallConfig.packageName))
		{
			if (androidJavaClass.GetRawClass().ToInt32() == 0)
			{
				return;
			}
			try
			{
				androidJavaClass.CallStatic("cancelCard_View");
			}
			catch (Exception)
			{
			}
		}
		contxt = string.Empty;
		finish0.SetActive(value: true);
		// At 250000000 or more this gives 2.5 followed by coinScale[8]; from 10000 upward, 35000
		// gives 3.5 followed by coinScale[4]; below 10000 the plain number is used.
		long num = coinVal * ChongZhiTemp.chongzhitemp.Toval;
		if (num >= 100000000)
		{
			contxt = Math.Round((float)num / 1E+08f, 1) + ConstString.coinScale[8];
		}
		else if (num >= 10000)
		{
			contxt = Math.Round((float)num / 10000f, 1) + ConstString.coinScale[4];
		}
		else
		{
			contxt = num.ToString();
		}
		Player player = Desk.Players[0];
		lbtip.text = string.Format(ConstString.Constring.strChongzhiChenggong, coinVal.ToString(), contxt);
		if (player.VipInfo == null)
		{
			Lblekaval.gameObject.SetActive(value: false);
		}
		else
		{
			Lblekaval.gameObject.SetActive(value: true);
			Lblekaval.text = string.Format(ConstString.Constring.strChongzhileka, leka);
		}
		Debug.LogError("ChongZhiTemp.chongzhitemp.Tip" + coinVal + " mychongzhitemp.Toval" + leka);
		// ASCII brackets become 【 and 】, and the text after the first 【, with 】 removed, becomes
		// the gift name. So "Buy [Pack] now" gives "Pack now". A ] with no [ in the tip is left
		// unchanged.
		if (ChongZhiTemp.chongzhitemp.Tip.Contains("["))
		{
			ChongZhiTemp.chongzhitemp.Tip = ChongZhiTemp.chongzhitemp.Tip.Replace("[", "【");
			ChongZhiTemp.chongzhitemp.Tip = ChongZhiTemp.chongzhitemp.Tip.Replace("]", "】");
		}
		string[] array = ChongZhiTemp.chongzhitemp.Tip.Split('【');
		if (array.Length > 1)
		{
			lbgift.text = array[1].Replace("】", string.Empty);
		}
		else
		{
			lbgift.text = string.Empty;
		}
		step1.SetActive(value: true);
	}

	public void Sm_cliek_leka()
	{
		ShopType shopType = null;
		// Takes the first shop type whose ShopID is 5.
		for (int i = 0; i < GameConfig.ShopList.List.Count; i++)
		{
			if (GameConfig.ShopList.List[i].ShopID == 5)
			{
				shopType = GameConfig.ShopList.List[i];
				break;
			}
		}
		if (shopType != null)
		{
			// The loop leaves shopItemLedou at the last item. If there is no shop 5 or it has no
			// items, the field keeps its previous value, which is null at first.
			for (int j = 0; j < shopType.ItemList.Count; j++)
			{
				shopItemLedou = shopType.ItemList[j];
			}
		}
		UIManage.Self.GetFrm<UIFrmExchange>().ShowBuyItem(shopItemLedou, 2);
		Hide();
		UIManage.Self.Sm_clicl_ShowAll();
	}

	public void sm_close()
	{
		Hide();
		UIManage.Self.Sm_clicl_ShowAll();
	}
}
