/*
 * Shows the result of a lucky-card draw. A single result fills one summary panel. Several results
 * go to a coroutine that reveals one row every 0.6 seconds while the buttons stay hidden. Update
 * shows the buttons again once the item transform rises above y=200. The continue button repeats
 * the same kind of draw on UIFrmluckycard, chosen by its typeID and typeCount. Both showing the
 * form and continuing request a balance refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIFrmrecordJV : UIFrmBase {

	[SerializeField]
	private UILabel tishi;
	[SerializeField]
	private GameObject[] gameobject;
	[SerializeField]
	private UILabel yiLabeltext;
	[SerializeField]
	private GameObject Yigameobecj;
	[SerializeField]
	private UILabel yiMoney;
	[SerializeField]
	private GameObject BtnOk;
	[SerializeField]
	private GameObject BtnClose;
	[SerializeField]
	private Transform item;
	[SerializeField]
	private UIScrollView itmeview;

	void Start(){
		
	}

	public void SHow(GetLucky_card_json Item){
		this.Show();
		itmeview.UpdatePosition ();
		// A typeCount of 0 means a single draw, so the button offers one more flip. Any other
		// value offers ten.
		if (UIManage.Self.GetFrm<UIFrmluckycard> ().typeCount == 0) {
			BtnOk.transform.FindChild ("Label").GetComponent<UILabel> ().text = "再翻一次";
		} else {
			BtnOk.transform.FindChild ("Label").GetComponent<UILabel> ().text = "再翻十次";
		}

		this.gameObject.transform.localScale = new Vector3 (1, 1, 1);
		TweenScale.Begin (this.gameObject, 5f, new Vector3 (1,1,1));

		// With several results both buttons stay off until Update finds the item above y=200. A
		// count of zero shows nothing new.
		if (Item.data.Count > 1) {
			BtnOk.SetActive(false);
			BtnClose.SetActive(false);
			for (int i = 0; i < gameobject.Length; i++) {
				gameobject[i].SetActive(false);
			}
			StartCoroutine(recordJVShitime(Item));
		} else if(Item.data.Count == 1){
			for (int i = 0; i < gameobject.Length; i++) {
				gameobject[i].SetActive(false);
			}
			Yigameobecj.SetActive(true);
			tishi.text = ConstString.Constring.recordJVName;
			// The id is 1-based text, so "3" selects Katype[2].
			yiLabeltext.text = string.Format(ConstString.Constring.recordJVYIName,Item.data[0].gailv,ConstString.Constring.Katype[int.Parse(Item.data[0].id)-1]);
			yiMoney.text = string.Format(ConstString.Constring.recordJVYIMoeny,Item.data[0].jb);
			BtnOk.SetActive(true);
			BtnClose.SetActive(true);
			itmeview.UpdatePosition();
		}

		GameWWW.Lucky_card (2, 2, 0);							//刷新翻牌余额

	}

	IEnumerator recordJVShitime(GetLucky_card_json Item)
	{
		tishi.text = ConstString.Constring.recordJVShiName;
		Yigameobecj.SetActive(false);
		int i=0;
		// Each result needs its own slot in gameobject, so the data count must not exceed
		// gameobject.Length.
		while (i < Item.data.Count) {
			gameobject[i].transform.FindChild("Label").GetComponent<UILabel>().text = string.Format(ConstString.Constring.recordJVTishi,
			                                                                                        Item.data[i].gailv,ConstString.Constring.Katype[int.Parse(Item.data[i].id)-1],Item.data[i].jb);
			gameobject[i].SetActive(true);
			itmeview.UpdatePosition();
			// Ten results take about six seconds to reveal.
			yield return new WaitForSeconds(.6f);
			i++;
		}

	}

	/// <summary> 关闭 </summary>
	public void Hide()
	{
		base.Hide();
	}

	/// <summary> 继续按钮 </summary>
	public void Sm_Click_Jixu(){
		UIFrmluckycard uiFrmluckycard = UIManage.Self.GetFrm<UIFrmluckycard> ();

		// A typeID other than 1, 2 or 3 starts no draw, but the balance refresh below still runs.
		switch (uiFrmluckycard.typeID) {
		case 1:
			if(uiFrmluckycard.typeCount==0)
			{	uiFrmluckycard.Sm_clike_ledouYiH();
			}else{
				uiFrmluckycard.Sm_clike_ledouShiH();
			}
			break;
		case 2:
			if(uiFrmluckycard.typeCount==0)
			{
				uiFrmluckycard.Sm_clike_ledouyiy();
			}else{
				uiFrmluckycard. Sm_clike_ledouShiy();
			}		
			break;
		case 3:
			if(uiFrmluckycard.typeCount==0)
			{
				uiFrmluckycard.Sm_clike_ledouyij();
			}else{
				uiFrmluckycard.Sm_clike_ledouShij();
			}	
			break;
		}

		GameWWW.Lucky_card (2, 2, 0);							//刷新翻牌余额
	}

	void Update(){
		if (item.localPosition.y > 200) {
			BtnOk.SetActive(true);
			BtnClose.SetActive(true);
		}

	}
}
