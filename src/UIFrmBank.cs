/*
 * Drives the bank window. It moves money between the player's chips (m_Coin0) and safe-box balance
 * (m_Coin2), sends transfers to another player by id, changes the bank password and shows two
 * record lists loaded by web requests. Click handlers validate input, keep a hashed password in
 * pwd and a pending step in currOper, then call MessageLogic.SendMsg_2_31 with an operation
 * number. ShowNextStep later dispatches on currOper to finish the matching step. Five toggle tabs
 * each map to one Banknum panel, and ToggleTypeOnClick keeps the panels in step with the toggles.
 */
using UnityEngine;
using System;
using static ConstString;
using System.Collections.Generic;



/**
 * 银行存取操作
 */
public class UIFrmBank : UIFrmBase
{
    [SerializeField]
    UILabel lbHaveCoin;                 //当前持有筹码
    [SerializeField]
    UILabel lbBankCoin;                 //当前保险箱
    [SerializeField]
    UILabel lbBankCoin1;                 //当前保险箱
    [SerializeField]
    BoxCollider btnCunKuan;             //存款按钮
    [SerializeField]
    UISprite bg_btnCunKuan;             //存款按钮背景图
    [SerializeField]
    BoxCollider btnQuKuan;              //取款按钮
    [SerializeField]
    UISprite bg_btnQuKuan;              //取款按钮背景图
    [SerializeField]
    UILabel lbTips;                     //帮助提示
    [SerializeField]
    GameObject btnExchange;             //兑奖券兑换按钮
    [SerializeField]
    UILabel lbTipExch;                  //兑奖券兑换提示文本

    [SerializeField]
    UITexture headimg;//头像
    [SerializeField]
    UILabel lbnick;//昵称
    [SerializeField]
    UIInput UiInfoinput;
    [SerializeField]
    UIInput UiInfoInputMong;
    [SerializeField]
    UIInput UiInfoInputMima;
    [SerializeField]
    GameObject btnOk;    //确定按钮
    [SerializeField]
    UIInput ZizhunText;    //别人捐入几钱   
    [SerializeField]
    UIToggle[] Toggle;   //页签
    [SerializeField]
    GameObject[] Banknum;
    [SerializeField]
    UILabel MongNum;
    [SerializeField]
    UIInput MongInput;
    [SerializeField]
    UILabel MimaNum;
    [SerializeField]
    UIInput MimaInput;
    [SerializeField]
    UIPanel itembankjivroot;
    [SerializeField]
    UIPanel Chongjivroot;

    [SerializeField]
    UIInput AnMima;
    [SerializeField]
    UILabel lbmima;

    [SerializeField]
    UIInput An_new_Mima;
    [SerializeField]
    UILabel lb_new_Mima;

    [SerializeField]
    UIInput An_new_QueMima;
    [SerializeField]
    UILabel lb__new_QueMima;



    /// <summary>
    /// Step run by ShowNextStep: besides 1 and 2, 3 selects the password tab, 4 (set in setinfo)
    /// sends the transfer and 5 (set in sm_setpwd_click) shows the password-changed tip; 0, set by
    /// Show, does nothing.
    /// </summary>
    int currOper;                   //当前操作：1存款确认密码  2取款显示输入密码
    /// <summary>
    /// Filled by sm_btnExchange_click with the last item of the shop whose ShopID is 5, then handed
    /// to the exchange window.
    /// </summary>
    ShopItem shopItem;
    string uid = string.Empty;
    string nick = string.Empty;
    /// <summary>
    /// Hashed bank password shared between a click handler and the later send in ShowCunQian,
    /// showQukuan or cback_setpwd; set to empty when the player has no bank password.
    /// </summary>
    string pwd = string.Empty;

    /// <summary>
    /// Row objects for the first record list, created on demand and reused across replies;
    /// CHongShuBankJilu plays the same role for the second list.
    /// </summary>
    List<GameObject> ShuBankJilu = new List<GameObject>();
    List<GameObject> CHongShuBankJilu = new List<GameObject>();
    /// <summary>
    /// 刷新金额
    /// </summary>
    public void FreshMoney()
    {
        // Writes the raw number, unlike Show, which formats it with thousands separators ({0:N0}).
        lbHaveCoin.text = Desk.Players[0].m_Coin0.ToString();
    }



    /// <summary>
    /// 打开银行界面
    /// </summary>
    public override void Show()
    {
        Player me = Desk.Players[0];
        currOper = 0;
        // sm_On_Change empties any of these four inputs when it becomes "0" or contains a minus
        // sign.
        UiInfoinput.onChange.Add(new EventDelegate(sm_On_Change));
        UiInfoInputMong.onChange.Add(new EventDelegate(sm_On_Change));
        ZizhunText.onChange.Add(new EventDelegate(sm_On_Change));
        MongInput.onChange.Add(new EventDelegate(sm_On_Change));

        base.Show();
        // Selects tab 0 and clears the rest, then ToggleTypeOnClick activates only the matching
        // panel and clears its inputs.
        for (int i = 0; i < Toggle.Length; i++)
        {
            if (i == 0)
            {
                Toggle[i].value = true;
            }
            else
            {
                Toggle[i].value = false;
            }
        }
        ToggleTypeOnClick();
        lbHaveCoin.text = string.Format("{0:N0}", me.m_Coin0);
        lbBankCoin.text = string.Format("{0:N0}", me.m_Coin2);
        lbBankCoin1.text = string.Format("{0:N0}", me.m_Coin2);
        MongNum.text = string.Empty;
        MongInput.value = string.Empty;
        MimaNum.text = string.Empty;
        MimaInput.value = string.Empty;
        // Both minimums go through integer division by 10000 before formatting, so any remainder
        // below 10000 is dropped from the tip.
        lbTips.text = string.Format(Constring.strBankTips, MessageLogic.MinSaveMoney / 10000, MessageLogic.MinPutoutMoney / 10000);
        lbTipExch.text = string.Format(Constring.doulejintsi, me.m_Coin1);
        // With no m_Coin1 the collider is turned off and the label is drawn at alpha 141 of 255,
        // so the button looks and acts disabled; otherwise both are restored.
        if (me.m_Coin1 <= 0)  //金币不足 按钮不可点击
        {
            btnExchange.GetComponent<BoxCollider>().enabled = false;

            btnExchange.transform.FindChild("animation/back/root/Background").GetComponent<UISprite>().spriteName = "LoginPrize_btn_08";
            btnExchange.transform.FindChild("animation/back/Label").GetComponent<UILabel>().color = new Color32(255, 255, 255, 141);
        }
        else
        {
            btnExchange.GetComponent<BoxCollider>().enabled = true;

            btnExchange.transform.FindChild("animation/back/root/Background").GetComponent<UISprite>().spriteName = "LoginPrize_btn_08";
            btnExchange.transform.Find("animation/back/Label").GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);
        }
    }

    /// <summary>
    /// 清空密码中的的内容
    /// </summary>
    public void SetPwdClear()
    {
        pwd = string.Empty;
    }

    /// <summary>
    /// 密码验证通过后显示下一个界面
    /// </summary>
    public void ShowNextStep()
    {
        // Runs the step recorded by the last click handler; any other currOper value does nothing.
        if (currOper == 1) //显示存款输入筹码
        {
            ShowCunQian();
        }
        else if (currOper == 2) //取款显示输入筹码界面
        {
            showQukuan();
        }
        else if (currOper == 3) //切换到设置密码页
        {
            // Leaves tab 4, the password tab, as the only selected toggle.
            for (int i = 0; i < Toggle.Length; i++)
            {
                if (i == 4)
                {
                    Toggle[i].value = true;
                }
                else
                {
                    Toggle[i].value = false;
                }
            }
        }
        else if (currOper == 4) //别人捐金额点击                    
        {
            Show_click_Zizhu();
        }
        else if (currOper == 5) //设置密码点击                    
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(Constring.Passwordamend, 0);
        }
    }

    /// <summary>
    /// 存款按钮点击
    /// </summary>
    public void sm_btnIn_click()
    {
        Player me = Desk.Players[0];
        // Checks run in order: chips at least MinSaveMoney, a non-empty amount, then an amount
        // above zero. Each failure shows a tip and sends nothing.
        if (me.m_Coin0 >= MessageLogic.MinSaveMoney)
        {
            if (MongNum.text != string.Empty)
            {
                if (long.Parse(MongNum.text) > 0)
                {
                    currOper = 1;
                    // The hash comes from MimaInput and is then replaced by an empty string when
                    // the player has no bank password, so the request carries no password.
                    pwd = MessageDate.JalrevexPwdMd5(MimaInput.value);
                    if (!me.IsBankPwd)
                    {
                        pwd = string.Empty;
                    }
                    ShowCunQian();
                }
                else
                {
                    UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, Constring.SavemoneyNum, 1);
                }
            }
            else
            {
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, Constring.SavemoneyNum, 1);
            }

        }
        else
        {
            UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, string.Format(Constring.strSafeBoxTip5, MessageLogic.MinSaveMoney / 10000), 1);
        }
    }

    /// <summary>
    /// Sends operation 3 with the amount from MongNum and the stored pwd, then clears the amount
    /// and password fields so the next entry starts empty.
    /// </summary>
    void ShowCunQian()
    {
        Player me = Desk.Players[0];
        long val = long.Parse(MongNum.text);
        MessageLogic.SendMsg_2_31(3, pwd, string.Empty, val);
        MongNum.text = string.Empty;
        MongInput.value = string.Empty;
        MimaNum.text = string.Empty;
        MimaInput.value = string.Empty;
    }

    /// <summary>
    /// 取款按钮点击
    /// </summary>
    public void sm_btnOut_click()
    {
        Player me = Desk.Players[0];
        // A withdrawal needs a positive safe-box balance and a positive amount. currOper becomes 2
        // before the amount checks, so it stays 2 even when those checks fail.
        if (me.m_Coin2 <= 0)
        {
            UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, Constring.strSafeBoxNoCunkuan, 1);
        }
        else
        {
            currOper = 2;
            if (MongNum.text != string.Empty)
            {
                if (long.Parse(MongNum.text) > 0)
                {
                    pwd = MessageDate.JalrevexPwdMd5(MimaInput.value);
                    if (!me.IsBankPwd)
                    {
                        pwd = string.Empty;
                    }
                    showQukuan();
                }
                else
                {
                    UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, Constring.Drawmoney, 1);
                }
            }
            else
            {
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, Constring.Drawmoney, 1);
            }
        }
    }

    void showQukuan()
    {
        Player me = Desk.Players[0];
        long val = long.Parse(MongNum.text);
        // At or above MinPutoutMoney the typed amount is sent. A smaller positive balance is
        // withdrawn whole, whatever was typed: e.g. a balance of 500 under the minimum sends 500.
        // A zero balance sends nothing, and the fields are cleared in every case.
        if (me.m_Coin2 >= MessageLogic.MinPutoutMoney)
        {
            MessageLogic.SendMsg_2_31(4, pwd, string.Empty, val);
        }
        else if (me.m_Coin2 > 0)
        {
            MessageLogic.SendMsg_2_31(4, pwd, string.Empty, me.m_Coin2);
        }
        MongNum.text = string.Empty;
        MongInput.value = string.Empty;
        MimaNum.text = string.Empty;
        MimaInput.value = string.Empty;
    }

    /// <summary>
    /// 设置密码
    /// </summary>
    public void sm_setpwd_click()
    {
        // currOper 5 makes ShowNextStep show the password-changed tip when it runs.
        currOper = 5;
        if (An_new_Mima != null)
        {
            // The new password must be exactly six characters and equal the confirmation. The old
            // password (AnMima) and the confirmation are then hashed and sent as operation 2.
            if (An_new_Mima.value.Length == 6)
            {
                if (An_new_Mima.value == An_new_QueMima.value)
                {
                    pwd = MessageDate.JalrevexPwdMd5(AnMima.value);
                    string pwd1 = MessageDate.JalrevexPwdMd5(An_new_QueMima.value);
                    MessageLogic.SendMsg_2_31(2, pwd, pwd1, 0);
                }
                else
                {
                    UIManage.Self.GetFrm<AllSuccesTips>().Show(Constring.Passwordtwo,0);
                }
            }
            else
            {
                UIManage.Self.GetFrm<AllSuccesTips>().Show(Constring.strSafeBoxTip10, 0);
            }
        }
        else
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(Constring.strSafeBoxTip18, 0);
        }
        // All three password inputs and their labels are cleared whatever the outcome, so a failed
        // attempt has to be retyped.
        AnMima.value = string.Empty;
        lbmima.text = string.Empty;

        An_new_Mima.value = string.Empty;
        lb_new_Mima.text = string.Empty;

        An_new_QueMima.value = string.Empty;
        lb__new_QueMima.text = string.Empty;
    }

    /// <summary>
    /// 绑定手机信息
    /// </summary>
    public void Sm_click_bangdingshouji()
    {
        UIManage.Self.GetFrm<UIFrmPhoneBinding>().Show();
    }

    void showSetPwd() //显示设置新密码界面
    {
        // strBankOper3 is split on '|' and its first and second parts become the first and third
        // arguments of ShowInputPwd; checkPwd validates the entry and cback_setpwd receives it.
        string[] sArr = Constring.strBankOper3.Split('|');
        UIManage.Self.ShowInputPwd(sArr[0], string.Empty, sArr[1], null, new CheckRet(checkPwd),
                new InputNumClose(cback_setpwd));
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void sm_close_click()
    {
       Hide();
       UIManage.Self.Sm_clicl_ShowAll();
    }

    /// <summary>
    /// 输入密码界面的回调函数
    /// </summary>
    private void cback_setpwd(string val, byte oper)
    {
        // Acts only when oper is 1. The new password is hashed and sent as operation 2 together
        // with the old hash already held in pwd.
        if (oper == 1)
        {
            string pwd1 = MessageDate.JalrevexPwdMd5(val);
            MessageLogic.SendMsg_2_31(2, pwd, pwd1, 0);
        }
    }

    private void cback_setLogin(string val, byte oper)
    {
        if (oper == 1)
        {
            // Keeps the hash in pwd before sending operation 1, so a later send can reuse it.
            pwd = MessageDate.JalrevexPwdMd5(val);
            MessageLogic.SendMsg_2_31(1, pwd, string.Empty, 0);
        }
    }

    public void cback_setIn(string val, byte oper)
    {
        if (oper == 1)
        {
            long longVal = long.Parse(val);
            // Unlike cback_setOut, the amount is sent with an empty password.
            MessageLogic.SendMsg_2_31(3, string.Empty, string.Empty, longVal);
        }
    }

    public void cback_setOut(string val, byte oper)
    {
        if (oper == 1)
        {
            long longVal = long.Parse(val);
            MessageLogic.SendMsg_2_31(4, pwd, string.Empty, longVal);
        }
    }

    string checkmoneyIn(string val)
    {
        // Strips leading zeros, so all-zero input returns an empty string. An amount above the
        // chips on hand becomes the largest multiple of MinSaveMoney not above them: chips 123456
        // with a minimum of 10000 give 120000.
        string newVal = val.TrimStart('0');
        if (newVal.Length > 0)
        {
            Player me = Desk.Players[0];
            long currVal = long.Parse(newVal);
            if (currVal > me.m_Coin0) //大于当前筹码
            {
                newVal = (me.m_Coin0 / MessageLogic.MinSaveMoney * MessageLogic.MinSaveMoney).ToString();
            }
        }

        return newVal;
    }

    string checkmoneyOut(string val)
    {
        // Same trimming as checkmoneyIn, but an excess amount is capped at the whole safe-box
        // balance with no rounding.
        string newVal = val.TrimStart('0');
        if (newVal.Length > 0)
        {
            Player me = Desk.Players[0];
            long currVal = long.Parse(newVal);
            if (currVal > me.m_Coin2) //大于保险箱筹码
            {
                newVal = me.m_Coin2.ToString();
            }
        }

        return newVal;
    }

    private bool checkPwd(string val)
    {
        int len = val.Length;
        // Accepts lengths 6 through 30.
        if (len > 5 && len < 31)
        {
            return true;
        }
        return false;
    }

    bool checkIn(string val)
    {
        Player me = Desk.Players[0];
        long valNum = long.Parse(val);
        // Valid only when the amount fits in the chips and is an exact multiple of MinSaveMoney;
        // checkOut applies the same rule to the safe box and MinPutoutMoney.
        if (valNum <= me.m_Coin0 && valNum % MessageLogic.MinSaveMoney == 0)
        {
            return true;
        }
        return false;
    }

    bool checkOut(string val)
    {
        Player me = Desk.Players[0];
        long valNum = long.Parse(val);
        if (valNum <= me.m_Coin2 && valNum % MessageLogic.MinPutoutMoney == 0)
        {
            return true;
        }
        return false;
    }

    public void sm_btnExchange_click()
    {
        ShopType shopTp = null;
        // Takes the first shop with ShopID 5. The inner loop then overwrites shopItem for each of
        // its items, so the last item is the one kept.
        for (int i = 0; i < GameConfig.ShopList.List.Count; i++)
        {
            if (GameConfig.ShopList.List[i].ShopID == 5)
            {
                shopTp = GameConfig.ShopList.List[i];
                break;
            }
        }

        if (shopTp != null)
        {
            for (int j = 0; j < shopTp.ItemList.Count; j++)
            {
                shopItem = shopTp.ItemList[j];
            }
        }
        Debug.LogError(shopItem.Itemid + "shopItem.ShopType" + shopItem.ShopType);
        UIManage.Self.GetFrm<UIFrmExchange>().ShowBuyItem(shopItem, 2);
    }

    /// <summary>
    /// 捐助界面查询
    /// </summary>
    public void sm_click_find()
    {
        // Stores the typed id in uid and sends lookup operation 6 through OperWWW; an empty id
        // shows the no-player tip instead.
        if (UiInfoinput.value != string.Empty)
        {
            uid = UiInfoinput.value;
            OperWWW.Self.FrmBankOper(6, uid, string.Empty, false);
        }
        else
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(Constring.NoPeople, 0);
        }

        return;
    }

    public void Self_event_oper(string jsontext, int oper, string fuid, string sms)
    {
        jdUidinfor jsonRet;

        try
        {
            jsonRet = LitJson.JsonMapper.ToObject<jdUidinfor>(jsontext);
        }
        catch (Exception)
        {
            // A reply that fails to parse is dropped without any message.
            return;
        }

        // Player data reaches setinfo only when result is "0" and arr8's first entry has a
        // headindx. A positive headindx builds "uid_headindx": uid 1001 with headindx 3 gives
        // "1001_3". Other replies pass an empty head, which setinfo turns into the no-player tip.
        if (jsonRet.result == "0")
        {

            if (jsonRet.arr8 != null)
            {
                string newhead = string.Empty;
                if (jsonRet.arr8[0].headindx != null)
                {
                    if (int.Parse(jsonRet.arr8[0].headindx) > 0)
                    {
                        newhead = jsonRet.arr8[0].uid + "_" + jsonRet.arr8[0].headindx;
                    }

                    setinfo(jsonRet.arr8[0].head, newhead, jsonRet.arr8[0].nick, jsonRet.arr8[0].uid);
                }
            }
            else
            {
                setinfo(string.Empty, string.Empty, jsonRet.msg, string.Empty);
            }
        }
        else
        {
            setinfo(string.Empty, string.Empty, jsonRet.msg, string.Empty);
        }

        return;
    }

    public void setinfo(string head, string newhead, string tnick, string uid)
    {
        // An empty head means no player was found. Otherwise the transfer needs a positive safe
        // balance and a ZizhunText amount from 30000 to 1000000 that the balance covers. It then
        // sends the password check as operation 1 and sets currOper to 4, so ShowNextStep
        // continues with Show_click_Zizhu.
        if (head == string.Empty)
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(Constring.NoPeople, 0);
            return;
        }
        else
        {
            Player me = Desk.Players[0];

            if (me.m_Coin2 <= 0)
            {
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, Constring.strSafeBoxNoCunkuan, 1);
                return;
            }

            else if (ZizhunText.value != string.Empty)
            {
                if (me.m_Coin2 >= long.Parse(ZizhunText.value) && long.Parse(ZizhunText.value) >= 30000 && long.Parse(ZizhunText.value) <= 1000000)
                {
                    currOper = 4;
                    pwd = MessageDate.JalrevexPwdMd5(UiInfoInputMima.value);
                    MessageLogic.SendMsg_2_31(1, pwd, string.Empty, 0);

                }
                else
                {
                    UIManage.Self.GetFrm<AllSuccesTips>().Show(Constring.fundingString, 0);
                }
            }
            else
            {
                UIManage.Self.GetFrm<AllSuccesTips>().Show(Constring.fundingMoney, 0);
            }

        }
    }

    /// <summary>
    /// 捐助界面点击按钮时
    /// </summary>
    public void Show_click_Zizhu()
    {
        Player me = Desk.Players[0];
        // Rejects an empty id, an id containing a minus sign, or the player's own id. The amount
        // must be from 30000 to 1000000 inclusive; the password hash is empty when no bank
        // password is set, and all of it is sent through GameWWW as operation 3.
        if (UiInfoinput.value != string.Empty && !UiInfoinput.value.Contains("-"))
        {
            if (UiInfoinput.value != Desk.Players[0].m_Uid.ToString())
            {

                if (UiInfoInputMong.value != string.Empty && long.Parse(UiInfoInputMong.value) >= 30000 && long.Parse(UiInfoInputMong.value) <= 1000000)
                {
                    string str = MessageDate.JalrevexPwdMd5(UiInfoInputMima.value);
                    if (!me.IsBankPwd)
                    {
                        str = string.Empty;
                    }

                    GameWWW.GetLoginReward(GameConfig.bank_funding, 3, UiInfoinput.value, UiInfoInputMong.value, str);
                }
                else
                {
                    UIManage.Self.GetFrm<AllSuccesTips>().Show(Constring.MoneyError, 0);
                }
            }
            else
            {
                UIManage.Self.GetFrm<AllSuccesTips>().Show(Constring.IDString1, 0);
            }
        }
        else
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(Constring.IDString, 0);
        }
        // The id, amount and password inputs are cleared after every attempt, whether it succeeded
        // or not.
        UiInfoinput.label.text = string.Empty;
        UiInfoinput.value = string.Empty;

        UiInfoInputMong.label.text = string.Empty;
        UiInfoInputMong.value = string.Empty;

        UiInfoInputMima.label.text = string.Empty;
        UiInfoInputMima.value = string.Empty;

    }

    /// <summary>
    /// 点“确定”按钮查询
    /// </summary>
    public void Sm_clike_Ok()
    {
        sm_click_find();
    }


    /// <summary>
    /// 点Toggle按钮
    /// </summary>
    public void ToggleTypeOnClick()
    {
        // Tab index i drives Banknum[i]: a selected tab activates its panel and every unselected
        // tab deactivates its own.
        for (int i = 0; i < Toggle.LongLength; i++)
        {
            if (Toggle[i].value == true)
            {
                if (i == 0)
                {
                    MongInput.label.text = string.Empty;
                    MongInput.value = string.Empty;
                    Banknum[i].SetActive(true);
                }
                else if (i == 1)
                {
                   
                    // Tab 1 needs VipInfo. Without it a tip is shown and the selection falls back
                    // to tab 0. Banknum[0] is switched on explicitly because the loop already
                    // turned it off when tab 0 was unselected.
                    if (Desk.Players[0].VipInfo != null)
                    {
                        UiInfoinput.label.text = string.Empty;
                        UiInfoinput.value = string.Empty;

                        UiInfoInputMong.label.text = string.Empty;
                        UiInfoInputMong.value = string.Empty;

                        UiInfoInputMima.label.text = string.Empty;
                        UiInfoInputMima.value = string.Empty;

                        Banknum[i].SetActive(true);
                    }
                    else
                    {
                        UIManage.Self.GetFrm<AllSuccesTips>().Show(Constring.strCanSai2, 0);
                        Toggle[i].value = false;
                        Toggle[0].value = true;
                        Banknum[0].SetActive(true);
                    }
                }
                else if (i == 2)
                {
                    Banknum[i].SetActive(true);
                    // Tabs 2 and 3 request their data through GameWWW, with operations 6 and 5,
                    // each time they become the selected tab.
                    GameWWW.GetLoginReward(GameConfig.bank_funding, 6, string.Empty, string.Empty, string.Empty);
                }
                else if (i == 3)
                {
                    Banknum[i].SetActive(true);
                    GameWWW.GetLoginReward(GameConfig.bank_funding, 5, string.Empty, string.Empty, string.Empty);

                }
                else if (i == 4)
                {
                    AnMima.label.text = string.Empty;
                    AnMima.value = string.Empty;

                    An_new_Mima.label.text = string.Empty;
                    An_new_Mima.value = string.Empty;

                    An_new_QueMima.label.text = string.Empty;
                    An_new_QueMima.value = string.Empty;

                    Banknum[i].SetActive(true);
                }
            }
            else
            {
                Banknum[i].SetActive(false);
            }
        }

    }

    public void JiluShow(int result, float btime, float etime, float delaytime, WWW www, object arg)
    {

        // Needs non-empty text and no error. Any exception during parsing or row setup is
        // swallowed, and the rows stay as they were.
        if (www.text != string.Empty && www.error == null)//获取数据成功
        {
            try
            {
                Debug.LogError(www.text);
                Json_bank_jilu_Type ret = LitJson.JsonMapper.ToObject<Json_bank_jilu_Type>(www.text.Trim());
                if (ret.status == "0")
                {
                    Debug.LogError("ret.data==>" + ret.data.Count);
                    for (int i = 0; i < ret.data.Count; i++)
                    {

                        // Rows are pooled: a prefab is instantiated only when the pool is shorter
                        // than the data. Row i sits 28 units below row i-1, so row 3 is at y =
                        // -84.
                        if (ShuBankJilu.Count < i + 1)
                        {
                            GameObject itemJilu = Instantiate(Resources.Load("UIPrefabs/BankJilu")) as GameObject;
                            ShuBankJilu.Add(itemJilu);
                        }

                        ShuBankJilu[i].transform.parent = itembankjivroot.transform;
                        ShuBankJilu[i].transform.localPosition = new Vector3(0, i * -28, 0);
                        ShuBankJilu[i].transform.localScale = new Vector3(1, 1, 1);
                        ShuBankJilu[i].GetComponent<BankJilu>().Show(ret.data[i], i);

                    }


                }
                // Runs even when status is not "0".
                itembankjivroot.GetComponent<UIScrollView>().UpdatePosition();
            }
            catch (Exception)
            {

            }
        }
        else
        {

        }
    }

    public void ChongJiluShow(int result, float btime, float etime, float delaytime, WWW www, object arg)
    {

        // Same pooling and layout as JiluShow, but it also requires result 0 and has no exception
        // handling around parsing.
        if (result == 0 && www.text != string.Empty && www.error == null)//获取数据成功
        {
            Debug.LogError("www.text.Trim()==>" + www.text.Trim());
            Json_bank_CHongJilu_Type ret = LitJson.JsonMapper.ToObject<Json_bank_CHongJilu_Type>(www.text.Trim());
            for (int i = 0; i < ret.data.Count; i++)
            {

                if (CHongShuBankJilu.Count < i + 1)
                {
                    GameObject itemJilu = Instantiate(Resources.Load("UIPrefabs/BankChongJilu")) as GameObject;
                    CHongShuBankJilu.Add(itemJilu);
                }

                CHongShuBankJilu[i].transform.parent = Chongjivroot.transform;
                CHongShuBankJilu[i].transform.localPosition = new Vector3(0, i * -28, 0);
                CHongShuBankJilu[i].transform.localScale = new Vector3(1, 1, 1);
                CHongShuBankJilu[i].GetComponent<BankChongJilu>().Show(ret.data[i], i);

            }
            Chongjivroot.GetComponent<UIScrollView>().UpdatePosition();
        }
        else
        {

        }
    }

    public void sm_On_Change()
    {
        // A value equal to "0" or containing '-' is emptied; others, such as "05", are left as
        // typed.
        if (UiInfoinput.value != string.Empty)
        {
            if (UiInfoinput.value == "0" || UiInfoinput.value.Contains("-"))
            {
                UiInfoinput.value = string.Empty;
            }
        }

        if (UiInfoInputMong.value != string.Empty)
        {
            if (UiInfoInputMong.value == "0" || UiInfoInputMong.value.Contains("-"))
            {
                UiInfoInputMong.value = string.Empty;
            }
        }

        if (ZizhunText.value != string.Empty)
        {
            if (ZizhunText.value == "0" || ZizhunText.value.Contains("-"))
            {
                ZizhunText.value = string.Empty;
            }
        }

        if (MongInput.value != string.Empty)
        {
            if (MongInput.value == "0" || MongInput.value.Contains("-"))
            {
                MongInput.value = string.Empty;
            }
        }

    }
}
