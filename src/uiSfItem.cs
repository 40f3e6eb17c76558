/*
 * Fills one player's row of a score summary and animates that player's final score. Awake caches
 * the two labels and divider of each detail row in objItem, so it must run before ShowItem. Init
 * resets the row for one player index of a SuanfenRet: it hides every detail row and flag and
 * picks the winner or non-winner gradient from WinnerIndex. The Show methods then reveal single
 * rows, flags and texts. ShowDefen(long) passes the score to the numberAni coroutine, which rolls
 * the digits into place from rightmost to leftmost.
 */
using UnityEngine;
using System.Collections;

public class uiSfItem : MonoBehaviour {
	[SerializeField]
	private UILabel lbNick;
	[SerializeField]
	private UILabel lbChumen;
	[SerializeField]
	private UILabel lbHufen;
	[SerializeField]
	private GameObject flgBaohu;//保胡
    [SerializeField]
    private UISprite flgFengding;//封顶
	[SerializeField]
	private GameObject[] objItem;
	[SerializeField]
	private UILabel txtDefen;
	[SerializeField]
	private UISprite imgDafei;
	[SerializeField]
	private UILabel flagDafei;
	[SerializeField]
	private UILabel flagZhuang;
	[SerializeField]
	private UILabel lbJiabei;
	[SerializeField]
	private UILabel lbLazi;
	[SerializeField]
	private UILabel lbZhuang;
	[SerializeField]
	private UILabel lbMaima;

	/// <summary>
	/// Row i holds the two labels of objItem[i]. Together with lines, this fixes the row count at
	/// 10, so objItem may have at most ten entries.
	/// </summary>
	private UILabel[,] itemArr = new UILabel[10,2];

	private GameObject[] lines = new GameObject[10];

	void Awake()
	{
		Transform tmp = null;
		for(int i=0,max = objItem.Length;i<max;i++)
		{
			tmp = objItem[i].transform;
			itemArr[i,0] = tmp.FindChild("txt00").GetComponent<UILabel>();
			itemArr[i,1] = tmp.FindChild("txt01").GetComponent<UILabel>();
			lines[i] = tmp.FindChild("line").gameObject;
		}
	}

	public void Init(SuanfenRet ret, int index)
	{
		lbNick.text = ret.userNames[index];
		foreach(var item in objItem)
		{
			item.SetActive(false);
		}
		txtDefen.text = string.Empty;
		flagDafei.gameObject.SetActive(false);
		lbLazi.gameObject.SetActive(false);
		lbZhuang.gameObject.SetActive(false);
		flgBaohu.SetActive(false);
        flgFengding.enabled = false;
		lbChumen.text = string.Empty;
		lbHufen.text = string.Empty;

		Color tmp0;
		Color tmp1;
		Color tmp2;

		// Winners are found by casting the index to byte. The three chosen colors become the body
		// color, gradient top and gradient bottom of the name, hu-score and score labels.
		if(!ret.WinnerIndex.Contains((byte)index))
		{
			tmp0 = new Color32(255,255,255,255);
			tmp1 = new Color32(255,255,255,255);
			tmp2 = new Color32(0,69,163,255);
		}
		else
		{
			tmp0 = new Color32(255,255,255,255);
			tmp1 = new Color32(255,254,154,255);
			tmp2 = new Color32(255,111,000,255);
		}
		lbHufen.color = tmp1;
		lbHufen.gradientTop = tmp0;
		lbHufen.gradientBottom = tmp2;
		lbHufen.applyGradient = true;
		
		lbNick.color = tmp1;
		lbNick.gradientTop = tmp0;
		lbNick.gradientBottom = tmp2;
		lbNick.applyGradient = true;

		txtDefen.color = tmp1;
		txtDefen.gradientTop = tmp0;
		txtDefen.gradientBottom = tmp2;
		txtDefen.applyGradient = true;
	}

	public void ShowItem(string txt, string fen, int line, bool isWin)
	{
		// line indexes the rows cached in Awake, so it must be below objItem's length and 10. The
		// row's colors follow isWin, not the winner status checked in Init.
		objItem[line].SetActive(true);

		Color tmp0;
		Color tmp1;
		Color tmp2;
		if(!isWin)
		{
			tmp0 = new Color32(255,255,255,255);
			tmp1 = new Color32(255,255,255,255);
			tmp2 = new Color32(0,69,163,255);
		}
		else
		{
			tmp0 = new Color32(255,255,255,255);
			tmp1 = new Color32(255,254,154,255);
			tmp2 = new Color32(255,111,000,255);
		}

		itemArr[line,0].text = txt;
		if(isWin)
		{
			itemArr[line,1].text = fen;
		}
		else
		{
			itemArr[line,1].text = fen;
		}
		
		itemArr[line,0].color = tmp1;
		itemArr[line,0].gradientTop = tmp0;
		itemArr[line,0].gradientBottom = tmp2;
		itemArr[line,0].applyGradient = true;
		itemArr[line,1].color = tmp1;
		itemArr[line,1].gradientTop = tmp0;
		itemArr[line,1].gradientBottom = tmp2;
		itemArr[line,1].applyGradient = true;
	}
	
	public void ShowJiabei(int val)
	{
	}

	public void ShowLazi()
	{
		lbLazi.gameObject.SetActive(true);
	}

	public void ShowMaima(int val)
	{
		// Any positive count shows the hit text with the count. Zero or a negative count shows the
		// miss text. The label is made visible in both cases.
		if(val > 0)
		{
			lbMaima.text = "买码 中" + val.ToString();
			lbMaima.gameObject.SetActive(true);
		}
		else
		{
			lbMaima.text = "买码 未中";
			lbMaima.gameObject.SetActive(true);
		}
	}

	public void ShowZhuang()
	{
		lbZhuang.gameObject.SetActive(true);
	}

	public void ShowBaohu()
	{
		flgBaohu.SetActive(true);
	}

    public void ShowFengding(int index)
    {
        flgFengding.enabled = true;
        flgFengding.spriteName = "fengd" + index;
        // Index 4 gets an 80 by 80 square; every other index gets an 80 by 40 strip.
        if (index == 4)
        {
            flgFengding.width = 80;
            flgFengding.height = 80;
        }
        else
        {
            flgFengding.width = 80;
            flgFengding.height = 40;
        }
    }

	public void ShowDafei()
	{
		flagDafei.gameObject.SetActive(true);
	}

	public void ShowChumen(string txt)
	{
		lbChumen.text = txt;
	}

	public void ShowPaixinfen(string txt)
	{
		lbHufen.text = txt;
	}

	public void ShowDefen(string defen)
	{
		txtDefen.text = defen;
	}



	public void ShowDefen(long defen)
	{
		string flg = "+";
		if(defen < 0)
		{
			flg = "-";
		}

		// Unity cannot start a coroutine on an inactive object. If the parent is hidden, the score
		// label keeps its current text.
		if(gameObject.transform.parent.gameObject.activeSelf)
			StartCoroutine(numberAni(txtDefen,0, (long)Mathf.Abs((float)defen), flg, 1f));
	}

	IEnumerator numberAni(UILabel lable,long num1,long num2,string flg,float time)
	{
		long endNum = num2;

		string lable_bstr = flg;
		float maxNumTime = 0.4f;//最大数字的速度翻时间
		bool bPlayer = false;


		string str1 = num1.ToString();
		string str2 = num2.ToString();

		int len1 = str1.Length;
		int len2 = str2.Length;

		string tmpstr = string.Empty;
		int len0 ;
		// Both numbers are left-padded with zeros to the same width so digits pair by position.
		// For 0 and 345, str1 becomes 000, len0 is 3 and each digit gets a third of time.
		if(len1 > len2)
		{
			len0 = len1;
			for(int i = 0; i < len0 - len2; ++i)
			{
				tmpstr += "0";
			}
			str2 = tmpstr + str2;
		}
		else
		{
			len0 = len2;
			for(int i = 0; i < len0 - len1; ++i)
			{
				tmpstr += "0";
			}
			str1 = tmpstr + str1;
		}

		if(len0 > 0)
		{
			time /= len0;
		}
		else
		{
			time = 0.3f;
		}

		int[] bEachNum = new int[len0];
		int[] eEachNum = new int[len0];

		for(int i = 0; i < len0; ++ i)
		{
			bEachNum[i] = int.Parse(str1[i].ToString());
		}

		for(int i = 0; i < len0; ++ i)
		{
			eEachNum[i] = int.Parse(str2[i].ToString());
		}

		int currlen = len0 -1;

		// Equal nonzero ends never update the label. Two zeros still animate, so a zero score is
		// drawn.
		if(num1 != num2 || (num1 == num2 && num2 == 0))
		{
			bPlayer = true;
		}

		float passTime = 0f;
		float smoothval = 0f;
		float midTime = Time.time;
		while(passTime < time)
		{
			passTime = Time.time - midTime;
			if(bPlayer)
			{
				string numStr = string.Empty;
				smoothval = passTime / time;
				if(passTime < time)
				{
					// The current digit sweeps from its start to its target plus 20, so it spins
					// over two turns and wraps with modulo 10; 0 shows as 1 while spinning. For
					// start 0 and target 5, halfway gives Lerp 12.5, cast to 12, shown as 2.
					int now = (int)Mathf.Lerp(bEachNum[currlen],eEachNum[currlen] + 20,smoothval);
					now %= 10;
					if(now == 0)
					{
						now = 1;
					}

					int tmpnum = bEachNum[currlen];
					bEachNum[currlen] = now;
					foreach(var item in bEachNum)
					{
						numStr += item;
					}

					bEachNum[currlen] = tmpnum;
				}
				else
				{

					// When a digit's slot ends, the digit is fixed at its target and the next
					// digit to the left starts with a fresh timer. The leftmost digit gets 0.4 s
					// instead of the per-digit share.
					bEachNum[currlen] = eEachNum[currlen];
					currlen --;

					if(currlen <= -1)
					{
						// passTime is not reset here, so the while loop ends after this frame.
						numStr = endNum.ToString();
						bPlayer = false;
					}
					else
					{
						 passTime = 0f;
						 midTime = Time.time;
						foreach(var item in bEachNum)
						{
							numStr += item;
						}
					}

					if(currlen == 0)
					{
						time = maxNumTime;
					}
				}
				// Parsing drops the padding zeros, so 000 to 345 shows 5, then 45, then 345 as the
				// digits settle.
				long showNum = long.Parse(numStr);
				lable.text = lable_bstr + showNum;
			}

			// A yield value that is not a wait instruction resumes the coroutine on the next
			// frame.
			yield return 2;
		}
		yield return 2;
		yield break;
	}
}
