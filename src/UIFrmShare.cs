/*
 * Panel with three tabs, chosen through Toggle: two reward views and a phone-binding form. Show
 * resets the form and opens tab 2, where FillInfo asks the server about the profile and hides the
 * form when the reply is 0. Tabs 0 and 1 send Share_clile with types 1 and 0. Its callback stores
 * a successful reply in Share and its type in shareType, and ShareTiem polls for that reply before
 * ShareShow draws the milestones and progress bar. The form is checked locally and can request a
 * code with a countdown; the binding request's replies, like most others, appear as AllSuccesTips
 * messages.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIFrmShare : UIFrmBase
{
    /// <summary>
    /// Toggle[0] and Toggle[1] select the two reward views and Toggle[2] the binding form.
    /// ToggleTypeOnClick and achievement both read these values.
    /// </summary>
    [SerializeField]
    UIToggle[] Toggle;
    /// <summary>
    /// objItems[0] holds the reward views and objItems[1] the binding form; the tab handlers keep
    /// just one of them active.
    /// </summary>
    [SerializeField]
    GameObject[] objItems;
    [SerializeField]
    UILabel NameChi;
    [SerializeField]
    UILabel Tishi;
    /// <summary>
    /// Btnbuttn[0] and [1] are shown for tab 0, and [2] and [3] for tab 1; Show hides all four.
    /// </summary>
    [SerializeField]
    GameObject[] Btnbuttn;
    /// <summary>
    /// Each entry is matched by index to leiji_data in the reply. Each needs children named Label
    /// and jinbi, a BoxCollider and a UISprite.
    /// </summary>
    [SerializeField]
    GameObject[] BGJiangli;
    /// <summary>
    /// Used as a progress bar: ShareShow sets barSize to the filled share and value to 0.
    /// </summary>
    [SerializeField]
    UIScrollBar scrollbar;
    [SerializeField]
    UILabel PCTiShi;
    [SerializeField]
    UILabel PCShareTiShistring;

    /// <summary>
    /// Holds at most the latest successful reply, because Share_clileJson clears it before adding.
    /// Readers always use Share[0].
    /// </summary>
    public List<ShareJson> Share = new List<ShareJson>();
    // The request type (Share_clile's type) of the reply that Share holds.
    private int shareType = -1;

    [SerializeField]
    UIInput NIckName;
    [SerializeField]
    UIInput Phone;
    [SerializeField]
    UIInput Mima;
    [SerializeField]
    UIInput ReMima;
    [SerializeField]
    UIInput YanzhengMa;

    [SerializeField]
    UILabel lblTime;
    [SerializeField]
    UIPlayAnimation btnGetYanZM;
    [SerializeField]
    GameObject objShow;
    [SerializeField]
    UILabel lblTips;
    [SerializeField]
    UITexture Erwm;

    /// <summary>
    /// Index of the tab last acted on. ToggleTypeOnClick ignores a toggle equal to it, and
    /// ShareTiem stops once it changes.
    /// </summary>
    private int stateToggle;

    /// <summary>
    /// 是否成功获取验证码
    /// </summary>
    private bool isGetNumber = false;
    private bool isRandom;
    /// <summary>
    /// Queue of random nicknames from the server. sm_Rdm_click takes from the front and fetches a
    /// new batch only when the queue is empty.
    /// </summary>
    private List<string> nicks = new List<string>();


    private static UIFrmShare self = null;
    public static UIFrmShare Self
    {
        get { return self; }
    }

    /// <summary>
    /// The first instance to wake becomes Self; later instances leave it unchanged.
    /// </summary>
    void Awake()
    {
        if (self == null)
        {
            self = this;
        }
    }

    public void Show()
    {
        base.Show();

        // Each opening empties every input and puts prompts in their labels, with the player's
        // current nickname as the nickname placeholder.
        Phone.value = string.Empty;
        Mima.value = string.Empty;
        YanzhengMa.value = string.Empty;
        NIckName.value = string.Empty;
        ReMima.value = string.Empty;

        Phone.label.text = ConstString.Constring.inputPhone;
        Mima.label.text = ConstString.Constring.inputName;
        ReMima.label.text = ConstString.Constring.inputName;
        NIckName.label.text = Desk.Players[0].Nick;
        YanzhengMa.label.text = ConstString.Constring.verificationrompt;
        objShow.SetActive(true);
        lblTips.gameObject.SetActive(false);

        Btnbuttn[0].SetActive(false);
        Btnbuttn[1].SetActive(false);
        Btnbuttn[2].SetActive(false);
        Btnbuttn[3].SetActive(false);
        PCTiShi.gameObject.SetActive(false);

        //活动状态索引
        Toggle[2].value = true;
        Toggle[1].value = false;
        Toggle[0].value = false;
        objItems[1].SetActive(true);
        objItems[0].SetActive(false);
        StartCoroutine(FillInfo());
        // Matching stateToggle to the tab selected in code makes a later ToggleTypeOnClick for tab
        // 2 do nothing. FillInfo yields on its first step, so this line runs before the request is
        // built.
        stateToggle = 2;

        PCShareTiShistring.text = "";
        // The code image stays hidden until Erwmtexture loads it.
        Erwm.gameObject.SetActive(false);
    }
    public void Erwmtexture()
    {
        StartCoroutine(GetTexture());
    }
    /// <summary>
    /// The URL is get_invite_Erwm formatted with GameConfig.GameCurrSP. On any error the image
    /// stays hidden and no message is shown.
    /// </summary>
    IEnumerator GetTexture()
    {
        //拉取二维码
        Debug.LogError("sp = " + GameConfig.GameCurrSP);
        string url = string.Format(GameConfig.get_invite_Erwm, GameConfig.GameCurrSP);
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null && www.isDone)
        {
            Erwm.gameObject.SetActive(true);
            Texture2D pic = www.texture;
            Erwm.mainTexture = pic;
        }
    }

    //界面刷新--覆盖
    IEnumerator FillInfo()
    {
        // A loading tip shows for a fixed two seconds before the request is sent. The reply body
        // is parsed as an integer. A 0 hides the form and, after AniTime, shows lblTips; any other
        // number leaves the form as it is. A non-numeric body makes int.Parse throw, which ends
        // the coroutine.
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadGame);
        yield return new WaitForSeconds(2.0f);
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        Toggle[2].value = true;
        Player p = Desk.Players[0];
        WWWForm form = new WWWForm();
        form.AddField("uid", p.Uid);
        form.AddField("type", 1);
        WWW www = new WWW(GameConfig.URL_FillInfo, form);
        yield return www;
        int state = int.Parse(www.text.Trim());
        if (state == 0)
        {
            objShow.SetActive(false);
            yield return new WaitForSeconds(AniTime);
            lblTips.gameObject.SetActive(true);
        }
    }
    //界面刷新
    IEnumerator ShareTiem(int state, int i)
    {
        // The reply held before this request is kept in previous, so the loop below can tell when
        // a new one has arrived.
        ShareJson previous = Share.Count > 0 ? Share[0] : null;
        Share_clile(state);
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadGame);
        yield return new WaitForSeconds(2.0f);
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        // Waits while Share is empty, still holds the old object, or holds a reply of another
        // type, and only while the user stays on tab i. A failed request leaves Share unchanged,
        // so the loop keeps waiting until the tab changes.
        while ((Share.Count == 0 || Share[0] == previous || shareType != state) && stateToggle == i)
        {
            yield return null;
        }
        if (stateToggle != i)
        {
            yield break;
        }
        ShareShow(state, i);
    }

    /// <summary>
    /// Draws tab i from Share[0]. Each BGJiangli slot gets the matching milestone's texts. A
    /// milestone whose time user_info.utime has reached adds 0.25 to the bar and records its time
    /// in b. The first one not yet reached adds only the part already covered, as the example below
    /// shows.
    /// </summary>
    public void ShareShow(int state, int i)
    {
        Toggle[0].value = true;
        Toggle[1].value = false;

        float a = 0f;
        int b = 0;
        // In tab 0 this stays true until the first unreached milestone, so only that one milestone
        // adds a partial fill.
        bool color = true;

        if (i == 0)
        {
            Btnbuttn[0].SetActive(true);
            Btnbuttn[1].SetActive(true);
            Btnbuttn[2].SetActive(false);
            Btnbuttn[3].SetActive(false);
            PCTiShi.gameObject.SetActive(false);
            NameChi.text = string.Format(ConstString.Constring.shareString, Share[0].data.user_info.sutime);
            Tishi.text = string.Format(ConstString.Constring.shareString1, Share[0].data.coin);
            scrollbar.value = 0;
            for (int a1 = 0; a1 < BGJiangli.Length; a1++)
            {
                BGJiangli[a1].transform.FindChild("Label").GetComponent<UILabel>().text = string.Format(ConstString.Constring.shareNum, Share[0].data.leiji_data[a1].time);
                BGJiangli[a1].transform.FindChild("jinbi").GetComponent<UILabel>().text = string.Format("{0}", Share[0].data.leiji_data[a1].coin_str);
                // Times are parsed from strings and compared as integers; a non-numeric value
                // makes int.Parse throw here.
                if (int.Parse(Share[0].data.user_info.utime) >= int.Parse(Share[0].data.leiji_data[a1].time))
                {
                    a += 0.25f;
                    b = int.Parse(Share[0].data.leiji_data[a1].time);
                    // A reached milestone can be clicked only while its state is "0"; otherwise
                    // its collider is switched off.
                    if (Share[0].data.leiji_data[a1].state == "0")
                    {
                        BGJiangli[a1].transform.GetComponent<BoxCollider>().enabled = true;
                    }
                    else
                    {
                        BGJiangli[a1].transform.GetComponent<BoxCollider>().enabled = false;
                    }

                    BGJiangli[a1].transform.GetComponent<UISprite>().spriteName = "tub_03";
                }
                else
                {
                    // Partial fill between the last reached time b and this milestone. With utime
                    // 15 and milestones 10 and 20, the first adds 0.25 and b becomes 10. The
                    // second adds (15-10)/(20-10)*0.25 = 0.125.
                    if (color)
                        a += ((float.Parse(Share[0].data.user_info.utime) - b) / (float.Parse(Share[0].data.leiji_data[a1].time) - b) * 0.25f);
                    BGJiangli[a1].transform.GetComponent<BoxCollider>().enabled = false;
                    BGJiangli[a1].transform.GetComponent<UISprite>().spriteName = "ftub_03";
                    color = false;
                }
            }
            // barSize ends as the sum built above, 0.375 in that example.
            scrollbar.barSize = a;
        }
        else if (i == 1)
        {
            Toggle[0].value = false;
            Toggle[1].value = true;
            Btnbuttn[0].SetActive(false);
            Btnbuttn[1].SetActive(false);
            Btnbuttn[2].SetActive(true);
            Btnbuttn[3].SetActive(true);
            NameChi.text = string.Format(ConstString.Constring.invitationString, Share[0].data.user_info.sutime);
            Tishi.text = string.Format(ConstString.Constring.invitationString1, Share[0].data.time, Share[0].data.coin);
            scrollbar.value = 0;
            // This sets the bar to utime/(utime+sutime), so 3 and 9 give 0.25. The last line of
            // this branch then replaces it with a.
            scrollbar.barSize = float.Parse(Share[0].data.user_info.utime) / (float.Parse(Share[0].data.user_info.utime) + float.Parse(Share[0].data.user_info.sutime));
            for (int a2 = 0; a2 < BGJiangli.Length; a2++)
            {
                BGJiangli[a2].transform.FindChild("Label").GetComponent<UILabel>().text = string.Format(ConstString.Constring.invitationNum, Share[0].data.leiji_data[a2].time);
                BGJiangli[a2].transform.FindChild("jinbi").GetComponent<UILabel>().text = string.Format("{0}", Share[0].data.leiji_data[a2].coin_str);
                if (int.Parse(Share[0].data.user_info.utime) >= int.Parse(Share[0].data.leiji_data[a2].time))
                {
                    a += 0.25f;
                    b = int.Parse(Share[0].data.leiji_data[a2].time);
                    if (Share[0].data.leiji_data[a2].state == "0")
                    {
                        BGJiangli[a2].transform.GetComponent<BoxCollider>().enabled = true;
                    }
                    else
                    {
                        BGJiangli[a2].transform.GetComponent<BoxCollider>().enabled = false;
                    }

                    BGJiangli[a2].transform.GetComponent<UISprite>().spriteName = "tub_05";
                }
                else
                {
                    // In this branch color is never cleared, so every unreached milestone adds a
                    // share measured from the last reached time b.
                    if (color)
                        a += ((float.Parse(Share[0].data.user_info.utime) - b) / (float.Parse(Share[0].data.leiji_data[a2].time) - b) * 0.25f);
                    BGJiangli[a2].transform.GetComponent<BoxCollider>().enabled = false;
                    BGJiangli[a2].transform.GetComponent<UISprite>().spriteName = "ftub_05";
                }
            }
            scrollbar.barSize = a;
        }
    }

    //关闭
    public void close()
    {
        // Besides hiding, this resets the code button to its idle label and sprite. It leaves
        // isGetNumber as it is, so a running Updatetime countdown keeps going.
        Hide();
        UIManage.Self.Sm_clicl_ShowAll();
        lblTime.text = ConstString.Constring.getYanZM;
        btnGetYanZM.enabled = true;
        btnGetYanZM.transform.FindChild("animation/back/Background").GetComponent<UISprite>().spriteName = "button_03";
    }

    #region Toggle Function
    /// <summary>
    /// Acts on each toggle that is on and differs from stateToggle. Tab 0 requests type 1 and tab 1
    /// type 0, the same pairing that achievement uses when claiming.
    /// </summary>
    public void ToggleTypeOnClick()
    {
        for (int i = 0; i < Toggle.LongLength; i++)
        {
            if (Toggle[i].value && i != stateToggle)
            {
                stateToggle = i;
                if (i == 2)
                {
                    objItems[0].SetActive(false);
                    objItems[1].SetActive(true);

                    // When MessageLogic.isThirdAccount is non-empty, the password and nickname
                    // inputs are disabled. The phone and code inputs are left as they are.
                    if (MessageLogic.isThirdAccount != string.Empty)
                    {
                        Mima.enabled = false;
                        ReMima.enabled = false;
                        NIckName.enabled = false;
                    }
                    else
                    {
                        Mima.enabled = true;
                        ReMima.enabled = true;
                        NIckName.enabled = true;
                    }
                    StartCoroutine(FillInfo());
                }
                else
                {
                    objItems[0].SetActive(true);
                    objItems[1].SetActive(false);
                    if (i == 0)
                    {
                        StartCoroutine(ShareTiem(1, i));
                    }
                    else if (i == 1)
                    {
                        StartCoroutine(ShareTiem(0, i));
                    }
                }
            }
        }
    }
    #endregion

    #region Share_button Function
    /// <summary>
    /// 我的成绩与好友邀请www
    /// </summary>
    /// <param name="type">0为我的成绩 1为好友邀请</param>
    public void Share_clile(int type)
    {
        // The request runs on UIManage rather than on this panel. type is passed as the callback
        // argument, so Share_clileJson can record which request a reply answers.
        WWWForm form = new WWWForm();
        form.AddField("uid", Desk.Players[0].m_Uid);
        form.AddField("pwdmd5", Desk.Players[0].pwdMd5);
        form.AddField("type", type);
        UIManage.Self.StartCoroutine(GameWWW.VelnetraWWW(GameConfig.URl_canInvite_app, form, 5, 5.0f, 0.0f, Share_clileJson, type));
    }
    /// <summary>
    /// 我的成绩与好友邀请Json
    /// </summary>
    /// <param name="result">请求结果</param>
    /// <param name="btime">请求开始时间</param>
    /// <param name="etime">请求结束时间</param>
    /// <param name="delaytime">请求延迟时间</param>
    /// <param name="www">请求返回的WWW对象</param>
    /// <param name="arg">e</param>
    void Share_clileJson(int result, float btime, float etime, float delaytime, WWW www, object arg)
    {
        // Only a status "0" reply replaces Share. Any other status shows its info as a tip. Parse
        // errors are caught and dropped, so a bad reply leaves Share as it was and ShareTiem keeps
        // waiting.
        if (www != null)
        {
            if (www.error == null)
            {
                try
                {
                    if (www.error == null && www.text != string.Empty)
                    {
                        ShareJson personaJson = JsonMapper.ToObject<ShareJson>(www.text.Trim());
                        if (personaJson.status == "0")
                        {
                            Share.Clear();
                            Share.Add(personaJson);
                            // arg is the type boxed by Share_clile; storing it is what lets
                            // ShareTiem accept this reply.
                            shareType = (int)arg;
                        }
                        else
                        {
                            UIManage.Self.GetFrm<AllSuccesTips>().Show(personaJson.info, 0);
                        }
                    }
                }
                catch (System.Exception)
                {

                }
            }
        }
    }
    /// <summary>
    /// 邀请朋友
    /// </summary>
    public void Sm_clike_PengYQ()
    {
        StartCoroutine(ShareShow("1"));
    }
    /// <summary>
    /// QQ空间
    /// </summary>
    public void Sm_clike_QQKJ()
    {
        StartCoroutine(ShareShow("2"));
    }
    /// <summary>
    /// 微信好友
    /// </summary>
    public void Sm_clike_WEIXHY()
    {
        StartCoroutine(ShareShow("3"));
    }
    /// <summary>
    /// QQ好友
    /// </summary>
    public void Sm_clike_QQHY()
    {
        StartCoroutine(ShareShow("4"));
    }
    /// <summary>
    /// These four pass the slot index 0 to 3 that achievement uses to pick a milestone from
    /// leiji_data.
    /// </summary>
    public void Sm_clike_Yi()
    {
        achievement(0);
    }
    public void Sm_clike_Er()
    {
        achievement(1);
    }
    public void Sm_clike_San()
    {
        achievement(2);
    }
    public void Sm_clike_Si()
    {
        achievement(3);
    }
    /// <summary>
    /// Calls the static openShare on the Android class named by HallConfig.packageName, passing the
    /// channel code, uid and password hash. A raw class pointer of 0 stops the coroutine before the
    /// call. Exceptions from the call are swallowed, and the using block disposes the class on both
    /// paths.
    /// </summary>
    IEnumerator ShareShow(string shareType)
    {
        Player p = Desk.Players[0];
        using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
        {
            if (jc.GetRawClass().ToInt32() == 0)
            {
                yield break;
            }
            try
            {
                jc.CallStatic("openShare", shareType, p.Uid, p.pwdMd5);
            }
            catch (Exception)
            {

            }
        }
    }
    /// <summary>
    /// 第三方登录回跳方法
    /// </summary>
    /// <param name="useridpwd">第三方平台回返的数据库账号密码json</param>
    public void AndroidLogin(string useridpwd)
    {
        // Any non-null string, even an empty one, counts as success. It then shows the tip, sends
        // message 2_91 and calls Show, which resets the form and returns to tab 2.
        if (useridpwd != null)
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.Chaozuook, 0);
            MessageLogic.SendMsg_2_91(1);
            Show();
        }
    }
    #endregion

    #region Achievement

    /// <summary>
    /// 领取成就
    /// </summary>
    /// <param name="num"></param>
    public void achievement(int num)
    {

        // If neither Toggle[0] nor Toggle[1] is on, type 0 and time 0 are sent. On the other
        // paths, num must be a valid index into leiji_data.
        int state = 0;
        int time = 0;
        if (Toggle[0].value)
        {
            state = 1;
            time = int.Parse(Share[0].data.leiji_data[num].time);
        }
        else if (Toggle[1].value)
        {
            state = 0;
            time = int.Parse(Share[0].data.leiji_data[num].time);
        }
        WWWForm form = new WWWForm();
        form.AddField("uid", Desk.Players[0].m_Uid);
        form.AddField("pwdmd5", Desk.Players[0].pwdMd5);
        form.AddField("type", state);
        form.AddField("time", time);
        UIManage.Self.StartCoroutine(GameWWW.VelnetraWWW(GameConfig.get_invite_achievement, form, 5, 5.0f, 0.0f, get_invite, null));
    }
    //领取成就回调
    void get_invite(int result, float btime, float etime, float delaytime, WWW www, object arg)
    {
        // On status "0" the tip is info followed directly by data.coin. Parse errors are swallowed
        // with no message, and the reward view is not redrawn here.
        if (www != null)
        {
            if (www.error == null)
            {
                try
                {
                    Debug.LogError(www.text);
                    if (www.error == null && www.text != string.Empty)
                    {
                        invite personaJson = JsonMapper.ToObject<invite>(www.text.Trim());
                        if (personaJson.status == "0")
                        {
                            UIManage.Self.GetFrm<AllSuccesTips>().Show(personaJson.info + personaJson.data.coin, 0);
                        }
                        else
                        {
                            UIManage.Self.GetFrm<AllSuccesTips>().Show(personaJson.info, 0);
                        }
                    }
                }
                catch (System.Exception)
                {

                }
            }
        }
    }
    #endregion

    #region
    /// <summary>
    /// 检查当前信息是否已经被绑定,并且更新资料，绑定账号
    /// </summary>
    /// <returns></returns>
    public void Sm_click_ok()
    {
        // An empty nickname falls back to the player's current one before the checks. The
        // empty-nickname tip below can therefore only appear if that is empty too.
        if (NIckName.value.Length == 0)
        {
            NIckName.value = Desk.Players[0].Nick;
        }
        //计数
        string datauser = NIckName.value;
        int bytelen = 0;
        // Characters from U+4E00 to U+9FA5 count as 2 and all others as 1. For example, six such
        // characters plus four letters total 16 and pass. One more letter fails and empties the
        // field.
        for (int i = 0; i < datauser.Length; i++)
        {
            if (Regex.IsMatch(datauser[i].ToString(), "[\\u4e00-\\u9fa5]"))
            {
                bytelen += 2;
            }
            else
            {
                bytelen += 1;
            }
        }
        // Checks run in this order and stop at the first failure, showing its tip. The request is
        // sent only when all pass.
        if (NIckName.value.Length == 0)
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.NickName, 0);
        }
        else if (bytelen > 16)
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.NickTips, 0);
            NIckName.value = string.Empty;
        }
        else if (Phone.value.Length == 0)
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.Phoneprompt, 0);
        }
        else if (YanzhengMa.value.Length == 0)
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.verificationrompt, 0);
        }
        else if (Mima.value.Length == 0)
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.Passwordprompt, 0);
        }
        else if (Mima.value != ReMima.value)
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.PasswordNoSame, 0);
        }
        else
        {
            StartCoroutine(ShouajaxCheckBandTelephone_app());
        }
    }
    /// <summary>
    /// 获取验证码
    /// </summary>
    public void Sm_click_yanz()
    {
        // The number needs exactly 11 characters and must pass IsHandset. Invalid input clears
        // isGetNumber, which also ends a running countdown at its next tick.
        if (Phone.value.Length == 11)
        {
            if (IsHandset(Phone.value))
            {
                isGetNumber = true;
                StartCoroutine(ShouValiCodeByTel());
            }
            else
            {
                isGetNumber = false;
                UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.Phoneprompt, 0);
            }
        }
        else
        {
            isGetNumber = false;
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.Phoneprompt, 0);
        }
    }

    /// <summary>
    /// 检查当前信息是否已经被绑定,并且更新资料，绑定账号
    /// </summary>
    /// <returns></returns>
    public IEnumerator ShouajaxCheckBandTelephone_app()
    {
        Player p = Desk.Players[0];
        // sign is the hash of uid, code, phone and password joined in that order, so changing the
        // order changes the sign.
        string skey = MessageDate.JalrevexPwdMd5(p.m_Uid.ToString() + YanzhengMa.value.ToString() + Phone.value.ToString() + Mima.value.ToString());
        WWWForm form = new WWWForm();
        form.AddField("uid", Desk.Players[0].m_Uid);
        form.AddField("tel", Phone.value);
        form.AddField("nick", NIckName.value);
        form.AddField("code", YanzhengMa.value);
        form.AddField("pwd", Mima.value.ToString());
        form.AddField("sign", skey);
        form.AddField("type", 1);
        // The request runs as its own coroutine, so this one finishes at once and the outcome
        // arrives in ShowWait.
        StartCoroutine(GameWWW.VelnetraWWW(GameConfig.URl_ajaxCheckBandTelephone_app, form, 5, 0.0f, 0.0f, ShowWait, null));
        yield return 1;
    }


    /// <summary>
    /// 更换手机Json回调
    /// </summary>
    /// <param name="result">请求结果</param>
    /// <param name="btime">请求开始时间</param>
    /// <param name="etime">请求结束时间</param>
    /// <param name="delaytime">请求延迟时间</param>
    /// <param name="www">请求返回的WWW对象</param>
    /// <param name="arg">e</param>
    public void ShowWait(int result, float btime, float etime, float delaytime, WWW www, object arg)
    {
        // Only result 0 with a readable reply picks a message by status. Status 0 is the success
        // path. Statuses 1 to 6 just show their tip, and 7 also locks the code button and every
        // input. A non-zero result shows sendString. Unlike the other callbacks, exceptions are
        // rethrown here.
        if (result == 0)
        {
            if (www != null)
            {
                if (www.error == null)
                {
                    try
                    {
                        if (www.text != string.Empty && www.error == null)
                        {
                            GuildInfoV2 guildInfo = JsonMapper.ToObject<GuildInfoV2>(www.text.Trim());
                            if (guildInfo.status == "0")
                            {
                                UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.strBinding0, 0);
                                MessageLogic.SendMsg_2_91(1);
                                MessageLogic.SendMsg_3_5(1);
                                // The stored hash is recomputed from the new password, so later
                                // requests that send pwdmd5 use the updated value.
                                Desk.Players[0].pwdMd5 = MessageDate.JalrevexPwdMd5(Mima.value);
                                UIManage.Self.ChangeUserInfo(1, Phone.value);
                                Desk.Players[0].Nick = NIckName.value;
                                close();
                            }
                            else if (guildInfo.status == "1")
                            {
                                UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.strBinding1, 0);
                            }
                            else if (guildInfo.status == "2")
                            {
                                UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.strBinding2, 0);
                            }
                            else if (guildInfo.status == "3")
                            {
                                UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.strBinding3, 0);
                            }
                            else if (guildInfo.status == "4")
                            {
                                UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.strBinding4, 0);
                            }
                            else if (guildInfo.status == "5")
                            {
                                UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.strBinding5, 0);
                            }
                            else if (guildInfo.status == "6")
                            {
                                UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.strBinding6, 0);
                            }
                            else if (guildInfo.status == "7")
                            {
                                UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.strBinding7, 0);
                                btnGetYanZM.enabled = false;
                                NIckName.enabled = false;
                                Phone.enabled = false;
                                Mima.enabled = false;
                                ReMima.enabled = false;
                                YanzhengMa.enabled = false;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }
        else
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.sendString, 0);
        }
    }

    /// <summary>
    /// 验证手机号
    /// </summary>
    /// <param name="str_handset">手机號碼</param>
    /// <returns></returns>
    public bool IsHandset(string str_handset)
    {
        // Matches 11 digits starting with 1 and a second character from the class shown. A number
        // starting 13 passes; one starting 12 fails.
        return Regex.IsMatch(str_handset, @"^1[3|4|5|7|8]\d{9}$");
    }

    /// <summary>
    /// 发送验证码
    /// </summary>
    /// <returns></returns>
    public IEnumerator ShouValiCodeByTel()
    {
        // This posts with WWW directly instead of through GameWWW. Status "0" starts the
        // countdown, and any other status shows info. A network error or an empty body shows
        // nothing and leaves the button usable.
        WWWForm form = new WWWForm();
        form.AddField("uid", Desk.Players[0].m_Uid);
        form.AddField("pwdmd5", Desk.Players[0].pwdMd5);
        form.AddField("tel", Phone.value);
        form.AddField("type", 3);
        WWW www = new WWW(GameConfig.URl_getValiCodeByTel_app, form);
        yield return www;
        Debug.LogError("text = " + www.text);
        if (www.text != string.Empty && www.error == null)
        {
            Gift_new objjson = JsonMapper.ToObject<Gift_new>(www.text.Trim());
            if (objjson.status == "0")
            {
                StartCoroutine(Updatetime());
            }
            else
            {
                UIManage.Self.GetFrm<AllSuccesTips>().Show(objjson.info, 0);
            }
        }
    }


    /// <summary>
    /// 获取验证码Json回调
    /// </summary>
    /// <param name="result">请求结果</param>
    /// <param name="btime">请求开始时间</param>
    /// <param name="etime">请求结束时间</param>
    /// <param name="delaytime">请求延迟时间</param>
    /// <param name="www">请求返回的WWW对象</param>
    /// <param name="arg">e</param>
    public void ShouYanZWait(int result, float btime, float etime, float delaytime, WWW www, object arg)
    {
        // Same reply handling as the end of ShouValiCodeByTel, but in GameWWW callback form; a
        // non-zero result shows sendString.
        if (result == 0)
        {
            Debug.LogError(www.text);
            if (www.text != string.Empty && www.error == null)
            {
                Gift_new objjson = JsonMapper.ToObject<Gift_new>(www.text.Trim());
                if (objjson.status == "0")
                {
                    StartCoroutine(Updatetime());
                }
                else
                {
                    UIManage.Self.GetFrm<AllSuccesTips>().Show(objjson.info, 0);
                }
            }
        }
        else
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.sendString, 0);
        }
    }
    /// <summary>
    /// 验证码倒计时
    /// </summary>
    /// <returns></returns>
    private IEnumerator Updatetime()
    {
        // Each step waits one second, then shows count and decrements it. The label therefore runs
        // from 60 down to 0 over about 61 seconds. It stops early once isGetNumber is cleared, and
        // then the button is restored either way.
        int count = 60;
        while (isGetNumber && count >= 0)
        {
            yield return new WaitForSeconds(1.0f);
            lblTime.text = count + ConstString.Constring.strMiao + ConstString.Constring.getAgain;
            btnGetYanZM.enabled = false;
            btnGetYanZM.transform.FindChild("animation/back/Background").GetComponent<UISprite>().spriteName = "button_04";
            count--;
        }
        lblTime.text = ConstString.Constring.getAgain;
        btnGetYanZM.enabled = true;
        btnGetYanZM.transform.FindChild("animation/back/Background").GetComponent<UISprite>().spriteName = "button_03";
    }

    /// <summary>
    /// 随机昵称
    /// </summary>
    public void sm_Rdm_click()
    {
        // Takes a cached nickname while any are left; a server fetch happens only when the queue
        // is empty.
        if (nicks.Count > 0)
        {
            NIckName.value = nicks[0];
            NIckName.label.text = nicks[0];
            nicks.Remove(nicks[0]);
        }
        else
        {
            StartCoroutine(GetRandomNick());
        }
    }

    /// <summary>
    /// skey hashes "1", uid, sp, the password hash, the platform number and the server time, joined
    /// in the order they are sent as arr0 to arr5. arr6 carries the hash and arr7 the player's sex.
    /// The wait tip is hidden on the error and empty paths here and in getnicks otherwise.
    /// </summary>
    IEnumerator GetRandomNick()
    {
        isRandom = true;
        int currtime = MessageLogic.Time_Server;
        string skey = "1" + Desk.Players[0].Uid.ToString() + Desk.Players[0].sp.ToString() + Desk.Players[0].pwdMd5 +
                     ((int)Application.platform).ToString() + currtime.ToString();
        skey = MessageDate.JalrevexPwdMd5(skey);
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strWait);
        WWWForm form = new WWWForm();
        form.AddField("arr0", 1);
        form.AddField("arr1", Desk.Players[0].Uid);
        form.AddField("arr2", Desk.Players[0].sp);
        form.AddField("arr3", Desk.Players[0].pwdMd5);
        form.AddField("arr4", (int)Application.platform);
        form.AddField("arr5", currtime);
        form.AddField("arr6", skey);
        form.AddField("arr7", (int)Desk.Players[0].Usex);
        WWW www = new WWW(GameConfig.URL_Randomnick, form);
        yield return www;
        if (www.error == null)
        {
            if (!www.text.Equals(string.Empty))
            {
                getnicks(www.text);
            }
            else
            {
                UIManage.Self.GetFrm<UIFrmTips>().Hide();
            }
        }
        else
        {
            UIManage.Self.GetFrm<UIFrmTips>().Hide();
            Debug.Log(www.error);
        }
    }

    /// <summary>
    /// Appends every returned name to nicks and puts the first into the input. When the queue was
    /// empty, ret must hold at least one name. A parse failure returns quietly after the tip has
    /// already been hidden.
    /// </summary>
    private void getnicks(string json)
    {
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        nickitems items = null;
        try
        {
            items = JsonMapper.ToObject<nickitems>(json);
        }
        catch (Exception)
        {
            return;
        }
        for (int i = 0; i < items.ret.Length; i++)
        {
            nicks.Add(items.ret[i]);
        }
        // Removing by value drops the first equal entry, index 0, so each name is offered once.
        NIckName.value = nicks[0];
        NIckName.label.text = nicks[0];
        nicks.Remove(nicks[0]);
        velnetraTalkingData.Self.SetUserEvent(UserWant.PlayerInfo, Desk.Players[0], null, "PlayerInfo _ChangeNick_Random");
    }

    #region 内部类

    /// <summary>
    /// Shape of the random-nick reply for LitJson: a ret array of names.
    /// </summary>
    class nickitems
    {
        public string[] ret;
    }
    #endregion

    #endregion
}
