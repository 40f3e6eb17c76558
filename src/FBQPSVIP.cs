/*
 * Drives a panel of sub-pages that collects a name, phone, address and message for a VIP club
 * application, and packs them with data from the player at Desk.Players[0] into an FBHDItem. show
 * selects one page of Ps by index, with index 3 closing the panel; page 1 resets the four inputs
 * and their prompts, and sm_p0Confirm opens that page. btnsendSms checks each field in turn and
 * stops at the first failure with a tip. It then checks the coin balance before building the
 * record.
 */
using System;
using UnityEngine;
using static ConstString;

public class FBQPSVIP : MonoBehaviour
{
    [SerializeField]
    UIInput inputName;

    [SerializeField]
    UIInput inputphone;

    [SerializeField]
    UIInput inputdizhi;

    [SerializeField]
    UIInput inputSend;

    [SerializeField]
    GameObject[] Ps;

    //发布活动跳转
    public void show(int idx)
    {
        // Index 3 acts as a close request: the panel hides and no page is touched.
        if (idx == 3)
        {
            this.close();
            return;
        }
        gameObject.SetActive(true);
        // Every page is hidden before the chosen one is shown, so only that page stays active; idx
        // must lie in 0..Ps.Length-1 or the indexer throws.
        foreach (var p in Ps)
        {
            p.SetActive(false);
        }
        Ps[idx].SetActive(true);
        // Page 1 is the form: its labels get their prompt strings and its values are emptied, so a
        // reopened form starts blank.
        if (idx == 1)
        {
            inputName.label.text = Constring.strShuruQPSName;
            inputphone.label.text = Constring.strShuruPhone;
            inputdizhi.label.text = Constring.strShuruAddr;
            inputSend.label.text = Constring.strLbsActivity;

            inputName.value = string.Empty;
            inputphone.value = string.Empty;
            inputdizhi.value = string.Empty;
            inputSend.value = string.Empty;
        }
    }
    public void close()
    {
        gameObject.SetActive(false);
    }
    //显示申请VIP俱乐部页面
    public void sm_p0Confirm()
    {

        show(1);
    }
    //申请投稿
    public void btnsendSms()
    {
        if (inputName.value == string.Empty)
        {
            UIManage.Self.ShowAllSuccesTips(Constring.strShuruQPSName, 3);
            inputName.label.text = Constring.strShuruQPSName;
            return;
        }
        // The phone must have at least 11 characters and must then parse as a long. For example,
        // "1381234567" (10 characters) fails here, and "13812345678a" passes the length check but
        // fails the parse below.
        if (inputphone.value == string.Empty || inputphone.value.Length < 11)
        {
            UIManage.Self.ShowAllSuccesTips(Constring.strShuruPhone, 3);
            inputphone.label.text = Constring.strShuruPhone;
            return;
        }
        try
        {
            long.Parse(inputphone.value);
        }
        catch (Exception)
        {
            UIManage.Self.ShowAllSuccesTips(Constring.strShuruPhone, 3);
            inputphone.label.text = Constring.strShuruPhone;
            return;
        }
        if (inputdizhi.value == string.Empty)
        {
            UIManage.Self.ShowAllSuccesTips(Constring.strShuruAddr, 3);
            inputdizhi.label.text = Constring.strShuruAddr;
            return;
        }
        if (inputSend.value == string.Empty)
        {
            inputSend.label.text = Constring.strLbsActivity;
            UIManage.Self.ShowAllSuccesTips(Constring.strLbsActivity, 3);
            return;
        }
        // Submitting needs at least 1000000 of m_Coin0; the tip joins CoinName[0] with the
        // shortage text.
        if (Desk.Players[0].m_Coin0 < 1000000)
        {
            UIManage.Self.ShowAllSuccesTips(ConstString.CoinName[0] + Constring.strBuZu, 5);
            return;
        }
       
        FBHDItem mySend = new FBHDItem();
        mySend.HDType = 1;
        mySend.Name = inputName.value.Trim();
        mySend.Phone = inputphone.value.Trim();
        mySend.Address = inputdizhi.value.Trim();
        Player playinfo = Desk.Players[0];
        int mL = 0;
        // mL stays 0 when the player has no VipInfo.
        if (playinfo.VipInfo != null)
        {
            mL = playinfo.VipInfo.VipLevel;
        }
        string newhead = playinfo.Newhead;
        // An empty Newhead is written as the literal "null", which HDTip treats like empty and so
        // skips the head download.
        if (newhead == string.Empty)
        {
            newhead = "null";
        }

        // The fields are joined with the separator "υσξ" in this order: uid, nick, head image
        // name, newhead, VIP level, message. The separator is first stripped from the message so
        // it cannot add a field. For example, uid 42, nick A, head h1, no newhead, level 0 and
        // message hi give 42υσξAυσξh1υσξnullυσξ0υσξhi.
        string temp = string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}", "υσξ", playinfo.Uid, playinfo.Nick, playinfo.HeadImgName, newhead, mL, inputSend.value.Replace("υσξ", string.Empty)); ;

        mySend.Detail = temp.Trim();
        mySend.DayNum = 30;

        // The coordinates come from the static position last stored in UiFrmNewLBS.
        mySend.Myjd = UiFrmNewLBS.MyPosx;
        mySend.Mywd = UiFrmNewLBS.MyPosy;

        // memlv is derived from m_Coin6, separately from the VipInfo level written into Detail.
        mySend.memlv = GameSDK.GetVipLevelByCoin6(Desk.Players[0].m_Coin6);
    }
    public void sm_chongzhi()
    {
        UIManage.Self.ShowChongzhi();
    }
    public void sm_gamezhuanjin()
    {
        UiFrmNewLBS.Self.Sm_click_Close();
    }

}
