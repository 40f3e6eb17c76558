/*
 * Background frame. Init sizes the right texture to the base screen size and hides the top
 * background, and Show toggles the logo and health notice together.
 */
using UnityEngine;

//背景
public class UIFrmBG : UIFrmBase
{
	[SerializeField]
	private UISprite bgTexture;
	[SerializeField]
	private UITexture bgRight;
    [SerializeField]
    private UITexture logo;
    //健康游戏
    private GameObject lbNotice;
	protected override void Init()
	{
		base.Init();
		tranSelf.localPosition = Vector3.zero;
		tranSelf.localScale = new Vector3 (1, 1, 1);
		// The +20 and -20 cancel out, so the width ends up equal to normalScreenWidth.
		int tempW = normalScreenWidth + 20;
		this.bgRight.width = tempW-20;
		this.bgRight.height = normalScreenHeight;
		this.bgRight.width = (int)this.bgRight.width;
		this.bgRight.height = (int)this.bgRight.height;
		SHowBGTop(false);
        // lbNotice is only looked up here, so Show(bool) depends on Init having run.
        lbNotice = transform.Find("root/lbNotice").gameObject;
        lbNotice.GetComponent<UILabel>().text = GameString.cnString.healthNotice;
	}

    public void Show(bool showlg)
    {
        
        this.logo.gameObject.SetActive(showlg);
        lbNotice.gameObject.SetActive(showlg);
        base.Show();
    }
	public override void Show()
	{
        Show(false);
	}
	public void SHowBGTop( bool state)
	{
		bgTexture.gameObject.SetActive(state);
	}
}
