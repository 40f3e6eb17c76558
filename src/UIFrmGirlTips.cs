using System;
using UnityEngine;

/// <summary>
/// 美女提示
/// </summary>
public class UIFrmGirlTips : UIFrmBase
{

    /// <summary>
    /// Shows a character prompt with a message, one of several faces and zero, one or two buttons,
    /// and reports the choice through the OnOperRet event. ShowState can set a flag before OK is
    /// pressed; when that flag is 1, OK also starts the match timer on UIFrmGameInfo and then
    /// resets the flag.
    /// </summary>
    [SerializeField]
    private GameObject girlobj;

    [SerializeField]
    private GameObject[] faceArr;

    [SerializeField]
    private UISprite[] bgArr;

    [SerializeField]
    private GameObject btnOK;

    [SerializeField]
    private GameObject btnNo;

    [SerializeField]
    private UILabel lbMsg;

    [SerializeField]
    private GameObject[] bg;

    public event UIFrmOperRet OnOperRet;
    //比赛准备时 状态判断
    private int State = -1;
    protected override void Init()
    {
        foreach (var v in bgArr) {
            v.width = UIFrmBase.normalScreenWidth + 10;
        }
        // Places the character 110 units in from the left edge; with a 1280-wide reference screen,
        // x is 110 - 640 = -530.
        girlobj.transform.localPosition = new Vector3(110 - UIFrmBase.normalScreenWidth / 2, -170, 0);
        bg[0].transform.localScale = new Vector3(1, 1, 1);
        bg[1].transform.localScale = new Vector3(1, 1, 1);
        base.Init();
    }

    /// <param name="btn">0不显示按鈕 1显示好的按鈕 2显示是否按鈕</param>
    public void Show(int happy, string msg,int btn = 1)
    {
        // An empty or whitespace-only message returns early, so the form stays hidden and the
        // buttons are left unchanged.
        if (msg == null || msg.Trim().Equals(string.Empty)) {
           return;
        }
        if (btn == 0) {
            btnOK.SetActive(false);
            btnNo.SetActive(false);
        } else if (btn == 1) {
            btnOK.SetActive(true);
            btnOK.transform.localPosition = new Vector3(200, -200, 0);
            btnNo.SetActive(false);
        } else {
            btnOK.SetActive(true);
            btnOK.transform.localPosition = new Vector3(90, -200, 0);
            btnNo.SetActive(true);
        }
        girlobj.SetActive(true);
        lbMsg.text = msg;
        faceArr[0].SetActive(false);
        faceArr[1].SetActive(false);
        faceArr[2].SetActive(false);
        faceArr[3].SetActive(false);
        // happy selects the face. All four are hidden first so that only one shows, and happy must
        // be a valid index into faceArr.
        faceArr[happy].SetActive(true);
        base.Show();
    }
    //比赛准备时 状态判断
    public void ShowState(int happy)
    {
        State = happy;

    }

    public void sm_ok_click()
    {
        Hide();
        if (State == 1) { 
            UIFrmGameInfo.Self.MatchTIme();
            State = -1;
        }
        // Handlers are cleared after firing, so callers must subscribe again for each prompt; OK
        // passes 0 and No passes 1.
        if (OnOperRet != null) {
            OnOperRet(0);
            OnOperRet = null;
        }
    }
    public void sm_no_click()
    {
        Hide();

        if (OnOperRet != null) {
            OnOperRet(1);
            OnOperRet = null;
        }
    }
}
