using UnityEngine;
using System.Collections;

public delegate void InitScreen(ScreenType stype);

public class UIPad : MonoBehaviour 
{
    /// <summary>
	/// 初始化屏幕效果需要的事件
	/// </summary>
    public static event InitScreen initScreenEvents;

	/// <summary>
	/// 当前所属比例
	/// </summary>
	public static ScreenType CurrPadScreen = ScreenType.Normal;

	/// <summary>
	/// 背景图片可见区域中点
 	/// </summary>
	public Transform UICenterRoot;

    /// <summary>
    /// 中间锚点显示内容时的位移
    /// </summary>
    public Transform UIPadAniPos;

    /// <summary>
    /// 网页显示完成后的位置
    /// </summary>
    public Transform FromWebAniPos;

    /// <summary>
    /// 网页位置2
    /// </summary>
    public Transform FromWebAniPos2;

    /// <summary>
    /// 切出网页的位置
    /// </summary>
    public Transform ToWebAniPos;

    /// <summary>
    /// 从PAD大战厅到其他界面
    /// </summary>
    public Transform FromPadAniPos;

    /// <summary>
    /// 从其他界面到PAD大战厅
    /// </summary>
    public Transform ToPadAniPos;

    /// <summary>
    /// 左上角
    /// </summary>
    public Transform TopLeft;

    /// <summary>
    /// 右上角
    /// </summary>
    public Transform TopRight;

    /// <summary>
    /// 左下角
    /// </summary>
    public Transform BottomLeft;

	void Awake ()
	{
		// Non-pad devices get a fixed 0.8 scale and never subscribe. Pads wait for the measured
		// ratio.
		if (GameSDK.IsPad())
		{
            initScreenEvents += UIPad_initScreenEvents;
		}
		else
		{
			this.UICenterRoot.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}
	}

    /// <summary>
    /// 初始化结束方法
    /// </summary>
    void UIPad_initScreenEvents(ScreenType stype)
    {
        switch (stype)
        {
            case ScreenType.Maybe_16x9:
            case ScreenType.Maybe_5x3:
            case ScreenType.Maybe_16x10:
            case ScreenType.Maybe_3x2:
                // Wider ratios show the centre at full size and enlarge the top-left corner to
                // 1.2.
                UICenterRoot.localScale = new Vector3(1f, 1f, 1f);
                TopLeft.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                TopRight.localScale = new Vector3(1f, 1f, 1f);
                BottomLeft.localScale = new Vector3(1f, 1f, 1f);
                break;
            case ScreenType.Maybe_4x3:
                UICenterRoot.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                TopLeft.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                TopRight.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                BottomLeft.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                break;
            default:
                break;
        }
    }

	// Use this for initialization
	void Start () 
	{
        this.StartCoroutine(this.laterInit());
	}

    /// <summary>
    /// 延迟后初始化
    /// </summary>
    IEnumerator laterInit()
    {
        // Waits one frame before checking the shared ratio.
        yield return 1;

        if (UIPad.CurrPadScreen == ScreenType.Normal)
        {
            // The first instance measures the ratio and raises the event for every subscribed pad
            // instance. Later instances only rescale themselves, and only on a pad.
            GetCurrPadScreen();
            if (UIPad.initScreenEvents != null)
            {
                UIPad.initScreenEvents(UIPad.CurrPadScreen);
            }
        }
        else if (GameSDK.IsPad())
        {
            UIPad_initScreenEvents(UIPad.CurrPadScreen);
        }
    }
	

	/// <summary>
	/// 查询当前设备类型
	/// </summary>
    private void GetCurrPadScreen()
	{
		// Width over height. For example, 1920x1080 gives 1.78, which is Maybe_16x9; 2560x1600
		// gives 1.6, which is Maybe_16x10; and 2048x1536 gives 1.33, which is Maybe_4x3. Portrait
		// screens fall below 1 and also get Maybe_4x3.
		float currScreenScale = (float)Screen.width / (float)Screen.height;
		if (currScreenScale > 1.72f)
		{
            UIPad.CurrPadScreen = ScreenType.Maybe_16x9;
		}
		else if (currScreenScale > 1.63f)
		{
            UIPad.CurrPadScreen = ScreenType.Maybe_5x3;
		}
		else if (currScreenScale > 1.55f)
		{
            UIPad.CurrPadScreen = ScreenType.Maybe_16x10;
		}
        else if (currScreenScale > 1.42f)
        {
            UIPad.CurrPadScreen = ScreenType.Maybe_3x2;
        }
        else
        {
            UIPad.CurrPadScreen = ScreenType.Maybe_4x3;
        }
	}
}
