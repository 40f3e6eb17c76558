/*
 * Holds the social popups (friend info, chat, confirm, add-by-uid, gifts, mail and map tips) and
 * opens at most one main panel at a time by calling CloseAll first. Init subscribes to OperWWW's
 * chat and gift events. Replies are then routed by oper code: chat sends go to ChatTip, add and
 * delete refresh the friend list, lookups fill the add-uid panel, and oper 10 reopens mail. The
 * Show*Info methods store the selected friend and set listIdx, which later decides what ShowInfo,
 * ShowConfirm and ShowGift use.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class CtrlTips : UIFrmBase {
    private static CtrlTips self;
    [SerializeField]
    private InfoTip myInfoTip;
    [SerializeField]
    private ChatTip myChatTip;
    [SerializeField]
    private Confirm myConfirm;
    [SerializeField]
    private AddUid myadduid;
    [SerializeField]
    private Gift myGift;
    [SerializeField]
    private Email myEmail;
    [SerializeField]
    private MsgTip myMsgTip;
    [SerializeField]
    private GiftTip myGiftTip;
    [SerializeField]
    private QPSTip myQPSTip;
    [SerializeField]
    private HDTip myHDTip;

    /// <summary>
    /// Friend data remembered from the last ShowInfo, ShowLBSInfo or ShowGameInfo, read later by
    /// ShowConfirm, ShowGift and ShowMsg.
    /// </summary>
    private MyFriendStore tempval;
    private MyLBSFrind tempLBSval;
    private gameid tempGameval;
    [SerializeField]
    private UILabel lblName;
    [SerializeField]
    private LbsbtnActivity myFBHD;
    [SerializeField]
    private FBQPSVIP myFBQPS;

    /// <summary>
    /// Gift records from the last gift event, passed to the info panel.
    /// </summary>
    private List<giftrec> giftval;
    /// <summary>
    /// Source of the current selection: 0 friend, 1 nearby player, 2 QPS tip, 3 HD tip, 4 game.
    /// </summary>
    private int listIdx;
    public static CtrlTips Self
    {
        get { return self; }
    }

    public string FriendName
    {
        get { return lblName.text; }
    }

    /// <summary>
    /// Sets the shared instance, subscribes to the events, hides every child panel, then shows the
    /// frame.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        if (self == null)
        {
            self = this;
        }
        OperWWW.Self.event_mygetgiftoper += Self_event_mygetgiftoper;
        OperWWW.Self.event_mychatoper += Self_event_mychatoper;
        Self.CloseAll();
        CloseTip();
        // Screens whose height-to-width ratio is within AniTime of 0.75 get the frame scaled to
        // 0.8.
        float zz = (System.Math.Abs((float)normalScreenHeight / normalScreenWidth - 0.75f));
        if (zz < AniTime)
        {
            objSelf.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        base.Show();
    }

    public void Show()
    {
        base.Show();
        Self.ShowEmail(1);
    }

    /// <summary>
    /// Shows the chat panel for a friend with the nick as the title.
    /// </summary>
    public void SHow_wenzi(MyFriendStore thisval, string uid, string nick)
    {
        lblName.text = nick;
        base.Show();
        Self.ShowMsg(thisval, uid);
    }

    public void CloseSelf()
    {
        CloseAll();
        base.Hide();
        UIManage.Self.Sm_clicl_ShowAll();
    }
    /// <summary>
    /// Hides the frame and restores the room and system panels.
    /// </summary>
    public void Sm_Click_hied()
    {
        base.Hide();
        UIManage.Self.Sm_clicl_ShowAll();
        UIFrmSystem.Self.BtnreginUIpanelState(true);
        UIManage.Self.GetFrm<UIFrmRoom_txt>().Show();
    }
    /// <summary>
    /// Resets WaitReduce_Num and clears ListgiftinfoNewJIlu before the mail panel closes.
    /// </summary>
    public void Sm_click_emall()
    {
        TCP_SaveGameObject.Self.WaitReduce_Num = 0;
        GiftList_New.ListgiftinfoNewJIlu.Clear();
        myEmail.gameObject.SetActive(false);
        UIManage.Self.Sm_clicl_ShowAll();
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        base.Hide();
    }
    public void Sm_Chat()
    {

        myChatTip.gameObject.SetActive(false);
        base.Hide();
    }



    /// <summary>
    /// Handles replies to friendOper. 5 is chat, 2 and 3 are add and delete (refresh the friend
    /// list on result "0"), 6 is a uid lookup, and 10 reopens mail on success. A parse failure
    /// returns quietly except for 6 and 10.
    /// </summary>
    void Self_event_mychatoper(string jsontext, int oper, string fuid, string sms)
    {
        if (oper == 5)
        {
            myChatTip.ResoloveJson(jsontext, oper, fuid, sms);
        }
        else if (oper == 2)
        {
            BaseJsonObj bb = null;
            try
            {
                bb = JsonMapper.ToObject<BaseJsonObj>(jsontext);
            }
            catch (System.Exception)
            {
                return;
            }
            if (bb.result == "0")
            {
                UIManage.Self.ShowAllSuccesTips(bb.msg, 5);
                //这里刷新列表
                MyFriendPanel.Self.Show(0);
            }
            else
            {
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, bb.msg);
            }
        }
        else if (oper == 3)
        {
            BaseJsonObj detele = null;
            try
            {
                detele = JsonMapper.ToObject<BaseJsonObj>(jsontext);
            }
            catch (System.Exception)
            {
                return;
            }
            if (detele.result == "0")
            {
                UIManage.Self.ShowAllSuccesTips(detele.msg, 5);
                //这里刷新列表
                MyFriendPanel.Self.Show(0);
            }
            else
            {
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, detele.msg);
            }
        }
        else if (oper == 6)
        {
            jdUidinfor jdinfo = null;
            try
            {
                jdinfo = JsonMapper.ToObject<jdUidinfor>(jsontext);
            }
            catch (System.Exception ex)
            {
                myadduid.setinfo(string.Empty, string.Empty, ex.ToString(), string.Empty);
                return;
            }
            if (jdinfo.result == "0")
            {
                if (jdinfo.arr8 != null)
                {
                    string urlindex = string.Empty;
                    // A headindx above zero builds an image key of uid and index joined by "_".
                    // The panel is filled only when headindx is present.
                    if (jdinfo.arr8[0].headindx != null)
                    {
                        if (int.Parse(jdinfo.arr8[0].headindx) > 0)
                        {
                            urlindex = jdinfo.arr8[0].uid + "_" + jdinfo.arr8[0].headindx;
                        }
                        myadduid.setinfo(jdinfo.arr8[0].head, urlindex, jdinfo.arr8[0].nick, jdinfo.arr8[0].uid);
                    }
                }
                else
                {
                    myadduid.setinfo(string.Empty, string.Empty, jdinfo.msg, string.Empty);
                }

            }
            else
            {
                myadduid.setinfo(string.Empty, string.Empty, jdinfo.msg, string.Empty);
            }

        }
        else if (oper == 10)
        {
            BaseJsonObj detele = null;
            try
            {
                detele = JsonMapper.ToObject<BaseJsonObj>(jsontext);
            }
            catch (System.Exception)
            {
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, ConstString.Constring.strMissConnaction);
                return;
            }
            if (detele.result == "0")
            {
                UIManage.Self.ShowAllSuccesTips(detele.msg, 5);
                self.ShowEmail(0);
            }
            else
            {
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, detele.msg);
            }
        }
    }

    private void Self_event_mygetgiftoper(int eventid, int ret, string desc, List<giftrec> val)
    {
        // For event 2 the lock is released and the info panel is refreshed with the received
        // gifts, whatever ret is.
        if (eventid == 2)
        {
            
            UiFrmNewLBS.isLock = false;
            if (ret == 1)
            {
                this.giftval = val;
                ShowInfo();
            }
            else
            {
                this.giftval = val;
                ShowInfo();
            }
        }
    }

    /// <summary>
    /// 好友详情
    /// </summary>
    public void ShowInfo(MyFriendStore val)
    {
        // Only stores the friend; the panel appears when the gift event calls ShowInfo.
        this.tempval = val;
        listIdx = 0;
    }
    public void ShowLBSInfo(MyLBSFrind val)
    {
        this.tempLBSval = val;
        listIdx = 1;
    }
    public void ShowQPSInfo(MyLBSFrind val)
    {
        listIdx = 2;
        // Converts the tip's coordinates to a map position using the player's position and the map
        // scale, then marks it on the map.
        val.posV2 = val.jwToxs(float.Parse(UiFrmNewLBS.MyPosx), float.Parse(UiFrmNewLBS.MyPosy),
            UiFrmNewLBS.lbsMapBeishu(), normalScreenWidth);
        MapItems.Self.ShowPos(val.posV2, val.distance);
        myQPSTip.show(val);
    }
    public void ShowHDInfo(MyLBSFrind val)
    {
        listIdx = 3;
        val.posV2 = val.jwToxs(float.Parse(UiFrmNewLBS.MyPosx), float.Parse(UiFrmNewLBS.MyPosy),
            UiFrmNewLBS.lbsMapBeishu(), normalScreenWidth);
        MapItems.Self.ShowPos(val.posV2, val.distance);
        myHDTip.show(val);
    }
    public void ShowGameInfo(gameitem val)
    {
        this.tempGameval = val.item;
        listIdx = 4;
        Player player = Desk.Players[0];
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass get_Game = new AndroidJavaClass(HallConfig.packageName))
            {
                // A zero raw class handle means the Java class was not found, so nothing is
                // called. The call is skipped when the selected game is the current one, and its
                // exceptions are swallowed.
                if (get_Game.GetRawClass().ToInt32() == 0)
                {
                    return;
                }
                try
                {
                    if (Desk.Players[0].Gameid != int.Parse(tempGameval.id))
                    {
                        get_Game.CallStatic("get_Game", player.Uid.ToString(), player.sp.ToString(), tempGameval.id, player.Userid,player.pwdMd5);
                    }
                }
                catch (System.Exception)
                {
                }
            }
        }
    }

    /// <summary>
    /// Shows friend or nearby-player details only for listIdx 0 or 1 and only when that data is
    /// set.
    /// </summary>
    private void ShowInfo()
    {
        if (listIdx == 0 && tempval != null)
        {
            myInfoTip.Showinfo(tempval, giftval);
        }
        else if (listIdx == 1 && tempLBSval != null)
        {
            myInfoTip.ShowLBSinfo(tempLBSval, giftval);
        }
    }
    /// <summary>
    /// A uid of "0" passes the stored tempval with "0", which ChatTip.Show treats as a request to
    /// hide.
    /// </summary>
    public void ShowMsg(MyFriendStore thisval, string uid)
    {
        if (uid != "0")
        {
            myChatTip.Show(thisval, uid);
        }
        else
        {
            myChatTip.Show(tempval, "0");
        }

    }
    /// <summary>
    /// idx 0 confirms deleting the stored friend, any other value confirms adding the stored nearby
    /// player.
    /// </summary>
    public void ShowConfirm(int idx)
    {
        if (idx == 0)
        {
            myConfirm.Show(tempval.uid, 0, tempval.nick);
        }
        else
        {
            myConfirm.Show(tempLBSval.uid, 1, tempLBSval.nick);
        }
    }
    public void ShowConfirm(string uid, string nick)
    {
        myConfirm.Show(uid, 1, nick);
    }

    public void ShowAddUid()
    {
        CloseAll();
        myadduid.Show();
    }

    public void ShowFbHd(int idx)
    {
        CloseAll();
        myFBHD.show(idx);
    }
    public void ShowQPSfb(int idx)
    {
        CloseAll();
        myFBQPS.show(idx);
    }
    public void btnPromotional(string msg, string failuretime)
    {
    }

    string Gift_List_uid = string.Empty;
    string Gift_List_nick = string.Empty;
    /// <summary>
    /// ShowGift and ShowGift_List record the recipient that SendGift uses, so one must run before
    /// sending.
    /// </summary>
    public void ShowGift()
    {
        CloseAll();
        myGift.Show(false,tempval.nick);
        Gift_List_uid = tempval.uid;
        Gift_List_nick = tempval.nick;
    }
    public void ShowGift_List(string uid,string nick)
    {
        CloseAll();
        myGift.Show(true,nick);
        Gift_List_uid = uid;
        Gift_List_nick = nick;
    }
    public void SendGift_List(ItemSrc val)
    {
        SendGift(val);

    }
   

    /// <summary>
    /// Sends an owned item from the bag. Otherwise it looks the item up in the shop: non-type-4
    /// items open the buy dialog, and type 4 items are sent directly once the coin balance is
    /// checked.
    /// </summary>
    public void SendGift(ItemSrc val)
    {
        if (UiFrmNewLBS.isLock)
        {
            return;

        }

        ItemSrc item = Desk.Players[0].Bag.FindItem(val.Srcid);
        if (item != null && item.Count > 0)
        {
            OperWWW.Self.get_send_giftOper(5, item, Gift_List_uid, Gift_List_nick);
        }
        else
        {
            ShopItem shopitem = ShopConfig.GetShopItemByID(val.Srcid);
            if (shopitem != null)
            {
                if (shopitem.ShopType != 4)
                {
                    // Opens the buy dialog for the coin-type-0 entry of the same item when the
                    // shop list has one, otherwise for the item itself.
                    ShopItem forsebuyitem = ShopConfig.GetShopItemByCointype(GameConfig.ShopList, 0, val.Srcid);
                    if (forsebuyitem == null)
                    {
                        UIManage.Self.GetFrm<UIFrmShopBuyItem>().ShowBuyItem(shopitem);
                    }
                    else
                    {
                        UIManage.Self.GetFrm<UIFrmShopBuyItem>().ShowBuyItem(forsebuyitem);
                    }
                }
                else
                {
                    // Only coin types 0 and 1 are checked; too little coin opens the recharge
                    // screen, and any other coin type does nothing.
                    if (shopitem.CoinType == 0)
                    {
                        if (Desk.Players[0].m_Coin0 < shopitem.CoinVal)
                        {
                            UIManage.Self.ShowChongzhi();
                        }
                        else
                        {
                            OperWWW.Self.Send_HiddenGift(5, shopitem, Gift_List_uid, Gift_List_nick);
                        }
                    }
                    else if (shopitem.CoinType == 1)
                    {
                        if (Desk.Players[0].m_Coin1 < shopitem.CoinVal)
                        {
                            UIManage.Self.ShowChongzhi();
                        }
                        else
                        {
                            OperWWW.Self.Send_HiddenGift(5, shopitem, Gift_List_uid, Gift_List_nick);
                        }
                    }
                }
            }
        }
    }

    public void ShowEmail(int idx)
    {
        CloseAll();
        myEmail.Show(idx);
    }

    public void ShowMsgTip(MyFriendStore val)
    {
        myMsgTip.Show(val);
    }

    public void ShowGiftTip(giftinfoNew val)
    {
        myGiftTip.Show(val);
    }

    /// <summary>
    /// 关闭提示
    /// </summary>
    public void CloseTip()
    {

        // QPS and HD tips are hidden by showing them with null.
        myQPSTip.show(null);
        myHDTip.show(null);
    }
    /// <summary>
    /// 关闭全部界面
    /// </summary>
    public void CloseAll()
    {
        // Closes every child panel so the next Show starts alone.
        myInfoTip.close();
        myChatTip.close();
        myadduid.close();
        myFBHD.close();
        myGift.close();
        myEmail.close();
        myMsgTip.close();
        myGiftTip.close();
        myQPSTip.show(null);
        myHDTip.show(null);
        myFBHD.close();
        myFBQPS.close();
    }
}
