/*
 * Renders one chat bubble from a smstotime record whose msg holds delimited fields, and plays it
 * back when it carries a voice clip. Entries with a null ToOrRecive use the SMS0 layout with the
 * head named in the record; all others use SMS1 with the local player, Desk.Players[0]. A voice
 * entry keeps its payload in Voice, which OnClick downloads, unzips and plays before relabelling
 * both bubbles.
 */
using UnityEngine;
using System;
public class MyChatItem : MonoBehaviour
{
    [SerializeField]
    private GameObject SMS0;
    [SerializeField]
    private UILabel lbsms0;
    [SerializeField]
    private UISprite spsms0;
    [SerializeField]
    private UITexture texturefhead0;
    [SerializeField]
    private UILabel lbtime0;

    [SerializeField]
    private GameObject SMS1;
    [SerializeField]
    private UILabel lbsms1;
    [SerializeField]
    private UISprite spsms1;
    [SerializeField]
    private UITexture texturefhead1;
    [SerializeField]
    private UILabel lbtime1;

    /// <summary>
    /// Empty means the bubble is text, and a click does nothing.
    /// </summary>
    string Voice = string.Empty;

    public void showSmsbtn(smstotime val)
    {
        if (val == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        // Splits on any of the three characters and drops empty pieces, so adjacent delimiters
        // never create blank fields. A record that does not yield exactly 10 fields changes
        // nothing, and the item keeps its previous state.
        string[] s1 =val.msg.Split("υσξ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
       
        if (s1.Length == 10)
        {
            this.gameObject.SetActive(true);
            if (val.ToOrRecive == null)
            {
                SMS0.SetActive(true);
                SMS1.SetActive(false);
                // Field 8 equal to "2" marks voice, and field 4 then holds the clip reference
                // rather than text. Text has all its spaces removed.
                if (s1[8] != "2")
                {
                    lbsms0.text = s1[4].Replace(" ", "");
                    Voice = string.Empty;
                }
                else
                {   //语音
                    lbsms0.text = ConstString.Constring.strBoFangYuYin;
                    Voice = s1[4];
                }
                // The bubble grows with the label, so a 40-pixel label gives a 60-pixel sprite.
                spsms0.height = lbsms0.height + 20;

                lbtime0.text = OperWWW.Self.showTimestr(val.stime, 0);

                texturefhead0.mainTexture = ResHelper.Self.GetHeadImg(s1[1], null);

#region 头像
                // Guards int.Parse of field 5; on failure the message is logged and the avatar
                // from field 1 stays.
                try
                {
                    if (s1[9] != "null")
                    {
                        GameWWW.GetHeadImg(s1[9], "0", int.Parse(s1[5]), cb_loadHead0);
                    }
                }
                catch (System.Exception e)
                {
                	Debug.LogError(e.Message);
                }
                #endregion
               
            }
            else
            {
                SMS1.SetActive(true);
                SMS0.SetActive(false);

                if (s1[8] != "2")
                {
                    lbsms1.text = s1[4].Replace(" ", "");
                    Voice = string.Empty;
                }
                else
                {

                    //语音
                    lbsms1.text = ConstString.Constring.strBoFangYuYin;
                    Voice = s1[4];
                }
                spsms1.height = lbsms1.height + 20;

                lbtime1.text = OperWWW.Self.showTimestr(val.stime, 0);

                // Outgoing bubbles show the local player's avatar, downloading the custom one when
                // Newhead is not empty.
                Player p = Desk.Players[0];
                texturefhead1.mainTexture = ResHelper.Self.GetHeadImg(p.HeadImgName, p);

                if (p.Newhead != string.Empty)
                {
                    GameWWW.GetHeadImg(p.Newhead, "0", p.m_Uid, cb_loadHead1);
                }

            }
        }
    }

    private void cb_loadHead0(int ret, string num, Texture2D Tex, object uid)
    {
        if (ret ==0)
        {
            texturefhead0.mainTexture = Tex;
        }
    }

    private void cb_loadHead1(int ret, string num, Texture2D Tex, object uid)
    {
        if (ret == 0)
        {
            texturefhead1.mainTexture = Tex;
        }
    }

    void OnClick()
    {
        if (Voice != string.Empty)
        {
            ChatSoundInfo info = new ChatSoundInfo();
            // The coroutine runs on MessageLogic.instance rather than this item, and info comes
            // back as callbackArg.
            MessageLogic.instance.StartCoroutine(GameWWW.VelnetraWWW(Voice, null, 5, 10,0, DownLoadSoundFinish, info));
        }
    }

    void DownLoadSoundFinish(int result, float btime, float etime, float delaytime, WWW www, object callbackArg)
    {
        Debug.Log("url=" + www.url + "www.bytes=" + www.bytes.Length);
        // Plays only when the request reported success, had no error and returned data, and the
        // bytes are decompressed with Zip.UnZipDate first. Both labels are set because only one
        // bubble is active.
        if (result == 0 && www.error == null && www.bytes.Length > 0)
        {
            byte[] newbyte = Zip.UnZipDate(www.bytes);
            SoundHelper.Self.PlaySound(newbyte, false);

            lbsms1.text = ConstString.Constring.strBoFangYuYin1;
            lbsms0.text = ConstString.Constring.strBoFangYuYin1;
        }
    }

    //聊天信息
    void OnDrag()
    {
        ChatTip.Self.BtnDrag();
    }

    /// <summary>
    /// Returns seconds since 1970-01-01 taken as local time, truncated to int, so a time one hour
    /// after that start returns 3600.
    /// </summary>
    public static int ConvertDateTimeInt(System.DateTime time)
    {
        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        return (int)(time- startTime).TotalSeconds;
    }


}
