/*
 * Shows a panel for looking up another player by UID and sending them an item. Show opens it in
 * one of two modes. State 1 keeps the item details and waits for a search. State 2 fills in the
 * given UID and starts the lookup at once. Each lookup sends a server request and starts UesTime,
 * which polls Room.UesJson until it matches the typed UID and then fills the profile labels and
 * starts Headshow for the avatar. Self_event_oper and setinfo set isseekok, which UesTime reads to
 * decide whether to reveal the nickname.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class UIFrmShowGiving : UIFrmBase
{
    [SerializeField]
    private UILabel Tishi;	//提示
    [SerializeField]
    private UIInput input;	//用户输入UID
    [SerializeField]
    private UILabel Nick;	//昵称
    [SerializeField]
    private UISprite sex;	//性别
    [SerializeField]
    private UILabel ID;		//UID
    [SerializeField]
    private UILabel level;	//等级
    [SerializeField]
    private UILabel money;	//金额
    [SerializeField]
    private UILabel Charm;	//魅力
    [SerializeField]
    private UILabel Record;	//战绩
    [SerializeField]
    private UITexture texture;	//玩家头像
    [SerializeField]
    private GameObject[] Btn;	//显示按钮

    private int Itemid;	//道具ID
    private int count;	//道具数量
    private byte leixing;	//要送的货币类型
    private long Moneycount;	//送的数量
    private int stateShow;	//显示状态 1 是赠送信息   2 是为输入UID显示信息
    /// <summary>
    /// Set by the search and by setinfo; UesTime reads it after its final one-second wait to decide
    /// whether to hide the loading tip and show the nickname.
    /// </summary>
    private bool isseekok;	//允许赠送

    /// <summary>
    /// Written only by Sm_click_sousuo and used as the recipient by Sm_click_zengsong.
    /// </summary>
    private string uid = string.Empty;	//UID

    //显示	itemid	道具ID			num		道具数量 
    //BuyCoinType	货币类型			state	状态
    //ues_id        UID				money	货币数量
    public void Show(int itemid, int num, byte BuyCoinType, int state, string ues_id, long money = 0)
    {
        base.Show();

        // Any state other than 1 or 2 only shows the base panel and hides the nickname.
        if (state == 1)
        {
            this.input.value = string.Empty;
            this.input.label.text = "ID:";
            this.Itemid = itemid;
            this.count = num;
            this.stateShow = state;
            this.Moneycount = money;
            this.leixing = BuyCoinType;

            Btn[0].SetActive(true);
            Btn[1].SetActive(false);
            Tishi.gameObject.SetActive(true);
        }
        else if (state == 2)
        {
            this.input.value = ues_id;
            this.input.label.text = ues_id;
            this.Moneycount = 0;
            this.stateShow = state;
            // Mode 2 looks up the given UID at once, without waiting for a search click.
            OperWWW.Self.ShowGiving(6, ues_id, string.Empty, false);
            StartCoroutine(UesTime());

            Btn[0].SetActive(false);
            Btn[1].SetActive(true);
            Tishi.gameObject.SetActive(false);
        }

        // The nickname stays hidden until UesTime confirms a lookup.
        Nick.gameObject.SetActive(false);
    }
    //关闭
    public void Sm_close()
    {
        base.Hide();
    }
    /// <summary>
    /// 搜索用户
    /// </summary>
    public void Sm_click_sousuo()
    {
        // An empty box sends no request and shows the "no such player" tip instead.
        if (input.value != string.Empty)
        {
            isseekok = true;
            uid = input.value;
            OperWWW.Self.ShowGiving(6, uid, string.Empty, false);
            StartCoroutine(UesTime());
        }
        else
        {
            isseekok = false;
            UIManage.Self.GetFrm<UIFrmTips>().Hide();
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.NoPeople, 0);
        }
    }
    /// <summary>
    /// 搜索到的UID赠送
    /// </summary>
    public void Sm_uers_Add()
    {
        // ID.text holds the UID from the last successful lookup, so editing the box after a search
        // blocks this request until a new search runs.
        if (input.value == ID.text)
        {
            GameWWW.Getlbs_game_1_new(2, input.value, 0, 0);
        }
        else
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.NoPeople1, 0);
        }
    }
    /// <summary>
    /// Handles a lookup reply; JSON that fails to parse is dropped silently and leaves the panel as
    /// it was.
    /// </summary>
    public void Self_event_oper(string jsontext, int oper, string fuid, string sms)
    {
        jdUidinfor js;
        try
        {
            js = JsonMapper.ToObject<jdUidinfor>(jsontext);
        }
        catch (System.Exception)
        {
            return;
        }

        if (js.result == "0")
        {
            if (js.arr8 != null)
            {
                string newhead=string.Empty;
                if (js.arr8[0].headindx != null)
                {
                    // newhead stays empty unless headindx parses to a positive number.
                    if (int.Parse(js.arr8[0].headindx)>0)
                    {
                        newhead = js.arr8[0].headindx;
                    }
                    setinfo(js.arr8[0].head, newhead, js.arr8[0].nick, js.arr8[0].uid);
                }
            }
            else
            {
                // An empty head makes setinfo take its not-found branch.
                setinfo(string.Empty, string.Empty, js.msg, string.Empty);
            }
        }
        else
        {
            setinfo(string.Empty, string.Empty, js.msg, string.Empty);
        }
    }
    public void setinfo(string head, string newhead,string tnick, string uid)
    {
        // An empty head means no player was found, so isseekok is cleared and the tip is shown.
        if (head == string.Empty)
        {
            isseekok = false;
            UIManage.Self.GetFrm<UIFrmTips>().Hide();
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.NoPeople, 0);
        }
        else
        {
            isseekok = true;
            Tishi.gameObject.SetActive(false);
            texture.gameObject.SetActive(true);
            this.Nick.text = tnick;
            this.ID.text = uid;
        }
    }
    IEnumerator UesTime()
    {
        if (input.value != string.Empty)
        {
            GameWWW.GetUesinfo(input.value);
            int count = 0;
            Nick.gameObject.SetActive(false);
            UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strCheckVer, 0f);

            // Waits at most five one-second steps. If Room.UesJson never reports the typed UID,
            // the labels below are filled after about 5 s from whatever it holds.
            while (Room.UesJson.m_Uid.ToString() != input.value && count < 5)
            {
                yield return new WaitForSeconds(1);
                count++;
            }
        }
        this.level.text = "Lv" + Room.UesJson.VipLevel;
        this.money.text = Room.UesJson.m_Coin0.ToString();
        this.Charm.text = Room.UesJson.m_Coin3.ToString();
        // Builds the record as wins, the first suffix, losses, then the second suffix.
        this.Record.text = Room.UesJson.GameWinNum + ConstString.Constring.NewstrWinning[0] + Room.UesJson.GameLoseNum + ConstString.Constring.NewstrWinning[1];
        if (Room.UesJson.Usex == 1)
        {
            this.sex.spriteName = "flg_male";
        }
        else
        {
            this.sex.spriteName = "flag_female";
        }

        StartCoroutine(Headshow(input.value));
        // This extra second gives a reply time to reach Self_event_oper and update isseekok before
        // it is checked.
        yield return new WaitForSeconds(1);
        if (isseekok)
        {
            UIManage.Self.GetFrm<UIFrmTips>().Hide();
            Nick.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Posts the UID with type 0 to the avatar address. Any failure while handling the reply,
    /// including int.Parse on a non-numeric UID, is caught and ignored.
    /// </summary>
    IEnumerator Headshow(string uid)
    {
        string url = GameConfig.URL_getHeadImgs_new;
        WWWForm form = new WWWForm();
        form.AddField("uid", uid);
        form.AddField("type", 0);
        WWW www = new WWW(url, form);
        yield return www;
        try
        {
            if (www.error == null && www.text != string.Empty)
            {
                LoginImg objjson = JsonMapper.ToObject<LoginImg>(www.text.Trim());
                // The store is cleared on every reply without an error and with a non-empty body,
                // before its status is checked.
                dataStore.LoginNumitme.Clear();
                if (objjson.status == "0")
                {
                    // An id of "0" means no uploaded avatar, so a built-in image is chosen from
                    // the sex in Room.UesJson: "2" for male and "4" otherwise.
                    if (objjson.data.id != "0")
                    {
                        GameWWW.GetHeadImg(objjson.data.id, "0", int.Parse(uid), new GetImgCallBack(this.cb_loadHead));
                    }
                    else
                    {
                        if (Room.UesJson.Usex == 1)
                        {
                            texture.mainTexture = ResHelper.Self.GetHeadImgUers("2", null);
                        }
                        else
                        {
                            texture.mainTexture = ResHelper.Self.GetHeadImgUers("4", null);
                        }
                    }
                }
            }
        }
        catch (System.Exception)
        {

        }
    }
    /// <summary>
    /// Applies the downloaded texture only when ret is 0; any other code keeps the current image.
    /// </summary>
    private void cb_loadHead(int ret, string num, Texture2D Tex, object uid)
    {
        if (ret == 0)
        {
            texture.mainTexture = Tex;
        }
    }
    #region 赠送部分		
    /// <summary>
    /// Sends one item with the stored id and count to the searched uid, sends the two follow-up
    /// messages, then opens the shop and closes this panel.
    /// </summary>
    public void Sm_click_zengsong()
    {
        GameWWW.Tool_sendNew(this.uid, Itemid, 1, count);
        MessageLogic.SendMsg_2_91(1);
        MessageLogic.SendMsg_3_5(1);
        UIManage.Self.ShowShop();
        this.Sm_close();
    }
    #endregion
}
