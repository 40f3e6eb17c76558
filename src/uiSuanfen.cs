/*
 * Holds a static Self reference and forwards hu results and score results to two child frames.
 * After a score result has been shown once, the result-less ShowSuanfen overload can show or hide
 * that frame again.
 */
using UnityEngine;

public class uiSuanfen : MonoBehaviour {

	[SerializeField]
	private uiHuPai huPaiFrm;
	[SerializeField]
	public uiFenFrm suanFenFrm;


    private bool haveSuanfenfrm = false;

	static uiSuanfen self = null;
	public static uiSuanfen Self
	{
		get
		{
			return self;
		}
	}

	void Start () 
	{
		// Later instances leave Self pointing at the first one.
		if(self == null)
		{
			self = this;
		}
	}

    private void FindTransform(Transform[] tmp)
    {
        string str = "";
        for (int i = 0; i < tmp.Length; ++i)
        {
            str = "user" + i;
            tmp[i] = gameObject.transform.FindChild(str).GetComponent<Transform>();
        }

    }

	public void ShowHupai(GameHuRet ret)
	{
		huPaiFrm.Show(ret);
	}

	//算分结束
	public void ShowSuanfen(SuanfenRet ret,bool vis)
	{
		if(vis)
		{
			suanFenFrm.Show(ret);
            haveSuanfenfrm = true;

		}
		else
		{
			suanFenFrm.Hide();
		}
	}


	public void ShowSuanfen(bool vis)
	{
		if (haveSuanfenfrm)
		{
			if (vis)
			{
				suanFenFrm.Show(null);
			}
			else
			{
				suanFenFrm.Hide();
			}
		}
	}

	public void hide()
	{
		suanFenFrm.Hide();
	}


}
