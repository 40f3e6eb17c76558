using UnityEngine;

using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Friend list entry; shows an unread-chat red dot, opens the profile or the chat, and keeps one
/// entry highlighted.
/// </summary>
public class MyFriendItem : MonoBehaviour
{
    [SerializeField]
    UITexture txhead;

    [SerializeField]
    UILabel lbnick;
    [SerializeField]
    UILabel lbdis;
    [SerializeField]
    UILabel jinbi;
    [SerializeField]
    TweenAlpha liuyan;
    [SerializeField]
    UILabel lbsex;
    [SerializeField]
    UISprite sex;
    [SerializeField]
    Animation AniTr;
    [SerializeField]
    UISprite bgimg;

    /// <summary>
    /// 好友聊天消息提示 小红点
    /// </summary>
    GameObject friendChatMsg_RedPoint;
    /// <summary>
    /// The red dot is found by path, so the child must exist at that path or Awake throws.
    /// </summary>
    private void Awake()
    {
        friendChatMsg_RedPoint = transform.Find(TCP_SaveGameObjectPath.Static_TCP_SaveGameObjPath_Const.friendChatMsg_RedPoint_Path).gameObject;
        friendChatMsg_RedPoint.SetActive(false);
        liuyan.enabled = false;
    }

    MyFriendStoreNew thisval;

    float bgein;
    float AllTime = 3f;//效果时间

    public void Show(MyFriendStoreNew val = null)
    {
        if (val == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        // Cleared on each refill; Update turns it on again if unread messages exist.
        friendChatMsg_RedPoint.SetActive(false);
        this.gameObject.SetActive(true);
        AniTr.enabled = false;

        thisval = val;

        lbdis.text = val.gname;

        jinbi.text = val.coin1;



        txhead.mainTexture = ResHelper.Self.GetHeadImgUers(val.head, val.sex);
        if (val.headindx != string.Empty)
        {
            GameWWW.GetHeadImg(val.headindx, "0", int.Parse(val.uid), cb_loadHead);
        }

        lbnick.text = MessageLogic.NameRegex(val.nick);
        if (val.sex == "1")
        {
            sex.spriteName = "flg_male";//男
        }
        else
        {
            sex.spriteName = "flag_female";//女
        }
    }

    public void showtip()
    {
    }

    bool uersmessage;
    float deltaTime = 0f;
    float timeshow = 1f;
    /// <summary>
    /// Runs every frame. Unread chat buffered over TCP takes priority; only when that buffer is
    /// absent does it fall back to the stored list, which also needs this friend's read flag to
    /// still be "0".
    /// </summary>
    void Update()
    {
        deltaTime += Time.deltaTime;
        List<TCP_MessageBuffer> tempMessageBuffer = new List<TCP_MessageBuffer>();
        if (UIManage.Self.Dic_TcpMessageBuffer.TryGetValue(PANEL_FLASHING.CHAT_PANEL_FLASHING, out tempMessageBuffer))
        {
            foreach (TCP_MessageBuffer item in tempMessageBuffer)
            {
                // thisval must be set by Show before this runs or the comparison throws.
                if (item.Chatdata.data.fuid == thisval.uid)
                {
                    if (item.Chatdata.data.read == "0")
                    {
                        uersmessage = true;
                        friendChatMsg_RedPoint.gameObject.SetActive(true);
                        thisval.read = "0";
                        return;
                    }

                }

            }
        }
        else
        {
            for (int i = 0; i < dataStore.json.Count; i++)
            {
                for (int j = 0; j < dataStore.json[i].data.jsonarr.Length; j++)
                {
                    if (dataStore.json[i].data.jsonarr[j].read == "0" && thisval.read == "0" && dataStore.json[i].data.jsonarr[j].uid == thisval.uid)
                    {
                        if (thisval.nick == "demouser专用")
                        {
                            Debug.LogError("---------");
                        }
                        uersmessage = true;
                        friendChatMsg_RedPoint.gameObject.SetActive(true);
                        thisval.read = "0";
                        return;
                    }

                }
            }
        }
    }

    void cb_loadHead(int ret, string num, Texture2D Tex, object uid)
    {
        if (ret == 0)
        {
            txhead.mainTexture = Tex;
        }
    }

    #region 资料 + 消息
    public void Sm_click_Xiangqing()
    {

        // A friend with unread messages opens the chat instead of the profile.
        if (!uersmessage)
        {
            GameWWW.GetUesinfo(thisval.uid);
            GameWWW.GetImgHead(Desk.Players[0], 1, thisval.uid);
            StartCoroutine(XiangQingTiem());
        }
        else
        {
            Sm_click_Xiaoxi();
        }

    }

    IEnumerator XiangQingTiem()
    {

        int count = 0;

        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strCheckVer, 0f);
        Player p = Room.UesJson;
        // Waits up to 5 seconds, polling once a second, for Room.UesJson to be replaced by the
        // profile reply; after the time limit the old value is shown.
        while (p == Room.UesJson && count < 5)
        {
            yield return new WaitForSeconds(1f);
            count += 1;
        }

        p = Room.UesJson;
        {
            UIManage.Self.GetFrm<UIFrmTips>().Hide();
            UIManage.Self.GetFrm<UIFrmMyFriend>().Hide();
            UIManage.Self.GetFrm<UIFrmPlayerinfo>().UiUserfrmstate(2);//选择显示界面
            UIManage.Self.GetFrm<UIFrmPlayerinfo>().Show(Room.UesJson);
        }
    }


    /// <summary>
    /// Marks this friend's chat as read, lowers the unread count by one for each unread TCP
    /// message, or by one if only the stored flag was unread, then opens the chat.
    /// </summary>
    public void Sm_click_Xiaoxi()
    {
        List<TCP_MessageBuffer> tempMessageBuffer = new List<TCP_MessageBuffer>();
        if (UIManage.Self.Dic_TcpMessageBuffer.Count <= 0 || (UIManage.Self.Dic_TcpMessageBuffer.TryGetValue(PANEL_FLASHING.CHAT_PANEL_FLASHING, out tempMessageBuffer) && tempMessageBuffer.Count <= 0))
        {
            if (thisval.read == "0")
            {
                TCP_SaveGameObject.Self.FriendsChat_Num--;
            }
        }
        else
        {
            foreach (KeyValuePair<PANEL_FLASHING, List<TCP_MessageBuffer>> item in UIManage.Self.Dic_TcpMessageBuffer)
            {
                if (item.Key == PANEL_FLASHING.CHAT_PANEL_FLASHING)
                {
                    foreach (TCP_MessageBuffer Item in item.Value)
                    {
                        if (Item.Chatdata.data.fuid == thisval.uid)
                        {
                            if (Item.Chatdata.data.read == "0")
                            {
                                TCP_SaveGameObject.Self.FriendsChat_Num--;
                                Item.Chatdata.data.read = "1";
                            }

                        }

                    }
                }
            }
        }
        // Stored entries are marked read as well, so Update does not bring the red dot back.
        for (int i = 0; i < dataStore.json.Count; i++)
        {
            for (int j = 0; j < dataStore.json[i].data.jsonarr.Length; j++)
            {
                if (dataStore.json[i].data.jsonarr[j].read == "0" && dataStore.json[i].data.jsonarr[j].uid == thisval.uid)
                {
                    dataStore.json[i].data.jsonarr[j].read = "1";
                }

            }
        }

        friendChatMsg_RedPoint.gameObject.SetActive(false);
        uersmessage = false;
        thisval.read = "1";
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        UIManage.Self.GetFrm<CtrlTips>().SHow_wenzi(null, thisval.uid, thisval.nick);
    }
    #endregion

    void OnDrag()
    {
        UIFrmMyFriend.Self.DragFriend();
    }
    

    public void sm_click()
    {
        // Clicking clears the game-name label and resets the head rotation before it highlights
        // the entry.
        lbdis.text = string.Empty;
        txhead.transform.localRotation = Quaternion.Euler(Vector3.zero);
        if (thisval != null)
        {
            MyFriendPanel.Self.ShowFriendBtns(null);

            Show_Select();
        }
    }
    static MyFriendItem CurrSelect = null;
    void Show_Select()
    {
        bgimg.spriteName = "gback1";
        if (CurrSelect != null && CurrSelect != this)
        {
            CurrSelect.Hide_Select();
        }
        CurrSelect = this;
    }
    void Hide_Select()
    {
        bgimg.spriteName = "gback2";
    }

}
