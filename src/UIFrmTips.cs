/*
 * Loading overlay whose Show sets the text and position and turns on a spinner with growing dots,
 * which Update advances every 0.1 s. A positive time starts laterHide, which hides after that many
 * seconds; in countdown mode it also adds the seconds left to the text. A separate ShowTip/HideTip
 * pair sets lbTip by tip type and switches the whole GameObject. Self is set by the first instance
 * whose Start runs.
 */
using UnityEngine;
using System.Collections;

public class UIFrmTips : UIFrmBase
{
    [SerializeField]
    UILabel lbTip;
    [SerializeField]
    Transform transIco;
    [SerializeField]
    UILabel txtMsg;
    [SerializeField]
    BoxCollider box;
    [SerializeField]
    Transform rootPos;
    bool bShow;
    float psTime;
    float dtime = 0.1f;
    byte dotVal = 1;
    int rotateVal = 360;
    string txtVal = string.Empty;
    bool isdaojishi=false;
    string strDaojishi=string.Empty;
    private static UIFrmTips self = null;
    public static UIFrmTips Self
    {
        get { return self; }
    }
    /// <summary>
    /// isdown moves the content 50 units down. A time of 0 or less shows the overlay with no
    /// auto-hide. A positive time first stops any running laterHide, so only the latest timer
    /// counts; the string form of StopCoroutine matches the string form of StartCoroutine used
    /// here.
    /// </summary>
    public void Show(string txt, float time, bool isdown)
    {

        if (isdown)
        {
            rootPos.localPosition = new Vector3(0, -50, 0);
        }
        else
        {
            rootPos.localPosition = Vector3.zero;
        }
        txtVal = txt;
        txtMsg.text = txtVal;
        dotVal = 1;
        rotateVal = 360;
        psTime = 0;
        base.Show();
        bShow = true;
        if (time > 0)
        {
            StopCoroutine("laterHide");
            StartCoroutine("laterHide", time);
        }
    }
    public void Show(string txt, float time)
    {

        Show(txt, time, false);
    }
    public void Show(string txt)
    {
        Show(txt, -1, false);
    }
    /// <summary>
    /// laterHide runs up to its first wait inside the inner Show, before these fields are set, so
    /// its first pass uses their earlier values. With time 3, the countdown suffix then reads 2 and
    /// then 1.
    /// </summary>
    public void Show(string txt, float time,bool isdown,bool isDaojishi)
    {

        Show(txt, time, isdown);
        isdaojishi = isDaojishi;
        strDaojishi = txt;
    }
    /// <summary>
    /// The seconds left are wrapped in an NGUI colour tag. Update adds the dots to txtVal, so the
    /// tag is shown as colour, not as text.
    /// </summary>
    IEnumerator laterHide(float time)
    {
        float timeClose = time;
        while (time > 0)
        {
            if (isdaojishi)
            {
                txtVal = strDaojishi + "  [ffff00]" + time.ToString() + "[-]";
            }
            
            yield return new WaitForSeconds(1);
            time--;
            
        }
        // A timer of exactly 300 seconds also sends the player back through uiMainOper before
        // hiding.
        if (timeClose == 300)
        {
            uiMainOper.Self.sm_back_click();
        }
        Hide();
    }
    protected override void Init()
    {
        base.Init();
        // The collider is made 10 units larger than the normal screen size in each direction.
        box.size = new Vector3(normalScreenWidth + 10, normalScreenHeight + 10, 0);
    }
    void Start()
    {
        if (self == null)
        {
            self = this;
        }
        Init();
    }
    /// <summary>
    /// Each tick after 0.1 s sets the icon angle and then lowers it by 30. The angles go 360, 330,
    /// … 30, and the reset at 0 gives 12 steps a turn. The dot count cycles 1 to 6.
    /// </summary>
    void Update()
    {

        if (bShow)
        {
            psTime += Time.deltaTime;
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
    /// <summary>
    /// Clearing the countdown fields stops a later plain Show from showing a countdown suffix.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        bShow = false;
        isdaojishi = false;
        strDaojishi = string.Empty;
    }



    /// <summary>
    /// The first three types form one else-if chain and ExitDesk is checked on its own. An unknown
    /// type keeps the previous lbTip text. This path switches the GameObject directly rather than
    /// through base.Show.
    /// </summary>
    public void ShowTip(int type, float time)
    {
        Debug.LogError(string.Format("ShowTip, type = {0}, time = {1}", type, time));

        gameObject.SetActive(true);
        if (type == (int)TipState.WaitOBReady)
        {
            lbTip.text = GameString.cnString.Tp_paidui;
        }

        else if (type == (int)TipState.WaitCConfirm)
        {
            lbTip.text = GameString.cnString.Tp_likai;
        }


        else if (type == (int)TipState.WaitConfirm)
        {
            lbTip.text = GameString.cnString.Tp_wait;
        }
        if (type == (int)TipState.ExitDesk)
        {
            lbTip.text = GameString.cnString.gametip_exitDesk;
        }
        if (time > 0)
        {
            StartCoroutine(Hide(time));
        }
    }
    IEnumerator Hide(float tm)
    {
        yield return new WaitForSeconds(tm);
        HideTip();
    }
    /// <summary>
    /// Turns off the GameObject only; bShow and the countdown fields keep their values.
    /// </summary>
    public void HideTip()
    {
        gameObject.SetActive(false);
    }
}
