/*
 * Runs the network and local-storage side of the friend, message and gift features. Public methods
 * start Unity coroutines that build a signed WWWForm from the local player (Desk.Players[0]) and
 * the server time, post it, parse the JSON reply with LitJson, and report the outcome through the
 * events below or by calling UI forms directly. Most requests sign the same way: oper, uid, sp,
 * pwdMd5, the platform number and the time are concatenated and passed to
 * MessageDate.JalrevexPwdMd5, and those values also fill fields arr0 to arr6. Message and
 * sent-gift histories are JSON text files in a per-user folder under GameConfig.GameDataPath; each
 * update reads the file, deletes it and writes it again. Times travel as strings of whole seconds
 * and are handled by ConvertDateTimeInt, GetDel, showTimestr and GetNoralTime.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using LitJson;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The component must sit on an active scene object, because every request runs as a coroutine.
/// Listeners should subscribe before a request is sent, since replies are reported only to handlers
/// attached at that moment.
/// </summary>
public class OperWWW : MonoBehaviour
{
    /// <summary>
    /// Raised by ResolveJson with oper 1 or 4. ret is 1 for success and 2 for failure, except that
    /// an unparsable oper 1 reply sends ret 1 with strNoFriend. For oper 4, num carries the
    /// unread-message count.
    /// </summary>
    public event MyFriendOper event_myfriendoper;
    /// <summary>
    /// Raised by ResolveJsongift for oper 3 and 4. It is also raised by iSendGiftLocal with oper
    /// 100 and ret 1 once the sent-gift file has been rewritten.
    /// </summary>
    public event MyGiftOper event_mygiftoper;
    /// <summary>
    /// Receives the raw reply text for friend opers 2, 3, 5, 6 and 10. Requstjson calls it without
    /// a null check, so it needs a subscriber before those opers are requested.
    /// </summary>
    public event MyChatOper event_mychatoper;
	/// <summary>
	/// Raised only by the oper 2 branch of ResolovegiftJson. On success it carries the type "2"
	/// entries. On failure it carries a fixed list of zero counts, or null when the reply could not
	/// be parsed.
	/// </summary>
	public event MyGetGiftOper event_mygetgiftoper;
	/// <summary>
	/// Raised by downGameXmlResult with oper 0: ret 1 once GameshowList has been rebuilt, ret 2 on
	/// any transport or parse failure.
	/// </summary>
	public event MyGameOper event_mygameoper;
    /// <summary>
    /// Scratch reference reused by ResolveJson. Each friend or stranger entry it builds is assigned
    /// here.
    /// </summary>
    MyFriendStore myfriendstore;
    /// <summary>
    /// Singleton slot filled by the first instance that runs Awake.
    /// </summary>
    private static OperWWW self = null;

    public static OperWWW Self
    {
        get
        {
            return self;
        }
    }

    /// <summary>
    /// Later instances leave self as it is, so Self returns the first OperWWW that awoke, and null
    /// before any has.
    /// </summary>
    void Awake()
    {
        if (self == null)
        {
            self = this;
        }
    }

    //我的网络uid请求

    public void friendOper(int oper, string fuid, string sms = "", bool islogin = false)
    {
        // Returns at once. The coroutine runs on this component and stops if its GameObject is
        // destroyed or deactivated, so results arrive only through events or UI calls.
        StartCoroutine(Requstjson(oper, fuid, sms,islogin));

    }
    /// <summary>
    /// 存取好有
    /// </summary>
    /// <param name="oper"></param>
    /// <param name="fuid"></param>
    /// <param name="sms"></param>
    /// <param name="islogin"></param>
    public void FrmBankOper(int oper, string fuid, string sms, bool islogin)
    {
        // Only oper 6 does anything with the reply; BankHaoyjson hands it straight to UIFrmBank.
        StartCoroutine(BankHaoyjson(oper, fuid, sms, islogin));
    }

    public void ShowGiving(int oper, string fuid, string sms, bool islogin)
    {
        // Same request as the bank call. The reply goes to UIFrmShowGiving, and a failure also
        // returns the UI to the room.
        StartCoroutine(ShowGivingjson(oper, fuid, sms, islogin));
    }



    //我发送的礼物请求
    public void giftOper(int oper, string arr7, int giftid)
    {
        // GameWWW.GiftoperNew is called with no arguments, so the request it makes is chosen
        // inside GameWWW alone.
        GameWWW.GiftoperNew();

    }

    //获得免费礼物请求
    public void get_send_giftOper(int oper, ItemSrc t, string uid, string nick)
    {
        // For oper 2 the uid argument is sent as arr1. For oper 5 it is the gift's recipient, and
        // t and nick fill the outgoing gift message.
        StartCoroutine(get_send_giftoper(oper, t, uid, nick));
    }

    // 发送密语礼物
    public void Send_HiddenGift(int oper, ShopItem t, string fuid, string nick)
    {
        // Posts to GameConfig.URL_Hiddenshop instead of the friend or LBS endpoints.
        StartCoroutine(send_HiddenGift(oper, t, fuid, nick));
    }

    /// <summary>
    /// xml解析
    /// </summary>
    public void GameIconXML()
    {
        // The wait tip stays up until downGameXmlResult hides it, which that handler does first on
        // every call it receives.
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strWait, -1, true);
        // Query values are fixed. Casting 2 to byte does not change the text, because string
        // concatenation still prints "2", giving "?arr0=82&arr1=20&arr2=2".
        string url = GameConfig.URL_GameXml + "?arr0=" + 82 + "&arr1=" + 20 + "&arr2=" + (byte)2;
        // The coroutine is started on UIManage.Self rather than on this component, so its lifetime
        // follows the UI manager. downGameXmlResult is passed as the result callback.
        UIManage.Self.StartCoroutine(GameWWW.VelnetraWWW(url, null, 5, 5f, 0f, downGameXmlResult, null));

    }

    /// <summary>
    /// Static and shared by every reader. It is rebuilt only after a successful parse, and is
    /// ordered by how many friends are in each game, highest first.
    /// </summary>
    public static List<gameitem> GameshowList = new List<gameitem>();  //游戏列表总共内容
    /// <summary>
    /// Set, together with guanggaostr, only after the game list has parsed.
    /// </summary>
    public static string guanggaoIco = string.Empty;
    public static string guanggaostr = string.Empty;

    /// <summary>
    /// The result is 0 plus a non-empty text with no error leads to parsing. Every other path, and
    /// a parse failure, raises event_mygameoper(0, 2, strMissConnaction).
    /// </summary>
    void downGameXmlResult(int result, float btime, float etime, float delaytime, WWW www,object arg)
    {
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        if (result == 0)
        {
            if (www.text != string.Empty && www.error == null)
            {
                GamelistRoot json = null;
                try
                {
                    // Parsing happens before GameshowList is cleared, so a bad reply leaves the
                    // previous list in place.
                    json = JsonMapper.ToObject<GamelistRoot>(www.text);
                    guanggaoIco = "http://pub.cdn.example/Public/Images/Game/";
                    guanggaostr = "游戏大厅";

                }
                catch (Exception ex)
                {
                    if (event_mygameoper != null)
                    {
                        event_mygameoper(0, 2, ConstString.Constring.strMissConnaction);
                    }
                    return;
                }
                GameshowList.Clear();
                for (int i = 0; i < json.Gamelist.Count; i++)
                {
                    gameitem temp = new gameitem();
                    // Ids are converted to int so they can be compared with the numeric game value
                    // of each friend below.
                    temp.id = int.Parse(json.Gamelist[i].id);
                    temp.num = 0;
                    temp.item = json.Gamelist[i];
                    GameshowList.Add(temp);
                }
                // Counts friends of Type 1 per game. An empty game string counts as game 0, and
                // each friend adds 1 to the first item with a matching id. Example: three such
                // friends with game "7" give the item with id 7 a num of 3.
                foreach (MyLBSFrind item in MyLBSFrind.MyLBSFrindlist)
                {
                    if (item.Type == 1)
                    {
                        int isgame = 0;
                        if (item.game != string.Empty)
                        {
                            isgame = int.Parse(item.game);
                        }
                        foreach (gameitem item1 in GameshowList)
                        {
                            if (item1.id == isgame)
                            {
                                item1.num += 1;
                                break;
                            }
                        }
                    }
                }
                // Descending by num: counts 1, 3, 0 become 3, 1, 0. List.Sort is not stable, so
                // games with equal counts may change order.
                GameshowList.Sort(delegate(gameitem a, gameitem b)
                {
                    return b.num - a.num;
                });
                if (event_mygameoper != null)
                {
                    event_mygameoper(0, 1, string.Empty);
                }
            }
            else
            {
                if (event_mygameoper != null)
                {
                    event_mygameoper(0, 2, ConstString.Constring.strMissConnaction);
                }
            }
        }
        else
        {
            if (event_mygameoper != null)
            {
                event_mygameoper(0, 2, ConstString.Constring.strMissConnaction);
            }
        }
    }



    /// <summary>
    /// 游戏我的好友
    /// </summary>
    /// <param name="oper"></param>
    /// <returns></returns>
    IEnumerator Requstjson(int oper, string fuid, string sms, bool isLogin)
    {
        // The server clock is used so that the time sent in arr5, and hashed into skey, matches
        // what the server checks.
        int currtime = MessageLogic.Time_Server;
        // oper is an int, but adding it to a string makes this plain text concatenation. oper 1
        // with uid 1001 starts the key "11001…", followed by sp, pwdMd5, platform number and time.
        string skey = oper + Desk.Players[0].Uid.ToString() + Desk.Players[0].sp.ToString() + Desk.Players[0].pwdMd5 + ((int)Application.platform).ToString() + currtime.ToString();
        skey = MessageDate.JalrevexPwdMd5(skey);
        WWWForm form = new WWWForm();
        form.AddField("arr0", oper);
        form.AddField("arr1", Desk.Players[0].Uid);
        form.AddField("arr2", Desk.Players[0].sp);
        form.AddField("arr3", Desk.Players[0].pwdMd5);
        form.AddField("arr4", (int)Application.platform);
        form.AddField("arr5", currtime);
        form.AddField("arr6", skey);
        // arr7 (fuid) is sent only for opers 2, 3, 5, 6 and 10, and arr8 (sms) only for 5 and 10.
        // Opers 1 and 4 send just the signed header.
        if (oper == 2 || oper == 3 || oper == 5 || oper == 6 || oper == 10)
        {
            form.AddField("arr7", fuid);
            if (oper == 5 || oper == 10)
            {
                form.AddField("arr8", sms);
            }
        }
        WWW www = new WWW(GameConfig.URL_Friend, form);
        // Suspends the coroutine until the WWW request finishes, successfully or not.
        yield return www;
        if (www.error == null)
        {
            // An empty body with no error ends the coroutine without any event or popup.
            if (!www.text.Equals(string.Empty))
            {
                // Opers 1 and 4 are parsed here. Opers 2, 3, 5 and 6 pass the raw text to
                // event_mychatoper. Oper 10 updates local state, and any other oper ignores the
                // reply.
                if (oper == 1 || oper == 4)
                {
                    ResolveJson(www.text, oper);
                }
                else if (oper == 2 || oper == 3 || oper == 5 || oper == 6)
                {
                    event_mychatoper(www.text, oper, fuid, sms);
                }
                else if (oper == 10)//删除信箱
                {
                    // Oper 10 first clears the friend's preview message. When sms is not "0", it
                    // also removes the first stored message whose uid and stime both match, and
                    // only then raises event_mychatoper. With sms "0" no event is raised.
                    MyFriendStore temp = MyFriendStore.FindFriend(fuid);
                    if (MyFriendStore.FindFriend(fuid) != null)
                    {
                        temp.msg = string.Empty;
                    }
                    if (sms != "0")
                    {
                        foreach (var item in MyFriendStore.myMsgList)
                        {
                            if (item.uid == fuid && item.stime == sms)
                            {
                                // The break must directly follow Remove, because continuing a
                                // foreach over a list that has just changed throws.
                                MyFriendStore.myMsgList.Remove(item);
                                break;
                            }
                        }
                        event_mychatoper(www.text, oper, fuid, sms);
                    }

                }
            }
        }
        else
        {
            // During login a network error ends quietly, with no popup.
            if (isLogin)
            {
                yield break;
            }
            UIFrmGirlTips girl = UIManage.Self.GetFrm<UIFrmGirlTips>();
            girl.Show(2, ConstString.Constring.strMissConnaction, 1);
            // When the player dismisses the tip, girl_OnOperRet closes the new LBS form.
            girl.OnOperRet += new UIFrmOperRet(girl_OnOperRet);

        }

    }

    /// <summary>
    /// Handler for the network-error tip's result; val is not used.
    /// </summary>
    void girl_OnOperRet(int val)
    {
        UIManage.Self.GetFrm<UiFrmNewLBS>().Sm_click_Close();
    }

    /// <summary>
    /// Turns an oper 1 (friend list) or oper 4 (message list) reply into the static MyFriendStore
    /// and dataStore lists and reports the result through event_myfriendoper. Other oper values do
    /// nothing.
    /// </summary>
    void ResolveJson(string json, int oper)
    {
        if (oper == 1)  //我的好友列表
        {
            // The list is cleared before parsing, so a reply that fails to parse leaves it empty.
            MyFriendStore.myfriendlist.Clear();
            jdUinfo jd = null;
            try
            {
                jd = JsonMapper.ToObject<jdUinfo>(json);

            }
            catch (Exception ex)
            {
                if (event_myfriendoper != null)
                {
                    event_myfriendoper(1, 1, ConstString.Constring.strNoFriend, 0);
                }
                return;
            }
            // The reply must echo the requested oper and this player's uid. A mismatch is dropped
            // without any event.
            if (jd.arr0 == oper.ToString())
            {
                if (jd.arr1 == Desk.Players[0].Uid.ToString())
                {
                    if (jd.result == "0")
                    {

                        if (jd.arr8 != null)
                        {
                            // The loop length comes from the count field, not from the array, so
                            // jsonarr must hold at least count entries.
                            int length = int.Parse(jd.arr8.count);

                            for (int i = 0; i < length; i++)
                            {
                                // Entries missing nick or credit are skipped. For the rest,
                                // credit, jfen, coin1, sex and headindx must be numeric strings.
                                if (jd.arr8.jsonarr[i].nick != null && jd.arr8.jsonarr[i].credit != null)
                                {
                                    myfriendstore = new MyFriendStore(0);
                                    myfriendstore.nick = jd.arr8.jsonarr[i].nick;
                                    myfriendstore.uid = jd.arr8.jsonarr[i].uid;
                                    myfriendstore.head = jd.arr8.jsonarr[i].head;
                                    myfriendstore.game = jd.arr8.jsonarr[i].game;
                                    myfriendstore.MemLv = long.Parse(jd.arr8.jsonarr[i].credit);
                                    myfriendstore.time = jd.arr8.jsonarr[i].logind;
                                    myfriendstore.uinfo = jd.arr8.jsonarr[i].uinfo;
                                    myfriendstore.level = jd.arr8.jsonarr[i].viplv;
                                    myfriendstore.charm = long.Parse(jd.arr8.jsonarr[i].jfen);
                                    myfriendstore.coin = long.Parse(jd.arr8.jsonarr[i].coin1);
                                    myfriendstore.sex = int.Parse(jd.arr8.jsonarr[i].sex);
                                    myfriendstore.sign = jd.arr8.jsonarr[i].uinfo;
                                    // A positive headindx builds the head key as uid, '_' and
                                    // index; uid "1001" with headindx "3" gives "1001_3".
                                    if (int.Parse(jd.arr8.jsonarr[i].headindx) > 0)
                                    {
                                        myfriendstore.newhead = myfriendstore.uid + '_' + jd.arr8.jsonarr[i].headindx;
                                    }

                                    myfriendstore.isFriend = 1;
                                }

                            }

                        }
                        if (event_myfriendoper != null)
                        {
                            event_myfriendoper(1, 1, string.Empty, 0);
                        }
                        // Buckets the friend count for analytics: 2 gives "0-3", 9 gives "8-10",
                        // 25 gives "21-30" and 31 or more gives "> 31".
                        int num = MyFriendStore.myfriendlist.Count;
                        string secti = string.Empty;
                        if (num < 4)
                        {
                            secti = "0-3";
                        }
                        else if (num < 8)
                        {
                            secti = "4-7";
                        }
                        else if (num < 11)
                        {
                            secti = "8-10";
                        }
                        else if (num < 21)
                        {
                            secti = "11-20";
                        }
                        else if (num < 31)
                        {
                            secti = "21-30";
                        }
                        else if (num > 30)
                        {
                            secti = "> 31";
                        }
                        velnetraTalkingData.Self.SetUserEvent(UserWant.Lbs, Desk.Players[0], null, "Lbs friendnum_" + secti);
                    }
                    else
                    {
                        if (event_myfriendoper != null)
                        {
                            event_myfriendoper(1, 2, jd.msg, 0);
                        }
                        return;
                    }
                }
            }
        }
        else if (oper == 4)//获取好友信息
        {
            // Oper 4 reply: recent messages from friends and from strangers.
            jdMsginfo jd = null;
            try
            {
                jd = JsonMapper.ToObject<jdMsginfo>(json);

            }
            catch (Exception ex)
            {
                if (event_myfriendoper != null)
                {
                    event_myfriendoper(4, 2, ConstString.Constring.strMissConnaction, 0);
                }
                return;
            }
            if (jd.arr0 == oper.ToString())
            {
                if (jd.arr1 == Desk.Players[0].Uid.ToString())
                {
                    if (jd.result == "0")
                    {
                        // Both lists are cleared only after the reply has passed the oper, uid and
                        // result checks.
                        dataStore.NewMyFriendItme.Clear();
                        MyFriendStore.myMsgList.Clear();
                        int isred = 0;
                        if (jd.arr8 != null)
                        {
                            // Saves every message to its sender's file at the same time. The
                            // coroutine handles one file per frame and continues after this method
                            // returns.
                            StartCoroutine(localjsons(jd));

                            bool is_new = false;
                            for (int i = 0; i < int.Parse(jd.arr8.count); i++)
                            {
                                NewMyFriendStore studt = new NewMyFriendStore();
                                studt.read = jd.arr8.jsonarr[i].read;
                                string sms = jd.arr8.jsonarr[i].sms;
                                // Split with a char array breaks on any one of the three
                                // characters, and RemoveEmptyEntries drops empty pieces. A valid
                                // message has exactly 10 parts, in the order given in the comment
                                // below; other lengths still add studt, but with only read set.
                                string[] smsstr = sms.Split("υσξ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                                if (smsstr.Length == 10)
                                {
                                    // is_new becomes true on each non-matching friend and false on
                                    // a match, followed by a break. After the loop it is therefore
                                    // true only when the list is non-empty and holds no friend
                                    // with this fuid.
                                    for (int j = 0; j < MyFriendStore.myfriendlist.Count; j++)
                                    {
                                        if (MyFriendStore.myfriendlist[j].uid == jd.arr8.jsonarr[i].fuid)
                                        {
                                            //smsstr======================================nick,headname,level,vipexptime,msg,uid,coin,charm,MmsgType,newhead
                                            studt.uid = jd.arr8.jsonarr[i].fuid;
                                            // Only unread messages update the friend's preview
                                            // time, stime and text.
                                            if (jd.arr8.jsonarr[i].read == "0")//1表示已经读过了
                                            {
                                                MyFriendStore.myfriendlist[j].time = showTimestr(jd.arr8.jsonarr[i].stime, 0);
                                                MyFriendStore.myfriendlist[j].stime = jd.arr8.jsonarr[i].stime;
                                                MyFriendStore.myfriendlist[j].msg = smsstr[4];
                                                MyFriendStore.myfriendlist[j].isFriend = 1;
                                                

                                            }
                                            is_new = false;
                                            break;
                                        }
                                        else
                                        {
                                            is_new = true;
                                        }
                                    }
                                    // A sender who is not a friend, or any sender while the friend
                                    // list is empty, gets a MyFriendStore(1) entry. This is
                                    // skipped when part 8 is "3" or the message is already read.
                                    // The unread counter still counts every unread message in this
                                    // branch, including skipped ones.
                                    if ((is_new || MyFriendStore.myfriendlist.Count == 0))
                                    {
                                        if (smsstr[8] != "3" && jd.arr8.jsonarr[i].read != "1")
                                        {
                                            studt.uid = jd.arr8.jsonarr[i].fuid;
                                            myfriendstore = new MyFriendStore(1);
                                            myfriendstore.uid = jd.arr8.jsonarr[i].fuid;
                                            myfriendstore.nick = smsstr[0];
                                            myfriendstore.level = jd.arr8.jsonarr[i].viplv;
                                            myfriendstore.isFriend = 0;
                                            myfriendstore.game = string.Empty;
                                            myfriendstore.time = showTimestr(jd.arr8.jsonarr[i].stime, 0);
                                            myfriendstore.stime = jd.arr8.jsonarr[i].stime;
                                            myfriendstore.ismsgread = int.Parse(jd.arr8.jsonarr[i].read);
                                            myfriendstore.msg = smsstr[4];
                                            myfriendstore.head = smsstr[1];
                                            // This overwrites the viplv value set a few lines
                                            // above with part 2 of the message.
                                            myfriendstore.level = smsstr[2];
                                            myfriendstore.coin = long.Parse(smsstr[6]);
                                            myfriendstore.charm = long.Parse(smsstr[7]);
                                            myfriendstore.MsgType = int.Parse(smsstr[8]);
                                            myfriendstore.newhead = smsstr[9];
                                        }
                                        if (jd.arr8.jsonarr[i].read == "0")
                                        {
                                            isred += 1;
                                        }
                                    }
                                }
                                // Added for every jsonarr entry, whether or not the message text
                                // had ten parts.
                                dataStore.NewMyFriendItme.Add(studt);
                                // Sorts newest first by numeric stime, so "200" comes before
                                // "100". It runs again on every loop pass, and any stime that is
                                // not numeric throws.
                                MyFriendStore.myMsgList.Sort(
                                    delegate(MyFriendStore a, MyFriendStore b)
                                    {
                                        return int.Parse(b.stime) - int.Parse(a.stime);
                                    }
                                    );
                            }
                        }
                        if (event_myfriendoper != null)
                        {
                            // isred is the number of unread messages from senders that are not
                            // friends.
                            event_myfriendoper(4, 1, jd.msg, isred);
                        }
                    }
                    else
                    {
                        if (event_myfriendoper != null)
                        {
                            event_myfriendoper(4, 2, jd.msg, 0);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 对文本操作
    /// </summary>
    /// <param name="jd">新信是存在的，如果存在就先把旧信拿出来，先merger一下在写入文本</param>
    /// <returns></returns>
    IEnumerator localjsons(jdMsginfo jd)
    {
        // The folder is named by the local player's uid. Each fuid gets one file holding a merged
        // Smsdetail history.
        string folderName = GameConfig.GameDataPath + Desk.Players[0].Uid;
        if (jd.arr8.jsonarr == null)
        {
            yield break;
        }
        for (int j = 0; j < jd.arr8.jsonarr.Length; j++)
        {
            string txtName = jd.arr8.jsonarr[j].fuid;
            if (!Directory.Exists(folderName))
            {
                Directory.CreateDirectory(folderName);
            }
            string txtPath = folderName + "//" + txtName;
            // Skips any fuid whose path would resolve outside the player's folder, such as one
            // containing "..".
            if (!IsInsideFolder(folderName, txtPath))
            {
                continue;
            }
            FileInfo txtFileInfo = new FileInfo(txtPath);
            // Unity treats a yielded object that is not a special instruction as a one-frame wait,
            // so one file is processed per frame.
            yield return txtFileInfo;
            StreamWriter txtStreamWriter;
            // A new file starts with a single-message history built by MergerJson with a null
            // txtread.
            if (!txtFileInfo.Exists)//如果不存在则创建之后直接写入
            {
                txtStreamWriter = txtFileInfo.CreateText();
                txtStreamWriter.WriteLine(MergerJson(jd.arr8.jsonarr[j], null));
                txtStreamWriter.Close();
                txtStreamWriter.Dispose();

            }
            else
            {
                // An existing file is read whole as UTF-8, parsed, deleted and then recreated with
                // the merged JSON. An error between Delete and the new write loses that history.
                FileStream fs = File.OpenRead(txtPath);
                byte[] data = new byte[fs.Length];
                fs.Read(data, 0, (int)fs.Length);
                string strFile = Encoding.UTF8.GetString(data);
                Smsdetail info = JsonMapper.ToObject<Smsdetail>(strFile);
                fs.Close();
                fs.Dispose();
                File.Delete(txtPath);
                txtStreamWriter = txtFileInfo.CreateText();
                txtStreamWriter.WriteLine(MergerJson(jd.arr8.jsonarr[j], info));
                txtStreamWriter.Close();
                txtStreamWriter.Dispose();
            }
        }
    }

    /// <summary>
    /// The root is normalised to end in exactly one separator, so a sibling such as "/d/10012"
    /// cannot pass as inside "/d/1001". The file's full path must be strictly longer than the root
    /// and start with it (ordinal). Example: "/d/1001//../x" resolves to "/d/x" and fails, and the
    /// folder itself fails the length test.
    /// </summary>
    private static bool IsInsideFolder(string folderName, string filePath)
    {
        string root = Path.GetFullPath(folderName).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(filePath);
        return full.Length > root.Length && full.StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// Three cases. A null txtread gives a new one-message history. A matching fuid gives the
    /// stored history, with the message appended unless its stime is already present. A different
    /// fuid gives null.
    /// </summary>
    public string MergerJson(Msginfo jsonarritem, Smsdetail txtread)
    {

        if (txtread == null) //如果不存在txtread并且这个新信的发送者的uid等于jsonarritem这个uid
        {
            Smsdetail item = new Smsdetail();
            item.fuid = jsonarritem.fuid;
            smstotime temp = new smstotime();
            temp.msg = jsonarritem.sms;
            temp.stime = jsonarritem.stime;
            item.msgs.Add(temp);
            return JsonMapper.ToJson(item);
        }
        if (jsonarritem.fuid == txtread.fuid)
        {
            for (int i = 0; i < txtread.msgs.Count; i++)
            {
                // A message counts as already stored when its stime matches. Stored stimes "100"
                // and "200" with a new "200" return the history unchanged.
                if (jsonarritem.stime == txtread.msgs[i].stime) //时间戳比较 ，如果一样证明jsonarritem解析出来的信是已经存在的，反之加入新信
                {
                    return JsonMapper.ToJson(txtread);
                }
            }   //拼接
            smstotime temp = new smstotime();
            temp.msg = jsonarritem.sms;
            temp.stime = jsonarritem.stime;
            txtread.msgs.Add(temp); //向信的信封里面拼接吧最新的信拼进去
            return JsonMapper.ToJson(txtread); //拼接后return到外面
        }
        return null;
    }

    /// <summary>
    /// 密语银行
    /// </summary>
    /// <param name="oper"></param>
    /// <param name="fuid"></param>
    /// <param name="sms"></param>
    /// <param name="isLogin"></param>
    /// <returns></returns>
    IEnumerator BankHaoyjson(int oper, string fuid, string sms, bool isLogin)
    {
        // Same signed header as Requstjson, posted to GameConfig.URL_Friend.
        int currtime = MessageLogic.Time_Server;
        string skey = oper + Desk.Players[0].Uid.ToString() + Desk.Players[0].sp.ToString() + Desk.Players[0].pwdMd5 + ((int)Application.platform).ToString() + currtime.ToString();
        skey = MessageDate.JalrevexPwdMd5(skey);
        WWWForm form = new WWWForm();
        form.AddField("arr0", oper);
        form.AddField("arr1", Desk.Players[0].Uid);
        form.AddField("arr2", Desk.Players[0].sp);
        form.AddField("arr3", Desk.Players[0].pwdMd5);
        form.AddField("arr4", (int)Application.platform);
        form.AddField("arr5", currtime);
        form.AddField("arr6", skey);
        // Waits one frame before adding arr7 and sending.
        yield return null;
        if (oper == 6)
        {
            form.AddField("arr7", fuid);
        }
        WWW www = new WWW(GameConfig.URL_Friend, form);
        yield return www;
        if (www.error == null)
        {
            if (!www.text.Equals(string.Empty))
            {
                if (oper == 6)
                {
                    // The reply goes straight to the bank form rather than through an event.
                    UIManage.Self.GetFrm<UIFrmBank>().Self_event_oper(www.text, oper, fuid, sms);
                }
            }
        }
        else
        {
            if (isLogin)
            {
                yield break;
            }
            UIFrmGirlTips girl = UIManage.Self.GetFrm<UIFrmGirlTips>();
            girl.Show(2, ConstString.Constring.strMissConnaction, 1);
            girl.OnOperRet += new UIFrmOperRet(girl_OnOperRet);
        }

    }

    /// <summary>
    /// 显摆
    /// </summary>
    /// <param name="oper"></param>
    /// <param name="fuid"></param>
    /// <param name="sms"></param>
    /// <param name="isLogin"></param>
    /// <returns></returns>
    IEnumerator ShowGivingjson(int oper, string fuid, string sms, bool isLogin)
    {
        // Same request as BankHaoyjson; the forms it serves and its error handling differ.
        int currtime = MessageLogic.Time_Server;
        string skey = oper + Desk.Players[0].Uid.ToString() + Desk.Players[0].sp.ToString() + Desk.Players[0].pwdMd5 + ((int)Application.platform).ToString() + currtime.ToString();
        skey = MessageDate.JalrevexPwdMd5(skey);
        WWWForm form = new WWWForm();
        form.AddField("arr0", oper);
        form.AddField("arr1", Desk.Players[0].Uid);
        form.AddField("arr2", Desk.Players[0].sp);
        form.AddField("arr3", Desk.Players[0].pwdMd5);
        form.AddField("arr4", (int)Application.platform);
        form.AddField("arr5", currtime);
        form.AddField("arr6", skey);
        yield return null;
        if (oper == 6)
        {
            form.AddField("arr7", fuid);
        }
        WWW www = new WWW(GameConfig.URL_Friend, form);
        yield return www;
        if (www.error == null)
        {
            if (!www.text.Equals(string.Empty))
            {
                if (oper == 6)
                {
                    UIManage.Self.GetFrm<UIFrmShowGiving>().Self_event_oper(www.text, oper, fuid, sms);
                }
            }
        }
        else
        {
            if (isLogin)
            {
                yield break;
            }
            UIFrmGirlTips girl = UIManage.Self.GetFrm<UIFrmGirlTips>();
            girl.Show(2, ConstString.Constring.strMissConnaction, 1);
            // On failure the room is shown directly instead of subscribing to the tip's result.
            UIManage.Self.ShowRoom();
        }
    }

    /// <summary>
    /// 发送礼物
    /// </summary>
    /// <param name="oper"></param>
    /// <param name="arr7"></param>
    /// <param name="giftid"></param>
    /// <returns></returns>
    IEnumerator giftoper(int oper, string arr7, int giftid)
    {
        // Posts to GameConfig.URL_Lbs. Target and gift id go in arr7 and arr8 only for oper 4.
        int currtime = MessageLogic.Time_Server;
        string skey = oper + Desk.Players[0].Uid.ToString() + Desk.Players[0].sp.ToString() + Desk.Players[0].pwdMd5 + ((int)Application.platform).ToString() + currtime.ToString();
        skey = MessageDate.JalrevexPwdMd5(skey);
        WWWForm form = new WWWForm();
        form.AddField("arr0", oper);
        form.AddField("arr1", Desk.Players[0].Uid);
        form.AddField("arr2", Desk.Players[0].sp);
        form.AddField("arr3", Desk.Players[0].pwdMd5);
        form.AddField("arr4", (int)Application.platform);
        form.AddField("arr5", currtime);
        form.AddField("arr6", skey);
        if (oper == 4)//赠送送礼物
        {
            form.AddField("arr7", arr7);
            form.AddField("arr8", giftid);
        }
        WWW www = new WWW(GameConfig.URL_Lbs, form);
        yield return www;
        if (www.error == null)
        {
            if (!www.text.Equals(string.Empty))
            {
                ResolveJsongift(www.text, oper, giftid);
            }
        }
        else
        {
            UIFrmGirlTips girl = UIManage.Self.GetFrm<UIFrmGirlTips>();
            girl.Show(2, ConstString.Constring.strMissConnaction, 1);
            girl.OnOperRet += new UIFrmOperRet(girl_OnOperRet);
        }
    }

    /// <summary>
    /// Oper 3 fills GiftList.giftlist from the received-gift reply. Oper 4 reports the result of a
    /// gift send. Both report through event_mygiftoper.
    /// </summary>
    void ResolveJsongift(string json, int oper, int giftid)
    {
        if (oper == 3) //好友送的礼物
        {
            // Cleared before parsing, so a failed parse leaves it empty.
            GiftList.giftlist.Clear();
            gift ret;
            try
            {
                ret = JsonMapper.ToObject<gift>(json);
            }
            catch (Exception ex)
            {
                if (event_mygiftoper != null)
                {
                    event_mygiftoper(3, 2, ConstString.Constring.strMissConnaction, 0);
                }
                return;
            }
            if (ret.arr0 == oper.ToString())
            {
                if (ret.arr1 == Desk.Players[0].Uid.ToString())
                {
                    if (ret.result == "0")
                    {
                        if (ret.arr8 != null)
                        {
                            int length = ret.arr8.Length;
                            for (int i = 0; i < length; i++)
                            {

                                string sms = ret.arr8[i].str;
                                string[] smsstring = sms.Split("υσξ".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
                                if (smsstring.Length == 10)
                                {
                                    // Builds one GiftList per unit of num, so num "3" gives three
                                    // objects with identical fields. Only parts 0 to 7 and 9 are
                                    // copied.
                                    for (int j = 0; j < int.Parse(ret.arr8[i].num); j++)
                                    {
                                        GiftList item = new GiftList(1);
                                        item.autoid = ret.arr8[i].autoid;
                                        item.sendt = ret.arr8[i].sendt;
                                        item.toolid = ret.arr8[i].toolid;
                                        item.nick = smsstring[0];
                                        item.Toux = smsstring[1];
                                        item.menlv = smsstring[2];
                                        item.t = smsstring[3];
                                        item.msg = smsstring[4];
                                        item.uid = smsstring[5];
                                        item.coin = smsstring[6];
                                        item.charm = smsstring[7];
                                        item.newhead = smsstring[9];
                                        item.isread = 0;
                                    }
                                }
                            }
                            if (event_mygiftoper != null)
                            {
                                // num here is the number of reply entries, not the total of their
                                // num values.
                                event_mygiftoper(3, 1, ret.msg, ret.arr8.Length);
                            }
                        }
                        else
                        {
                            // A successful result with no arr8 is still reported as ret 2.
                            if (event_mygiftoper != null)
                            {
                                event_mygiftoper(3, 2, ret.msg, 0);
                            }
                        }

                    }
                    else
                    {
                        if (event_mygiftoper != null)
                        {
                            event_mygiftoper(3, 2, ret.msg, 0);
                        }
                    }
                }
            }

        }
        else if (oper == 4)//赠送
        {
            RecGiftJsonObj ret = null;
            try
            {
                ret = JsonMapper.ToObject<RecGiftJsonObj>(json);
            }
            catch (Exception ex)
            {
                if (event_mygiftoper != null)
                {
                    event_mygiftoper(4, 2, ConstString.Constring.strMissConnaction, giftid);
                }
                return;
            }
            // ToString lets the comparison work whatever type the parsed result field has.
            if (ret.result.ToString() == "0")
            {
                if (event_mygiftoper != null)
                {
                    // On success the reply's arr8 is passed in the message slot, and giftid in
                    // num.
                    event_mygiftoper(4, 1, ret.arr8, giftid);
                }
            }
            else
            {
                if (event_mygiftoper != null)
                {
                    event_mygiftoper(4, 2, ret.msg, giftid);
                }
            }
        }

    }

    /// <summary>
    /// Oper 2 asks for a gift list. Oper 5 sends one free gift with a message built in the same
    /// ten-part format that ResolveJson and iaddlocalsms split.
    /// </summary>
    IEnumerator get_send_giftoper(int oper, ItemSrc t, string uid, string nick)
    {
        int currtime = MessageLogic.Time_Server;
        // The wait tip is hidden right after the request finishes, before any outcome is checked.
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strWait, -1, true);
        string skey = oper + Desk.Players[0].Uid.ToString() + Desk.Players[0].sp.ToString() + Desk.Players[0].pwdMd5 + ((int)Application.platform).ToString() + currtime.ToString();
        skey = MessageDate.JalrevexPwdMd5(skey);
        WWWForm form = new WWWForm();
        form.AddField("arr0", oper);
        // For oper 2, arr1 carries the target uid, while skey is still built from the local
        // player's uid.
        if (oper == 2)
        {
            form.AddField("arr1", uid);
        }
        else
        {
            form.AddField("arr1", Desk.Players[0].Uid);
        }
        form.AddField("arr2", Desk.Players[0].sp);
        form.AddField("arr3", Desk.Players[0].pwdMd5);
        form.AddField("arr4", (int)Application.platform);
        form.AddField("arr5", currtime);
        form.AddField("arr6", skey);
        if (oper == 5)//领取每天免费的礼物
        {
            Player tmp = Desk.Players[0];
            int vip = 0;
            if (tmp.VipInfo != null)
            {
                vip = tmp.VipInfo.VipLevel;
            }
            string str = string.Format(ConstString.Constring.strSendGiftMsg, tmp.Nick, nick, t.SrcName);
            // The literal "null" keeps part 9 from being empty.
            string newhead = "null";
            if (tmp.Newhead != string.Empty)
            {
                newhead = tmp.Newhead;
            }
            // Index 0 of the format is the separator placed between ten fields: nick, TouX, vip,
            // time, text, uid, m_Coin0, m_Coin3, "3" and newhead. An empty field, such as a blank
            // nick, leaves fewer than ten parts once RemoveEmptyEntries drops it, and readers that
            // require ten parts then skip the message.
            string giftsms = string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}{0}{7}{0}{8}{0}{9}{0}{10}", "υσξ", tmp.Nick, tmp.TouX, vip, ConvertDateTimeInt(DateTime.Now), str, tmp.Uid, tmp.m_Coin0, tmp.m_Coin3, "3", newhead);
            Debug.LogError("giftsms==>" + giftsms);
            form.AddField("arr7", uid);//给那个uid
            form.AddField("arr8", giftsms);
            form.AddField("arr9", t.Srcid);//purejnid =1 hdjnid = 11·   fyjnid=12
            form.AddField("arr10", 1);
            form.AddField("arr11", 1);
        }
        WWW www = new WWW(GameConfig.URL_Lbs, form);
        yield return www;
        // The tip is hidden in every case.
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        if (www.error == null)
        {
            if (!www.text.Equals(string.Empty))
            {
                // Opers other than 2 and 5 drop the reply.
                if (oper == 2 || oper == 5)
                {
                    ResolovegiftJson(www.text, oper, t, uid, nick);
                }
            }
        }
        else
        {
            UIFrmGirlTips girl = UIManage.Self.GetFrm<UIFrmGirlTips>();
            girl.Show(2, ConstString.Constring.strMissConnaction, 1);
            girl.OnOperRet += new UIFrmOperRet(girl_OnOperRet);
        }
    }

    /// <summary>
    /// Oper 5 records a sent gift, updates the bag and shows a tip. Oper 2 turns the received-gift
    /// list into giftrec entries for event_mygetgiftoper.
    /// </summary>
    void ResolovegiftJson(string json, int oper, ItemSrc t, string uid, string nick)
    {
        if (oper == 5)
        {
            SendGiftJsonObj ret = null;
            try
            {
                ret = JsonMapper.ToObject<SendGiftJsonObj>(json);
            }
            catch (Exception ex)
            {
                UIManage.Self.ShowAllSuccesTips(ConstString.Constring.strMissConnaction, 5);
                return;
            }
            if (ret.result == "0")
            {
                velnetraTalkingData.Self.SetUserEvent(UserWant.Lbs, Desk.Players[0], null, "Lbs SendGift_" + t.Srcid);
                // The echoed message is split as elsewhere. Only part 4, the text, is kept, so the
                // split needs at least five parts.
                string sms = ret.arr8.sms.ToString();
                string[] smsstr = sms.Split("υσξ".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
                if (uid != string.Empty && sms != string.Empty)
                {
                    SendListItem studt = new SendListItem();
                    studt.sendt = ret.arr8.stime;
                    studt.toolid = ret.arr8.tid;
                    studt.msg = smsstr[4];
                    studt.ToUid = uid;
                    studt.ToNick = nick;
                    // isadd 0 appends the entry to the sent-gift history file.
                    SendGiftLocal(studt, 0);
                }
                // The sent item's bag count changes by -1.
                Desk.Players[0].Bag.AddItem(t.Srcid, -1);
                UIManage.Self.ShowAllSuccesTips(ret.msg, 3);
            }
            else
            {
                velnetraTalkingData.Self.SetUserEvent(UserWant.Lbs, Desk.Players[0], null, "Lbs SendGift_err_" + t.Srcid);
                UIManage.Self.ShowAllSuccesTips(ret.msg, 5);
            }
        }
        else
            if (oper == 2)
            {
                RecGiftListJsonObj ret = null;
                try
                {
                    ret = JsonMapper.ToObject<RecGiftListJsonObj>(json);
                }
                catch (Exception ex)
                {
                    if (event_mygetgiftoper != null)
                    {
                        event_mygetgiftoper(oper, 2, ConstString.Constring.strMissConnaction, null);
                    }
                    return;
                }
                List<giftrec> list = new List<giftrec>();
                if (ret.result == "0")
                {
                    for (int i = 0; i < ret.arr8.Length; i++)
                    {
                        // Only entries of type "2" are reported.
                        if (ret.arr8[i].type == "2")
                        {
                            giftrec element = new giftrec();
                            element.id = ret.arr8[i].toolid;
                            element.num = ret.arr8[i].num;
                            list.Add(element);
                        }
                    }
                    if (event_mygetgiftoper != null)
                    {
                        event_mygetgiftoper(oper, 1, ret.msg, list);
                    }
                }
                else
                {
                    // On failure the list holds six placeholders with num "0", for ids 5, 6, 7, 8,
                    // 11 and 12.
                    for (int i = 5; i < 9; i++)
                    {
                        giftrec element = new giftrec();
                        element.id = i.ToString();
                        element.num = "0";
                        list.Add(element);
                    }
                    for (int i = 11; i < 13; i++)
                    {
                        giftrec element = new giftrec();
                        element.id = i.ToString();
                        element.num = "0";
                        list.Add(element);
                    }
                    if (event_mygetgiftoper != null)
                    {
                        event_mygetgiftoper(oper, 2, ret.msg, list);
                    }
                }
            }

    }

    //密语赠送图片通过密语赠送
    IEnumerator send_HiddenGift(int oper, ShopItem t, string fuid, string nick)
    {
        // Posts to URL_Hiddenshop: arr7 is fixed at 1, arr8 is the item id, arr9 the target and
        // arr10 a gift message built as in get_send_giftoper.
        int currtime = MessageLogic.Time_Server;
        string skey = oper + Desk.Players[0].Uid.ToString() + Desk.Players[0].sp.ToString() + Desk.Players[0].pwdMd5 + ((int)Application.platform).ToString() + currtime.ToString();
        skey = MessageDate.JalrevexPwdMd5(skey);
        WWWForm form = new WWWForm();
        form.AddField("arr0", oper);
        form.AddField("arr1", Desk.Players[0].Uid);
        form.AddField("arr2", Desk.Players[0].sp);
        form.AddField("arr3", Desk.Players[0].pwdMd5);
        form.AddField("arr4", (int)Application.platform);
        form.AddField("arr5", currtime);
        form.AddField("arr6", skey);
        form.AddField("arr7", 1);
        form.AddField("arr8", t.Itemid);
        form.AddField("arr9", fuid);
        Player tmp = Desk.Players[0];
        int vip = 0;
        if (tmp.VipInfo != null)
        {
            vip = tmp.VipInfo.VipLevel;
        }
        string str = string.Format(ConstString.Constring.strSendGiftMsg, tmp.Nick, nick, t.ItemName);
        string newhead = "null";
        if (tmp.Newhead != string.Empty)
        {
            newhead = tmp.Newhead;
        }
        string giftsms = string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}{0}{7}{0}{8}{0}{9}{0}{10}", "υσξ", tmp.Nick, tmp.TouX, vip, ConvertDateTimeInt(DateTime.Now), str, tmp.Uid, tmp.m_Coin0, tmp.m_Coin3, "3", newhead);
        form.AddField("arr10", giftsms);
        WWW www = new WWW(GameConfig.URL_Hiddenshop, form);
        yield return www;
        if (www.error == null)
        {
            // Only oper 5 replies are parsed.
            if (!www.text.Equals(string.Empty) && oper == 5)
            {
                send_HiddenGiftjSON(www.text, oper, t, fuid, nick);
            }
        }
        else
        {
            UIFrmGirlTips girl = UIManage.Self.GetFrm<UIFrmGirlTips>();
            girl.Show(2, ConstString.Constring.strMissConnaction, 1);
            girl.OnOperRet += new UIFrmOperRet(girl_OnOperRet);
        }
    }

    /// <summary>
    /// On success this shows ret.msg with 2, records the gift when uid and text are present, then
    /// shows ret.msg again with 3.
    /// </summary>
    void send_HiddenGiftjSON(string json, int oper, ShopItem t, string uid, string nick)
    {
        if (oper == 5)
        {
            HiddenGiftJsonObj ret;
            try
            {
                ret = JsonMapper.ToObject<HiddenGiftJsonObj>(json);
            }
            catch (Exception ex)
            {
                UIManage.Self.ShowAllSuccesTips(ConstString.Constring.strMissConnaction, 5);
                return;
            }
            if (ret.result == "0")
            {
                velnetraTalkingData.Self.SetUserEvent(UserWant.Lbs, Desk.Players[0], null, "Lbs SendGift_" + t.Itemid);
                UIManage.Self.ShowAllSuccesTips(ret.msg , 2);
                string sms = ret.arr10.ToString();
                string[] smsstr = sms.Split("υσξ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (uid != string.Empty && sms != string.Empty)
                {
                    SendListItem studt = new SendListItem();
                    // The send time comes from the local clock, not from the reply.
                    studt.sendt = ConvertDateTimeInt(DateTime.Now).ToString();
                    studt.toolid = ret.arr8;
                    studt.msg = smsstr[4];
                    studt.ToUid = uid;
                    studt.ToNick = nick;
                    SendGiftLocal(studt, 0);
                }
                UIManage.Self.ShowAllSuccesTips(ret.msg, 3);
            }
            else
            {
                velnetraTalkingData.Self.SetUserEvent(UserWant.Lbs, Desk.Players[0], null, "Lbs SendGift_err_" + t.Itemid);
                UIManage.Self.ShowAllSuccesTips(ret.msg.ToString(), 5);
            }
        }
    }



    /// <summary>
    /// Runs iSendGiftLocal on this component; event_mygiftoper with oper 100 follows once the file
    /// is written.
    /// </summary>
    public void SendGiftLocal(SendListItem val, int isadd)
    {
        StartCoroutine(iSendGiftLocal(val, isadd));
    }

    /// <summary>
    /// isadd add=0 //remove=1 //clear=2
    /// </summary>
    /// <param name="val"></param>
    /// <param name="isadd"></param>
    /// <returns></returns>
    IEnumerator iSendGiftLocal(SendListItem val, int isadd)
    {
        // Keeps one sent-gift history file per player, named "gift_send" plus the uid, in that
        // player's folder.
        string folderName = GameConfig.GameDataPath + Desk.Players[0].Uid;
        if (!Directory.Exists(folderName))
        {
            Directory.CreateDirectory(folderName);
        }
        string txtName = "gift_send" + Desk.Players[0].Uid;
        string txtPath = folderName + "//" + txtName;
        FileInfo txtFileInfo = new FileInfo(txtPath);
        // One-frame wait before the file is touched.
        yield return txtFileInfo;
        StreamWriter txtStreamWriter;
        // When the file is new, isadd is ignored: val is stored if it is non-null, and
        // SendList_OnTime is not refreshed.
        if (!txtFileInfo.Exists)//如果不存在则创建之后直接写入
        {
            txtStreamWriter = txtFileInfo.CreateText();

            SendList tempSendList = new SendList();
            tempSendList.sendlist = new List<SendListItem>();
            if (val != null)
            {
                tempSendList.sendlist.Add(val);
            }
            txtStreamWriter.WriteLine(JsonMapper.ToJson(tempSendList));
            txtStreamWriter.Close();
            txtStreamWriter.Dispose();

        }
        else
        {
            FileStream fs = File.OpenRead(txtPath);
            byte[] data = new byte[fs.Length];
            fs.Read(data, 0, (int)fs.Length);
            string strFile = Encoding.UTF8.GetString(data);
            SendList info = JsonMapper.ToObject<SendList>(strFile);
            fs.Close();
            fs.Dispose();
            File.Delete(txtPath);
            // Purges old entries. Most tools go after 7 days, but toolid "11" and "12" stay until
            // 60 days. Example: a toolid "5" entry 8 days old is removed, a toolid "11" entry 8
            // days old stays, and one 61 days old goes. The i-- rechecks the element that shifted
            // into the freed slot.
            for (int i = 0; i < info.sendlist.Count; i++)
            {
                if (GetDel(info.sendlist[i].sendt, 7))//如果时间大于一周就remove    复活卡送的60天
                {
                    if (info.sendlist[i].toolid != "11" && info.sendlist[i].toolid != "12")
                    {
                        info.sendlist.Remove(info.sendlist[i]);
                        i--;
                    }
                    else
                    {
                        if (GetDel(info.sendlist[i].sendt, 60))
                        {
                            info.sendlist.Remove(info.sendlist[i]);
                            i--;
                        }     
                    }
                }
            }
            // 0 appends val, 1 removes val and 2 empties the list. Any other value only purges.
            switch (isadd)
            {
                case 0:
                    info.sendlist.Add(val);
                    break;
                case 1:
                    info.sendlist.Remove(val);
                    break;
                case 2:
                    info.sendlist.Clear();
                    break;
            }

            // Exposes the same list object that is about to be saved, not a copy.
            SendList_OnTime = info.sendlist;



            txtStreamWriter = txtFileInfo.CreateText();
            txtStreamWriter.WriteLine(JsonMapper.ToJson(info));
            txtStreamWriter.Close();
            txtStreamWriter.Dispose();
        }
        // Raised after either branch, with oper 100 so listeners can reload the history.
        if (event_mygiftoper != null)
        {
            event_mygiftoper(100, 1, string.Empty, 0);
        }
    }


    /// <summary>
    /// Acts only when giftstore.mygiftstore is empty. It then clears the store and walks
    /// GameConfig.SrcItemList, creating a giftstore for each item with ShowType 1, 2 or 3.
    /// </summary>
    public void PushGiftStore()
    {
        giftstore gift = null;
        if (giftstore.mygiftstore.Count ==0 || giftstore.mygiftstore == null)
        {
            SrcItemConfig SrcItemList = GameConfig.SrcItemList;
            giftstore.mygiftstore.Clear();
            for (int i = 0; i < SrcItemList.ItemList.Count; i++)
            {
                if (SrcItemList.ItemList[i].ShowType == 2 || SrcItemList.ItemList[i].ShowType == 3 || SrcItemList.ItemList[i].ShowType == 1)
                {
                    gift = new giftstore();
                    gift.itemsrc = SrcItemList.ItemList[i];
                }

            }
        }

    }
    /// <summary>
    /// The request runs on UIManage.Self, and JsonTuijian handles the reply.
    /// </summary>
    public void Gettuijian(int button_type)
    {
        WWWForm wwwd = new WWWForm();
        wwwd.AddField("game_id", GameConfig.GameId);
        wwwd.AddField("type", GameConfig.GameSP_TuJian);
        wwwd.AddField("button_type", button_type);
        UIManage.Self.StartCoroutine(GameWWW.VelnetraWWW(GameConfig.URL_TuijianDIZ, wwwd, 5, 5f, 0f, JsonTuijian, null));
    }

    /// <summary>
    /// Grows by one on each successful JsonTuijian reply; nothing in this class clears it.
    /// </summary>
    public List<Json_tuijianYIyuan> Tuijianyiyuan = new List<Json_tuijianYIyuan>();

    /// <summary>
    /// The text is trimmed before parsing. Status "0" appends the result and shows the system
    /// form's button. A parse error is swallowed with no notice.
    /// </summary>
    void JsonTuijian(int result, float btime, float etime, float delaytime, WWW www, object arg)
    {
        if (result == 0 && www.error == null)
        {
            if (!www.text.Equals(string.Empty))
            {
                try
                {
                    Json_tuijianYIyuan jd = JsonMapper.ToObject<Json_tuijianYIyuan>(www.text.Trim());
                    if (jd.status == "0")
                    {
                        Tuijianyiyuan.Add(jd);
                        UIManage.Self.GetFrm<UIFrmSystem>().AnniuSHow();
                    }
                }
                catch (Exception ex)
                {

                }
            }
        }
    }

    /// <summary>
    /// Refreshed by iSendGiftLocal when an existing history file is rewritten.
    /// </summary>
    public List<SendListItem> SendList_OnTime = new List<SendListItem>();
    public void addlocalsms(string time, string sms, string uid)
    {
        StartCoroutine(iaddlocalsms(time, sms, uid));
    }

    /// <summary>
    /// Records an outgoing message in the per-friend file named by uid. The entry is built only
    /// when sms splits into exactly ten parts: fuid comes from part 5, the whole raw sms becomes
    /// the text, and direction is "To".
    /// </summary>
    IEnumerator iaddlocalsms(string time, string sms, string uid)
    {
        string[] strlist = sms.Split("υσξ".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);  
        Smsdetail item = new Smsdetail();
        smstotime temp = new smstotime();
        if (strlist.Length == 10)
        {
            item.fuid = strlist[5];
            temp.msg = sms;
            temp.stime = time;
            temp.ToOrRecive = "To";
            item.msgs.Add(temp);
        }
        string txtName = uid;
        string folderName = GameConfig.GameDataPath + Desk.Players[0].Uid;
        if (!Directory.Exists(folderName))
        {
            Directory.CreateDirectory(folderName);
        }
        string txtPath = folderName + "//" + txtName;
        // Same guard as in localjsons: a uid that resolves outside the player's folder writes
        // nothing.
        if (!IsInsideFolder(folderName, txtPath))
        {
            yield break;
        }
        FileInfo txtFileInfo = new FileInfo(txtPath);
        yield return txtFileInfo;
        StreamWriter txtStreamWriter;
        if (!txtFileInfo.Exists)
        {
            txtStreamWriter = txtFileInfo.CreateText();
            if (item != null)
            {
                txtStreamWriter.WriteLine(JsonMapper.ToJson(item));
            }
            txtStreamWriter.Close();
            txtStreamWriter.Dispose();

        }
        else
        {
            FileStream fs = File.OpenRead(txtPath);
            byte[] data = new byte[fs.Length];
            fs.Read(data, 0, (int)fs.Length);
            string strFile = Encoding.UTF8.GetString(data);
            Smsdetail info = JsonMapper.ToObject<Smsdetail>(strFile);
            fs.Close();
            fs.Dispose();
            File.Delete(txtPath);
            // stime stays null when sms did not have ten parts, so nothing is appended. The file
            // is still purged and rewritten.
            if (temp.stime != null)
            {
                info.msgs.Add(temp);
            }
            if (info.msgs != null)
            {
                for (int i = 0; i < info.msgs.Count; i++)
                {
                    // Removes messages more than 7 days old. The i-- keeps the index on the
                    // element that moved into the removed slot.
                    if (GetDel(info.msgs[i].stime, 7))//如果时间大于一周就remove
                    {
                        info.msgs.RemoveAt(i);
                        i--;
                    }
                }
                // Newest first by numeric stime, as with myMsgList.
                info.msgs.Sort(
                    delegate(smstotime a, smstotime b)
                    {
                        return int.Parse(b.stime) - int.Parse(a.stime);
                    });
                txtStreamWriter = txtFileInfo.CreateText();
                txtStreamWriter.WriteLine(JsonMapper.ToJson(info));
                txtStreamWriter.Close();
                txtStreamWriter.Dispose();
            }
        }
    }

    /// <summary>
    /// Whole seconds between time and the epoch converted to local time. The int cast drops the
    /// fraction, so 90.7 seconds gives 90. Because both values are local, the result approximates
    /// seconds since the epoch in UTC.
    /// </summary>
    public int ConvertDateTimeInt(System.DateTime time)
    {
        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
        int timeStamp = (int)(time - startTime).TotalSeconds; // 相差秒数
        return timeStamp;
    }
    /// <summary>
    /// get  del true or false
    /// </summary>
    /// <returns></returns>
    bool GetDel(string now, int Day)
    {
        // True only when strictly more than Day × 86400 seconds have passed. With Day 7 the limit
        // is 604800, so a stamp exactly 604800 seconds old returns false. now must be a numeric
        // string.
        int nowstr = ConvertDateTimeInt(System.DateTime.Now);
        int tempsec = int.Parse(now);
        if ((nowstr - tempsec) > (86400 * Day))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// With day 0: under one day old gives month月day日hour:minute, with the minute padded (5 becomes
    /// ":05"); under two days gives strZuoTian; under three gives strQianTian. Anything older, or
    /// any non-zero day, gives "year-month-day" with no padding.
    /// </summary>
    public string showTimestr(string timeunix, int day)
    {
        if (!GetDel(timeunix, 1) && day == 0)
        {
            int m = GetNoralTime(timeunix).Minute;
            if (m < 10)
            {
                return GetNoralTime(timeunix).Month + "月" + GetNoralTime(timeunix).Day + "日" + GetNoralTime(timeunix).Hour + ":0" + GetNoralTime(timeunix).Minute;
            }
            return GetNoralTime(timeunix).Month + "月" + GetNoralTime(timeunix).Day + "日" + GetNoralTime(timeunix).Hour + ":" + GetNoralTime(timeunix).Minute;
        }
        else if (!GetDel(timeunix, 2) && day == 0)
        {
            return ConstString.Constring.strZuoTian;
        }
        else if (!GetDel(timeunix, 3) && day == 0)
        {
            return ConstString.Constring.strQianTian;
        }
        else
        {
            DateTime dt = GetNoralTime(timeunix);
            return dt.Year + "-" + dt.Month + "-" + dt.Day;
        }
    }

    System.DateTime GetNoralTime(string now)
    {
        string lTime = now;
        System.DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the seconds by 10^7, turning them into 100-nanosecond
        // ticks: "60" becomes 600000000 ticks, which is 60 seconds.
        long lTime2 = long.Parse(lTime + "0000000");
        TimeSpan toNow = new System.TimeSpan(lTime2);
        DateTime cc = dtStart.Add(toNow);
        return cc;
    }

    /// <summary>
    /// /充值Url
    /// </summary>
    /// <returns></returns>
    public static string GetChongzhi_Url()
    {
        string pay_url = string.Empty;
        Player tmpa = Desk.Players[0];
        if (Application.isEditor || Application.isWebPlayer || Application.platform == RuntimePlatform.WindowsPlayer)//测试判断
        {
            string vcode = "0";
            string key = tmpa.Uid.ToString() + tmpa.Gameid.ToString() + vcode + tmpa.sp.ToString() + (int)Application.platform + GameVerInterface.VerInfo.m_Qdid.ToString() + SystemInfo.deviceUniqueIdentifier;//请求下单地址&uid=用户通行证id&gameid=游戏id &vgameid=虚拟游戏id&sp=运营商id&mach=机器码&type=通道编号&imei=手机imei&ckey=md5(uid + gameid + vgameid + sp + mach + type + imei)&vcode=手机cpu序列号md5值
            key = MessageDate.JalrevexPwdMd5(key);
            pay_url = GameConfig.URL_PayConfig + "?uid=" + tmpa.Uid + "&gameid=" + tmpa.Gameid + "&vgameid=" + vcode + "&sp=" + tmpa.sp + "&mach=" + 8 + "&type=40000" + "&imei=" + SystemInfo.deviceUniqueIdentifier + "&ckey=" + key + "&vcode=" + GameVerInterface.VerInfo.m_Vercode;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // Also overwrites the static m, which other branches and later calls may see.
            m = getmapJson();
            if (m == null)
            {
                return pay_url;
            }
            string key = tmpa.Uid.ToString() + tmpa.Gameid.ToString() + m.vgameid.ToString() + m.sp.ToString() + (int)Application.platform + m.type + m.imei;//请求下单地址&uid=用户通行证id&gameid=
            key = MessageDate.JalrevexPwdMd5(key);
            pay_url = GameConfig.URL_PayConfig + "?uid=" + tmpa.Uid + "&gameid=" + tmpa.Gameid + "&vgameid=" + m.vgameid + "&sp=" + m.sp + "&mach=" + ((int)Application.platform).ToString() + "&type=" + m.type + "&imei=" + m.imei + "&ckey=" + key + "&vcode=" + m.vcode;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string vcode = "0";
            // Same key layout as the editor branch, but the URL sends m_Qdid as vgameid and the
            // platform number as mach.
            string key = tmpa.Uid.ToString() + tmpa.Gameid.ToString() + vcode + tmpa.sp.ToString() + (int)Application.platform + GameVerInterface.VerInfo.m_Qdid.ToString() + SystemInfo.deviceUniqueIdentifier;//请求下单地址&uid=用户通行证id&gameid=游戏id &vgameid=虚拟游戏id&sp=运营商id&mach=机器码&type=通道编号&imei=手机imei&ckey=md5(uid + gameid + vgameid + sp + mach + type + imei)&vcode=手机cpu序列号md5值
            key = MessageDate.JalrevexPwdMd5(key);
            pay_url = GameConfig.URL_PayConfig + "?uid=" + tmpa.Uid + "&gameid=" + tmpa.Gameid + "&vgameid=" + GameVerInterface.VerInfo.m_Qdid + "&sp=" + tmpa.sp + "&mach=" + ((int)Application.platform).ToString() + "&type=60001" + "&imei=" + SystemInfo.deviceUniqueIdentifier + "&ckey=" + key + "&vcode=" + GameVerInterface.VerInfo.m_Vercode;
        }
        else
        {
            m = new map();
            m.imei = "0";
            m.sp = Desk.Players[0].sp.ToString();
            m.type = "1001";
            m.vcode = "1";
            m.vgameid = GameConfig.GameId.ToString();
            string key = tmpa.Uid.ToString() + tmpa.Gameid.ToString() + m.vgameid.ToString() + m.sp.ToString() + (int)Application.platform + m.type + m.imei;
            key = MessageDate.JalrevexPwdMd5(key);
            pay_url = GameConfig.URL_PayConfig + "?uid=" + tmpa.Uid + "&gameid=" + tmpa.Gameid + "&vgameid=" + m.vgameid + "&sp=" + m.sp + "&mach=" + ((int)Application.platform).ToString() + "&type=" + m.type + "&imei=" + m.imei + "&ckey=" + key + "&vcode=" + m.vcode;
        }
        return pay_url;
    }

    /// <summary>
    /// 查余额接口Url
    /// </summary>
    /// <returns></returns>
    public static string user_infoMoney()
    {
        // Builds a GET URL with oper fixed at 11, arr0 "2" and arr7 0. Its key concatenates uid,
        // sp, pwdMd5, oper and time, an order different from the form requests.
        string user_info_Money = string.Empty;
        Player tmpa = Desk.Players[0];
        string url = GameConfig.URl_user_infoMoney;
        WWWForm from = new WWWForm();
        int currtime = MessageLogic.Time_Server;
        int oper = -1;
        int vtype = 0;
        oper = 11;
        string sKey = MessageDate.JalrevexPwdMd5(tmpa.Uid.ToString() + tmpa.sp.ToString() + tmpa.pwdMd5.ToString() + oper.ToString() + currtime.ToString());

        user_info_Money = url + "?arr1=" + tmpa.Uid + "&arr2=" + tmpa.sp + "&arr3=" + tmpa.pwdMd5 + "&arr4=" + oper + "&arr5=" + currtime + "&arr6=" + sKey + "&arr0=" + "2" + "&arr7=" + vtype;

        return user_info_Money;

    }

    /// <summary>
    /// On Android this calls get_PayMap on the Java class named HallConfig.packageName and parses
    /// the JSON into a map, storing its yys in the static field. It returns null on other
    /// platforms, when the class is not found (raw pointer 0), or when the call or parse throws.
    /// </summary>
    static map getmapJson()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
            {
                if (jc.GetRawClass().ToInt32() == 0)
                {
                    return null;
                }
                try
                {
                    string json = jc.CallStatic<string>("get_PayMap");
                    map m = new map();
                    m = JsonMapper.ToObject<map>(json);
                    yys = m.yys;
                    return m;
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// On Android this passes xml to the Java setPayXml method. A missing class or a failing call
    /// is ignored.
    /// </summary>
    public static void PushXML(string xml)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
            {
                if (jc.GetRawClass().ToInt32() == 0)
                {
                    return;
                }
                try
                {
                    jc.CallStatic("setPayXml", xml);
                }
                catch (Exception ex)
                {
                }
            }
        }
    }

    /// <summary>
    /// Stays "-1" until getmapJson has parsed a pay map.
    /// </summary>
    public static string yys = "-1";

    /// <summary>
    /// Last pay map used by GetChongzhi_Url.
    /// </summary>
    private static map m = null;
}

/// <summary>
/// Signature of event_mychatoper: raw reply text, the oper sent, and the fuid and sms passed to the
/// request.
/// </summary>
public delegate void MyChatOper(string json, int oper, string fuid, string sms);
/// <summary>
/// The string return value is ignored at every raise site in this class.
/// </summary>
public delegate string MyFriendOper(int oper, int ret, string str, int num);
/// <summary>
/// num carries a count or giftid, depending on oper.
/// </summary>
public delegate void MyGiftOper(int oper, int ret, string str, int num);
/// <summary>
/// target is null only when the oper 2 reply could not be parsed.
/// </summary>
public delegate void MyGetGiftOper(int oper, int ret, string str, List<giftrec> target);
/// <summary>
/// The string return value is ignored by downGameXmlResult.
/// </summary>
public delegate string MyGameOper(int oper, int ret, string msg);
