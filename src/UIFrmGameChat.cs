/*
 * Runs the in-game chat: preset phrases, typed text, a chat history list, speech bubbles over
 * seats and recorded voice messages. Outgoing text from the input box, the popup list or a clicked
 * phrase label is prefixed with the local player's nick in NGUI color markup and sent through
 * SendChatMsg to MessageLogic.SendMsg_3_10. Incoming chat arrives through MessageLogic.event_Chat,
 * and AddChat turns it into a bubble, a phrase sound and a history line. The phrase labels and
 * popup items are built once from ConstString.DuanYuList, guarded by IsInit and IsInit_Say. Voice
 * recording runs from Begin_RecordSound through a countdown in Update to End_RecordSound, which
 * uploads the audio, after which the file name is announced with SendMsg_3_11.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏聊天界面
/// </summary>
public class UIFrmGameChat : MonoBehaviour
{
    /// <summary>
    /// 第一局端语显示的初始位置
    /// </summary>
    private const float DuanYuBeginX = -246, DuanYuBeginY = 62;
    /// <summary>
    /// 每两条端语之间的间隔
    /// </summary>
    private const float DuanYuSpace = 36;

    [SerializeField]
    private UIToggle UIToggleDuanYU;//端语开关
    [SerializeField]
    private UIToggle UIToggleChatHisty;//聊天开关
    [SerializeField]
    private UIPanel PanelDuanYu;//端语面板
    [SerializeField]
    private UIPanel PaneChatHistry;//聊天面板
    [SerializeField]
    private UIInput Input_Chat;//输入框
    [SerializeField]
    private UILabel UILabelDuanYu;//端语
    [SerializeField]
    private UIScrollView ScrollView_Dy;//滑动
    [SerializeField]
    private UIScrollView ScrollView_Chat;//滑动
    [SerializeField]
    private GameObject ObjCenter;//背景板
    [SerializeField]
    private UILabel daojishi;
    [SerializeField]
    private UILabel txtItem;
    [SerializeField]
    private BoxCollider ChatCollider;//控制聊天对话框
    [SerializeField]
    private UISprite spChat;//控制聊天对话框
    /// <summary>
    /// One bubble per seat, indexed 0–3. AddChat only writes indices below 4.
    /// </summary>
    [SerializeField]
    private uichatboxItem[] chatBoxArr;

    /// <summary>
    /// 模型实例
    /// </summary>
    public static UIFrmGameChat Self;
    /// <summary>
    /// 是否被初始化
    /// </summary>
    private bool IsInit;
    /// <summary>
    /// Separate guard for filling the popup list, so the phrase labels and the popup items are each
    /// built only once.
    /// </summary>
    private bool IsInit_Say;
    /// <summary>
    /// Created new on each Begin_RecordSound, and cleared once End_RecordSound has taken its data.
    /// </summary>
    private RecordSound record;
    /// <summary>
    /// 输入框，留作扩展
    /// </summary>
    [SerializeField]
    private UIInput txtInput;
    /// <summary>
    /// 端语对象
    /// </summary>
    [SerializeField]
    private UIPopupList txtList;
    /// <summary>
    /// 发送按钮
    /// </summary>
    [SerializeField]
    private GameObject[] btnArr;
    [SerializeField]
    private TweenPosition anifrm;
    [SerializeField]
    private GameObject listduan;
    /// <summary>
    /// False until the first popup change. That first change only clears the input, and each later
    /// change sends the chosen phrase.
    /// </summary>
    private bool kong = false;
    /// <summary>
    /// Tracks whether the small phrase box is open. ShowSayPanel reads it to decide between opening
    /// and hiding.
    /// </summary>
    public bool visible = false;
    /// <summary>
    /// True while a recording countdown is running. Update and End_RecordSound both check it.
    /// </summary>
    private bool isBegin = false;

    void Awake()
    {
        // The last instance to run Awake becomes the static Self.
        Self = this;
        txtInput.onChange.Add(new EventDelegate(sm_input_change));
        // Submitting the input and clicking the first button both go to sm_send_click.
        txtInput.onSubmit.Add(new EventDelegate(sm_send_click));
        txtList.onChange.Add(new EventDelegate(sm_list_change));
        btnArr[0].GetComponent<UIButton>().onClick.Add(new EventDelegate(sm_send_click));
        // Subscribed here and removed in OnDestroy, so a destroyed frame stops receiving chat.
        MessageLogic.event_Chat += MessageLogic_event_Chat;
        //clear
        txtInput.transform.FindChild("Label").GetComponent<UILabel>().text = " ";
        txtInput.value = string.Empty;
        Hide();
    }
    void MessageLogic_event_Chat(int type, int type2, int siteIndex, int frmId, string msg)
    {
        AddChat(type, type2, siteIndex, frmId, msg);
    }
    private void OnDestroy()
    {
        MessageLogic.event_Chat -= MessageLogic_event_Chat;
    }

    private void sm_input_change()
    {
        if (txtInput.value.Length > 0)
        {
        }
    }
    //清理
    private void sm_list_change()
    {
        if (!kong)
        {
            txtInput.transform.FindChild("Label").GetComponent<UILabel>().text = " ";
            txtInput.value = string.Empty;
            kong = true;
        }
        else
        {
            // Copies the chosen phrase into the input and sends it the same way as typed text,
            // with type2 1.
            txtInput.value = txtList.value;
            sm_send_click();
        }
    }
    private void sm_send_click()
    {
        // Trimmed text of 1 to 99 characters is sent; empty or longer text is dropped, but the box
        // hides either way.
        string msg = txtInput.value.Trim();
        if (msg.Length > 0 && msg.Length < 100)
        {
            // The nick sits between a color tag and the closing [-] tag. AddChat later splits on
            // the first [-] to recover the text after the nick.
            string strMsg = "[5aaec9]" + Desk.Players[0].Nick + ":[-]" + msg;
            UIFrmGameChat.SendChatMsg(strMsg, 1, 0);
            txtInput.value = string.Empty;
        }
        Hide();
    }

    public void Hide()
    {
        // Plays the open tween backwards, closes the popup list and hides its holder.
        anifrm.PlayReverse();
        visible = false;
        txtList.Close();
        listduan.SetActive(false);
    }
    public void Show()
    {
        // Closes the big chat panel first and builds the phrase labels once, then opens the list
        // holder and plays the tween forward.
        CloseMe();
        if (!IsInit)
        {
            InitDuanYu();
            IsInit = true;
        }
        listduan.SetActive(true);
        txtInput.value = txtList.value;
        txtInput.value = string.Empty;
        txtInput.transform.FindChild("Label").GetComponent<UILabel>().text = " ";
        txtList.OnClick();
        anifrm.PlayForward();
        visible = true;
    }
    /// <summary>
    /// 显示端语聊天框（little）
    /// </summary>
    public void ShowSayPanel()
    {
        // Works as a toggle: when the small box is already open, the same call hides it instead.
        if (!Self.visible)
        {
            CloseMe();
            uiSuanfen.Self.suanFenFrm.Suan_hide_qitUI(true, true); 
            listduan.SetActive(true);
            Self.visible = true;
            if (!IsInit_Say)
            {
                InitSay();
                IsInit_Say = true;
            }
            txtInput.value = string.Empty;
            txtInput.transform.FindChild("Label").GetComponent<UILabel>().text = " ";
            txtList.OnClick();
        }
        else
        {
            Self.Hide();
        }
    }
    /// <summary>
    /// 显示聊天框（big）
    /// </summary>
    public void ShowChatPanel()
    {
            uiSuanfen.Self.suanFenFrm.Suan_hide_qitUI(true, true); 
            // Hides the small box before showing the big panel with the phrase tab selected. The
            // phrase labels are built once and shared with Show through IsInit.
            Self.Hide();
            ObjCenter.SetActive(true);
            UIToggleDuanYU.value = true;

            if (!IsInit)
            {
                InitDuanYu();
                IsInit = true;
            }
            ScrollView_Dy.UpdatePosition();
    }
    /// <summary>
    /// 隐藏聊天
    /// </summary>
    public void HiddenChatPanel()
    {
        Self.visible = false;
        ObjCenter.SetActive(false);
    }
    /// <summary>
    /// 端语开关改变事件
    /// </summary>
    public void UIToggleDuanYU_OnCheck()
    {
        // Runs on every change of the toggle but acts only when this tab becomes checked, showing
        // the phrase panel and hiding the history.
        if (UIToggleDuanYU.value)
        {
            velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_DuanYU");
            PanelDuanYu.gameObject.SetActive(true);
            PaneChatHistry.gameObject.SetActive(false);
            ScrollView_Dy.UpdatePosition();
        }
    }
    /// <summary>
    /// 聊天开关改变事件
    /// </summary>
    public void UIToggleChatHistry_OnCheck()
    {
        if (UIToggleChatHisty.value)
        {
            velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_ChatHistry");
            PanelDuanYu.gameObject.SetActive(false);
            PaneChatHistry.gameObject.SetActive(true);
            ScrollView_Chat.UpdatePosition();
        }
    }
    /// <summary>
    /// 关闭聊天窗口
    /// </summary>
    public void CloseMe()
    {
        HiddenChatPanel();
    }
    /// <summary>
    /// 是否禁言
    /// </summary>
    public void NoChat(int jinyan, Player usePlayer)
    {
        // A jinyan of 0 enables the chat button's collider and restores white. Any other value
        // disables it, greys the sprite and shows a tip naming usePlayer, or an empty name when
        // usePlayer is null.
        if (jinyan == 0)
        {
            ChatCollider.enabled = true;
            spChat.color = Color.white;
        }
        else
        {
            ChatCollider.enabled = false;
            spChat.color = new Color32(110, 110, 110, 255);
            if (usePlayer != null)
            {
                UIManage.Self.ShowAllSuccesTips(string.Format(ConstString.Constring.strJinYan, usePlayer.Nick), 3);
            }
            else
            {
                UIManage.Self.ShowAllSuccesTips(string.Format(ConstString.Constring.strJinYan, (string.Empty)), 1);
            }
        }
    }
    /// <summary>
    /// 初始化端语
    /// </summary>
    private void InitDuanYu()
    {
        // Does nothing when the phrase list is not loaded. Otherwise it clones the template label
        // once per phrase, stacking them downward by DuanYuSpace; the third phrase, i = 2, sits at
        // y 62 − 72 = −10.
        if (ConstString.DuanYuList != null)
        {
            UILabel UILabel;
            UIEventListener UIEventListener;
            for (int i = 0; i < ConstString.DuanYuList.duanyu.Count; i++)
            {
                UILabel = UnityEngine.Object.Instantiate(UILabelDuanYu) as UILabel;
                UILabel.text = ConstString.DuanYuList.duanyu[i].duanyu;
                UIEventListener = UIEventListener.Get(UILabel.gameObject);
                UIEventListener.onClick = DuanYuLabel_OnClick;
                UILabel.gameObject.SetActive(true);
                UILabel.transform.parent = PanelDuanYu.transform;
                UILabel.transform.localScale = new Vector3(1, 1, 1);
                UILabel.transform.localPosition = new Vector3(DuanYuBeginX, DuanYuBeginY - (i * DuanYuSpace));
            }
        }
    }
    /// <summary>
    /// 初始化端语(聊天框)
    /// </summary>
    private void InitSay()
    {
        if (ConstString.DuanYuList != null)
        {
            // Clears the popup items and then adds each phrase in list order, so popup order
            // matches the DuanYuList indices.
            txtList.items.Clear();
            for (int i = 0; i < ConstString.DuanYuList.duanyu.Count; i++)
            {
                txtList.items.Add(ConstString.DuanYuList.duanyu[i].duanyu);
            }
        }
    }
    /// <summary>
    /// 端语标签单击事件
    /// </summary>
    private void DuanYuLabel_OnClick(UnityEngine.GameObject obj)
    {
        // Sends the clicked label's text with type2 3 and closes the big panel. Labels with empty
        // text are ignored.
        UILabel UILabel = obj.GetComponent<UILabel>();
        if (UILabel != null && UILabel.text.Length > 0)
        {
            string msg = "[5aaec9]" + Desk.Players[0].Nick + ":[-]" + UILabel.text;
            UIFrmGameChat.SendChatMsg(msg, 3, 0);
            CloseMe();
        }
    }
    /// <summary>
    /// 获得端语索引
    /// </summary>
    private int GetDuanYuIndex(string msg)
    {
        // Linear search by exact text. It returns the first matching phrase index, or -1 when the
        // text is not a preset phrase, and it needs DuanYuList to be loaded.
        for (int i = 0; i < ConstString.DuanYuList.duanyu.Count; i++)
        {
            if (ConstString.DuanYuList.duanyu[i].duanyu.Equals(msg))
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// 发送聊天
    /// </summary>
    public void btnSend()
    {
        // Same checks as sm_send_click, but reads Input_Chat and closes the big panel instead of
        // the small box.
        string msg = Input_Chat.value.Trim();
        if (msg.Length > 0 && msg.Length < 100)
        {
            string strMsg = "[5aaec9]" + Desk.Players[0].Nick + ":[-]" + msg;
            SendChatMsg(strMsg, 1, 0);
            Input_Chat.value = string.Empty;
        }
        CloseMe();
    }
    /// <summary>
    /// 发送聊天
    /// </summary>
    public void Input_Chat_Submit()
    {
        btnSend();
    }
    /// <summary>
    /// 输入文字发送
    /// </summary>
    public static void SendChatMsg(string str, byte type2, int range)
    {
        // Sends only non-empty text, and only while MessageLogic.m_LoginState is 3. A range of 1
        // or 2 sets type3 to 3, and any other range sends 0.
        if (str != string.Empty && MessageLogic.m_LoginState == 3)
        {
            int type3 = 0;
            if (range == 2 || range == 1)
            {
                type3 = 3;
            }
            MessageLogic.SendMsg_3_10(3, type2, (byte)range, type3, str);
        }
    }

    /// <summary>
    /// History rows in screen order, capped at 20 by ShowChatList.
    /// </summary>
    List<UILabel> listItemArr = new List<UILabel>();
    /// <summary>
    /// Where the next history row goes. Only its y changes, and it only decreases.
    /// </summary>
    Vector3 offset = new Vector3(-254, 0, 0);

    private void ShowChatList(string txt)
    {
        UILabel lbItem = null;
        bool needSetParent = false;
        // Below 20 rows a new label is cloned and parented under the history panel. At 20, the
        // oldest row is taken from the front and reused at the bottom.
        if (listItemArr.Count < 20)
        {
            lbItem = (UnityEngine.Object.Instantiate(txtItem.gameObject) as GameObject).GetComponent<UILabel>();
            needSetParent = true;
        }
        else
        {
            lbItem = listItemArr[0];
            listItemArr.RemoveAt(0);
        }
        listItemArr.Add(lbItem);

        Transform tran = lbItem.transform;
        lbItem.text = txt;

        if (needSetParent)
        {
            tran.parent = PaneChatHistry.transform;
            tran.localScale = new Vector3(1, 1, 1);
        }
        tran.localPosition = offset;



        // y comes from the row's top minus its height plus 88, and offset then moves down by the
        // height plus 15 of spacing. With offset y 0 and a height of 30, y is 58 and the next
        // offset is −45.
        float y = offset.y - lbItem.height + 88;
        offset = offset + new Vector3(0, -lbItem.height - 15, 0);

        // The clip offset and the panel position shift by the same y in opposite directions, the
        // panel also 5 lower, so the view follows the newest row.
        PaneChatHistry.clipOffset = new Vector2(0, y);
        PaneChatHistry.transform.localPosition = new Vector3(0, -y - 5, 0);
    }

    //显示泡泡消息
    private void AddChat(int type, int type2, int siteIndex, int frmid, string msg)
    {
        if (type == 1 || type == 2)
        {
        }
        else if (type == 3)
        {
            // For type 3 with type2 1 or 3, the text after the first [-] goes to the seat's bubble
            // when siteIndex is below 4 and frmid is 0. If that text equals a preset phrase, its
            // sound plays, with the index shifted to be 1-based.
            if (type2 == 1 || type2 == 3)
            {
                int pos = msg.IndexOf("[-]");
                // When [-] is absent, pos is -1 and the substring starts at index 2.
                string content = msg.Substring(pos + 3, msg.Length - (pos + 3));

                if (siteIndex < 4 && frmid == 0)
                {
                    chatBoxArr[siteIndex].ShowTxt(content);
                }

                if (type2 == 1 || type2 == 3)
                {
                    if (siteIndex < 4)
                    {
                        int index = GetDuanYuIndex(content);
                        if (index >= 0)
                        {
                            PlayChatSound(index + 1, siteIndex, 3);
                        }
                    }
                }
            }
        }

        if ((frmid & 2) > 0)//table msg
        {
        }

        // Every message goes to the history list except type 3 with type2 2.
        if (type != 3 || type2 != 2)
        {
            string tip = msg;
            // For seat 0, the color code in the name part before [-] is swapped before the line is
            // rebuilt.
            if (type == 3 && siteIndex == 0)
            {
                int pos = msg.IndexOf("[-]");
                string content = msg.Substring(pos + 3, msg.Length - (pos + 3));
                string name = msg.Substring(0, pos).Replace("5aaec9", "58cf64");
                tip = name + "[-]" + content;
            }
            // When bit 2 of frmid is set, the raw msg gets one of two tip prefixes chosen by type.
            // This replaces any recolored version built above.
            if ((frmid & 2) > 0)
            {
                if (type == 1)
                {
                    tip = ConstString.Constring.strChatTip1 + msg;
                }
                else
                {
                    tip = ConstString.Constring.strChatTip2 + msg;
                }
            }
            ShowChatList(tip);
        }
    }

    /// <summary>
    /// 播放语音
    /// </summary>
    private void PlayChatSound(int chatIndex, int siteIndex, int psoundType)
    {
        // chatIndex is 1-based, so chatIndex - 1 picks the phrase. The sound name joins 2, the
        // seat's SoundID, psoundType and the phrase's sound field with underscores; SoundID 4,
        // type 3 and phrase sound s give 2_4_3_s.
        int soundId = Desk.Players[siteIndex].SoundID;

        string sound = "2_" + soundId + "_" + psoundType + "_" + ConstString.DuanYuList.duanyu[chatIndex - 1].duanyuSound;

        SoundHelper.Self.PlaySound(sound);
    }

    /// <summary>
    /// 显示发送喇叭界面
    /// </summary>
    public void ShowSendLaba()
    {
        velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_ShowSendLaba");
        UIManage.Self.GetFrm<UIfrmSendLaba>().Show();
        HiddenChatPanel();
    }

    /// <summary>
    /// 显示喇叭界面
    /// </summary>
    public void ShowLaba()
    {
        UIManage.Self.GetFrm<UiFrmLabawindow>().Show();
        HiddenChatPanel();
    }
    #region 录制声音

    //开始录制语音
    public void Begin_RecordSound()
    {
        // Starts a six-second countdown with a new RecordSound on this component's audio.
        // beginCallBack then reports the microphone state.
        record = new RecordSound(audio);
        isBegin = true;
        timejishi = 6;
        daojishi.gameObject.SetActive(true);
        record.BeginMicrophone(new BeginRecord_CallBack(beginCallBack));
    }
    private void beginCallBack(int state)
    {
        // Any state other than 10 stops the countdown, hides the UI and shows the no-device tip.
        // State 10 lets Update keep counting.
        soundstate = state;
        if (state != 10)
        {
            daojishi.gameObject.SetActive(false);
            uiSuanfen.Self.suanFenFrm.Suan_hide_qitUI(true, true);
            UIManage.Self.ShowAllSuccesTips(ConstString.Constring.strNoYuYinSheBei, 2);
            isBegin = false;
        }
    }
    /// <summary>
    /// Starts at 10, so Update can count down before the first callback arrives.
    /// </summary>
    private int soundstate = 10;
    private float timejishi = 5;
    private void Update()
    {
        if (isBegin && soundstate == 10)
        {
            // Shows the whole seconds left, truncated: from 6 the label reads 6, then 5, and so
            // on. Once the value drops below 1, recording ends, about five seconds after it began.
            daojishi.text = ((int)timejishi).ToString();
            timejishi -= Time.deltaTime;
            if (timejishi < 1)
            {
                End_RecordSound();
            }
        }

    }

    /// <summary>
    /// Waits on fixed updates until RecordSound.maxTime seconds of game time have passed, then
    /// finishes without doing anything else.
    /// </summary>
    private System.Collections.IEnumerator UpdateTime()
    {
        float btime = Time.time;
        float now = Time.time;
        while (now - btime <= RecordSound.maxTime)
        {
            yield return new WaitForFixedUpdate();
            now = Time.time;
        }
    }
    /// <summary>
    /// 结束录制语音
    /// </summary>
    
    public void End_RecordSound()
    {
        if (isBegin)//isBegin为true
        {
            // isBegin is cleared first, so the Update countdown and a manual call cannot both
            // upload the same recording.
            isBegin = false;
            daojishi.gameObject.SetActive(false);//倒计时
            // Audio is taken and uploaded only when the microphone state is still 10.
            if (record != null && soundstate==10)
            {
                byte[] data = record.EndMicrophone();
                UploadFile(data);
                record = null;
            }
        }
    }
    //上传语音
    private void UploadFile(byte[] data)
    {
        // Shows a tip while the upload runs; the two-argument overload hides it when the upload
        // completes.
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strChuanSong);
        Player p = Desk.Players[0];
        // The two-argument UploadFile overload is passed as the completion callback.
        GameWWW.UpLoadFile(GameConfig.URL_UpLoadYuYin, p.m_Uid, p.pwdMd5, data, UploadFile);
    }
    /// <summary>
    /// 上传语音
    /// </summary>
    private void UploadFile(int ret, string fileName)
    {
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        // Success needs ret 0 and a non-empty file name. Otherwise a failure event is logged and
        // the bad-network tip shows.
        if (ret == 0)
        {
            velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game Send_yuyin ok");
            if (fileName != string.Empty)
            {
                Player p = Desk.Players[0];
                byte siteid = p.Siteid;
                // Seats 4 and above are sent as seat 0.
                if (siteid >= 4) siteid = 0;
                MessageLogic.SendMsg_3_11(1, p.Uid, siteid, 1, p.Nick, fileName);
            }
            else
            {
                velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game Send_yuyin fail");
                UIManage.Self.ShowAllSuccesTips(ConstString.Constring.strNetBad, 3);
            }
        }
        else
        {
            velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game Send_yuyin fail");
            UIManage.Self.ShowAllSuccesTips(ConstString.Constring.strNetBad, 3);
        }
    }
    #endregion

}
