/*
 * Runs the quick top-up window shown when the player lacks coins. Show records the player, reason
 * index and room, then either downloads the offer from OperWWW.user_infoMoney() or goes straight
 * to Showpay. Showpay takes the first smoney.mysmoneylist entry, or an empty smoney, and fills the
 * labels by showidx. It then opens the window, starts the wansan check and clears the list. buyld
 * hands AndoridRmb to the native Luach_Input, and the native side calls payResult by object name,
 * which closes the window through sm_close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 极速充值窗口
/// </summary>
public class UIFrmPayOne : UIFrmBase {
    /// <summary>
    /// Set only by the first Awake; the static pay path reads this instance's name and AndoridRmb.
    /// </summary>
    private static UIFrmPayOne self;

    [SerializeField]
    private UILabel lbtips;

    [SerializeField]
    private UILabel lbcoin;

    [SerializeField]
    private UILabel lbcost;

    [SerializeField]
    private UILabel lbdes0;

    [SerializeField]
    private UILabel lbdes1;

    [SerializeField]
    private UILabel lbdes2;

    RoomType curroom;

    [SerializeField]
    private UILabel lbdes3;

    [SerializeField]
    private UILabel lbdes4;

    [SerializeField]
    private GameObject wandata;

    [SerializeField]
    private GameObject flgDouble;

    //!安卓充值需要之金额
    public int AndoridRmb;

    /// <summary>
    /// Uid seen by the last Show; a different uid forces a fresh download.
    /// </summary>
    private int lastUid;

    private Player myplayer;

    /// <summary>
    /// Reason index from Show. Values below 2 also make sm_close leave the game, and 2 changes
    /// which fields the labels show.
    /// </summary>
    private int showidx;

    private smoney tempsmoney;

    public static UIFrmPayOne Self {
        get { return self; }
    }

    private void Awake() {
        if (self == null) {
            self = this;
        }
    }

    public void Show(Player p, int idx, RoomType room) {
        int uid = Desk.Players[0].Uid;
        myplayer = p;
        showidx = idx;
        curroom = room;
        Debug.LogError(curroom.RoomIndex);
        // Cached offers are reused only for the same uid and a non-empty list. Showpay clears the
        // list at its end, so a later Show downloads again unless something refills it.
        if (lastUid != uid || smoney.mysmoneylist.Count == 0) {
            lastUid = uid;
            UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strWait);
            LoadXML();
        }
        else {
            Showpay();
        }
    }

    private void LoadXML() {

        string url = string.Empty;

        url = OperWWW.user_infoMoney();


        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strWait);
        // The request coroutine is hosted by UIManage.Self rather than by this window;
        // downPayXmlResult receives the outcome.
        UIManage.Self.StartCoroutine(GameWWW.VelnetraWWW(url, null, 10, 10.0f, 0, downPayXmlResult)); //下载商品列表
    }

    private void downPayXmlResult(int result, float btime, float etime, float delaytime, WWW www,
        object arg) {
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        Debug.Log(www.text);
        // A bad status, an error or an empty body still falls through to Showpay, so the window
        // opens with a cached or empty offer.
        if (result == 0 && www.error == null && www.text != string.Empty) {
            try {
                // Parsed with LitJson; any parse or number-format error lands in the catch below,
                // which also opens the window.
                user_infoMoney mmoney = LitJson.JsonMapper.ToObject<user_infoMoney>(www.text.Trim());
                //!创建服务器返回信息

                smoney temp9 = new smoney();

                temp9.rmb = int.Parse(mmoney.data.rmb);
                temp9.val = mmoney.data.coin2;
                temp9.coin = long.Parse(mmoney.data.coin);
                temp9.st = mmoney.data.st;
                temp9.kefu = mmoney.data.kefu;
                temp9.coindes = mmoney.data.coindes;
                temp9.cointype = 0;
                temp9.idx = 0;
                temp9.val = mmoney.data.coin2des;
                temp9.sb = 0;
                // AndoridRmb is the value kept from the reply; luachAndroid_Pay later passes it as
                // the payment amount.
                AndoridRmb = temp9.rmb;

                Showpay();
            }
            catch (System.Exception) {
                Showpay();
            }
        }
        else {
            Showpay();
        }
    }

    private void Showpay() {
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        Debug.Log(smoney.mysmoneylist.Count);
        // Both branches take the first list entry, if there is one.
        if (myplayer.VipLevel > 0)
        {
            foreach (var item in smoney.mysmoneylist)
            {
                tempsmoney = item;
                break;
            }
        }
        else
        {
            foreach (var item in smoney.mysmoneylist)
            {
                tempsmoney = item;
                break;
            }
        }


        // With no entry the window falls back to an empty smoney, so the labels get its default
        // field values.
        if (tempsmoney == null) {
            tempsmoney = new smoney();
        }

        if (tempsmoney != null) {
            if (showidx == 0) {

                long mycoin = myplayer.m_Coin0;
                string mycoinstr = mycoin.ToString();
                // Amounts of 100000000 and up, or of 10000 and up, are shortened to one decimal
                // plus a coinScale suffix: 123456 becomes 12.3 followed by coinScale[4].
                if (mycoin >= 100000000) {
                    mycoinstr = System.Math.Round((float) mycoin/100000000f, 1).ToString() +
                                ConstString.coinScale[8];
                }
                else if (mycoin >= 10000) {
                    mycoinstr = System.Math.Round((float) mycoin/10000, 1).ToString() +
                                ConstString.coinScale[4];
                }
                Debug.LogError("index = " + Room.currRoomInfo.roomIndex);
                Debug.LogError("count = " + curroom.LimitCoin.Count);
                Debug.LogError("limit = " + curroom.LimitCoin[0].limitMin);
                // Requires curroom.LimitCoin to have at least one entry; the first entry's
                // limitMin is formatted the same way.
                long lastCoin = curroom.LimitCoin[0].limitMin;
                string lastCoinstr = lastCoin.ToString();
                if (lastCoin >= 100000000) {
                    lastCoinstr = System.Math.Round((float)lastCoin / 100000000f, 1).ToString() +
                                  ConstString.coinScale[8];
                }
                else if (lastCoin >= 10000) {
                    lastCoinstr = System.Math.Round((float)lastCoin / 10000, 1).ToString() +
                                  ConstString.coinScale[4];
                }
                lbtips.text = ConstString.Constring.strLaidoutips_3;
            }
            else if (showidx == 1) {
                lbtips.text = ConstString.Constring.strLaidoutips_3;
            }
            else if (showidx == 2) {
                lbtips.text = ConstString.Constring.strLaidoutips_3;
            }
            else if (showidx == 3) {
                lbtips.text = ConstString.Constring.strLaidoutips_3;
            }

            // Indices 0 and 1 fill the same fields as 3, while 2 shows val as the coin text and
            // blanks lbdes0. Any other index leaves these labels unchanged.
            if (showidx < 2) {
                lbcoin.text = tempsmoney.coindes;
                lbcost.text = tempsmoney.st;
                lbdes0.text = string.Format(ConstString.Constring.strPay1, tempsmoney.val);
                lbdes1.text = string.Format(ConstString.Constring.strPay2, tempsmoney.rmb);
                lbdes2.text = tempsmoney.kefu;
            }
            else if (showidx == 2) {
                lbcoin.text = tempsmoney.val;
                lbcost.text = tempsmoney.st;
                lbdes0.text = string.Empty;
                lbdes1.text = string.Format(ConstString.Constring.strPay2, tempsmoney.rmb);
                lbdes2.text = tempsmoney.kefu;
            }
            else if (showidx == 3) {
                lbcoin.text = tempsmoney.coindes;
                lbcost.text = tempsmoney.st;
                lbdes0.text = string.Format(ConstString.Constring.strPay1, tempsmoney.val);
                lbdes1.text = string.Format(ConstString.Constring.strPay2, tempsmoney.rmb);
                lbdes2.text = tempsmoney.kefu;
            }
        }
        else {
            sm_close();
            return;
        }

        lbdes3.text = string.Format(ConstString.Constring.strHaveTips, myplayer.m_Coin1) + ",";
        // The double flag and first-charge text appear only when the offer's sb is 1 and the
        // player has VIP level 0; index 2 keeps the text blank.
        if (tempsmoney.sb == 1 && myplayer.VipLevel == 0L) {
            flgDouble.SetActive(true);
            if (showidx == 2) {
                lbdes4.text = string.Empty;
            }
            else {
                lbdes4.text = string.Format(ConstString.Constring.strshouchong, tempsmoney.coindes);
            }
        }
        else {
            flgDouble.SetActive(false);
            lbdes4.text = string.Empty;
        }

        // The window opens before wansan finishes, and the cleared list makes the next Show
        // download again.
        Show();
        StartCoroutine(wansan());
        smoney.mysmoneylist.Clear();
    }

    public IEnumerator wansan() {
        // Posts the local player's uid to GameConfig.URL_FillInfo and shows wandata only when the
        // trimmed reply parses to 1. A non-numeric reply throws inside the coroutine.
        var p = Desk.Players[0];
        var form = new WWWForm();
        form.AddField("uid", p.Uid);
        var www = new WWW(GameConfig.URL_FillInfo, form);
        yield return www;
        if (int.Parse(www.text.Trim()) == 1) {
            wandata.SetActive(true);
        }
        else {
            wandata.SetActive(false);
        }
    }

    public void onegold() {
        StartCoroutine(pay());
    }

    public IEnumerator pay() {
        // A zero raw class pointer ends the coroutine without a call, and errors from
        // updateUserInfo are swallowed.
        using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName)) {
            if (jc.GetRawClass().ToInt32() == 0) {
                yield break;
            }
            try {
                jc.CallStatic("updateUserInfo");
            }
            catch (System.Exception) {

            }
        }
    }

    /// <summary>
    /// Starts native payment, then records the click and a FastPay charge request from the cached
    /// offer. It then hides the window and calls Sm_clicl_ShowAll; the result arrives separately
    /// through payResult.
    /// </summary>
    public void buyld() {
        Pay();
        velnetraTalkingData.Self.SetUserEvent(UserWant.Recharge, Desk.Players[0], null, "Recharge click_Yes");
        velnetraTalkingData.Self.ChargeRequest(self.tempsmoney.rmb.ToString(), self.tempsmoney.coindes, "FastPay",
            self.tempsmoney.st);
        Hide();
        UIManage.Self.Sm_clicl_ShowAll();
    }

    public static void Pay() {
        luachAndroid_Pay();
    }

    public static void luachAndroid_Pay() {
        using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName)) {
            if (jc.GetRawClass().ToInt32() == 0) {
                return;
            }
            try {
                // The native side gets this object's name and "payResult" so it can message back.
                // The amount is AndoridRmb from the last download, and the final argument is
                // dataStore.kuaiPay.
                jc.CallStatic("Luach_Input", self.gameObject.name, "payResult", MessageLogic.MyGameInfo.uid,
                    MessageLogic.MyGameInfo.sp, GameConfig.GameId, self.AndoridRmb, dataStore.kuaiPay);
            }
            catch (System.Exception) {

            }
        }
    }

    public void payResult() {
        sm_close();
    }

    /// <summary>
    /// Serves both the close button and payment completion, so both paths record the same close
    /// event.
    /// </summary>
    public void sm_close() {
        velnetraTalkingData.Self.SetUserEvent(UserWant.Recharge, Desk.Players[0], null, "Recharge click_Close");
        Hide();
        UIManage.Self.Sm_clicl_ShowAll();
        // Outside a running game at a desk of type 1, the desk password tip built from
        // Desk.DeskPwd is shown again.
        if (!MessageLogic.IsInGameing && Desk.DeskType == 1) {
            UIManage.Self.GetFrm<UIFrmTips>()
                .Show(string.Format(ConstString.Constring.strCreateDeskTip, Desk.DeskPwd));
        }

        try {
            // For indices 0 and 1, closing also sends SendMsg_2_30 and leaves the game; any
            // exception here is swallowed.
            if (showidx < 2) {
                MessageLogic.SendMsg_2_30();
                Debug.LogError("showidx");
                UIManage.Self.LeaveGame();
            }
        }
        catch (System.Exception) {

        }
    }

    /// <summary>
    /// Switches to the full shop on its recharge tab and hides this window.
    /// </summary>
    public void sm_more_click() {
        UIManage.Self.GetFrm<UiFrmPay>().Show(0);
        Hide();
    }
}
