/*
 * Buys phone credit with a credit balance. ShowBuyItem receives the face value and the balance,
 * btnAdd and btnSub step the quantity within that balance, and btnBuyItem checks the phone number
 * and starts BuyHuaF. The quantity lives in InputCount and the running total in lbsum, both as
 * text that is parsed back on each press. On a successful reply, BuyHuaF lowers the matching bag
 * item count and opens the result form.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LitJson;

/// <summary>
/// 话费
/// </summary>
public class UIFrmHFItem : UIFrmBase
{
    [SerializeField]
    private UILabel lbName;
    [SerializeField]
    private UILabel lbDesc;
    [SerializeField]
    private UILabel lbResult;
    [SerializeField]
    private UILabel lbdanj;
    [SerializeField]
    private UILabel lbPrice;
    [SerializeField]
    private UILabel lbsum;
    [SerializeField]
    private UIInput InputCount;
    [SerializeField]
    private UIInput phone;
    /// <summary>
    /// huafeinum is the balance and dangqianHf the face value of one unit; ShowBuyItem sets both
    /// before any button can be used.
    /// </summary>
    private int huafeinum;
    private int dangqianHf;
    public void ShowBuyItem(string huafei, int num)
    {
        base.Show();

        lbName.text = string.Format(ConstString.Constring.strGetHuafei, huafei);
        lbDesc.text = string.Format(ConstString.Constring.BishiHafeiTs);
        // With enough balance for one unit, the quantity starts at 1 and the total at the face
        // value. Otherwise both start at 0, and btnSub cannot raise them.
        if (num >= int.Parse(huafei)) {
            InputCount.value = "1";
            lbsum.text = huafei;
            lbPrice.text = num.ToString();
        } else {
            InputCount.value = "0";
            lbsum.text = "0";
            lbPrice.text = num.ToString();
        }
        phone.label.text = ConstString.Constring.BiShiHafeiTs2;//请输入手机号
        phone.value =string.Empty;
        huafeinum = num;
        lbdanj.text = huafei;
        dangqianHf = int.Parse(huafei);
        lbResult.enabled = false;
    }
    public void btnAdd()
    {
        lbResult.enabled = false;
        // The maximum quantity is the balance divided by the unit in integer division, e.g. 250 /
        // 100 = 2, so Add stops at 2.
        if (Math.Floor((decimal)(huafeinum / dangqianHf)) > int.Parse(InputCount.value))
        {
            InputCount.value = (int.Parse(InputCount.value) + 1).ToString();
            lbsum.text = (int.Parse(lbsum.text) + int.Parse(lbdanj.text)).ToString();
        }
    }
    public void btnSub()
    {
        lbResult.enabled = false;
        // This path never lowers the quantity below 1.
        if (int.Parse(InputCount.value) > 1)
        {

            InputCount.value = (int.Parse(InputCount.value) - 1).ToString();
            lbsum.text = (int.Parse(lbsum.text) - int.Parse(lbdanj.text)).ToString();
        }
    }
    public void btnClose()
    {
        Hide();
    }
    public void btnBuyItem()
    {
        // A total of "0", or a phone number that is not 11 characters long and starting with "1",
        // shows the same error text.
        if (lbsum.text != "0" && phone.value != null && phone.value.Length == 11 )
        {
            if (phone.value[0].ToString() == "1")
            {
                StartCoroutine(BuyHuaF(lbsum.text, phone.value.ToString()));
                // The balance is lowered as soon as the request starts, before the server answers.
                MessageLogic.DHhuafei -= int.Parse(lbsum.text);
                phone.label.text = ConstString.Constring.BiShiHafeiTs2;
                phone.value =string.Empty;
            }
            else
            {
                lbResult.enabled = true;
                lbResult.text = ConstString.Constring.BishiHafeiTs1;
            }
        }
        else
        {
            lbResult.enabled = true;
            lbResult.text = ConstString.Constring.BishiHafeiTs1;
        }
    }



    private IEnumerator BuyHuaF(string num, string phone)
    {
        Player p = Desk.Players[0];
        // The hash input follows the form fields in order: uid, gameid, vgameid "0", sp, then
        // "010" for mach 0, type 1 and imei 0, then num and phone.
        string ckey = MessageDate.JalrevexPwdMd5(p.Uid.ToString() + p.Gameid.ToString() + "0" + p.sp.ToString() +"010"+ num + phone);
        WWWForm form = new WWWForm();
        form.AddField("uid", p.Uid);
        form.AddField("gameid", p.Gameid);
        form.AddField("vgameid", 0);
        form.AddField("sp", p.sp);
        form.AddField("mach", 0);
        form.AddField("type", 1);
        form.AddField("imei", 0);
        form.AddField("num", num);
        form.AddField("phone", phone);
        form.AddField("ckey", ckey);
        form.AddField("vcode", 0);
        WWW www = new WWW(GameConfig.URl_hfDh, form);
        yield return www;
        Json_duihHF str2 = JsonMapper.ToObject<Json_duihHF>(www.text);
        if (int.Parse(str2.status) == 0)
        {

            // Every bag entry with Srcid 31 is reduced by the bought amount.
            for (int m = 0; m < p.Bag.MyItem.Count; m++)
            {
                if (p.Bag.MyItem[m].Srcid == 31)
                {
                    p.Bag.MyItem[m].Count = p.Bag.MyItem[m].Count - int.Parse(num);
                }

            }
            UIManage.Self.GetFrm<UIFrmBuyResult>().ShowHuafe(num, str2.info);
            velnetraTalkingData.Self.SetUserEvent(UserWant.BagItem, Desk.Players[0], null, str2.info);
        }
        else
        {
            // On failure, the server's info text is shown inside the form and the form stays open.
            lbResult.enabled = true;
            lbResult.text = str2.info;
        }
    }
}
