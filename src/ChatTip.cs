/*
 * Runs a one-to-one chat panel. It keeps each friend's message history as JSON in a per-player
 * folder, drops entries older than a week, and pages the newest-first list through a fixed set of
 * chat item slots. Text and recorded voice are packed into one separator-delimited string and sent
 * through OperWWW.Self.friendOper with oper 5. The sent message is only written to local history
 * when ResoloveJson later receives a successful reply for that oper. Tempuid, or tempval when
 * Tempuid is "0", selects the friend whose file and messages are used.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// Chat panel; Show must run before sending so that Tempuid and tempval name the target friend.
/// </summary>
public class ChatTip : MonoBehaviour {
    private string Tempuid = string.Empty;
    private MyFriendStore tempval;
    [SerializeField]
    private UILabel lbyuyin;
    [SerializeField]
    private UILabel daojishi;
    //消息滑动
    private Smsdetail saveInfo;
    /// <summary>
    /// Full message list being paged, sorted newest first; curStartid and curEndid are the
    /// inclusive indexes shown in the slots.
    /// </summary>
    private List<smstotime> uidmsg = new List<smstotime>();
    private int curStartid;
    /// <summary>
    /// With 0..7 the window covers eight messages, matching the eight slots filled by showChatSms.
    /// </summary>
    private int curEndid = 7;
    [SerializeField]
    private MyChatItem[] mychatItem;
    [SerializeField]
    private Transform ChatListT;
    [SerializeField]
    private UIPanel ChatListP;
    [SerializeField]
    private GameObject wenzi;
    [SerializeField]
    private GameObject yuyin;
    [SerializeField]
    private GameObject[] wenziyuyin;
    [SerializeField]
    private UIInput myInput;
    [SerializeField]
    private UISprite SPsendyuyin;
    [SerializeField]
    private GameObject shengji;
    /// <summary>
    /// Recording state: isBegin is set between Begin_RecordSound and End_RecordSound, and
    /// soundstate holds the last microphone callback code, where 10 allows upload.
    /// </summary>
    private RecordSound record;
    private bool isBegin;
    private float deltaTime;
    private float timejishi = 6f;
    private int soundstate = 10;
    private float AllTime = 15f;
    /// <summary>
    /// The first ChatTip to wake becomes the shared instance; later ones do not replace it.
    /// </summary>
    private static ChatTip self = null;
    public static ChatTip Self
    {
        get
        {
            return self;
        }
    }
    public Smsdetail SaveInfo
    {
        get
        {
            return saveInfo;
        }
        set
        {
            saveInfo = value;
        }
    }
    void Awake()
    {
        if (self == null)
        {
            self = this;
        }
    }

    /// <summary>
    /// A uid of "0" just hides the panel; any other uid resets the panel to text mode, stores the
    /// friend, sends requests 4 and 10 for that uid, and reloads the local history.
    /// </summary>
    public void Show(MyFriendStore val, string uid)
    {
        if (uid != "0")
        {
            UIFrmSystem.Self.BtnreginUIpanelState(false);

            sm_click_wenzi();

            this.gameObject.SetActive(true);
            tempval = val;
            Tempuid = uid;
            OperWWW.Self.friendOper(4, uid, "0");
            OperWWW.Self.friendOper(10, uid, "0");
            // Empty time and message split into zero pieces, so this call only reloads, prunes and
            // displays the stored history without adding an entry.
            StartCoroutine(localjsons(string.Empty, string.Empty));

            lbyuyin.text = ConstString.Constring.strYuYinBtn;
            daojishi.gameObject.SetActive(false);
            shengji.gameObject.SetActive(false);
            // Slots are cleared first, because showChatSms returns early on an empty history and
            // would otherwise leave the previous friend's messages visible.
            foreach (MyChatItem item in mychatItem)
            {
                item.showSmsbtn(null);
            }
        }
        else
        {
            this.gameObject.SetActive(false);
            return;
        }

    }
    /// <summary>
    /// Loads the friend's history file, optionally adds a new outgoing message, prunes and sorts
    /// the list, rewrites the file and refreshes the view. The `yield` makes the file work run on
    /// the next frame rather than inside the caller.
    /// </summary>
    IEnumerator localjsons(string time, string sms)
    {
        // Split treats each character of the separator as its own delimiter and drops empty
        // pieces; only a result with 9 or 10 pieces is recorded as an outgoing ("To") message.
        string[] strlist = sms.Split("υσξ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
        Smsdetail detail = new Smsdetail();
        smstotime tosmsinfo = new smstotime();
        if (strlist.Length == 9 || strlist.Length == 10)
        {
            if (Tempuid == "0")
            {
                detail.fuid = tempval.uid;
            }
            else
            {
                detail.fuid = Tempuid;
            }
            tosmsinfo.msg = sms;
            tosmsinfo.stime = time;
            tosmsinfo.ToOrRecive = "To";
            detail.msgs.Add(tosmsinfo);
        }
        string txtName = string.Empty;
        if (Tempuid == "0")
        {
            txtName = tempval.uid;
        }
        else
        {
            txtName = Tempuid;
        }
        // History lives under GameDataPath plus the local player's Uid, with one file per friend
        // uid, so each logged-in player keeps separate histories.
        string folderName = GameConfig.GameDataPath + Desk.Players[0].Uid;
        if (!Directory.Exists(folderName))
        {
            Directory.CreateDirectory(folderName);
        }
        //文件绝对路径
        string txtPath = folderName + "//" + txtName;
        //判断是否存在指定的文件,如果不存在创建文件
        FileInfo txtFileInfo = new FileInfo(txtPath);
        yield return txtFileInfo;
        // A missing file is first created holding the new detail, so the read below always finds
        // valid JSON.
        if (!txtFileInfo.Exists)
        {
            //创建一个sw对象StreamWriter
            StreamWriter txtStreamWriter = txtFileInfo.CreateText();
            //添加数据
            if (detail != null)
                txtStreamWriter.WriteLine(JsonMapper.ToJson(detail));
            //关闭流
            txtStreamWriter.Close();
            txtStreamWriter.Dispose();

        }

        //读取本地文件
        FileStream fs = File.OpenRead(txtPath);
        byte[] data = new byte[fs.Length];
        fs.Read(data, 0, (int)fs.Length);
        string strFile = Encoding.UTF8.GetString(data);
        Smsdetail info = JsonMapper.ToObject<Smsdetail>(strFile);
        fs.Close();
        fs.Dispose();
        // The file is deleted after reading and written again further down, so the saved copy is
        // the pruned and sorted list.
        File.Delete(txtPath);
        if (tosmsinfo.stime != null)
        {
            info.msgs.Add(tosmsinfo);
        }
        if (info != null && info.msgs != null)
        {
            //最多保存一周内的数据 
            for (int i = 0; i < info.msgs.Count; i++)
            {
                if (GetNoralTime(info.msgs[i].stime))
                {
                    info.msgs.RemoveAt(i);
                    i--;
                }
            }


            // Sorts by stime parsed as an integer, in descending order, so index 0 is the newest
            // message.
            info.msgs.Sort((a, b) =>
            {
                return int.Parse(b.stime) - int.Parse(a.stime);
            });
            StreamWriter txtStreamWriter = txtFileInfo.CreateText();
            txtStreamWriter.WriteLine(JsonMapper.ToJson(info));
            txtStreamWriter.Close();
            txtStreamWriter.Dispose();
        }
        SaveInfo = info;
        showChatSms(SaveInfo);
    }
    /// <summary>
    /// Shows the first eight messages of info, or fewer when it holds fewer, and resets the paging
    /// window to 0..7 and the scroll view to its top.
    /// </summary>
    public void showChatSms(Smsdetail info)
    {
        if (info != null)
        {
            if (info.msgs.Count == 0)
            {
                return;
            }
            uidmsg = info.msgs;
            curStartid = 0;
            curEndid = 7;
            int count = 8;
            if (info.msgs.Count < 8)
            {
                count = info.msgs.Count;
            }
            for (int i = 0; i < count; i++)
            {
                mychatItem[i].showSmsbtn(info.msgs[i]);
            }
            // Position -85 and clip offset 87 lie just past BtnDrag's -84 threshold, so this reset
            // does not trigger a page change.
            ChatListT.localPosition = new Vector3(0, (-85), 0);
            ChatListP.clipOffset = new Vector2(0, 87);

        }

    }

    /// <summary>
    /// 聊天对话
    /// </summary>
    private void changeShow(bool down)
    {
        // Moves the eight-message window by four. down goes back toward newer messages, and
        // otherwise goes on toward older ones; j walks the slots from 0 while i walks the list.
        int j = 0;
        if (down)
        {
            // Going back needs the window to be off the start. For example, 4..11 becomes 0..7,
            // and the view jumps to -641, which is inside BtnDrag's -644 threshold.
            if (curStartid != 0)
            {
                curEndid = curEndid - 4;
                curStartid = curStartid - 4;
                ChatListT.localPosition = new Vector3(-31, -641, 0);
                ChatListP.clipOffset = new Vector2(0, 643);
                if (curEndid < 4)
                {
                    curEndid = 4;
                }
                for (int i = curStartid; i <= curEndid; i++)
                {
                    mychatItem[j].showSmsbtn(uidmsg[i]);
                    j++;
                }
            }
        }
        else
        {
            // Going forward needs messages past curEndid. With 10 messages and a window of 0..7,
            // the new window is 4..11; slots for 10 and 11 are cleared because those indexes are
            // past the end.
            if (curEndid < uidmsg.Count - 1)
            {
                curStartid = curStartid + 4;
                curEndid = curEndid + 4;
                ChatListT.localPosition = new Vector3(0, (-85), 0);
                ChatListP.clipOffset = new Vector2(0, 87);
                for (int i = curStartid; i <= curEndid; i++)
                {
                    if (i > (uidmsg.Count - 1))
                    {
                        mychatItem[j].showSmsbtn(null);
                    }
                    else
                    {
                        mychatItem[j].showSmsbtn(uidmsg[i]);
                    }
                    j++;
                }
            }
        }


    }

    /// <summary>
    /// Called while the list is dragged: past -644 pages toward older messages, and above -84 pages
    /// toward newer ones. Each page change moves the list back inside both thresholds.
    /// </summary>
    public void BtnDrag()
    {
        if (ChatListT.localPosition.y < -644)
        {
            changeShow(false);
        }
        else if (ChatListT.localPosition.y > -84)
        {
            changeShow(true);
        }
    }
    //发送文字
    public void sm_click_wenzi()
    {

        // Text mode shows the input area and hides the voice area; wenziyuyin[0] and [1] are the
        // two mode toggles, kept opposite.
        wenzi.SetActive(true);
        yuyin.SetActive(false);

        wenziyuyin[1].SetActive(true);
        wenziyuyin[0].SetActive(false);
    }
    //发送语音
    public void sm_click_yuyin()
    {
        wenzi.SetActive(false);
        yuyin.SetActive(true);

        wenziyuyin[1].SetActive(false);
        wenziyuyin[0].SetActive(true);
    }
    public void sm_vipClose()
    {
        shengji.SetActive(false);
    }
    public void sm_vipshengji()
    {
        UIManage.Self.ShowChongzhi();
    }
    //发送文字
    public void sm_click_SendChat()
    {
        string sms = string.Empty;
        // Removes each whole occurrence of the separator from the typed text before it is embedded
        // in the packed message.
        sms = myInput.value.Replace("υσξ", string.Empty);
        // Empty or whitespace-only input is cleared without sending.
        if (myInput.value != string.Empty && myInput.value.Trim() != string.Empty)
        {
            if (sms != string.Empty)
            {
                Player OprPlayer = Desk.Players[0];
                int vipLevel = 0;
                if (OprPlayer.VipInfo != null)
                {
                    vipLevel = OprPlayer.VipInfo.VipLevel;
                }
                string Newhead = "null";
                if (OprPlayer.Newhead != string.Empty)
                {
                    Newhead = OprPlayer.Newhead;
                }
                // Packs 11 fields joined by the separator: nick, TouX, VIP level, current time
                // from ConvertDateTimeInt, text, uid, m_Coin0, m_Coin3, type "1" for text, and
                // head, where "null" stands for no Newhead.
                sms = string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}{0}{7}{0}{8}{0}{9}{0}{10}", "υσξ"
                    , OprPlayer.Nick, OprPlayer.TouX, vipLevel, OperWWW.Self.ConvertDateTimeInt(System.DateTime.Now)
                    , sms, OprPlayer.Uid, OprPlayer.m_Coin0, OprPlayer.m_Coin3, "1",Newhead);
                myInput.value = string.Empty;
            }
            // When Tempuid is "0" the target uid comes from tempval. Nothing is stored locally
            // here; the message reaches history via ResoloveJson.
            if (Tempuid == "0")
            {
                if (this.tempval.uid != string.Empty && sms != string.Empty)
                {
                    OperWWW.Self.friendOper(5, tempval.uid, sms.Trim());
                    sms = string.Empty;
                }

            }
            else
            {
                if (this.Tempuid != string.Empty && sms != string.Empty)
                {
                    OperWWW.Self.friendOper(5, Tempuid, sms.Trim());
                    sms = string.Empty;
                }
            }
        }
        else
        {
            myInput.value = string.Empty;
        }

    }
    //发送语音
    public void Begin_RecordSound()
    {

        // Starts recording on this object's audio source and switches the label and countdown;
        // beginCallBack reports whether the microphone started.
        SoundHelper.Self.SoundOtherBegin();
        record = new RecordSound(audio);
        isBegin = true;

        timejishi = 6;
        lbyuyin.text = ConstString.Constring.strYuYinBtn2;
        daojishi.gameObject.SetActive(true);
        record.BeginMicrophone(beginCallBack);
    }

    void Update()
    {
    }

    /// <summary>
    /// Any state other than 10 ends the recording attempt, and End_RecordSound will then upload
    /// nothing.
    /// </summary>
    private void beginCallBack(int state)
    {
        soundstate = state;
        if (state != 10)
        {
            isBegin = false;
            daojishi.gameObject.SetActive(false);
        }

    }

    public void End_RecordSound()
    {
        if (isBegin)
        {

            SoundHelper.Self.SoundOtherEnd(0.3f);
            isBegin = false;
            lbyuyin.text = ConstString.Constring.strYuYinBtn;
            daojishi.gameObject.SetActive(false);

            // Uploads only when a recorder exists and the last callback state was 10; record is
            // dropped afterwards so a second End call does nothing.
            if (record != null && soundstate == 10)
            {

                byte[] data = record.EndMicrophone();
                UploadFile(data);
                record = null;
            }
        }


    }

    /// <summary>
    /// Shows a waiting tip and uploads the clip with the player's uid and password hash; the
    /// overload below receives the result.
    /// </summary>
    private void UploadFile(byte[] data)
    {
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strChuanSong);
        Player player = Desk.Players[0];
        GameWWW.UpLoadFile(GameConfig.URL_UpLoadYuYin, player.m_Uid, player.pwdMd5, data, UploadFile);
    }

    /// <summary>
    /// Upload callback: ret 0 with a file name sends a type "2" message whose content field is the
    /// uploaded file name; any other ret shows a network error.
    /// </summary>
    private void UploadFile(int ret, string fileName)
    {
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        if (ret == 0)
        {
            string sms = string.Empty;
            if (fileName != string.Empty)
            {
                Player OprPlayer = Desk.Players[0];
                int vipLevel = 0;
                if (OprPlayer.VipInfo != null)
                {
                    vipLevel = OprPlayer.VipInfo.VipLevel;
                }
                string Newhead = "null";
                if (OprPlayer.Newhead != string.Empty)
                {
                    Newhead = OprPlayer.Newhead;
                }
                sms = string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}{0}{7}{0}{8}{0}{9}{0}{10}", "υσξ", OprPlayer.Nick,
                    OprPlayer.TouX, vipLevel, OperWWW.Self.ConvertDateTimeInt(System.DateTime.Now), fileName, OprPlayer.Uid,
                    OprPlayer.m_Coin0, OprPlayer.m_Coin3, "2", Newhead);
                myInput.value = string.Empty;
            }
            if (Tempuid == "0")
            {
                if (this.tempval.uid != string.Empty && sms != string.Empty)
                {
                    OperWWW.Self.friendOper(5, tempval.uid, sms.Trim());
                    sms = string.Empty;
                }

            }
            else
            {
                if (this.Tempuid != string.Empty && sms != string.Empty)
                {
                    OperWWW.Self.friendOper(5, Tempuid, sms.Trim());
                    sms = string.Empty;
                }
            }
        }
        else
        {
            UIManage.Self.ShowAllSuccesTips(ConstString.Constring.strNetBad, 3);
        }
    }



    /// <summary>
    /// Acts only on oper 5 while the panel is active. Unparsable JSON is ignored, and the reply
    /// must carry oper 5 in arr0 and the local uid in arr1. On result "0" the sent text is stored
    /// using the server's stime; otherwise the server message is shown.
    /// </summary>
    public void ResoloveJson(string json, int oper, string fuid, string tempsms)
    {
        if (oper == 5
            && gameObject.activeSelf)
        {
            chatJsonObj m = null;
            try
            {
                m = JsonMapper.ToObject<chatJsonObj>(json);
            }
            catch (System.Exception)
            {
                return;
            }
            if (oper == int.Parse(m.arr0))
            {
                if (m.arr1 == Desk.Players[0].Uid.ToString())
                {
                    if (m.result.ToString() == "0")
                    {
                        StartCoroutine(localjsons(m.arr8.stime, tempsms));
                    }
                    else
                    {
                        UIManage.Self.ShowAllSuccesTips(m.msg, 5);
                    }
                }
            }
        }
    }

    public void close()
    {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// 消息是否超过一周
    /// </summary>
    private bool GetNoralTime(string now)
    {
        // True when the stored time is more than 604800 (7*24*60*60, a week in seconds) behind
        // now; localjsons removes such entries.
        int yourtime = OperWWW.Self.ConvertDateTimeInt(System.DateTime.Now);
        int friendtime = int.Parse(now);
        if ((yourtime - friendtime) > (7 * 24 * 60 * 60))
        {
            return true;
        }
        return false;
    }
}
