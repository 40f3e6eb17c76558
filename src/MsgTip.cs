/*
 * Shows one message received from a friend in a popup and lets the user reply, delete it, add the
 * sender or play a voice message. Show fills the labels from a MyFriendStore and keeps it in
 * tempval and uid, which the button handlers read later. For a voice message, Show keeps the
 * download address in Voice; sm_yuyin downloads it, and DownLoadSoundFinish unzips and plays it.
 * sm_click_sendsms packs the reply together with the local player's profile into one
 * separator-joined string. It sends that string through OperWWW and stores a local copy.
 */
using UnityEngine;

public class MsgTip : MonoBehaviour {

    [SerializeField]
    UITexture headimg;
    [SerializeField]
    UISprite spvip;
    [SerializeField]
    UILabel lbnick;
    [SerializeField]
    UILabel lbid;
    [SerializeField]
    UILabel lbcoin;
    [SerializeField]
    UILabel lbtime;
    [SerializeField]
    UILabel lbmsg;
    [SerializeField]
    GameObject huifu;
    [SerializeField]
    UIInput myInput;

    /// <summary>
    /// The message last passed to Show. It stays null until then, and while it is null the delete
    /// and add buttons do nothing.
    /// </summary>
    MyFriendStore tempval;
    string uid = string.Empty;
    string Voice = string.Empty;

    public void Show(MyFriendStore val)
    {
        huifu.SetActive(false);
        if (val != null)
        {
            uid = val.uid;
            tempval = val;
            this.gameObject.SetActive(true);
            spvip.gameObject.SetActive(false);
            // The default head from val.head is shown at once; a custom head, if there is one,
            // replaces it when cb_loadHead receives it.
            headimg.mainTexture = ResHelper.Self.GetHeadImg(val.head, Desk.Players[0]);
            // An empty string and the text "null" both mean there is no custom head.
            if (val.newhead != string.Empty && val.newhead != "null")
            {
                GameWWW.GetHeadImg(val.newhead, "0", int.Parse(uid), cb_loadHead);
            }
            if (val.level != "0" && val.level != string.Empty)
            {
                spvip.gameObject.SetActive(true);
                spvip.spriteName = "num" + val.level;
            }
            lbnick.text = MessageLogic.NameRegex(val.nick);
            lbid.text = val.uid;
            long coin = val.coin;
            // Example: 123456789 / 1e8 = 1.2345…, rounded to 1.2 and followed by coinScale[8];
            // 56789 becomes 5.7 followed by coinScale[4]; below 10000 the plain number is shown.
            if (coin >= 100000000)
            {
                lbcoin.text = System.Math.Round((coin / (1e+08F)), 1).ToString() + ConstString.coinScale[8];
            }
            else if (coin >= 10000)
            {
                lbcoin.text = System.Math.Round((coin / (1e+04F)), 1).ToString() + ConstString.coinScale[4];
            }
            else
            {
                lbcoin.text = coin.ToString();
            }
            lbtime.text = OperWWW.Self.showTimestr(val.stime, 0);
            // For MsgType 2 the label shows a play prompt, and msg holds the address that sm_yuyin
            // later passes to GameWWW.DownLoad.
            if (val.MsgType == 2)
            {
                lbmsg.text = ConstString.Constring.strBoFangYuYin;
                Voice = val.msg;
            }
            else
            {
                lbmsg.text = val.msg;
                Voice = string.Empty;
            }
        }
    }
    void cb_loadHead(int ret, string num, Texture2D Tex, object uid)
    {
        // A non-zero ret leaves the default head in place.
        if (ret == 0)
        {
            headimg.mainTexture = Tex;
        }
    }
    public void close()
    {
        this.gameObject.SetActive(false);
    }
    public void sm_yuyin()
    {
        if (Voice != string.Empty)
        {
            ChatSoundInfo chatpara = new ChatSoundInfo();
            // The label switches to a second prompt while the download runs.
            lbmsg.text = ConstString.Constring.strBoFangYuYin1;
            GameWWW.DownLoad(Voice, null, chatpara, DownLoadSoundFinish);
        }
    }
    void DownLoadSoundFinish(WWW www, object callbackArg)
    {
        Debug.Log("url=" + www.url + "www.bytes=" + www.bytes.Length);
        // The downloaded bytes are compressed, so they are unzipped before playback; a failed or
        // empty download is ignored without any message to the user.
        if (www.error == null && www.bytes.Length > 0)
        {
            byte[] data = Zip.UnZipDate(www.bytes);
            SoundHelper.Self.PlaySound(data, false);
        }
    }
    public void sm_click_huifu()
    {
        huifu.SetActive(true);
    }
    public void sm_click_del()
    {

        if (tempval != null)
        {
            OperWWW.Self.friendOper(10, tempval.uid, tempval.stime, false);
        }
    }
    public void sm_click_add()
    {

        if (tempval != null)
        {
            OperWWW.Self.friendOper(2, tempval.uid, string.Empty, false);
        }
    }
    public void sm_click_sendsms()
    {
        string content = string.Empty;
        // The separator token is stripped from the typed text, so the reply cannot add extra
        // fields to the packed string built below.
        content = myInput.value.Replace("υσξ", string.Empty);
        if (content != string.Empty)
        {
            Player palyer = Desk.Players[0];
            int viplevel = 0;
            if (palyer.VipInfo != null)
            {
                viplevel = palyer.VipInfo.VipLevel;
            }
            string newhead = "null";
            if (palyer.Newhead != string.Empty)
            {
                newhead = palyer.Newhead;
            }
            // Format argument 0 is the separator. The fields, in order, are: nick, TouX, VIP
            // level, current timestamp, typed text, uid, m_Coin0, m_Coin3, the constant "1" and
            // newhead.
            content = string.Format("{1}" + "{0}" + "{2}" + "{0}" + "{3}" + "{0}" + "{4}" + "{0}" + "{5}" + "{0}" + "{6}" + "{0}" + "{7}" + "{0}" + "{8}" + "{0}" + "{9}" + "{0}" + "{10}", "υσξ", palyer.Nick, palyer.TouX, viplevel, OperWWW.Self.ConvertDateTimeInt(System.DateTime.Now), content, palyer.Uid, palyer.m_Coin0, palyer.m_Coin3, "1", newhead);
            myInput.value = string.Empty;
        }
        // Nothing is sent when the input was empty or when no message has been shown yet; the
        // reply box is hidden in either case.
        if (uid != string.Empty && content != string.Empty)
        {
            OperWWW.Self.friendOper(5, uid, content.Trim(), false);
            OperWWW.Self.addlocalsms((OperWWW.Self.ConvertDateTimeInt(System.DateTime.Now)).ToString(), content, uid);
        }
        huifu.SetActive(false);
    }
}
