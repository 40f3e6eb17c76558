/*
 * Shows a waiting screen. Show sets the message and starts an animation that Update advances, and
 * Hide stops it. Self returns the instance that first ran Start.
 */
using UnityEngine;
using static ConstString;
/**
 * 游戏开始界面
 */
public class UIFrmBegin : UIFrmBase
{
    private UILabel lbTip;

    [SerializeField]
    private Transform transIco;

    [SerializeField]
    private UILabel txtMsg;

    private bool bShow;

    private float psTime;
    private byte dotVal = 1;
    private int rotateVal = 360;
    private string txtVal = string.Empty;
    private float dtime = 0.1f; //每次点的间隔时间
    private bool isdaojishi;

    private static UIFrmBegin self = null;
    public static UIFrmBegin Self
    {
        get
        {
            return self;
        }
    }

    void Start()
    {
        if (self == null)
        {
            self = this;
        }
    }

    public void Show(string txt, float time = 3f, bool isdown = true)
    {
        txtVal = txt;
        txtMsg.text = txtVal;
        dotVal = 1;
        rotateVal = 360;
        psTime = 0;

        base.Show();
        bShow = true;

        if (time > 0)
        {
        }
    }

    void Update()
    {
        if (bShow)
        {

            psTime += Time.deltaTime;
            // Every 0.1 s the icon turns 30 degrees and 1 to 6 dots follow the text. rotateVal
            // goes 360, 330, ..., 30 and is reset to 360 when it reaches 0.
            if (psTime > dtime)
            {
                psTime = 0;

                transIco.localRotation = Quaternion.Euler(0, 0, rotateVal);
                txtMsg.text = txtVal + new string('.', dotVal);
                dotVal++;
                rotateVal -= 30;
                if (dotVal > 6)
                {
                    dotVal = 1;
                }
                if (rotateVal == 0)
                {
                    rotateVal = 360;
                }
            }
        }
    }

    public void Hide()
    {
        base.Hide();
        bShow = false;
        isdaojishi = false;
    }
}
