/*
 * Runs the player detail panel opened for one seat: it shows identity, coins, VIP and level
 * badges, win rate, charm, car and received gifts, and offers gifting, reporting, removing,
 * befriending and detail buttons. Awake registers a single instance, appends the gift price table
 * to Room.shopBuy, binds six gift slots under transShoudao, subscribes to the chat operation and
 * 3_7 message events and starts hidden. ShowPlayer fills everything from Desk.Players and requests
 * fresh gift data with SendMsg_3_7; the 3_7 handler and the head image callback then refresh the
 * panel only while currPlayer is set. Hide clears currPlayer, so each button handler that needs
 * the target sends before hiding.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

using System.Collections.Generic;

public class uiUserfrm : MonoBehaviour
{
    private static uiUserfrm self;

    [SerializeField]
    UITexture headImg;
    [SerializeField]
    UISprite Namnv;
    [SerializeField]
    UISprite vipLevel;
    [SerializeField]
    UILabel txtID;
    [SerializeField]
    UILabel txtNick;
    [SerializeField]
    UILabel txtCoin;

    [SerializeField]
    UILabel txtCharm;

    [SerializeField]
    UISprite spCharm;

    [SerializeField]
    UISprite imglv;

    [SerializeField]
    UISprite[] starlv;

    [SerializeField]
    UILabel txtQianmin;
    [SerializeField]
    UILabel txtShenlv;
    [SerializeField]
    UILabel txtPanshu;

    [SerializeField]
    Transform carTrans;

    /// <summary>
    /// Six gift slots found by name in Awake; index i pairs with bgItme[i].
    /// </summary>
    private UITexture[] imgRecGift = new UITexture[6];
    private UILabel[] txtRecGift = new UILabel[6];
    private UILabel[] txtRecNum = new UILabel[6];

    [SerializeField]
    Transform transShoudao;

    private Player currPlayer;

    Dictionary<int, GameObject> carArr = new Dictionary<int, GameObject>();
    /// <summary>
    /// Seat, site id and Player recorded by the last ShowPlayer; unlike currPlayer they survive
    /// Hide and are used by the remove and detail handlers and by SendGift.
    /// </summary>
    int useplayerindex = -1;
    int usestaeid = -1;
    /// <summary>
    /// Six gift item IDs in slot order; ItemSrcShop and the Sm_DaoJu_click0 to 5 handlers use the
    /// same order.
    /// </summary>
    int[] bgItme = new int[] { 103, 104, 106, 107, 105, 108 };
    [SerializeField]
    GameObject noCar;

    private GameObject objSelf;

    [SerializeField]
    UISprite btnguanzhu;

    [SerializeField]
    BoxCollider boxFriend;

    private Player useiPlayerindex;
    [SerializeField]
    GameObject[] btns;

    [SerializeField]
    GameObject btnExchange;

    [SerializeField]
    UILabel tishi;

    [SerializeField]
    UISprite ShiLianfa;

    public static uiUserfrm Self
    {
        get { return self; }
    }
    private ShopItem shopItem;
    /// <summary>
    /// Keeps the first instance as Self; Awake normally sets it already.
    /// </summary>
    void Start()
    {
        if (self == null)
        {
            self = this;
        }
    }

    /// <summary>
    /// objSelf must be assigned before Hide, which deactivates it. Each slot gX needs child labels
    /// named moneg and num. Because ItemSrcShop appends to the shared Room.shopBuy, every Awake
    /// adds another copy; SHopCoinVal returns the first match, so prices stay the same.
    /// </summary>
    void Awake()
    {
        if (self == null) self = this;
        ItemSrcShop();
        objSelf = this.gameObject;
        for (int i = 0; i < 6; i++)
        {
            Transform t = transShoudao.FindChild("g" + i.ToString());
            imgRecGift[i] = t.GetComponent<UITexture>();
            txtRecGift[i] = t.FindChild("moneg").GetComponent<UILabel>();
            txtRecNum[i] = t.FindChild("num").GetComponent<UILabel>();
            imgRecGift[i].enabled = false;
        }

        btnExchange.SetActive(false);
        OperWWW.Self.event_mychatoper += new MyChatOper(Self_event_mychatoper);
        MessageLogic.event_DecodeMsg_3_7 += new Event_DecodeMsg_3_7(MessageLogic_event_DecodeMsg_3_7);
        Hide();
    }

    #region event
    /// <summary>
    /// Returns while hidden. Charm, charm badge and coins are refreshed from currPlayer for any
    /// player's message, but the gift list is rebuilt only when the message is about the shown
    /// player.
    /// </summary>
    void MessageLogic_event_DecodeMsg_3_7(int ret, Player player)
    {
        if (currPlayer == null)
            return;
        txtCharm.text = (currPlayer.m_Coin3).ToString();
        spCharm.spriteName = "infomei_0" + currPlayer.MeiliLevel.ToString();
        txtCoin.text = (currPlayer.m_Coin0).ToString();
        if (player.m_Uid != currPlayer.m_Uid)
            return;

        List<giftrec> list = new List<giftrec>();

        int num = 0;
        int ancounr = 0;
        // One entry per configured item with SrcType 2, carrying that item's received count from
        // the shown player's bag, or 0 when the bag has none.
        for (int i = 0; i < GameConfig.SrcItemList.ItemList.Count; i++)
        {
            if (GameConfig.SrcItemList.ItemList[i].SrcType == 2)
            {
                giftrec gitft = new giftrec();
                num = 0;
                if (currPlayer.Bag.GetRevItemCountByID(GameConfig.SrcItemList.ItemList[i].Srcid) != null)
                {
                    num = currPlayer.Bag.GetRevItemCountByID(GameConfig.SrcItemList.ItemList[i].Srcid).Count;
                }
                ancounr++;
                gitft.id = GameConfig.SrcItemList.ItemList[i].Srcid.ToString();
                gitft.num = num.ToString();
                list.Add(gitft);
            }
        }
        txtQianmin.text = string.Format("{0}", currPlayer.Autograph);
        Self_event_mygetgiftoper(2, 0, string.Empty, list);
    }
    /// <summary>
    /// Handles only operation 2 replies whose arr0 also reads 2. Result "0" shows the message and
    /// closes the panel, logging a success event unless the player is already in myfriendlist; any
    /// other result logs the failure text and shows it. Malformed JSON or a non-numeric arr0 is
    /// ignored.
    /// </summary>
    void Self_event_mychatoper(string jsontext, int oper, string fuid, string sms)
    {
        if (oper == 2)
        {
            BaseJsonObj obj = null;
            try
            {
                obj = JsonMapper.ToObject<BaseJsonObj>(jsontext);
                if (oper == int.Parse(obj.arr0))
                {
                    if (obj.result == "0")//加好友成功
                    {
                        UIManage.Self.ShowAllSuccesTips(obj.msg, 3);

                        foreach (MyFriendStore tf in MyFriendStore.myfriendlist)
                        {
                            if (tf.uid == currPlayer.m_Uid.ToString())//已经是好友
                            {
                                Hide();
                                return;
                            }
                        }
                        MyFriendStore mystore = new MyFriendStore(0);
                        mystore.nick = currPlayer.Nick;
                        mystore.uid = currPlayer.m_Uid.ToString();
                        mystore.isFriend = 1;
                        velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game AddFriend ok");

                        Hide();
                    }
                    else
                    {
                        velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game AddFriend fail = " + obj.msg);
                        UIManage.Self.ShowAllSuccesTips(obj.msg, 3);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Enables at most the first six slots, one per list entry; a slot once enabled is never
    /// disabled again, not even by Hide.
    /// </summary>
    void Self_event_mygetgiftoper(int eventid, int ret, string desc, List<giftrec> val)
    {
        SrcItemConfig srcitem = GameConfig.SrcItemList;
        for (int i = 0; i < val.Count; i++)
        {
            if (i > 5)
                break;
            if (!imgRecGift[i].enabled)
            {
                imgRecGift[i].gameObject.SetActive(true);
                ItemSrc item = srcitem.GetSrcItemById(int.Parse(val[i].id));
                imgRecGift[i].enabled = true;
            }
        }
    }
    #endregion
    /// <summary>
    /// Clearing currPlayer makes the 3_7 handler and late head callbacks no-ops until the next
    /// ShowPlayer.
    /// </summary>
    public void Hide()
    {
        objSelf.SetActive(false);

        currPlayer = null;
    }
    /// <summary>
    /// Negative indices are ignored. Counts of the six gift items come from the local player's bag,
    /// so they show what can be sent, not what the target owns.
    /// </summary>
    public void ShowPlayer(int playerindex)
    {
        if (playerindex < 0)
            return;

        Player self = Desk.Players[0];
        this.useplayerindex = playerindex;
        this.usestaeid = Desk.Players[playerindex].Siteid;
        useiPlayerindex = Desk.Players[playerindex];
        for (int i = 0; i < 6; i++)
        {
            if (Desk.Players[0].Bag.FindItem(bgItme[i]) != null)
            {
                txtRecNum[i].text = Desk.Players[0].Bag.FindItem(bgItme[i]).Count.ToString();
            }
            else
            {
                txtRecNum[i].text = "0";
            }
        }

        // The exchange button stays hidden in both branches; for seat 0 its collider and label
        // alpha still follow m_Coin1, with 0 giving a disabled button at alpha 141.
        if (playerindex == 0)
        {
            btnExchange.SetActive(false);
            tishi.gameObject.SetActive(true);
            if (self.m_Coin1 == 0)
            {
                btnExchange.GetComponent<BoxCollider>().enabled = false;
                btnExchange.transform.FindChild("animation/back/root/Background").GetComponent<UISprite>().spriteName = "btn";
                btnExchange.transform.FindChild("animation/back/Label").GetComponent<UILabel>().color = new Color32(255, 255, 255, 141);
            }
            else
            {
                btnExchange.GetComponent<BoxCollider>().enabled = true;
                btnExchange.transform.FindChild("animation/back/root/Background").GetComponent<UISprite>().spriteName = "btn";
                btnExchange.transform.Find("animation/back/Label").GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);

            }
        }
        else
        {
            btnExchange.SetActive(false);
            tishi.gameObject.SetActive(true);
        }
        foreach (GameObject item in btns)
        {
            item.SetActive(true);
        }
        // Seat 0 keeps only btns[2]; any other seat shows btns[0], btns[2] and btns[3]; btns[1] is
        // hidden either way.
        if (playerindex == 0)
        {
            btns[0].SetActive(false);
            btns[1].SetActive(false);
            btns[2].SetActive(true);
            btns[3].SetActive(false);
        }
        else
        {
            btns[1].SetActive(false);
            btns[0].SetActive(true);
            btns[2].SetActive(true);
            btns[3].SetActive(true);
        }

        float winper = 0.0f;
        currPlayer = Desk.Players[playerindex];
        objSelf.SetActive(true);
        txtID.text = string.Format("{0}", currPlayer.Uid);
        txtNick.text = string.Format(currPlayer.MeiliCoror, MessageLogic.NameRegex(string.Format("{0}", currPlayer.Nick)));
        txtCoin.text = (currPlayer.m_Coin0).ToString();

        headImg.mainTexture = ResHelper.Self.GetHeadImg(currPlayer.HeadImgName, currPlayer);
        if (currPlayer.Newhead != string.Empty)
        {
            GameWWW.GetHeadImg(currPlayer.Newhead, "0", currPlayer.m_Uid, cb_loadHead);
        }
        // A VipInfo of level 0 shows vip_0 through the first branch; a null VipInfo also ends at
        // vip_0.
        if (currPlayer.VipInfo != null && currPlayer.VipInfo.VipLevel >= 0)
        {
            vipLevel.gameObject.SetActive(true);
            vipLevel.spriteName = "vip_" + currPlayer.VipInfo.VipLevel.ToString();
        }
        else
        {
            vipLevel.spriteName = "vip_0";
            vipLevel.gameObject.SetActive(true);
        }

        if (currPlayer.Usex == 1)
        { Namnv.spriteName = "flg_male"; }
        else
        {
            Namnv.spriteName = "flag_female";
        }
        // The guard avoids division by zero: 3 wins and 1 loss give 0.75, which "P1" formats as
        // 75.0 with the culture's percent sign, and a player with no games shows 0.0.
        if ((currPlayer.GameWinNum + currPlayer.GameLoseNum) > 0)
        {
            winper = currPlayer.GameWinNum / ((float)(currPlayer.GameLoseNum + currPlayer.GameWinNum));
        }
        txtShenlv.text = winper.ToString("P1");

        // Wins, losses and a fixed 0, each followed by its NewstrWinning label and separated by
        // slashes.
        txtPanshu.text = currPlayer.GameWinNum + ConstString.Constring.NewstrWinning[0] + "/"
            + currPlayer.GameLoseNum + ConstString.Constring.NewstrWinning[1] + "/0"
            + ConstString.Constring.NewstrWinning[2];
        txtQianmin.text = string.Format("{0}", currPlayer.Autograph);
        // The level icon is one above GetVipLevelByCoin6; the number of filled stars is
        // GetVIPLevel modulo 5 plus one, so level 7 fills 3 stars and level 5 fills 1, with the
        // rest drawn empty. For a non-negative level starlv needs at least five entries.
        int currrongyu = GameSDK.GetVipLevelByCoin6(currPlayer.m_Coin6);
        imglv.spriteName = "lv" + (currrongyu + 1).ToString();
        currrongyu = GameSDK.GetVIPLevel(currPlayer.m_Coin6) % 5 + 1;
        for (int b = 0; b < currrongyu; b++)
        {
            starlv[b].enabled = true;
            starlv[b].spriteName = "tongqian";
        }
        for (int b = currrongyu; b < starlv.Length; b++)
        {
            starlv[b].enabled = true;
            starlv[b].spriteName = "tongqian_2";
        }
        txtCharm.text = (currPlayer.m_Coin3).ToString();
        spCharm.spriteName = "infomei_0" + currPlayer.MeiliLevel.ToString();

        // Cars are cached per MotoringID as in the seat cards; a MotoringID of 0 or below hides
        // every car and shows noCar.
        if (currPlayer.MotoringID > 0)
        {
            if (!carArr.ContainsKey(currPlayer.MotoringID))
            {
                GameObject pfcar = ResHelper.Self.GetCarObj(currPlayer.MotoringID);
                carArr.Add(currPlayer.MotoringID, pfcar);
                if (pfcar != null)
                {
                    Transform obj = pfcar.transform;
                    obj.parent = carTrans;
                    obj.localPosition = Vector3.zero;
                    obj.localScale = new Vector3(1, 1, 1);
                }
            }
            foreach (GameObject item1 in carArr.Values)
            {
                if (item1 != null && item1.activeSelf == true)
                {
                    item1.SetActive(false);
                }
            }
            noCar.SetActive(false);
            if (carArr[currPlayer.MotoringID] != null)
            {
                carArr[currPlayer.MotoringID].SetActive(true);
            }
        }
        else
        {
            foreach (GameObject item1 in carArr.Values)
            {
                if (item1 != null && item1.activeSelf == true)
                {
                    item1.SetActive(false);
                }
            }
            noCar.SetActive(true);
        }
        // Shows the current gift state immediately with ret 1, then asks the server with
        // SendMsg_3_7 for fresh data for the handler above.
        MessageLogic_event_DecodeMsg_3_7(1, currPlayer);
        MessageLogic.SendMsg_3_7(1, currPlayer.m_Uid, currPlayer.Siteid);

        // Existing friends get a dimmed follow button with its collider off, so the request cannot
        // be sent again.
        if (MyFriendStore.FindFriend(currPlayer.m_Uid.ToString()) != null)
        {
            btnguanzhu.spriteName = "button_04";
            btnguanzhu.color = new Color32(255, 255, 255, 150);
            boxFriend.enabled = false;
        }
        else
        {
            btnguanzhu.spriteName = "giving_button";
            btnguanzhu.color = new Color32(255, 255, 255, 255);
            boxFriend.enabled = true;
        }
    }
    /// <summary>
    /// Ignores failed loads, loads finishing after Hide, and loads for a player no longer shown.
    /// </summary>
    void cb_loadHead(int ret, string num, Texture2D Tex, object uid)
    {
        if (ret == 0 && currPlayer != null && (int)uid == currPlayer.m_Uid)
        {
            headImg.mainTexture = Tex;
        }
    }
    #region btnevent


    //关注
    public void sm_guanzhu_click()
    {
        // Sends operation 2 for the shown player, the code Self_event_mychatoper answers to.
        GameWWW.Getlbs_game_1_new(2, currPlayer.m_Uid.ToString(), 0, 0);
    }
    //请离
    public void sm_nospeak_click()
    {
        // Nothing happens while CurrGameState is 3; otherwise the removal request uses the site id
        // and uid saved by ShowPlayer.
        if (GameRun.self.currDeskData.CurrGameState != 3)
        {
            MessageLogic.SendMsg_2_90(usestaeid, useiPlayerindex.m_Uid);
            Hide();
        }
    }
    //详情
    public void Sm_Xiangqing_click()
    {
        // Players whose m_Uid exceeds 2000000000 are shown straight from the local Player object;
        // others get an info and head request followed by the wait in XiangQingTiem.
        if (useiPlayerindex.m_Uid > 2000000000)
        {
            UIManage.Self.GetFrm<UIFrmPlayerinfo>().UiUserfrmstate(1);
            UIManage.Self.GetFrm<UIFrmPlayerinfo>().Show(useiPlayerindex);
            Hide();
            return;
        }
        GameWWW.GetUesinfo(useiPlayerindex.Uid.ToString());
        GameWWW.GetImgHead(Desk.Players[0], 1, useiPlayerindex.Uid.ToString());
        StartCoroutine(XiangQingTiem());

    }
    /// <summary>
    /// Polls once a second, at most five times, until Room.UesJson.m_Uid equals the target's, then
    /// waits one more second, so the result appears after up to about six seconds. Seat 0 is shown
    /// from Desk.Players[0], others from Room.UesJson whether or not the uid matched. Hide comes
    /// last because deactivating this object stops its coroutines.
    /// </summary>
    IEnumerator XiangQingTiem()
    {
        Room.UesJson.PlayerIndex = useiPlayerindex.PlayerIndex;
        Room.UesJson.VipInfo = useiPlayerindex.VipInfo;
        UIManage.Self.GetFrm<UIFrmPlayerinfo>().UiUserfrmstate(1);
        int count = 0;
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strCheckVer, 0);
        while (Room.UesJson.m_Uid.ToString() != useiPlayerindex.m_Uid.ToString() && count < 5)
        {
            yield return new WaitForSeconds(1);
            count++;
        }
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        yield return new WaitForSeconds(1);
        if (useiPlayerindex.PlayerIndex == 0)
        {
            UIManage.Self.GetFrm<UIFrmPlayerinfo>().Show(Desk.Players[0]);
        }
        else
        {
            UIManage.Self.GetFrm<UIFrmPlayerinfo>().Show(Room.UesJson);
        }
        Hide();
    }
    //举报
    public void Sm_Jubao_click()
    {
        // Sends one item 102 when the local bag holds at least one, otherwise shows the propsNum
        // tip; the panel closes in both cases.
        ItemSrc item = Desk.Players[0].Bag.FindItem(102);
        if (item != null && item.Count > 0)
        {
            SendGift(102, 1);
        }
        else
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.propsNum, 0);
        }
        Hide();
    }
    /// <summary>
    /// Toggles the ten-at-a-time mode used by the six Sm_DaoJu_click handlers.
    /// </summary>
    public void Sm_Shiliao_click()
    {
        if (ShiLianfa.gameObject.activeSelf)
        {
            ShiLianfa.gameObject.SetActive(false);
        }
        else
        {
            ShiLianfa.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Each Sm_DaoJu_click handler sends its bgItme item, 10 while ShiLianfa is visible and 1
    /// otherwise, and calls SendGift before Hide because SendGift reads currPlayer.
    /// </summary>
    public void Sm_DaoJu_click0()
    {
        if (ShiLianfa.gameObject.activeSelf)
        {
            SendGift(103, 10);
        }
        else
        {
            SendGift(103, 1);
        }
        Hide();
    }
    public void Sm_DaoJu_click1()
    {
        if (ShiLianfa.gameObject.activeSelf)
        {
            SendGift(104, 10);
        }
        else
        {
            SendGift(104, 1);
        }
        Hide();
    }
    public void Sm_DaoJu_click2()
    {
        if (ShiLianfa.gameObject.activeSelf)
        {
            SendGift(106, 10);
        }
        else
        {
            SendGift(106, 1);
        }
        Hide();
    }
    public void Sm_DaoJu_click3()
    {
        if (ShiLianfa.gameObject.activeSelf)
        {
            SendGift(107, 10);
        }
        else
        {
            SendGift(107, 1);
        }
        Hide();
    }
    public void Sm_DaoJu_click4()
    {
        if (ShiLianfa.gameObject.activeSelf)
        {
            SendGift(105, 10);
        }
        else
        {
            SendGift(105, 1);
        }
        Hide();
    }
    public void Sm_DaoJu_click5()
    {
        if (ShiLianfa.gameObject.activeSelf)
        {
            SendGift(108, 10);
        }
        else
        {
            SendGift(108, 1);
        }
        Hide();
    }
    public void sm_flower_click()
    {
        SendGift(5, 1);
        Hide();
    }
    public void sm_egg_click()
    {
        SendGift(6, 1);
        Hide();
    }
    #endregion
    #region
    /// <summary>
    /// Picks the shop whose ShopID is 5; the loop leaves shopItem at the last item of that shop's
    /// list, which is passed to the exchange frame with mode 3. If no such shop exists, shopItem
    /// keeps whatever it held before.
    /// </summary>
    public void BtnBuy_OnClick()
    {
        ShopType Shopmoney = null;
        for (int i = 0; i < GameConfig.ShopList.List.Count; i++)
        {
            if (GameConfig.ShopList.List[i].ShopID == 5)
            {
                Shopmoney = GameConfig.ShopList.List[i];
                break;
            }
        }
        if (Shopmoney != null)
        {
            for (int i = 0; i < Shopmoney.ItemList.Count; i++)
            {
                shopItem = Shopmoney.ItemList[i];
            }
        }
        Debug.LogError(shopItem.Itemid + "shopItem.ShopType" + shopItem.ShopType);
        UIManage.Self.GetFrm<UIFrmExchange>().ShowBuyItem(shopItem, 3);
    }
    #endregion
    #region
    public void sm_close_click()
    {
        this.Hide();
    }
    /// <summary>
    /// Returns without sending when currPlayer is not Enable. From the local player's own panel
    /// (seat 0) the gift goes to each of seats 1 to 3 whose card is active, after an affordability
    /// check; for any other seat it goes to that player with no check.
    /// </summary>
    void SendGift(int itemid, int num)
    {

        ItemSrc txtRecGiftitem = GameConfig.SrcItemList.GetSrcItemById(itemid);
        if (!currPlayer.Enable)
        { return; }
        ItemSrc txtGiftitem = Desk.Players[0].Bag.FindItem(itemid);
        if (useplayerindex == 0)
        {
            int sendPirce = 0;
            // roomIndex is 1-based; the last room multiplies its minimum limit by the desk's
            // DeskDijin.
            if (Room.currRoomInfo.roomIndex != Room.RoomList.Count)
            {
                sendPirce = Room.RoomList[Room.currRoomInfo.roomIndex - 1].LimitCoin[0].limitMin;
            }
            else
            {
                sendPirce = Room.RoomList[Room.currRoomInfo.roomIndex - 1].LimitCoin[0].limitMin * GameRun.self.currDeskData.DeskDijin;
            }
            // Read as (items present and at least num*3 of them) or (coins cover the cost), where
            // num*3 covers one send to each of the three other seats: with num 10 and item 106
            // priced 100, the local player needs 30 of it or m_Coin0 above sendPirce plus 3000.
            if (txtGiftitem != null && txtGiftitem.Count >= num * 3 || sendPirce + num * 3 * SHopCoinVal(itemid) < Desk.Players[0].m_Coin0)
            {
                for (int i = 1; i < 4; i++)
                {
                    Player player = Desk.Players[i];
                    if (uiUserinfo.Self != null && uiUserinfo.Self.userArr[i].gameObject.activeSelf)
                    {
                        MessageLogic.SendMsg_2_74(itemid, num, Event_addMsg.GiveWay.道具送给其他玩家, player.m_Uid, player.Siteid, string.Empty);
                    }
                }
            }
            else
            {
                UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.HongJinnum, 0);
            }
        }
        else
        {
            Player player = Desk.Players[useplayerindex];
            MessageLogic.SendMsg_2_74(itemid, num, Event_addMsg.GiveWay.道具送给其他玩家, player.m_Uid, player.Siteid, string.Empty);
        }
    }

    /// <summary>
    /// Appends the six gift prices to the shared Room.shopBuy: 103 and 104 cost 10, 106 and 107
    /// cost 100, 105 and 108 cost 1000.
    /// </summary>
    public void ItemSrcShop()
    {
        int[] itemsr = new int[] { 103, 104, 106, 107, 105, 108 };
        int[] tp = new int[] { 10, 10, 100, 100, 1000, 1000 };
        for (int i = 0; i < itemsr.Length; i++)
        {
            Shopbug sb = new Shopbug();
            sb.ShopItem = itemsr[i];
            sb.CoinVal = tp[i];
            Room.shopBuy.Add(sb);
        }
    }
    /// <summary>
    /// Returns the first matching price, or 0 for items not in the table, such as 102, 5 and 6, so
    /// for those the coin check reduces to sendPirce being below m_Coin0.
    /// </summary>
    public int SHopCoinVal(int ShopItem)
    {
        int CoinVal = 0;
        for (int i = 0; i < Room.shopBuy.Count; i++)
        {
            if (ShopItem == Room.shopBuy[i].ShopItem)
            {
                CoinVal = Room.shopBuy[i].CoinVal;
                break;
            }
        }
        return CoinVal;
    }
    #endregion
}
