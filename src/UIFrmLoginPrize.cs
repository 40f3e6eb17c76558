/*
 * Shows the login-reward form one prize at a time. SetPrize stores the prize name and list, drops
 * prize ids 3 and 4, and picks the title by day index. ShowPrizeItem displays the first remaining
 * prize with a pop-in tween. Each click shrinks the box, removes that prize, and shows the next
 * one through the tween's finish callback. Once the list is empty, the player's uid is posted to a
 * check URL, and the reply decides whether the fill-in-info button or the close button appears.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIFrmLoginPrize : UIFrmBase {
    private string prizename = string.Empty;

    public override void Show()
    {
        base.Show();
    }
    /// <summary>
    /// The reply to this request is read in Wait, where "1" and "0" choose which button to show.
    /// </summary>
    private const string WEB_URL_CHECKREG = "http://portal.example/tools/index/checkIsReg.html";   //检查资料完整度
    [SerializeField]
    private GameObject btnPrize; //bottom
    [SerializeField]
    private GameObject PrizeItem;//中间的物品框
    [SerializeField]
    private GameObject btnCloseObj; //吐司显示按钮
    [SerializeField]
    private GameObject btnFillInfo; //填写个人资料按钮
    /// <summary>
    /// This field is not serialized; it is assigned from TweenScale.Begin each time the box
    /// animates.
    /// </summary>
    private TweenScale PrizeItemAni;//控制中间框的动画播放
    [SerializeField]
    private UILabel lbPrizeName;//中间框的登录的天数
    [SerializeField]
    private GameObject Objvip;//流光
    [SerializeField]
    private UITexture txPrizeico;//奖励物品的图片
    [SerializeField]
    private UILabel lbPrize;//显示奖励物品的名字
    [SerializeField]
    private GameObject[] zishiying;//自适应
    [SerializeField]
    private UILabel uiTitle;//标题
    [SerializeField]
    private GameObject[] PrzieObj;//显示奖励区
    [SerializeField]
    private UILabel PrizeDay;//第几天的提示
    [SerializeField]
    private GameObject TxtureRoom;
    [SerializeField]
    private UITexture[] TexTure;
    [SerializeField]
    private UILabel[] TextureName;
    [SerializeField]
    private UILabel VIpTishi;

    int dateTIme;
    bool isvip;
    List<LoginPrizeItem> prize=new List<LoginPrizeItem>();
    /// <summary>
    /// prize refers to the caller's list, so the removals change that list too. Setting i to -1
    /// restarts the scan at 0 after each removal; for example, ids [3,5,4] become [5,4] and then
    /// [5]. A non-numeric prizeid makes int.Parse throw.
    /// </summary>
    public void SetPrize(int Prizeidx,string name,List<LoginPrizeItem> val)
    {
        prizename = name;
        prize = val;
        for(int i = 0; i < prize.Count; i++)
        { 
            if(int.Parse(prize[i].prizeid) ==3 || int.Parse(prize[i].prizeid) == 4)
            {
                prize.Remove(prize[i]);//3,4号奖励删除
                i = -1;
            }
        }
        dateTIme = Prizeidx;
        // Days below 6 use the daily title and a day label; for example, 3 gives "3" followed by
        // strTian. Later days switch to the second reward area without a day label.
        if (Prizeidx < 6)
        {
            uiTitle.text = ConstString.Constring.strLoginPrz;
            PrzieObj[0].SetActive(true);
            PrzieObj[1].SetActive(false);
            PrizeDay.text = Prizeidx + ConstString.Constring.strTian;
        }
        else
        {
            uiTitle.text = ConstString.Constring.strLoginPrz1;
            PrzieObj[0].SetActive(false);
            PrzieObj[1].SetActive(true);
        }
    }
    void showPrize()
    {
        // VIP status comes only from whether VipInfo is non-null; ShowPrizeItem reads it to toggle
        // the glow object.
        if (Desk.Players[0].VipInfo != null)
        {
            isvip = true;
        }
        else
        {
            isvip = false;
        }
        btnPrize.SetActive(false);
        PrizeItem.SetActive(false);
        btnCloseObj.SetActive(false);
        btnFillInfo.SetActive(false);
        ShowPrizeItem();
    }
    //这个是关闭登录送礼界面的
    public void btnClose()
    {
        // The leka info tip appears only when the list has an entry whose opt is "1"; the daily
        // check form opens either way.
        if (dataStore.leka_json.Count > 0 && dataStore.leka_json[0].data.opt == "1")
        {
            Debug.LogError("dataStore.leka_json[0].data.info==>" + dataStore.leka_json[0].data.info);
            UIManage.Self.GetFrm<AllSuccesTips>().Show(dataStore.leka_json[0].data.info, 0);
        }
        Hide();
        UIManage.Self.GetFrm<UIFrmDailyCheck>().SHow();
    }
    public void sm_click_btnPrize()
    {
        ShowPrizeItem();
    }
    //按钮关闭礼券界面
    public void sm_click_btnPrizeItem()
    {
        // With an empty list the click does nothing. The first prize is removed before the shrink
        // finishes, so ScaleDone's call to ShowPrizeItem shows the next one. onFinished is cleared
        // first so that only ScaleDone is attached.
        if (prize.Count > 0)
        {
            PrizeItemAni = TweenScale.Begin(PrizeItem, AniTime, Vector3.zero);
            PrizeItemAni.onFinished.Clear();
            prize.RemoveAt(0);
            PrizeItemAni.onFinished.Add(new EventDelegate(ScaleDone));
        }
    }
    //中间框消失后的回调
    void ScaleDone()
    {
        ShowPrizeItem();
    }

    /// <summary>
    /// Fills the four reward labels from login_reward in the order tools100, tools103, tools104,
    /// tools101.
    /// </summary>
    public void ShowPrize_Show(Json_GetLogin_Reward json)
    {
        base.Show();
        uiTitle.text = string.Empty;
        Player player = Desk.Players[0];

        VIpTishi.text = json.data.seven_day_reward_msg;
        TextureName[0].text = string.Format("魅力X{0}", json.data.login_reward.tools100);
        TextureName[1].text = string.Format("鲜花X{0}", json.data.login_reward.tools103);
        TextureName[2].text = string.Format("鸡蛋X{0}", json.data.login_reward.tools104);
        TextureName[3].text = string.Format("喇叭X{0}", json.data.login_reward.tools101);

    }
    public void ShowPrizeItem()
    {
        uiTitle.text = string.Empty;
        LoginPrizeItem obj = new LoginPrizeItem();
        if (prize.Count > 0)
        {
            obj = prize[0];
            if (isvip)
            {
                Objvip.SetActive(true);
            }
            else
            {
                Objvip.SetActive(false);
            }
            lbPrizeName.text = prizename;

            // Type "0" is a currency prize: the label joins the value with CoinName indexed by
            // prizeid, and the icon always comes from item 14. Other types look up the item by
            // prizeid for both the name and the icon.
            if (obj.type == "0")
            {
                lbPrize.text = obj.val + ConstString.CoinName[int.Parse(obj.prizeid)];
                SrcItemConfig list = GameConfig.SrcItemList;
                ItemSrc item = list.GetSrcItemById(14);
                txPrizeico.mainTexture = item.GetItemIco();
            }
            else
            {
                SrcItemConfig list = GameConfig.SrcItemList;
                ItemSrc item = list.GetSrcItemById(int.Parse(obj.prizeid));
                lbPrize.text = item.SrcName + "X" + obj.val;
                txPrizeico.mainTexture = item.GetItemIco();
            }
        }
        else
        {
            
            // With no prizes left, the box is hidden, the uid is saved to PlayerPrefs, and the
            // check request starts. The return skips the pop-in tween below.
            btnPrize.SetActive(false);
            PrizeItem.SetActive(false);
            Player player = Desk.Players[0];
            WWWForm form1 = new WWWForm();
            form1.AddField("uid", player.Uid);
            PlayerPrefs.SetString("uid", player.Uid + string.Empty);
           StartCoroutine( GameWWW.VelnetraWWW(WEB_URL_CHECKREG, form1, 20, 3f, 0f, Wait));
            return;
        }
        btnPrize.SetActive(false);
        btnCloseObj.SetActive(false);
        btnFillInfo.SetActive(false);
        PrizeItem.SetActive(true);
        // Pops the box to 1.2 scale over 0.2 s. NGUI's TweenScale.Begin reuses the object's
        // existing tween, so clearing onFinished stops ScaleDone from the shrink firing again at
        // the end of this grow.
        PrizeItemAni = TweenScale.Begin(PrizeItem, 0.2f, new Vector3(1.2f, 1.2f, 1f));
        PrizeItemAni.onFinished.Clear();
    }
    void Wait(int result, float btime, float etime, float delaytime, WWW www, object arg)
    {
        // A result of 0 with an error-free, non-empty reply chooses by text: "1" shows the
        // fill-in-info button and "0" the close button. Any other text shows neither. An error, an
        // empty reply or a non-zero result shows the close button.
        if (result == 0)
        {
            if (www.text != string.Empty && www.error == null)
            {
                if (www.text == "1")
                {
                    btnFillInfo.SetActive(true);
                }
                else if (www.text == "0")
                {
                    btnCloseObj.SetActive(true);
                }
            }
            else
            {
                btnCloseObj.SetActive(true);
            }
        }
        else
        {
            btnCloseObj.SetActive(true);
        }
    }
}
