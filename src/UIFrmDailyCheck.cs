/*
 * Renders the monthly check-in calendar and reward tables, and sends the check-in request. SHow
 * fills the reward rules and per-day rewards from Room.sign, and the streak and total days from
 * Room.signin_reward[0]. It then locks the check-in button when the last signed day is today,
 * builds the day grid once and marks every signed day. Clike_qianDao asks for the prize and
 * redraws after a fixed one-second delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 每日签到界面脚本
/// </summary>
public class UIFrmDailyCheck : UIFrmBase
{
    /// <summary>
    /// 可领取的月份
    /// </summary>
    [SerializeField]
    private UILabel[] Rewardrules;

    /// <summary>
    /// 可领取的月份钱数
    /// </summary>
    [SerializeField]
    private UILabel[] RewardMoeny;

    /// <summary>
    /// 可领取的天数
    /// </summary>
    [SerializeField]
    private UILabel[] Rewardday;

    private List<GameObject> weekGame=new List<GameObject>();
    /// <summary>
    /// 日期
    /// </summary>
    [SerializeField]
    private UILabel years;

    [SerializeField]
    private UILabel LianQian;

    [SerializeField]
    private UILabel LeiQIan;

    [SerializeField]
    private Transform tranform;

    /// <summary>
    /// Computed once, when the component is created. DayOfWeek.ToString gives the English names
    /// that GetWeek matches. This value and the grid both follow the month in which the panel was
    /// first shown.
    /// </summary>
    private string dt = System.DateTime.Parse(System.DateTime.Now.Year + "/" + System.DateTime.Now.Month + "/1").DayOfWeek.ToString();

    [SerializeField]
    private UISprite[] LianQianbg;

    [SerializeField]
    private GameObject jiandao;
    public void SHow()
    {
        base.Show();

        for (int i = 0; i < Room.sign.rule.Length; i++)
        {

            Rewardrules[i].text = Room.sign.rule[i];
        }
        for (int i = 0; i < Room.sign.reward.Length; i++)
        {
            Rewardday[i].text = Room.sign.day[i]+"天";
            // rewardtype is 1-based, so "1" picks CoinName[0]. These loops need day and rewardtype
            // to be at least as long as reward, and each label array at least as long as its
            // source.
            RewardMoeny[i].text = Room.sign.reward[i]  + ConstString.CoinName[int.Parse(Room.sign.rewardtype[i]) - 1];
        }

        int conut = 0;
        LianQian.text = Room.signin_reward[0].continue_day + "天";
        LeiQIan.text = Room.signin_reward[0].month_day_len + "天";
       
        years.text = System.DateTime.Now.Year + "年" + System.DateTime.Now.Month + "月";

        if (Room.signin_reward[0].month_day != null)
        {
            // Compares today's day number, as text, with the last entry of month_day. For example,
            // today 15 and a last entry of "15" disables the button and shows button_04.
            if ((System.DateTime.Now.Day).ToString() == Room.signin_reward[0].month_day[Room.signin_reward[0].month_day.Length - 1])
            {
                jiandao.GetComponent<BoxCollider>().enabled = false;
                jiandao.transform.FindChild("animation/back/Background").GetComponent<UISprite>().spriteName = "button_04";
            }
            else
            {
                jiandao.GetComponent<BoxCollider>().enabled = true;
                jiandao.transform.FindChild("animation/back/Background").GetComponent<UISprite>().spriteName = "LoginPrize_btn_08";
            }
        }
        else
        {
            jiandao.GetComponent<BoxCollider>().enabled = true;
            jiandao.transform.FindChild("animation/back/Background").GetComponent<UISprite>().spriteName = "LoginPrize_btn_08";
        }
        for (int i = 0; i < LianQianbg.Length; i++)
        {

            // Lights continue_day - 1 backgrounds: continue_day 3 enables indexes 0 and 1.
            if (i + 1 < Room.signin_reward[0].continue_day)
            {
                LianQianbg[i].enabled = true;
            }
            else
            {
                LianQianbg[i].enabled = false;
            }

        }
        if (weekGame.Count == 0)
        {

            // The grid has six rows of seven columns, with Sunday in column 0, and row 0 skips the
            // columns before the 1st. If the 1st is a Wednesday, GetWeek gives 3 and day 1 lands
            // in column 3 at (-107, 70). Filling stops after the month's last day.
            for (int k = 0; k < 6; k++)
            {

                for (int l = 0; l < 7; l++)
                {

                    if (k == 0 && l < GetWeek(dt))
                    {
                        continue;
                    }

                    if (conut < System.DateTime.DaysInMonth(System.DateTime.Now.Year, System.DateTime.Now.Month))
                    {
                        conut++;
                        GameObject lbname = null;

                        lbname = Instantiate(Resources.Load("UIPrefabs/PayItems/lbname")) as GameObject;
                        lbname.transform.parent = tranform;
                        lbname.transform.localPosition = new Vector3(-272 + l * 55, (70 - k * 24.5f), 0);
                        lbname.transform.localScale = new Vector3(1, 1, 1);
                        //设置日期
                        lbname.transform.GetComponent<UILabel>().text = conut.ToString();
                        //当点击的时候需要的背景不可见
                        lbname.transform.FindChild("lbbg").GetComponent<UISprite>().enabled = false;

                        weekGame.Add(lbname);
                    }
                }
            }
        }

        // Clears every highlight before reapplying, so days marked in an earlier render don't stay
        // marked.
        for (int o = 0; o < weekGame.Count; o++)
        {

            weekGame[o].transform.FindChild("lbbg").GetComponent<UISprite>().enabled = false;
        }


        if (Room.signin_reward[0].month_day != null)
        {
            for (int o = 0; o < Room.signin_reward[0].month_day.Length; o++)
            {
                // month_day holds day numbers, so "15" marks weekGame[14].
                weekGame[int.Parse(Room.signin_reward[0].month_day[o]) - 1].transform.FindChild("lbbg").GetComponent<UISprite>().enabled = true;
            }
        }
        

    }

    /// <summary>
    /// Maps a day name to 0 for Sunday through 6 for Saturday. Any other string gives 0.
    /// </summary>
    protected int GetWeek(string dt)
    {
        int one = 0;
        switch (dt)
        {
            case "Monday":
                one = 1;
                break;
            case "Tuesday":
                one = 2;

                break;
            case "Wednesday":
                one = 3;
                break;
            case "Thursday":
                one = 4;
                break;
            case "Friday":
                one = 5;
                break;
            case "Saturday":
                one = 6;
                break;
            case "Sunday":
                one = 0;
                break;
        }
        return one;
    }

    public void sm_chongzhi_click()
    {
        UIManage.Self.GetFrm<UiFrmPay>().Show(0);
        UIManage.Self.GetFrm<UIFrmConvert>().Hide();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Clike_hide()
    {

        base.Hide();
        UIManage.Self.Sm_clicl_ShowAll();
    }

    public void Clike_qianDao()
    {
        UIManage.Self.AskPrize(4, (object)2);
        // The redraw is timed; nothing here ties it to the prize reply.
        StartCoroutine(awaitShow());
        
    }

    IEnumerator awaitShow()
    {
        yield return new WaitForSeconds(1.0f);
        SHow();
    }

}
