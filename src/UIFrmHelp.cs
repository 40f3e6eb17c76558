/*
 * A two-tab help form: toggle 0 shows the rule text from GameConfig, and toggle 1 shows a feedback
 * form whose input is sent through GameWWW.GetSuggest. The remaining-characters label is refreshed
 * in two ways. A coroutine runs while a flag is set: On_clike_Over sets it and On_clike_Out clears
 * it. Update also refreshes the label whenever the input length changes.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Collections;

public class UIFrmHelp : UIFrmBase
{
    [SerializeField]
    private UILabel Tishi;
    [SerializeField]
    private UILabel TallTS;
    [SerializeField]
    private UILabel WeiTall;
    [SerializeField]
    private UILabel KefuTall;
    [SerializeField]
    private UILabel JianyiText;
    [SerializeField]
    private UIInput input;
    [SerializeField]
    private UILabel ZiuNum;
    [SerializeField]
    private UIToggle[] Toggle;
    [SerializeField]
    private GameObject[] Showhelp;
    [SerializeField]
    private UILabel lbContent;

    /// <summary>
    /// 如果听停，则计数是字符个数
    /// </summary>
    private bool isstate;
    /// <summary>
    /// The last length seen by Update; it starts at 50, so the first frame with a shorter input
    /// writes the counter.
    /// </summary>
    private int inputnum = 50;
    public void Show()
    {
        base.Show();

        // Show always resets to the rules tab.
        Toggle[0].value = true;
        Toggle[1].value = false;
        ToggleTypeOnClick();  
    }
    public void Close()
    {
        Hide();
        UIManage.Self.Sm_clicl_ShowAll();
    }
    public void Sm_clike_ok()
    {
        if (input.value.Length > 0)
        {
            GameWWW.GetSuggest(GameConfig.Suggest, input.value);
        }
        else
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.servicefeedback, 0);//3请先输入内容
        }
    }


    public void ToggleTypeOnClick()
    {
        // Only the tab whose toggle is on is drawn; with neither toggle on, nothing changes.
        for (int i = 0; i < Toggle.LongLength; i++)
        {
            if (Toggle[i].value)
            {
                if (i == 0)
                {
                    Showhelp[0].SetActive(true);
                    Showhelp[1].SetActive(false);
                    lbContent.text =GameConfig.GameRuleXmlConfig.RuleText;

                }
                else if (i == 1)
                {
                    Showhelp[0].SetActive(false);
                    Showhelp[1].SetActive(true);
                    Tishi.text = ConstString.Constring.serviceTiShi;//3、反馈：
                    TallTS.text = ConstString.Constring.servicephone;//3手机号：
                    WeiTall.text = ConstString.Constring.serviceWeChat;//3微信：
                    KefuTall.text = ConstString.Constring.servicetelephone;//3客服电话：
                    JianyiText.text = ConstString.Constring.serviceteleproduct;//3建议/问题：
                    ZiuNum.text = ConstString.Constring.serviceTishinum;//3还能输入50字
                    // Switching to the feedback tab clears any unsent text.
                    input.value = null;
                }
            }
        }
    }




    public void On_clike_Over()
    {
        isstate = true;
        StartCoroutine(Onupdate());
    }
    private IEnumerator Onupdate()
    {
        // Stops at the first check after On_clike_Out clears the flag; each pass waits for the
        // next physics step.
        while (isstate) {
            // Counts down from 50, e.g. 12 typed characters show 38.
            ZiuNum.text =string.Format(ConstString.Constring.serviceTishinum,50-input.value.Length );
            yield return new WaitForFixedUpdate();
        }
    }
    public void On_clike_Out()
    {
        isstate = false;
    }
    private void Update()
    {    
        if (inputnum != input.value.Length)
        {
            ZiuNum.text = string.Format(ConstString.Constring.serviceTishinum, 50 - input.value.Length);
            // Empty input does not update inputnum, so while the field stays empty the counter is
            // rewritten every frame.
            if (input.value.Length != 0)
            {
                inputnum = input.value.Length;
            }
        }
    }
}
