/*
 * Plays a gift effect: clones fly from transSend to a receiver, then a reaction and floating text
 * appear. Play maps an item id to a prefab slot, an effect slot, a frame-animation flag and a
 * clone count, hides everything and starts objArrNum. objArrNum spawns clones into goods and
 * tweens them, then starts laterani. After 0.7 s, laterani shows the effect slot and either hides
 * it a second later or steps a sprite sheet and continues in defense. defense may switch to slots
 * 16 or 17, which pass staged text to DefenseCheText.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;

public class uiUserEff : MonoBehaviour {

	[SerializeField]
	GameObject[] objArr;

	public Transform transRec;
	public Transform transSend;

	public UILabel piaofen;//飘分UILabel
	List<GameObject> goods = new List<GameObject>();//播放道具对象

	/// <summary>播放动画</summary>
	/// <param name="tRec">接收Transform</param>
	/// <param name="itemid">播放动画</param>
	/// <param name="meilFen">魅力与金币UILabel</param>
	/// <param name="cointype">11金币 9魅力 其他扣魅力</param>
	/// <param name="val">获得金币或者魅力</param>
	public void Play(Transform tRec, int itemid, UILabel meilFen, int cointype, int val, int DefenseChe)
	{
		int objArrItem = -1;
		int effid = 2;
		bool isframe = true;
		// Visible slots are cleared, but coroutines from an earlier Play keep running.
		Hide ();
		int ItemNum = 0;
		if (itemid == 103)
		{
			objArrItem = 0;
			effid = 2;
			isframe = false;
			ItemNum = val;
		}
		else if (itemid == 104)
		{
			objArrItem = 1;
			effid = 3;
			ItemNum = -val;
		}
		else if (itemid == 4)
		{
			//花
			objArrItem = 4;
			effid = 5;
			ItemNum = 1;
		}
		else if (itemid == 102)
		{
			//花
			objArrItem = 4;
			effid = 5;
			ItemNum = 1;
		}
		else if (itemid == 105)
		{
			//金蛋
			objArrItem = 9;
			effid = 12;
			// Clone counts scale down from val. For example, 105 with val 250 gives 2 clones, and
			// 107 with val -30 gives 3. A count of zero or less spawns no clones, but the later
			// stages still run.
			ItemNum = val / 100;
		}
		else if (itemid == 106)
		{
			//魅力卡
			objArrItem = 8;  
			effid = 13;
			ItemNum = val / 10;
		}
		else if (itemid == 107)
		{
			//臭鸡蛋
			objArrItem = 10;
			effid = 14; 
			ItemNum = -val / 10;
		}
		else if (itemid == 108)
		{
			//炸弹
			objArrItem = 11;
			effid = 15;
			ItemNum = -val / 100;
		}
		else if(itemid == 5)
		{
			//金币
			objArrItem = 0;
			effid = 2;
			isframe = false;
			ItemNum = 1;
		}
		else if(itemid == 6)
		{
			//魅力
			objArrItem = 1;
			effid = 3;
			ItemNum = 1;
		}
		// Unlisted ids leave the slot at -1, so nothing plays.
		if (objArrItem > -1)
		{
			StartCoroutine(objArrNum(objArrItem, effid, isframe, meilFen, cointype, tRec, ItemNum, val, DefenseChe));
		}
	}

	IEnumerator objArrNum(int objid, int effid, bool isframe, UILabel meilFen, int cointype, Transform tRec, int ItemNum, int val, int DefenseChe)
	{
		//赠送者有几个数量（发射）
		float tiem = 0; //赠送速度
		if (ItemNum == 1)
		{
			tiem = 0.3f;
			SoundHelper.Self.PlaySound("eMove");
		}
		else
		{
			SoundHelper.Self.PlaySound("eMove10");
		}
		// Clones are spaced 0.1 s apart whatever their count.
		tiem = 0.1f;
		int goodcount = 0;
		//先回收之前创建对象
		for (int i = 0; i < goods.Count; i++)
		{
			Destroy(goods[i]);
		}
		goods.Clear();

		for (int i = 0; i < ItemNum; i++)
		{
			//赠送次数
			GameObject objArr1Item = Instantiate(objArr[objid]) as GameObject;
			objArr1Item.transform.parent = transSend.transform;
			objArr1Item.SetActive(false);
			goods.Add(objArr1Item);
		}
		for (int i = 0; i < goods.Count; i++)
		{
			goods[i].SetActive(false);
			goods[i].transform.parent = transSend.transform;
			goods[i].transform.localPosition = new Vector3(0, 0, 0);
			// Each clone scales in over 0.1 s. After a 0.5 s delay it moves from transSend to tRec
			// over 0.5 s. The effect slot is placed on the receiver.
			objArr[effid].transform.position = tRec.position;
			goods[i].transform.localScale = new Vector3(0, 0, 0);
			TweenScale.Begin(goods[i], tiem, new Vector3(1, 1, 1));
			//位置播放
			TweenTransform twani = TweenTransform.Begin(goods[i], tiem + 0.4f, transSend, tRec);
			goods[i].SetActive(true);
			twani.delay = tiem + 0.4f;//位置播放结束后才延时播放
			yield return new WaitForSeconds(tiem);
		}

		// laterani starts once every clone has launched, ItemNum times 0.1 s in. meilFen is reset
		// to hidden, centered and opaque, so its later tweens start from the same state.
		StartCoroutine(laterani(objid, effid, isframe, meilFen, cointype, tRec, val, DefenseChe));
		if (meilFen != null)
		{
			meilFen.gameObject.SetActive(false);
			meilFen.transform.localPosition = Vector3.zero;
			meilFen.alpha = 1f;
		}
		// One second later all clones are destroyed, whether or not their tweens have finished.
		yield return new WaitForSeconds(1f);
		for (int i = 0; i < goods.Count; i++)
		{
			Destroy(goods[i]);
		}
		goods.Clear();
	}

	IEnumerator laterani(int obj, int eff, bool isframe, UILabel meilFen, int cointype, Transform tRec, int val, int DefenseChe)
	{
		yield return new WaitForSeconds(0.7f);
		objArr[eff].SetActive(true);

		// The floating score is shown here for non-frame effects and for types other than 9 and 11;
		// frame effects of those types show their text in defense.
		if (meilFen != null && (!isframe || (cointype != 9 && cointype != 11)))
		{
			meilFen.transform.FindChild("Sprite").gameObject.SetActive(true);
			meilFen.gameObject.SetActive(true);
			TweenAlpha.Begin(meilFen.gameObject, 1f, 0);
			TweenPosition.Begin(meilFen.gameObject, 1f, new Vector3(0, 40, 0));
		}
		// A non-frame effect stays up for one second, then Hide ends the whole effect.
		if (!isframe)
		{
			SoundHelper.Self.PlaySound("eFlower");
			yield return new WaitForSeconds(1f);
			Hide();
		}
		else
		{
			UITexture anitexture = objArr[eff].GetComponentInChildren<UITexture>();
			//帧动画播放
			int flame = 0;
			int H_row = 0;
			int column = 0;
			float x = 0, y = 0;
			float uitextuer_w = 0, uitextuer_h = 0;
			float X_jia = 0, Y_jia = 0;
			float SHowitem = 0;
			// Each case sets the sheet layout: start corner, frame size, step and frame count. For
			// eff 3, a 4 by 2 sheet gives 8 frames at 0.15 s each: the top row at y 0.5 left to
			// right, then the bottom row at y 0.
			if (eff == 3)
			{
				x = 0;
				y = 0.5f;
				uitextuer_w = 0.25f;
				uitextuer_h = 0.5f;
				X_jia = 0.25f;
				H_row = 8;
				column = 4;
				Y_jia = 0.5f;
				SHowitem = 0.15f;
				SoundHelper.Self.PlaySound("eEgg");
			}
			else if (eff == 12)
			{
				x = 0;
				y = 0.75f;
				uitextuer_w = 0.25f;
				uitextuer_h = 0.25f;
				H_row = 16;
				column = 4;
				X_jia = 0.25f;
				Y_jia = 0;
				SHowitem = 0.3f;
				SoundHelper.Self.PlaySound("eEjiez");
			}
			else if (eff == 15)
			{
				x = 0;
				y = 0.8f;
				uitextuer_w = 0.2f;
				uitextuer_h = 0.2f;
				H_row = 24;
				column = 5;
				X_jia = 0.2f;
				Y_jia = 0.2f;
				SHowitem = 0.2f;
				SoundHelper.Self.PlaySound("eEzhadan");
			}
			else if (eff == 13)
			{
				x = 0;
				y = 0.75f;
				uitextuer_w = 0.2f;
				uitextuer_h = 0.25f;
				H_row = 19;
				column = 5;
				X_jia = 0.2f;
				Y_jia = 0.25f;
				SHowitem = 0.3f;
				SoundHelper.Self.PlaySound("eEqiaokl");
			}
			else if (eff == 14)
			{
				x = 0;
				y = 0.5f;
				uitextuer_w = 0.25f;
				uitextuer_h = 0.5f;
				H_row = 8;
				column = 4;
				X_jia = 0.25f;
				Y_jia = 0.5f;
				SHowitem = 0.3f;
				SoundHelper.Self.PlaySound("eEtuox");
			}
			while (flame < H_row)
			{

				anitexture.uvRect = new Rect(x, y, uitextuer_w, uitextuer_h);
				flame++;
				// After every column-th frame, x returns to the left and y drops one row. y is
				// clamped at 0.
				if (flame > 0 && flame % column == 0)
				{
					y -= Y_jia;
					if (y < 0) y = 0;
					x = 0;
				}
				else
				{
					x += X_jia;
				}
				yield return new WaitForSeconds(SHowitem);
			}
			yield return new WaitForSeconds(0.3f);
			objArr[eff].SetActive(false);

			StartCoroutine(defense(obj, eff, isframe, meilFen, cointype, tRec,val, DefenseChe));
		}
	}

	IEnumerator defense(int obj, int eff, bool isframe, UILabel meilFen, int cointype, Transform tRec, int val, int DefenseChe)
	{
		// Effects 3, 14 and 15 switch to slot 16 for cointype 9 and to slot 17 for cointype 11.
		// Other effects keep their slot.
		if ((eff == 3 || eff == 14 || eff == 15) && cointype == 9)
		{
			eff = 16;
		}
		if ((eff == 3 || eff == 14 || eff == 15) && cointype == 11)
		{
			eff = 17;
		}
		//播放防御
		objArr[obj].SetActive(true);
		objArr[obj].transform.localPosition = Vector3.zero;
		objArr[obj].transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		objArr[eff].transform.position = tRec.position;
		TweenScale.Begin(objArr[obj], 0.3f, new Vector3(1, 1, 1));
		TweenTransform twani = TweenTransform.Begin(objArr[obj], 0.4f, transSend, tRec);
		twani.delay = 0.3f;
		objArr[obj].SetActive(false);
		objArr[eff].SetActive(true);
		if (meilFen != null)
		{
			if (eff == 16)
			{
				StartCoroutine(DefenseCheText(meilFen, val, DefenseChe, eff));
			}
			else if (eff == 17)
			{
				StartCoroutine(DefenseCheText(meilFen, val, DefenseChe, eff));
			}
			else
			{
				
				meilFen.transform.FindChild("Sprite").gameObject.SetActive(true);
				meilFen.gameObject.SetActive(true);
				TweenAlpha.Begin(meilFen.gameObject, 1f, 0);
				TweenPosition.Begin(meilFen.gameObject, 1f, new Vector3(0, 40, 0));
			}
		}

		{
			UITexture anitexture = objArr[eff].GetComponentInChildren<UITexture>();
			//帧动画播放
			int flame = 0;
			int H_row = 0;
			int column = 0;
			float x = 0, y = 0;
			float uitextuer_w = 0, uitextuer_h = 0;
			float X_jia = 0, Y_jia = 0;
			float SHowitem = 0;
			// The sheet here depends on cointype alone. Any other cointype leaves the frame count
			// at 0, so only the 0.3 s pause runs before Hide. cointype 11 walks a 5 by 5 sheet: 25
			// frames at 0.15 s, about 3.75 s.
			if (cointype == 9)
			{
				x = 0f;
				y = 0.75f;
				uitextuer_w = 0.25f;
				uitextuer_h = 0.25f;
				X_jia = 0.25f;
				H_row = 13;
				column = 4;
				Y_jia = 0.25f;
				SHowitem = 0.15f;
			}
			else if (cointype == 11)
			{
				x = 0f;
				y = 0.8f;
				uitextuer_w = 0.2f;
				uitextuer_h = 0.2f;
				X_jia = 0.2f;
				H_row = 25;
				column = 5;
				Y_jia = 0.2f;
				SHowitem = 0.15f;
			}

			while (flame < H_row)
			{
				anitexture.uvRect = new Rect(x, y, uitextuer_w, uitextuer_h);
				flame++;
				if (flame > 0 && flame % column == 0)
				{
					y -= Y_jia;
					if (y < 0) y = 0;
					x = 0;
				}
				else
				{
					x += X_jia;
				}
				yield return new WaitForSeconds(SHowitem);
			}
			yield return new WaitForSeconds(0.3f);
		}
		Hide();
	}


	public void Hide()
	{
		foreach (GameObject item in objArr)
		{
			item.SetActive(false);
		}
		// Play calls Hide every time, so piaofen must be assigned.
		piaofen.gameObject.SetActive(false);
	}

	IEnumerator DefenseCheText(UILabel meilFen, int val, int DefenseChe ,int eff)
	{
		// Each message fades while rising 40 units over 0.5 s. The label is then reset before the
		// next message.
		meilFen.transform.FindChild("Sprite").gameObject.SetActive(false);
		meilFen.text = string.Format("防御成功");
		meilFen.gameObject.SetActive(true);
		TweenAlpha.Begin(meilFen.gameObject, 0.5f, 0);
		TweenPosition.Begin(meilFen.gameObject, 0.5f, new Vector3(0, 40, 0));
		yield return new WaitForSeconds(0.5f);
		meilFen.gameObject.SetActive(false);
		meilFen.transform.localPosition = Vector3.zero;
		meilFen.alpha = 1f;
		// val is shown negated: val -50 shows 50.
		meilFen.text = string.Format("防御值-{0}", -val);
		meilFen.gameObject.SetActive(true);
		TweenAlpha.Begin(meilFen.gameObject, 0.5f, 0);
		TweenPosition.Begin(meilFen.gameObject, 0.5f, new Vector3(0, 40, 0));
		yield return new WaitForSeconds(0.5f);
		meilFen.gameObject.SetActive(false);
		meilFen.transform.localPosition = Vector3.zero;
		meilFen.alpha = 1f;
		// Slot 17 alone adds two more messages. With val -50 and DefenseChe 20, the last one shows
		// 70.
		if (eff == 17)
		{
			meilFen.text = string.Format("车辆已炸毁");
			meilFen.gameObject.SetActive(true);
			TweenAlpha.Begin(meilFen.gameObject, 0.5f, 0);
			TweenPosition.Begin(meilFen.gameObject, 0.5f, new Vector3(0, 40, 0));
			yield return new WaitForSeconds(0.5f);
			meilFen.gameObject.SetActive(false);
			meilFen.transform.localPosition = Vector3.zero;
			meilFen.alpha = 1f;
			meilFen.text = string.Format("魅力-{0}", ((-val)+ DefenseChe));
			meilFen.gameObject.SetActive(true);
			TweenAlpha.Begin(meilFen.gameObject, 0.5f, 0);
			TweenPosition.Begin(meilFen.gameObject, 0.5f, new Vector3(0, 40, 0));
		}
	}

}
