/*
 * Loads and shows the detail list for one packet. Show puts the time label in place and starts a
 * coroutine. The coroutine hides every row, stores the counts and room type in fields, and posts
 * uid, index and gameid to GameConfig.URL_HongBXQ. WaitXianQ then parses the JSON reply into the
 * rows and sets the remaining-count label from those stored fields. A loading tip covers the whole
 * round trip.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;

public class UIFrmQiangCaiXiangQ : UIFrmBase
{
    private static string url = "http://static.galdalin.example/app/bonus/sendList.html";
    //显示时间
    [SerializeField]
    private UILabel ShowTime;
    [SerializeField]
    private UILabel Weichai;
    /// <summary>
    /// Entry i of the server data is drawn into row i, so a reply must not hold more entries than
    /// there are rows.
    /// </summary>
    [SerializeField]
    private QCHongXQ[] QcHxq;
    [SerializeField]
    private UILabel TIshi;
    /// <summary>
    /// The values passed to Show are kept here because WaitXianQ runs later as a callback and has
    /// no other way to reach them.
    /// </summary>
    private int XQnum;
    private int XQwCnum;
    private int XQroomtype;

    /// <summary>
    /// 获取红包列表
    /// </summary>
    /// <param name="UID"></param>
    /// <param name="Hong_Index"></param>
    /// <param name="time"></param>
    /// <param name="num"></param>
    public void Show(int UID, int Hong_Index, string time, int num,int WCNum,int roomtype)
    {
        base.Show();
        ShowTime.text = time;
        // The request runs as a coroutine, so Show returns at once and the rows stay hidden until
        // the reply arrives.
        StartCoroutine(IEYfXiangQ(UID, Hong_Index, num, WCNum, roomtype));
       
    }
    /// <summary>
    /// 获取红包详列表
    /// </summary>
    /// <param name="UID"></param>
    /// <param name="Hong_Index"></param>
    /// <returns></returns>
    IEnumerator IEYfXiangQ(int UID, int Hong_Index,  int num, int WCNum, int roomtype)
    {
        // The loading tip stays up until the end of WaitXianQ, which hides it even when the
        // request failed.
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.StrLodHong);
        int i = 0;
        // Every row is hidden first, so rows left from a longer earlier list, and entries skipped
        // below, do not show.
        while (i < QcHxq.Length)
        {
            QcHxq[i].gameObject.SetActive(false);
            i++;
        }
        XQnum = num;
        XQwCnum = WCNum;
        XQroomtype = roomtype;
        WWWForm form = new WWWForm();
        form.AddField("uid", UID);
        form.AddField("index", Hong_Index);
        form.AddField("gameid", GameConfig.GameId);
        // The reply is delivered to WaitXianQ, and no arg is passed along with it.
        StartCoroutine(GameWWW.VelnetraWWW(GameConfig.URL_HongBXQ, form, 20, 3.0f, 0, WaitXianQ, null));
        yield return 1;
    }
    public void WaitXianQ(int result, float btime, float etime, float delaytime, WWW www, object arg)
    {
        // On a transport error nothing on the panel changes except that the loading tip is hidden.
        if (www.error==null)
        {
            Json_XQHong_type Ble = JsonMapper.ToObject<Json_XQHong_type>(www.text.Trim());
            if (Ble.data!=null)
            {
                for (int i = 0; i < Ble.data.Count; i++)
                {
                    // Room type 0 lists every entry. Any other room type leaves out entries whose
                    // is_grab is "3", and their rows stay hidden.
                    if (XQroomtype == 0)
                    {
                        ((QCHongXQ)QcHxq[i]).ShowQX(Ble.data[i], i);
                        QcHxq[i].gameObject.SetActive(true);
                    }
                    else if (Ble.data[i].is_grab != "3")
                    {
                        ((QCHongXQ)QcHxq[i]).ShowQX(Ble.data[i], i);
                        QcHxq[i].gameObject.SetActive(true);
                    }
                }
                // The count label uses the first format only while fewer entries than num came
                // back. With num 8 and 8 entries it takes the else branch below.
                if (XQnum - Ble.data.Count > 0)
                {
                    if (XQroomtype != 0)
                    {
                        // For a non-zero room type with an empty list the count shown is num - 1,
                        // so num 5 shows 4.
                        if (Ble.data.Count == 0)
                        {
                            this.Weichai.text = string.Format(ConstString.Constring.HongBaoXQRTS, (XQnum - 1).ToString());
                        }
                        else
                        {
                            // When num exceeds WCNum by more than 10, WCNum itself is shown. With
                            // num 20, WCNum 5 and 8 entries it shows 5; with num 10, WCNum 4 and 6
                            // entries it shows 10 - 6 = 4.
                            if (XQnum - XQwCnum > 10)
                            {
                                this.Weichai.text = string.Format(ConstString.Constring.HongBaoXQRTS, XQwCnum.ToString());
                            }
                            else
                            {

                                this.Weichai.text = string.Format(ConstString.Constring.HongBaoXQRTS, (XQnum - Ble.data.Count).ToString());
                            }
                        }
                    }
                    else
                    {
                        if (XQnum - XQwCnum > 10)
                        {
                            this.Weichai.text = string.Format(ConstString.Constring.HongBaoXQRTS, XQwCnum.ToString());
                        }
                        else
                        {
                            this.Weichai.text = string.Format(ConstString.Constring.HongBaoXQRTS, (XQnum - Ble.data.Count).ToString());
                        }
                    }
                }
                else
                {
                    // Entries cover num, so the second format is used with no argument.
                    this.Weichai.text = string.Format(ConstString.Constring.HongBaoXQRTS1);
                }
                // TIshi is visible only when the reply carries no data list.
                TIshi.gameObject.SetActive(false);
            }
            else
            {
                TIshi.gameObject.SetActive(true);
            }
        }
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
    }
    /// <summary>
    /// Closing opens UIFrmHongBao with 1 and then hides this panel.
    /// </summary>
    public void Hide()
    {
        UIManage.Self.GetFrm<UIFrmHongBao>().Show(1);
        base.Hide();
    }
    /// <summary>
    /// Unlike Hide, this calls base.Hide directly, so UIFrmHongBao is not reopened on the way to
    /// UIfrmFHongB.
    /// </summary>
    public void Sm_clike_fa()
    {
        UIManage.Self.GetFrm<UIfrmFHongB>().Show(0, "0");
        base.Hide();
    }
}
