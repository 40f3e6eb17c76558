/*
 * Drives the lower panel of the location screen. It covers the friend list, the nearby list, the
 * QPS list, the HD list and the game list, plus the action buttons for a single entry. Show
 * switches tabs. Handlers that start work check and then set the shared UiFrmNewLBS.isLock, so
 * further taps are ignored until the flag is cleared. Each list reuses a fixed array of item
 * widgets as a 12-entry window over a static data list. When the content is dragged past a
 * threshold, the window shifts by 6 entries and the content snaps back. CloseAllList hides every
 * list and the map markers.
 */
using UnityEngine;
using System;

public class MyFriendPanel : MonoBehaviour
{

    [SerializeField]
    GameObject btnFriend;
    [SerializeField]
    UISprite spfriend;
    [SerializeField]
    GameObject btnNear;
    [SerializeField]
    UISprite spnear;

    [SerializeField]
    FriendBtns myFriendBtns;
    [SerializeField]
    NearBtns myNearBtns;
    #region 我的好友，附近的人
    [SerializeField]
    GameObject FriendListg;
    [SerializeField]
    Transform FriendListT;
    [SerializeField]
    UIPanel FriendListP;
    [SerializeField]
    MyFriendItem[] MyFriendItems;
    [SerializeField]
    GameObject NearListg;
    [SerializeField]
    Transform NearListT;
    [SerializeField]
    UIPanel NearListP;
    [SerializeField]
    NearItem[] NearItems;
    #endregion
    #region 游戏列表
    [SerializeField]
    GameObject GameListg;
    [SerializeField]
    Transform GameListT;
    [SerializeField]
    UIPanel GameListP;
    [SerializeField]
    GameItem[] GameItems;
    [SerializeField]
    UITexture txguanggao;
    [SerializeField]
    UILabel lbguanggao;
    #endregion

    #region 棋牌俱乐部列表
    [SerializeField]
    GameObject QPSListg;
    [SerializeField]
    Transform QPSListT;
    [SerializeField]
    UIPanel QPSListP;
    [SerializeField]
    QpsItem[] QPSItems;
    #endregion
    #region 活动列表
    [SerializeField]
    GameObject HDListg;
    [SerializeField]
    Transform HDListT;
    [SerializeField]
    UIPanel HDListP;
    [SerializeField]
    HDItem[] HDItems;
    #endregion

    /// <summary>
    /// Window bounds for each list: the indices of the first and last data entries shown in the
    /// item slots. They start at 0..11 (12 entries) and move in steps of 6.
    /// </summary>
    int curFriendStartid;
    int curFriendEndid = 11;
    int curNearStartid;
    int curNearEndid = 11;
    int curQpsStartid;
    int curQpsEndid = 11;
    int curHDStartid;
    int curHDEndid = 11;
    int curGameStartid;
    int curGameEndid = 11;
    /// <summary>
    /// Set by the first instance to run Awake; a later instance does not replace it.
    /// </summary>
    static MyFriendPanel self;
    public static MyFriendPanel Self
    {
        get { return MyFriendPanel.self; }
    }
    void Awake()
    {
        if (self == null)
        {
            self = this;
        }
    }

    /// <summary>
    /// idx picks the tab: 0 is friends, 1 is nearby, 2 and 3 need a known position, and 4 is the
    /// game list. The friend and nearby switch buttons stay visible only for 0 and 1.
    /// </summary>
    public void Show(int idx)
    {
        btnFriend.SetActive(false);
        btnNear.SetActive(false);
        // Closes the button panels and every list before the chosen tab opens, so no earlier tab's
        // content remains.
        this.close();
        CloseAllList();
        if (idx == 0)
        {
            btnFriend.SetActive(true);
            btnNear.SetActive(true);
            Sm_click_Friend();
        }
        else if (idx == 1)
        {
            btnFriend.SetActive(true);
            btnNear.SetActive(true);
            Sm_click_Near();
        }
        else if (idx == 2)
        {
            // A coordinate equal to "0" means no position is known yet, so the user is told and
            // nothing else changes.
            if (UiFrmNewLBS.MyPosx == "0" || UiFrmNewLBS.MyPosy == "0")
            {
                UiFrmNewLBS.Self.NoPosInfo();
                return;
            }
            if (!UiFrmNewLBS.isLock)
            {
                UiFrmNewLBS.isLock = true;
                CloseAllList();
                myFriendBtns.Show(null);
                myNearBtns.Show(null);
            }
        }
        else if (idx == 3)
        {
            if (UiFrmNewLBS.MyPosx == "0" || UiFrmNewLBS.MyPosy == "0")
            {
                UiFrmNewLBS.Self.NoPosInfo();
                return;
            }
            if (!UiFrmNewLBS.isLock)
            {
                UiFrmNewLBS.isLock = true;
                CloseAllList();
                myFriendBtns.Show(null);
                myNearBtns.Show(null);
                // When LeiDaStore has no data, a tip is shown after the lists have already been
                // closed.
                if (LeiDaStore.MyLeidaInfo == null)
                {
                    UIManage.Self.ShowAllSuccesTips(ConstString.Constring.strNoLeiDa, tipbgType.OnlyContent);
                    return;
                }
            }
        }
        else if (idx == 4)
        {
            if (!UiFrmNewLBS.isLock)
            {
                UiFrmNewLBS.isLock = true;
                CloseAllList();
                myFriendBtns.Show(null);
                myNearBtns.Show(null);
                // A cached game list is shown at once and the lock is released. Otherwise
                // GameIconXML is requested and the lock stays set.
                if (OperWWW.GameshowList.Count > 0)
                {
                    ShowGameList();
                    UiFrmNewLBS.isLock = false;
                    return;
                }
                OperWWW.Self.GameIconXML();
            }
        }
    }

    public void Sm_click_Friend()
    {
        if (!UiFrmNewLBS.isLock)
        {
            // The two sprite names swap to mark which of the two tabs is active.
            spfriend.spriteName = "haoyou";
            spnear.spriteName = "haoyou2";
            UiFrmNewLBS.isLock = true;
            CloseAllList();
            myFriendBtns.Show(null);
            myNearBtns.Show(null);
            close();
            // The wait tip is opened before the friend-list request is sent.
            UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strWait, -1, true);
            GameWWW.Getlbs_game_1_new(1, string.Empty, 0, 0);
        }
    }
    public void Sm_click_Near()
    {
        // The nearby tab needs a known position, using the same "0" check as Show.
        if (UiFrmNewLBS.MyPosx == "0" || UiFrmNewLBS.MyPosy == "0")
        {
            UiFrmNewLBS.Self.NoPosInfo();
            return;
        }
        if (!UiFrmNewLBS.isLock)
        {
            spfriend.spriteName = "haoyou2";
            spnear.spriteName = "haoyou";
            UiFrmNewLBS.isLock = true;
            CloseAllList();
            myFriendBtns.Show(null);
            myNearBtns.Show(null);
            close();
            UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strWait, -1, true);
        }
    }

    #region 我的好友列表
    /// <summary>
    /// Resets the content to y 150 with clip offset -150, restarts the window at 0..11 and empties
    /// every slot.
    /// </summary>
    public void ShowFriendList()
    {
        FriendListg.gameObject.SetActive(true);
        FriendListT.gameObject.SetActive(true);
        FriendListT.localPosition = new Vector3(0, 150f, 0);
        FriendListP.clipOffset = new Vector2(0, -150);
        curFriendStartid = 0;
        curFriendEndid = 11;
        foreach (MyFriendItem item in MyFriendItems)
        {
            item.Show(null);
        }
    }
    public void showLiuYan()
    {
        // Only active slots are asked to refresh their tip.
        for (int i = 0; i < MyFriendItems.Length; i++)
        {
            if (MyFriendItems[i].gameObject.activeSelf)
            {
                MyFriendItems[i].showtip();
            }
        }
    }
    public void ShowFriendBtns(MyFriendStore val)
    {
        // Ignored while isLock is set; other popups are closed before the buttons for val are
        // shown.
        if (!UiFrmNewLBS.isLock)
        {
            CtrlTips.Self.CloseAll();
            myFriendBtns.Show(val);
        }
    }

    /// <summary>
    /// Called after a drag of the friend list. A y below 151 moves the window back, and a y above
    /// 564 moves it forward; values in between change nothing.
    /// </summary>
    public void DragFriend()
    {
        this.close();
        if (FriendListT.localPosition.y < 151)
        {
            FchangeShow(true);
        }
        else if (FriendListT.localPosition.y > 564)
        {
            FchangeShow(false);
        }
    }
    /// <summary>
    /// Example with 20 entries: forward from 0..11 gives 6..17, and forward again gives 12..23.
    /// Moving back from 12..23 gives 6..17. Back is refused when the start is 0, and forward is
    /// refused once the end is at or past the last index (here 23 is not below 19).
    /// </summary>
    void FchangeShow(bool down)
    {
        int j = 0;
        if (down)
        {
            if (curFriendStartid != 0)
            {
                curFriendEndid -= 6;
                curFriendStartid -= 6;
                // Moving back puts the content at y 565 and moving forward puts it at y 150, just
                // past the thresholds 564 and 151 that DragFriend checks.
                FriendListT.localPosition = new Vector3(0, 565f, 0);
                FriendListP.clipOffset = new Vector2(0, -565);
                // Keeps the end at 11 or more.
                if (curFriendEndid < 11)
                {
                    curFriendEndid = 11;
                }
            }
        }//让列表整体向下移动
        else if (curFriendEndid < MyFriendStore.myfriendlist.Count - 1)
        {
            curFriendStartid += 6;
            curFriendEndid += 6;
            FriendListT.localPosition = new Vector3(0, 150f, 0);
            FriendListP.clipOffset = new Vector2(0, -150);
            for (int i = curFriendStartid; i <= curFriendEndid; i++)
            {
                // Here only the slots past the end of myfriendlist are emptied; j counts slots
                // from 0 while i walks the window.
                if (i > MyFriendStore.myfriendlist.Count - 1)
                {
                    MyFriendItems[j].Show(null);
                }
                j++;
            }
        }
    }
    #endregion
    #region 附近的人列表
    public void ShowNearList()
    {
        NearListg.gameObject.SetActive(true);
        NearListT.gameObject.SetActive(true);
        NearListT.localPosition = new Vector3(0, 150f, 0);
        NearListP.clipOffset = new Vector2(0, -150);
        curNearStartid = 0;
        curNearEndid = 11;
        foreach (NearItem item in NearItems)
        {
            item.Show(null);
        }
        // Fills at most 12 slots, one per entry, or fewer when the list is shorter.
        int count = 12;
        if (MyLBSFrind.MyLBSFrindlist.Count < 12)
        {
            count = MyLBSFrind.MyLBSFrindlist.Count;
        }
        for (int i = 0; i < count; i++)
        {
            NearItems[i].Show(MyLBSFrind.MyLBSFrindlist[i]);
        }
    }
    public void ShowNearBtns(MyLBSFrind val)
    {
        if (!UiFrmNewLBS.isLock)
        {
            CtrlTips.Self.CloseAll();
            myNearBtns.Show(val);
        }
    }
    public void DragNear()
    {
        this.close();
        if (NearListT.localPosition.y < 151)
        {
            NchangeShow(true);
        }
        else if (NearListT.localPosition.y > 564)
        {
            NchangeShow(false);
        }
    }
    void NchangeShow(bool down)
    {
        int j = 0;
        if (down)
        {
            if (curNearStartid != 0)
            {
                curNearEndid -= 6;
                curNearStartid -= 6;
                NearListT.localPosition = new Vector3(0, 565f, 0);
                NearListP.clipOffset = new Vector2(0, -565);
                if (curNearEndid < 11)
                {
                    curNearEndid = 11;
                }
                // Refills all 12 slots from MyLBSFrindlist for the moved-back window, with j
                // running over slots 0..11.
                for (int i = curNearStartid; i <= curNearEndid; i++)
                {
                    NearItems[j].Show(MyLBSFrind.MyLBSFrindlist[i]);
                    j++;
                }
            }
        }//让列表整体向下移动
        else if (curNearEndid < MyLBSFrind.MyLBSFrindlist.Count - 1)
        {
            curNearStartid += 6;
            curNearEndid += 6;
            NearListT.localPosition = new Vector3(0, 150f, 0);
            NearListP.clipOffset = new Vector2(0, -150);
            // Slots whose index is past the last entry are emptied and the rest are filled, so a
            // short final page shows blanks.
            for (int i = curNearStartid; i <= curNearEndid; i++)
            {
                if (i > MyLBSFrind.MyLBSFrindlist.Count - 1)
                {
                    NearItems[j].Show(null);
                }
                else
                {
                    NearItems[j].Show(MyLBSFrind.MyLBSFrindlist[i]);
                }
                j++;
            }
        }
    }
    #endregion
    #region 充值返利 棋牌俱乐部
    public void sm_click_FBVIP()
    {
        CtrlTips.Self.ShowQPSfb(0);
    }
    public void ShowQPSList()
    {
        QPSListg.gameObject.SetActive(true);
        QPSListT.gameObject.SetActive(true);
        QPSListT.localPosition = new Vector3(0, 150f, 0);
        QPSListP.clipOffset = new Vector2(0, -150);
        curQpsStartid = 0;
        curQpsEndid = 11;
        foreach (QpsItem item in QPSItems)
        {
            item.Show(null);
        }
        // Fills slots the same way as ShowNearList, using MyQPSlist and QPSItems.
        int count = 12;
        if (MyLBSFrind.MyQPSlist.Count < 12)
        {
            count = MyLBSFrind.MyQPSlist.Count;
        }
        for (int i = 0; i < count; i++)
        {
            QPSItems[i].Show(MyLBSFrind.MyQPSlist[i]);
        }
    }
    public void ShowQPSBtns(MyLBSFrind val)
    {
        if (!UiFrmNewLBS.isLock)
        {
            // Records a user event for the clicked item before any popup is opened.
            velnetraTalkingData.Self.SetUserEvent(UserWant.Lbs, Desk.Players[0], null, "Lbs click_QPS_Item");

            CtrlTips.Self.CloseAll();
            CtrlTips.Self.ShowQPSInfo(val);
        }
    }
    /// <summary>
    /// Uses the same thresholds as DragFriend.
    /// </summary>
    public void DragQPS()
    {
        this.close();
        if (QPSListT.localPosition.y < 151)
        {
            QchangeShow(true);
        }
        else if (QPSListT.localPosition.y > 564)
        {
            QchangeShow(false);
        }
    }
    /// <summary>
    /// Same windowing as NchangeShow, over MyQPSlist and QPSItems.
    /// </summary>
    void QchangeShow(bool down)
    {
        int j = 0;
        if (down)
        {
            if (curQpsStartid != 0)
            {
                curQpsEndid -= 6;
                curQpsStartid -= 6;
                QPSListT.localPosition = new Vector3(0, 565f, 0);
                QPSListP.clipOffset = new Vector2(0, -565);
                if (curQpsEndid < 11)
                {
                    curQpsEndid = 11;
                }
                for (int i = curQpsStartid; i <= curQpsEndid; i++)
                {
                    QPSItems[j].Show(MyLBSFrind.MyQPSlist[i]);
                    j++;
                }
            }
        }//让列表整体向下移动
        else if (curQpsEndid < MyLBSFrind.MyQPSlist.Count - 1)
        {
            curQpsStartid += 6;
            curQpsEndid += 6;
            QPSListT.localPosition = new Vector3(0, 150f, 0);
            QPSListP.clipOffset = new Vector2(0, -150);
            for (int i = curQpsStartid; i <= curQpsEndid; i++)
            {
                if (i > MyLBSFrind.MyQPSlist.Count - 1)
                {
                    QPSItems[j].Show(null);
                }
                else
                {
                    QPSItems[j].Show(MyLBSFrind.MyQPSlist[i]);
                }
                j++;
            }
        }
    }
    #endregion
    #region 活动中心
    public void sm_click_FBHD()
    {
        CtrlTips.Self.ShowFbHd(0);
    }
    public void ShowHDList()
    {
        HDListg.gameObject.SetActive(true);
        HDListT.gameObject.SetActive(true);
        HDListT.localPosition = new Vector3(0, 150f, 0);
        HDListP.clipOffset = new Vector2(0, -150);
        curHDStartid = 0;
        curHDEndid = 11;
        foreach (HDItem item in HDItems)
        {
            item.Show(null);
        }
        // Fills slots the same way as ShowNearList, using MyHDlist and HDItems.
        int count = 12;
        if (MyLBSFrind.MyHDlist.Count < 12)
        {
            count = MyLBSFrind.MyHDlist.Count;
        }
        for (int i = 0; i < count; i++)
        {
            HDItems[i].Show(MyLBSFrind.MyHDlist[i]);
        }
    }
    public void ShowHDBtns(MyLBSFrind val)
    {
        if (!UiFrmNewLBS.isLock)
        {
            // Records a user event for the clicked item before any popup is opened.
            velnetraTalkingData.Self.SetUserEvent(UserWant.Lbs, Desk.Players[0], null, "Lbs click_HD_Item");
            CtrlTips.Self.CloseAll();
            CtrlTips.Self.ShowHDInfo(val);
        }
    }
    public void DragHD()
    {
        this.close();
        if (HDListT.localPosition.y < 151)
        {
            HchangeShow(true);
        }
        else if (HDListT.localPosition.y > 564)
        {
            HchangeShow(false);
        }
    }
    /// <summary>
    /// Same windowing as NchangeShow, over MyHDlist and HDItems.
    /// </summary>
    void HchangeShow(bool down)
    {
        int j = 0;
        if (down)
        {
            if (curHDStartid != 0)
            {
                curHDEndid -= 6;
                curHDStartid -= 6;
                HDListT.localPosition = new Vector3(0, 565f, 0);
                HDListP.clipOffset = new Vector2(0, -565);
                if (curHDEndid < 11)
                {
                    curHDEndid = 11;
                }
                for (int i = curHDStartid; i <= curHDEndid; i++)
                {
                    HDItems[j].Show(MyLBSFrind.MyHDlist[i]);
                    j++;
                }
            }
        }//让列表整体向下移动
        else if (curHDEndid < MyLBSFrind.MyHDlist.Count - 1)
        {
            curHDStartid += 6;
            curHDEndid += 6;
            HDListT.localPosition = new Vector3(0, 150f, 0);
            HDListP.clipOffset = new Vector2(0, -150);
            for (int i = curHDStartid; i <= curHDEndid; i++)
            {
                if (i > MyLBSFrind.MyHDlist.Count - 1)
                {
                    HDItems[j].Show(null);
                }
                else
                {
                    HDItems[j].Show(MyLBSFrind.MyHDlist[i]);
                }
                j++;
            }
        }
    }
    #endregion

    #region 游戏
    /// <summary>
    /// Besides the list, also resets the banner. The texture is cleared, then loaded from
    /// OperWWW.guanggaoIco when that is set, and the banner text is copied from
    /// OperWWW.guanggaostr.
    /// </summary>
    public void ShowGameList()
    {
        GameListg.gameObject.SetActive(true);
        GameListT.gameObject.SetActive(true);
        GameListT.localPosition = new Vector3(0, 150f, 0);
        GameListP.clipOffset = new Vector2(0, -150);
        curGameStartid = 0;
        curGameEndid = 11;
        txguanggao.mainTexture = null;
        if (OperWWW.guanggaoIco != string.Empty)
        {
            try
            {
                // The local name keeps the last '/' and everything after it: "a/b/c.png" gives
                // "/c.png", which is then appended to GameConfig.ImgDataPath.
                int index = OperWWW.guanggaoIco.LastIndexOf('/');
                string file = OperWWW.guanggaoIco.Substring(index, OperWWW.guanggaoIco.Length - index);
                // A non-null return is shown at once; GetimgCallback assigns a texture later when
                // ret is 0.
                Texture2D tex = GameWWW.GetTexture(GameConfig.ImgDataPath + file, "0", OperWWW.guanggaoIco, null, GetimgCallback);
                if (tex != null)
                {
                    txguanggao.mainTexture = tex;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        lbguanggao.text = OperWWW.guanggaostr;
        foreach (GameItem item in GameItems)
        {
            item.Show(null);
        }
        // Fills at most 12 slots from OperWWW.GameshowList.
        int count = 12;
        if (OperWWW.GameshowList.Count < 12)
        {
            count = OperWWW.GameshowList.Count;
        }
        for (int i = 0; i < count; i++)
        {
            GameItems[i].Show(OperWWW.GameshowList[i]);
        }
    }

    void GetimgCallback(int ret, string num,Texture2D Tex,object arg)
    {
         // A non-zero ret leaves the banner as it was.
         if (ret == 0)
        {
            txguanggao.mainTexture = Tex;
        }
    }

    public void ShowGameBtns(gameitem val)
    {
        if (!UiFrmNewLBS.isLock)
        {
            // Records a user event for the clicked game before any popup is opened.
            velnetraTalkingData.Self.SetUserEvent(UserWant.Lbs, Desk.Players[0], null, "Lbs click_Game_Item");
            CtrlTips.Self.CloseAll();
            CtrlTips.Self.ShowGameInfo(val);
        }
    }
    /// <summary>
    /// Uses the same thresholds as DragFriend; unlike the other drag handlers, it does not call
    /// close first.
    /// </summary>
    public void DragGame()
    {
        if (GameListT.localPosition.y < 151)
        {
            GchangeShow(true);
        }
        else if (GameListT.localPosition.y > 564)
        {
            GchangeShow(false);
        }
    }
    /// <summary>
    /// Same windowing as NchangeShow, over OperWWW.GameshowList and GameItems.
    /// </summary>
    void GchangeShow(bool down)
    {
        int j = 0;
        if (down)
        {
            if (curGameStartid != 0)
            {
                curGameEndid -= 6;
                curGameStartid -= 6;
                GameListT.localPosition = new Vector3(0, 565f, 0);
                GameListP.clipOffset = new Vector2(0, -565);
                if (curGameEndid < 11)
                {
                    curGameEndid = 11;
                }
                for (int i = curGameStartid; i <= curGameEndid; i++)
                {
                    GameItems[j].Show(OperWWW.GameshowList[i]);
                    j++;
                }
            }
        }//让列表整体向下移动
        else if (curGameEndid < OperWWW.GameshowList.Count - 1)
        {
            curGameStartid += 6;
            curGameEndid += 6;
            GameListT.localPosition = new Vector3(0, 150f, 0);
            GameListP.clipOffset = new Vector2(0, -150);
            for (int i = curGameStartid; i <= curGameEndid; i++)
            {
                if (i > OperWWW.GameshowList.Count - 1)
                {
                    GameItems[j].Show(null);
                }
                else
                {
                    GameItems[j].Show(OperWWW.GameshowList[i]);
                }
                j++;
            }
        }
    }
    #endregion
    /// <summary>
    /// Hides both action-button panels by showing them with null.
    /// </summary>
    public void close()
    {
        myFriendBtns.Show(null);
        myNearBtns.Show(null);
    }
    /// <summary>
    /// Resets the map markers through HidePoint first. It then deactivates the five list panels and
    /// their content, and finally hides the position marker through MapItems.Show.
    /// </summary>
    public void CloseAllList()
    {
        MapItems.Self.HidePoint();
        NearListg.SetActive(false);
        NearListT.gameObject.SetActive(false);

        FriendListg.SetActive(false);
        FriendListT.gameObject.SetActive(false);

        GameListg.SetActive(false);
        GameListT.gameObject.SetActive(false);

        QPSListg.SetActive(false);
        QPSListT.gameObject.SetActive(false);

        HDListg.SetActive(false);
        HDListT.gameObject.SetActive(false);
        MapItems.Self.Show();
    }
}
