/*
 * Drives the login form: it fills the name and password fields and starts the login, and it shows
 * up to four saved accounts in a drop-down with their head images. The first instance created
 * registers itself as the static Self. Every Show path closes the account drop-down and lays out
 * the login and registration buttons from MessageLogic.Android_NumBan. The fields can also be
 * filled by an Android string or by ShowIos, which logs in at once. Update maps Tab to switching
 * focus and Enter to logging in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class UIFrmLogin : UIFrmBase {
    private static UIFrmLogin self=null;
    public static UIFrmLogin Self
    {
        get
        {
            return self;
        }
    }
    void Awake()
    {
        // Only the first instance becomes Self; later instances leave it unchanged.
        if (self != null) return;
        self = this;
    }
    #region 快速登录列表 ----在点击快速登录时展开和收缩----

    /// <summary>
    /// When this is true, the next ShowArr takes the closing branch; when false, it takes the
    /// opening branch. Because it starts true, the first ShowArr call hides the list.
    /// </summary>
    private bool isShowArr = true;//初始化为关闭状态

    /// <summary>
    /// The opening branch caps the list at four entries, matching the four slots the closing branch
    /// hides. With no saved accounts it does nothing and the flag stays false. The backing height
    /// is 10 + 60 per row, so three accounts give 190.
    /// </summary>
    public void ShowArr()
    {
        if (!isShowArr)
        {
            int len = MessageLogic.AccountList.AccountList.Count;
            if (len > 4)
            {
                len = 4;
            }
            if (len > 0)
            {
                for (int i = 0; i < len; i++)
                {
                    itemArr[i].SetActive(true);
                    StartCoroutine(Headshow(MessageLogic.AccountList.AccountList[i], i, MessageLogic.AccountList.AccountList[i].uid));
                    uiNickArr[i].text = MessageLogic.AccountList.AccountList[i].nick;
                    uiUnameArr[i].text = MessageLogic.AccountList.AccountList[i].userid;
                }
                this.uiArrBack.gameObject.SetActive(true);
                uiArrBack.height = 10 + (60 * len);
                isShowArr = !isShowArr;
                // The name and password colliders stay off while the list is open; the closing
                // branch turns them back on.
                txtName.collider.enabled = false;
                txtPwd.collider.enabled = false;
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                itemArr[i].SetActive(false);
            }
            this.uiArrBack.gameObject.SetActive(false);
            isShowArr = !isShowArr;
            txtName.collider.enabled = true;
            txtPwd.collider.enabled = true;
        }
        try
        {
            // This analytics event is wrapped so that any failure in it is ignored.
            velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0], null, "QieHuan num_" + MessageLogic.AccountList.AccountList.Count);
        }
        catch (System.Exception ex)
        {

        }
    }

    [SerializeField]
    private GameObject[] itemArr;
    [SerializeField]
    private UISprite uiArrBack;
    [SerializeField]
    private UITexture[] uiHeadImg;
    [SerializeField]
    private UILabel[] uiNickArr;
    [SerializeField]
    private UILabel[] uiUnameArr;

    /// <summary>
    /// Posts the saved account's uid and stored password. It clears dataStore.LoginNumitme on every
    /// non-empty, error-free response. On status "0", a non-"0" image id fetches the picture
    /// asynchronously; otherwise it uses the account's local head. The slot index k is passed as a
    /// string so the callback can find its texture.
    /// </summary>
    IEnumerator Headshow(AccountInfo myinfo, int k, int uid)
    {

        string url = GameConfig.URL_getHeadImgs_new;
        WWWForm form = new WWWForm();
        form.AddField("uid", myinfo.uid);
        form.AddField("pwdmd5", myinfo.pwd);
        form.AddField("type", 0);

        WWW www = new WWW(url, form);
        yield return www;
        if (www.error == null && www.text != string.Empty)
        {
            LoginImg objjson = JsonMapper.ToObject<LoginImg>(www.text.Trim());
            dataStore.LoginNumitme.Clear();
            if (objjson.status == "0")
            {
                if (objjson.data.id != "0")
                {
                    GameWWW.GetHeadImg(objjson.data.id, k.ToString(), uid, cb_loadHead);
                }
                else
                {
                    uiHeadImg[k].mainTexture = ResHelper.Self.GetHeadImgUers(MessageLogic.AccountList.AccountList[k].head, null);
                }
            }
        }
    }
    /// <summary>
    /// 加载头像回调
    /// </summary>
    /// <param name="ret"></param>
    /// <param name="Tex"></param>
    void cb_loadHead(int ret, string num, Texture2D Tex, object uid)
    {

        // A ret of 0 means the image loaded; num is parsed back into the slot index that Headshow
        // sent.
        if (ret == 0)
        {
            uiHeadImg[int.Parse(num)].mainTexture = Tex;
        }
    }

    public void sm_close_click()
    {
        Hide();
    }
    /// <summary>
    /// 登录
    /// </summary>
    public void sm_OK_click()
    {
        // Order matters here: the old socket is closed, the login state reset and both bag lists
        // emptied before Login_server starts. The match state, signin rewards and form visibility
        // are reset afterwards.
        MessageLogic.CloseSocket();
        MessageLogic.m_LoginState = 0;
        Desk.Players[0].Bag.MyItem.Clear();
        Desk.Players[0].Bag.RecItem.Clear();
        MessageLogic.Login_server(txtName.value, txtPwd.value);

        // 清空赛事数据
        GameMatchInfo match = GameMatchs.gameMatch();
        if (match != null)
        {
            match.PlayerState = 0;
            match.MatchState = -1;
        }

        MessageLogic.SendMsg_2_89();
        Room.signin_reward.Clear();

        Hide();
    }

    public void sm_More_click()
    {
        ShowArr();
    }

    /// <summary>
    /// Each button fills the fields from the saved account at that index.
    /// </summary>
    public void sm_Item0_click()
    {
        Show(0);
    }
    public void sm_Item1_click()
    {
        Show(1);
    }
    public void sm_Item2_click()
    {
        Show(2);
    }
    public void sm_Item3_click()
    {
        Show(3);
    }
    #endregion
    private bool isShow = true;
    /// <summary>
    /// isShow true means the field is currently masked. Unmasking copies the value into the label.
    /// Masking shows a fixed "******" whatever the length, or an empty label when no password is
    /// set.
    /// </summary>
    public void ShowPwd()
    {
        if (isShow)
        {
            txtPwd.inputType = UIInput.InputType.Standard;
            txtPwd.label.text = txtPwd.value;
            isShow = false;
        }
        else
        {
            txtPwd.inputType = UIInput.InputType.Password;
            if (txtPwd.value != string.Empty)
            {
                txtPwd.label.text = "******";
            }
            else
            {
                txtPwd.label.text = string.Empty;
            }
            isShow = true;
        }
    }
    
    //使用指定用户名密码登录 可自动填充TXT
    public void Show(string userid, string pwd)
    {
        if (isShowArr)
            ShowArr();
        base.Show();

        BtnIOS[0].SetActive(false);
        BtnIOS[1].SetActive(false);
        BtnIOS[2].SetActive(false);
        BtnIOS[3].SetActive(false);
        BtnAndoridZhuCei.SetActive(false);
        if (MessageLogic.Android_NumBan == "0")
        {
            BtnLoginOK.SetActive(true);
            BtnLoginOK.transform.localPosition = new Vector3(90f, -75f, 0f);
            BtnAndoridZhuCei.SetActive(true);
            BtnAndoridZhuCei.transform.localPosition = new Vector3(-90f, -75f, 0f);
        }
        else
        {
            BtnLoginOK.SetActive(true);
            BtnLoginOK.transform.localPosition = new Vector3(5f, -75f, 0f);
            BtnAndoridZhuCei.SetActive(false);
            BtnAndoridZhuCei.transform.localPosition = new Vector3(-90f, -75f, 0f);
        }
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        txtName.value = userid;
        txtPwd.value = pwd;
        txtName.label.text = userid;
        txtPwd.label.text = pwd;
    }
    
    
    /// <summary>
    /// 使用快速登录账号登录
    /// </summary>
    /// <param name="idx"></param>
    public void Show(int idx){
        if (idx > -1)
        {
            txtName.value = MessageLogic.AccountList.AccountList[idx].userid;
            txtPwd.value = MessageLogic.AccountList.AccountList[idx].pwd;
        }
        if (isShowArr)
            ShowArr();
        base.Show();

        BtnIOS[0].SetActive(false);
        BtnIOS[1].SetActive(false);
        BtnIOS[2].SetActive(false);
        BtnIOS[3].SetActive(false);
        BtnAndoridZhuCei.SetActive(false);
        if (MessageLogic.Android_NumBan == "0")
        {
            BtnLoginOK.SetActive(true);
            BtnLoginOK.transform.localPosition = new Vector3(90f, -75f, 0f);
            BtnAndoridZhuCei.SetActive(true);
            BtnAndoridZhuCei.transform.localPosition = new Vector3(-90f, -75f, 0f);
        }
        else
        {
            BtnLoginOK.SetActive(true);
            BtnLoginOK.transform.localPosition = new Vector3(5f, -75f, 0f);
            BtnAndoridZhuCei.SetActive(false);
            BtnAndoridZhuCei.transform.localPosition = new Vector3(-90f, -75f, 0f);
        }       
    }


    public override void Show()
    {
        // lastUID takes the first saved account's user id, and the form then opens prefilled with
        // that account, or with the fields untouched when the list is empty.
        if (MessageLogic.AccountList.AccountList.Count > 0)
            lastUID = MessageLogic.AccountList.AccountList[0].userid;
        else
            lastUID = string.Empty;

        if(MessageLogic.AccountList.AccountList.Count>0)
        {
            Show(0);
        }
        else
        {
            Show(-1);
        }
        
    }

    #region //进入IOS登录

    public void BtnZhu_Click()
    {
        StartCoroutine(ZHuCei());
    }
    /// <summary>
    /// Fills both fields and starts the login at once.
    /// </summary>
    public void ShowIos(string txtname, string txtpwd)
    {
        txtName.value = txtname;
        txtPwd.value = txtpwd;
        sm_OK_click();
    }
    public void BtnWeixi()
    {
    }
    public void BtnQQ()
    {
    }
    /// <summary>
    /// A raw class pointer of 0 means the Java class was not found, so the call is skipped.
    /// Exceptions from the static call are swallowed. The coroutine never yields a frame; it
    /// finishes or breaks in the same step.
    /// </summary>
    IEnumerator ZHuCei()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
        {
            if (jc.GetRawClass().ToInt32()==0)
                yield break;
            try
            {
                jc.CallStatic("AndroidZhuCei");
            }
            catch (Exception ex)
            { }
        }
    }
    /// <summary>
    /// Expects user id and password joined by '|'. Only the input values are set, not their labels.
    /// </summary>
    public void AndroidLogin(string useridpwd)
    {
        if (useridpwd != null)
        {
            String[] list = useridpwd.Split('|');
            if (list[0] != null && list[1] != null)
            {
                txtName.value = list[0];
                txtPwd.value = list[1];
            }
        }

    }
    #endregion
    [SerializeField]
    private UIInput txtName;
    [SerializeField]
    private UIInput txtPwd;
    [SerializeField]
    private GameObject[] BtnIOS;
    [SerializeField]
    private GameObject BtnAndoridZhuCei;
    [SerializeField]
    private GameObject BtnLoginOK;

    private string lastUID = string.Empty;
    /// <summary>
    /// 按键切换控制
    /// </summary>
    void Update()
    {
        // Moves focus to the password field when the name input's "Label" child has children, and
        // to the name field otherwise.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (txtName.transform.FindChild("Label").childCount > 0)
            {
                txtPwd.isSelected = true;
                txtName.isSelected = false;
            }
            else
            {
                txtName.isSelected = true;
                txtPwd.isSelected = false;
            }
        }
        // Enter logs in whenever this component is updating.
        if (Input.GetKeyDown(KeyCode.Return)||Input.GetKeyDown(KeyCode.KeypadEnter))
        { 
            sm_OK_click();
        }
    }
}
