/*
 * Runs the shop window with a recharge tab and a VIP tab. For a new uid or an empty
 * money.myPaylist, the recharge tab downloads the product XML from OperWWW.GetChongzhi_Url().
 * showpayitems then lays out up to eight pooled PayItem tiles in rows of four. A tile's buy calls
 * buyld, which stores the product in PayRmb and passes its price to the native Luach_Input; the
 * native side calls payResult by object name. The VIP tab builds one Payvipprize card per
 * VipConfig tier the first time it opens.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Object = System.Object;

public class UiFrmPay : UIFrmBase {
    /// <summary>
    /// Top-left tile position; each column adds 190 and each row subtracts 150.
    /// </summary>
    private const int BeginItemPosX = -150;

    private const int BeginItemPosY = 80;

    [SerializeField]
    private UILabel lbNextVipDesc;
    [SerializeField]
    private UIToggle[] mUIToggle;
    [SerializeField]
    private Transform Scor;//金币变化列表
    [SerializeField]
    private Transform Scor1;//VIp变化列表
    [SerializeField]
    private UISlider sliVipProgress;

    [SerializeField]
    private UILabel lbjinbi;

    [SerializeField]
    private UILabel lbLeka;

    [SerializeField]
    private UILabel lbvip;

    [SerializeField]
    private UILabel lbvip1;

    [SerializeField]
    private UIScrollView ScrollView;

    [SerializeField]
    private UIScrollView ScrollViewVIp;
    [SerializeField]
    private UILabel lbdesc;

    private money PayRmb;


    [SerializeField]
    private UISprite[] VipTiShi;

    [SerializeField]
    private UILabel viptext;

    /// <summary>
    /// Format template captured once from the label's initial text, before it is overwritten. Being
    /// static, it keeps the first capture for every later instance.
    /// </summary>
    private static string nextVipDesc;
    /// <summary>
    /// Set when the recharge tab is shown; the static pay path reads PayRmb and the object name
    /// from it.
    /// </summary>
    private static UiFrmPay self = null;

    /// <summary>
    /// Pool of instantiated tiles, reused by clone name across refreshes.
    /// </summary>
    private List<PayItem> payitems = new List<PayItem>();

    private int lastUid;

    /// <summary>
    /// VIP cards; once the list is non-empty they are not rebuilt.
    /// </summary>
    private List<Payvipprize> vip = new List<Payvipprize>();

    public static UiFrmPay Self {
        get { return self; }
    }

    public money payrmb {
        get { return PayRmb; }
    }

    protected override void Init() {
        base.Init();
        if (nextVipDesc == null) {
            nextVipDesc = lbNextVipDesc.text;
        }
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="state">0表示充值,1表示VIP</param>
    public void Show(int state) {
        base.Show();
        UIManage.Self.Sm_Click_cloesAll();

        if (state == 0)
        {
            mUIToggle[0].value = true;
            mUIToggle[1].value = false;
        }
        else
        {
            mUIToggle[1].value = true;
            mUIToggle[0].value = false;
        }

        // mUIToggle[0] was just set from state, so this branch runs exactly when state is 0.
        if (mUIToggle[0].value)
        {
            self = this;
            int uid = Desk.Players[0].Uid;
            if (nextVipDesc == null)
            {
                nextVipDesc = lbNextVipDesc.text;
            }
            ShowVipInfo(Desk.Players[0].VipInfo);
            lbjinbi.text = Desk.Players[0].m_Coin1.ToString();
            lbLeka.text = Desk.Players[0].m_Coin5.ToString();
            // Tiles are hidden and the list cleared right after the download starts, so stale
            // products do not show while the request runs.
            if (lastUid != uid || money.myPaylist.Count == 0)
            {
                lastUid = uid;
                LoadXML();
                foreach (PayItem item in payitems)
                {
                    item.ShowItem(null);
                }

                money.myPaylist.Clear();
            }

            ScrollView.UpdatePosition();
            VipTiShi[0].gameObject.SetActive(false);
            VipTiShi[1].gameObject.SetActive(false);
            ScrollView.gameObject.SetActive(true);
            ScrollViewVIp.gameObject.SetActive(false);
        }
        else
        {
            ShowVipInfo(Desk.Players[0].VipInfo);
            Sm_clike_VIp();
        }
    }

   
    

    private void ShowVipInfo(Vip vip) {
        Player p = Desk.Players[0];
        VipConfig vipConifg = GameConfig.VipConfig;
        // A level with no configured tier falls back to the first tier and shows VIP0 to VIP1.
        Vip curVip = vipConifg.GetVip(p.VipLevel); //我目前的VIP信息
        Vip nextVip;
        if (curVip == null) {
            curVip = vipConifg.VipInfo[0];
            nextVip = curVip;
            lbvip.text = "VIP0";
            lbvip1.text = "VIP1";
        }
        else {
            lbvip.text = "VIP" + curVip.VipLevel;
            nextVip = vipConifg.VipGetNextVip(curVip); //我的下一等Vip信息
            // Below level 10 the next-level label shows the level plus 1; at 10 or more it is
            // hidden.
            if (curVip.VipLevel < 10) {
                lbvip1.gameObject.SetActive(true);
                lbvip1.text = "VIP" + (curVip.VipLevel + 1);
            }
            else {
                lbvip1.gameObject.SetActive(false);
            }
        }

        // When current and next tier are the same object, the goal is MinVal, otherwise MaxVal;
        // p.VipLevel is the numerator in both cases.
        if (curVip == nextVip) {
            sliVipProgress.value = p.VipLevel/(float) curVip.MinVal;
        }
        else {
            sliVipProgress.value = p.VipLevel/(float) curVip.MaxVal;
        }
        // A null next tier switches the text to strMaxLevel and leaves the slider as set above.
        if (nextVip != null) {
            if (curVip == nextVip) {
                lbNextVipDesc.text = string.Format(nextVipDesc,
                    (curVip.MinVal - p.VipLevel)/100, curVip.VipName);
            }
            else {
                lbNextVipDesc.text = string.Format(nextVipDesc,
                    (curVip.MaxVal - p.VipLevel)/100, nextVip.VipName);
            }
            lbNextVipDesc.enabled = true;
            sliVipProgress.gameObject.SetActive(true);
        }
        else {
            lbNextVipDesc.text = ConstString.Constring.strMaxLevel;
            lbNextVipDesc.enabled = true;
        }
    }

    public void close() {
        Hide();
        UIManage.Self.Sm_clicl_ShowAll();
    }

    /// <summary>
    /// Stores the tile's product so luachAndroid_Pay and payResult can read it, then starts native
    /// payment.
    /// </summary>
    public void buyld(money val) {
        PayRmb = val;
        Pay();
    }

    public static void luachAndroid_Pay() {
        using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName)) {
            if (jc.GetRawClass().ToInt32() == 0) {
                return;
            }
            try {
                // The native side gets this object's name and "payResult" to call back, with
                // PayRmb.rmb as the amount and dataStore.manPay last. A zero class pointer returns
                // without a call, and call errors are swallowed.
                jc.CallStatic("Luach_Input", self.gameObject.name, "payResult", MessageLogic.MyGameInfo.uid,
                    MessageLogic.MyGameInfo.sp, GameConfig.GameId, self.PayRmb.rmb, dataStore.manPay);
            }
            catch (System.Exception) {
                
            }
        }
    }

    public static void Pay() {
        luachAndroid_Pay();
    }

    /// <summary>
    /// Native callback: shows the wait tip and copies the bought gift bag into the shared
    /// ChongZhiTemp record, if one exists.
    /// </summary>
    public void payResult() {
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strWait);
        if (ChongZhiTemp.chongzhitemp != null) {
            ChongZhiTemp.chongzhitemp.Gift = PayRmb.giftbag;
        }
    }

    private void LoadXML() {
        string url = OperWWW.GetChongzhi_Url();
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strWait);
        UIManage.Self.StartCoroutine(GameWWW.VelnetraWWW(url, null, 10, 10.0f, 0, downPayXmlResult)); //下载商品列表
    }

    private void downPayXmlResult(int result, float btime, float etime, float delaytime, WWW www,
        object arg) {
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        // On any failure nothing is drawn, and the wait tip is already hidden.
        if (result == 0 && www.error == null && www.text != string.Empty) {
            // The raw XML goes to OperWWW.PushXML before it is parsed here.
            OperWWW.PushXML(www.text);
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(www.text);
            // Only children of the root's list node are read. Money elements become product
            // records, and a label element replaces the shared ChongZhiTemp with its tip texts and
            // bl value.
            XmlNode list = xml.SelectSingleNode("//root//list");
            XmlNodeList xnl = list.ChildNodes;
            for (int i = 0; i < xnl.Count; i++) {
                if (xnl[i].Name == "money") {
                    money temp9 = new money();
                    // rmb, lddes, pic, vip, giftbag and st must be present. st fills desc, and pic
                    // is stored one lower, so pic 1 becomes 0.
                    temp9.rmb = int.Parse(xnl[i].Attributes["rmb"].Value);
                    temp9.lddes = xnl[i].Attributes["lddes"].Value;
                    temp9.pic = int.Parse(xnl[i].Attributes["pic"].Value) - 1;
                    temp9.vip = xnl[i].Attributes["vip"].Value;
                    temp9.giftbag = xnl[i].Attributes["giftbag"].Value;
                    temp9.desc = xnl[i].Attributes["st"].Value;
                    // sb is optional: if it is missing or not numeric, souccs keeps its default.
                    try {

                        temp9.souccs = int.Parse(xnl[i].Attributes["sb"].Value);
                    }
                    catch (System.Exception) {
                        
                    }
                }
                else if (xnl[i].Name == "label") {
                    ChongZhiTemp.chongzhitemp = new ChongZhiTemp();
                    ChongZhiTemp.chongzhitemp.Gift = string.Empty;
                    ChongZhiTemp.chongzhitemp.Tip = xnl[i].Attributes["val"].Value;
                    ChongZhiTemp.chongzhitemp.Tip2 = xnl[i].Attributes["val2"].Value;
                    ChongZhiTemp.chongzhitemp.Toval = long.Parse(xnl[i].Attributes["bl"].Value);
                    viptext.text = ChongZhiTemp.chongzhitemp.Tip;
                }
            }

            showpayitems();
        }
    }

    private void showpayitems() {
        // Requires a label element to have created ChongZhiTemp.chongzhitemp.
        lbdesc.text = ChongZhiTemp.chongzhitemp.Tip;
        foreach (PayItem item in payitems) {
            item.ShowItem(null);
        }

        int offx = 0;
        int offy = 0;
        int count = money.myPaylist.Count;
        // At most eight tiles are shown, matching the prefabs PayItem0 to PayItem7.
        if (count >= 8) {
            count = 8;
        }
        bool hashave = false;
        for (int i = 0; i < count; i++) {
            PayItem temp0 = null;
            hashave = false;
            foreach (PayItem item1 in payitems) {
                // A tile is reused only if its clone name matches the slot and it is inactive.
                // ShowItem(null) above deactivated every pooled tile, so a slot's earlier clone
                // qualifies.
                if (item1.gameObject.name == "PayItem" + i + "(Clone)" && !item1.gameObject.activeSelf) {
                    temp0 = item1;
                    hashave = true;
                    break;
                }
            }

            if (!hashave && i < 8) {

                // New tiles are loaded from Resources and parented to Scor at unit scale.
                GameObject cd = Instantiate(Resources.Load("UIPrefabs/PayItems/PayItem" + i)) as GameObject;
                cd.transform.parent = Scor;
                cd.transform.localScale = new Vector3(1, 1, 1);
                temp0 = cd.GetComponent<PayItem>();

                payitems.Add(temp0.GetComponent<PayItem>());
            }
            // Slot i lands in column i % 4 and row i / 4. Slot 5 sits at x = -150 + 190 = 40 and y
            // = 80 - 150 = -70.
            temp0.transform.localPosition = new Vector3(BeginItemPosX + (offx%4)*190, BeginItemPosY - offy*150, 0);
            offx ++;
            if ((offx % 4)==0)
            {
                offy ++;
            }
            temp0.ShowItem(money.myPaylist[i]);
        }
        ScrollView.UpdatePosition();
    }
    /// <summary>
    /// 向左滑动充值面板
    /// </summary>
    public void OnScrollLeft()
    {
        ScrollView.Scroll(1);
    }
    /// <summary>
    /// 向右滑动充值
    /// </summary>
    public void OnScrollRight()
    {
        ScrollView.Scroll(-1);
    }

    /// <summary>
    /// 打开充值界面
    /// </summary>
    public void Sm_clike_CHongzhi()
    {
        
        Show(0);
         VipTiShi[0].gameObject.SetActive(false);
         VipTiShi[1].gameObject.SetActive(false);
            ScrollView.gameObject.SetActive(true);
            ScrollViewVIp.gameObject.SetActive(false);
            mUIToggle[0].value = true;
            mUIToggle[1].value = false;
            ScrollView.UpdatePosition();
    }
    public void Sm_clike_VIp()
    {
        VipTiShi[0].gameObject.SetActive(false);
        VipTiShi[1].gameObject.SetActive(true);
        ScrollView.gameObject.SetActive(false);
        ScrollViewVIp.gameObject.SetActive(true);
        Player p = Desk.Players[0];
        VipConfig vipConifg = GameConfig.VipConfig;
        mUIToggle[0].value = false;
        mUIToggle[1].value = true;
        // Cards are laid out left to right, 210 apart starting at x = -275, and numbered from
        // level 1.
        if (vip.Count == 0)
        {
            for (int i = 0; i < vipConifg.VipInfo.Length; i++)
            {
                GameObject cd = Instantiate(Resources.Load("UIPrefabs/PayItems/Payvipprize")) as GameObject;
                cd.transform.parent = Scor1;
                cd.transform.localScale = new Vector3(1, 1, 1);
                cd.transform.localPosition = new Vector3((-275+ i*210), 13, 0);
                vip.Add(cd.GetComponent<Payvipprize>());
                cd.GetComponent<Payvipprize>().Show(vipConifg.VipInfo[i],i+1);
            }
        }
        ScrollView.UpdatePosition();
    }
}
