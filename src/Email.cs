/*
 * Drives a mail panel with three scrolling lists that share one pattern: received messages,
 * unreceived gifts and sent gifts. Each list shows a window of up to eight entries from a static
 * or singleton list through a fixed pool of item widgets. Show picks the message or gift tab, and
 * each tab handler hides the other two lists, resets the scroll position and clip offset, and
 * fills the first window. Dragging to a scroll stop calls a change method that moves the window by
 * four entries and moves the panel to the opposite stop. The gift and sent-gift lists are also
 * refilled when OperWWW raises event_mygiftoper with event 3 or 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Email : MonoBehaviour 
{
        /// <summary>
        /// Root transform, clipping panel and widget pool for the message list. The fill loops
        /// index the pool up to position 7, so it needs at least eight widgets; the same holds for
        /// the two pools below.
        /// </summary>
        [SerializeField]
        private Transform MsgListT;
        [SerializeField]
        private UIPanel MsgListP;
        [SerializeField]
        private MsgItem[] MsgItems;

        /// <summary>
        /// Gift list parts, filled from GiftList_New.ListgiftinfoNew.
        /// </summary>
        [SerializeField]
        private Transform GiftListT;
        [SerializeField]
        private UIPanel GiftListP;
        [SerializeField]
        private GiftListItem[] GiftListItems;

        /// <summary>
        /// Sent-gift list parts, filled from OperWWW.Self.SendList_OnTime.
        /// </summary>
        [SerializeField]
        private Transform SendGiftListT;
        [SerializeField]
        private UIPanel SendGiftListP;
        [SerializeField]
        private SendGiftItem[] SendGiftListItems;

        /// <summary>
        /// Tab toggle: Show sets it true for the message tab and false for the gift tab.
        /// </summary>
        [SerializeField]
        private UIToggle toggle1;

        /// <summary>
        /// Badge with the count of GiftList.giftlist; only an event 3 result with a nonempty list
        /// shows it.
        /// </summary>
        [SerializeField]
        private UILabel giftnum;

    /// <summary>
    /// The subscription stays in place after the panel is hidden, so results that arrive later
    /// still update the badge and the lists.
    /// </summary>
    void Awake()
    {
        OperWWW.Self.event_mygiftoper += Self_event_mygiftoper;
    }

    /// <summary>
    /// Event 3 updates the badge from GiftList.giftlist but refills the widgets from
    /// GiftList_New.ListgiftinfoNew. Event 100 refills the sent-gift widgets. Other event ids are
    /// ignored, and ret, desc and newcount are not read.
    /// </summary>
    void Self_event_mygiftoper(int eventid, int ret, string desc, int newcount)
    {
        if (eventid == 3)
        {
            if (GiftList.giftlist.Count != 0)
            {
                giftnum.text = GiftList.giftlist.Count.ToString();
                giftnum.gameObject.SetActive(true);
            }
            else
            {
                giftnum.gameObject.SetActive(false);
            }
            resetgift();
        }
        else if(eventid == 100)
        {
            resetSendgift();
        }
    }


    /// <summary>
    /// idx 0 opens the message tab; any other value opens the gift tab. The badge is hidden first
    /// and reappears only when an event 3 result arrives.
    /// </summary>
    public void Show(int idx)
    {
        this.gameObject.SetActive(true);
        giftnum.gameObject.SetActive(false);
        if (idx == 0)
        {

            sm_click_msg();
            toggle1.value = true;
        }
        else
        {
            toggle1.value = false;
            sm_click_gift();
    }
    }

    public void close()
    {
        this.gameObject.SetActive(false);
    }

    // -------------------信件逻辑
    int curStartid = 0;
   /// <summary>
   /// curStartid and curEndid bound the inclusive window of myMsgList indexes shown in the eight
   /// widgets. They move together in steps of four, so the window spans eight indexes.
   /// </summary>
   int curEndid = 7;
    /// <summary>
    /// Resets the message tab to its first window. Position 80 with clip offset -80 is the top stop
    /// that DragMsg tests. Every widget is cleared before filling, so a shorter list leaves the
    /// rest empty; for example, with 5 messages len is 5 and widgets 5–7 stay cleared.
    /// </summary>
    public void sm_click_msg()
    {
        velnetraTalkingData.Self.SetUserEvent(UserWant.Lbs, Desk.Players[0], null, "Lbs click_Email_msg");
        GiftListT.gameObject.SetActive(false);
        SendGiftListT.gameObject.SetActive(false);
        MsgListT.gameObject.SetActive(true);
        MsgListT.localPosition = new Vector3(0, 80, 0);
        MsgListP.clipOffset = new Vector2(0, -80);
        curStartid = 0;
        curEndid = 7;
        foreach (var item in MsgItems)
        {
            item.Show(null);
        }
        int len = 8;
        if (MyFriendStore.myMsgList.Count < 8)
        {
            len = MyFriendStore.myMsgList.Count;
        }

        for (int i = 0; i < len; i++)
        {
            MsgItems[i].Show(MyFriendStore.myMsgList[i]);
        }
    }


    /// <summary>
    /// Runs while the list is dragged. Below y 81 (the top stop at 80) it pages back; above y 329
    /// (the bottom stop at 330) it pages forward. Between the two, the scroll view moves freely.
    /// </summary>
    public void DragMsg()
    {
        if (MsgListT.localPosition.y < 80+1)
        {
            mchangeShow(true);
        }
        else if (MsgListT.localPosition.y > 330 - 1)
        {
            mchangeShow(false);
        }
    }

    /// <summary>
    /// Pages the message window by four and puts the panel at the opposite stop: 330 after paging
    /// back, 80 after paging forward. Paging back does nothing when the window already starts at 0.
    /// Paging forward needs the window end to be before the last index. Example: with 12 messages
    /// and window 0–7, forward gives 4–11; a second forward is refused because 11 is the last
    /// index.
    /// </summary>
    void mchangeShow(bool down)
    {
       
        int n = 0;
        if (down)
        {
            if (curStartid != 0)
            {

                curEndid = curEndid - 4;
                curStartid = curStartid - 4;

                MsgListT.localPosition = new Vector3(0, 330, 0);
                MsgListP.clipOffset = new Vector2(0, -330);
                if (curEndid < 4)
                    curEndid = 4;
                // Paging back refills all eight widgets straight from the list, because the
                // earlier window had already been shown in full.
                for (int i = curStartid; i <= curEndid; i++)
                {
                    MsgItems[n].Show(MyFriendStore.myMsgList[i]);
                    n++;
                }

            }
        }
        else if (curEndid < MyFriendStore.myMsgList.Count - 1)
        {
            curStartid = curStartid + 4;
            curEndid = curEndid + 4;
            MsgListT.localPosition = new Vector3(0, 80, 0);
            MsgListP.clipOffset = new Vector2(0, -80);
            // Example: with 10 messages, paging forward from 0–7 gives 4–11. Indexes 10 and 11 are
            // past the end, so the last two widgets are cleared.
            for (int i = curStartid; i <= curEndid; i++)
            {
                if (i > MyFriendStore.myMsgList.Count - 1)
                {
                    MsgItems[n].Show(null);
                }
                else
                {
                    MsgItems[n].Show(MyFriendStore.myMsgList[i]);
                }
                n++;
            }
        }
    }


    //-------------------------------------未接受礼物

    int curgiftStartid = 0;
    /// <summary>
    /// Window bounds for GiftList_New.ListgiftinfoNew; they follow the same rules as the message
    /// window.
    /// </summary>
    int curgiftEndid = 7;

    /// <summary>
    /// Opens the gift tab at its top stop, offset 98, and starts Showtime to fetch and fill the
    /// list.
    /// </summary>
    public void sm_click_gift()
    {
        velnetraTalkingData.Self.SetUserEvent(UserWant.Lbs, Desk.Players[0], null, "Lbs click_Email_gift");
        MsgListT.gameObject.SetActive(false);
        SendGiftListT.gameObject.SetActive(false);
        GiftListT.gameObject.SetActive(true);
        GiftListT.localPosition = new Vector3(0, 98, 0);
        GiftListP.clipOffset = new Vector2(0, -98);

        StartCoroutine(Showtime());
    }

    /// <summary>
    /// Clears the widgets, requests the gift list with operation 3, waits 0.8 seconds and then
    /// fills from whatever ListgiftinfoNew holds. The event 3 handler also calls resetgift, so a
    /// reply that arrives within the wait fills the list twice, and a later reply is shown only
    /// through the handler.
    /// </summary>
    IEnumerator Showtime()
    {
        foreach (var item in GiftListItems)
        {
            item.Show(null);
        }

        OperWWW.Self.giftOper(3,string.Empty,0);
        yield return new WaitForSeconds(0.8F);
        resetgift();
    }

    /// <summary>
    /// Returns the gift window to indexes 0–7 and fills up to eight widgets. Both Showtime and the
    /// event 3 handler call it.
    /// </summary>
    private void resetgift()
    {
        curgiftStartid = 0;
        curgiftEndid = 7;
        foreach (var item in GiftListItems)
        {
            item.Show(null);
        }
        int len = 8;
        if (GiftList_New.ListgiftinfoNew.Count < 8)
        {
            len = GiftList_New.ListgiftinfoNew.Count;
        }

        for (int i = 0; i < len; i++)
        {
            GiftListItems[i].Show(GiftList_New.ListgiftinfoNew[i]);
        }
    }


    /// <summary>
    /// The gift stops are 98 and 300, matching the positions set in sm_click_gift and gchangeShow.
    /// </summary>
    public void DragGift()
    {
        if (GiftListT.localPosition.y <98+1)
        {
            gchangeShow(true);
        }
        else if (GiftListT.localPosition.y > 300 - 1)
        {
            gchangeShow(false);
        }
    }
    /// <summary>
    /// Uses the same paging as mchangeShow, with the gift list and its stops at 98 and 300.
    /// </summary>
    void gchangeShow(bool down)
    {

       int n = 0;
        if (down)
        {
            if (curgiftStartid != 0)
            {

                curgiftEndid = curgiftEndid - 4;
                curgiftStartid = curgiftStartid - 4;

                GiftListT.localPosition = new Vector3(0, 300, 0);
                GiftListP.clipOffset = new Vector2(0, -300);
                if (curgiftEndid < 4)
                    curgiftEndid = 4;
                for (int i = curgiftStartid; i <= curgiftEndid; i++)
                {
                    GiftListItems[n].Show(GiftList_New.ListgiftinfoNew[i]);
                    n++;
                }

            }
        }
        else if (curgiftEndid < GiftList_New.ListgiftinfoNew.Count - 1)
        {
            curgiftStartid = curgiftStartid + 4;
            curgiftEndid = curgiftEndid + 4;
            GiftListT.localPosition = new Vector3(0, 98, 0);
            GiftListP.clipOffset = new Vector2(0, -98);

            for (int i = curgiftStartid; i <= curgiftEndid; i++)
            {
                if (i > GiftList_New.ListgiftinfoNew.Count - 1)
                {
                    GiftListItems[n].Show(null);
                }
                else
                {
                    GiftListItems[n].Show(GiftList_New.ListgiftinfoNew[i]);
                }
                n++;
            }
        }
    }

    //-----赠送的礼物

    int curSendgiftStartid = 0;
    /// <summary>
    /// Window bounds for SendList_OnTime.
    /// </summary>
    int curSendgiftEndid = 7;

    /// <summary>
    /// Clears the widgets and requests the sent gifts with SendGiftLocal(null, 3). This method
    /// fills no widgets; only resetSendgift does that, and it runs when event 100 arrives.
    /// </summary>
    public void sm_click_Sendgift()
    {
        velnetraTalkingData.Self.SetUserEvent(UserWant.Lbs, Desk.Players[0], null, "Lbs click_Email_sendedgift");
        foreach (var item in SendGiftListItems)
        {
            item.Show(null);
        }
        OperWWW.Self.SendGiftLocal(null,3);
        MsgListT.gameObject.SetActive(false);
        GiftListT.gameObject.SetActive(false);
        SendGiftListT.gameObject.SetActive(true);
        SendGiftListT.localPosition = new Vector3(0, 80, 0);
        SendGiftListP.clipOffset = new Vector2(0, -80);
    }

    /// <summary>
    /// Returns the sent-gift window to indexes 0–7 and fills up to eight widgets from
    /// SendList_OnTime.
    /// </summary>
    void resetSendgift()
    {
        curSendgiftStartid = 0;
        curSendgiftEndid = 7;
        foreach (var item in SendGiftListItems)
        {
            item.Show(null);
        }
        int len = 8;
        if (OperWWW.Self.SendList_OnTime.Count < 8)
        {
            len = OperWWW.Self.SendList_OnTime.Count;
        }

        for (int i = 0; i < len; i++)
        {
            SendGiftListItems[i].Show(OperWWW.Self.SendList_OnTime[i]);
        }
    }

    /// <summary>
    /// Sent gifts use the same stops as messages, 80 and 330.
    /// </summary>
    public void DragSendGift()
    {
        if (SendGiftListT.localPosition.y < 80 + 1)
        {
            SendchangeShow(true);
        }
        else if (SendGiftListT.localPosition.y > 330 - 1)
        {
            SendchangeShow(false);
        }
    }

    /// <summary>
    /// Uses the same paging as mchangeShow, with SendList_OnTime.
    /// </summary>
    void SendchangeShow(bool down)
    {

        int n = 0;
        if (down)
        {
            if (curSendgiftStartid != 0)
            {

                curSendgiftEndid = curSendgiftEndid - 4;
                curSendgiftStartid = curSendgiftStartid - 4;

                SendGiftListT.localPosition = new Vector3(0, 330, 0);
                SendGiftListP.clipOffset = new Vector2(0, -330);
                if (curSendgiftEndid < 4)
                    curSendgiftEndid = 4;
                for (int i = curSendgiftStartid; i <= curSendgiftEndid; i++)
                {
                    SendGiftListItems[n].Show(OperWWW.Self.SendList_OnTime[i]);
                    n++;
                }

            }
        }
        else if (curSendgiftEndid < OperWWW.Self.SendList_OnTime.Count - 1)
        {
            curSendgiftStartid = curSendgiftStartid + 4;
            curSendgiftEndid = curSendgiftEndid + 4;
            SendGiftListT.localPosition = new Vector3(0, 80, 0);
            SendGiftListP.clipOffset = new Vector2(0, -80);

            for (int i = curSendgiftStartid; i <= curSendgiftEndid; i++)
            {
                if (i > OperWWW.Self.SendList_OnTime.Count - 1)
                {
                    SendGiftListItems[n].Show(null);
                }
                else
                {
                    SendGiftListItems[n].Show(OperWWW.Self.SendList_OnTime[i]);
                }
                n++;
            }
        }
    }


    //-----删除之前的记录

    public void Sm_click_delGIFT()
    {
         // Lowers the mail counter by the pending WaitReduce_Num before the delete request is
         // sent.
         TCP_SaveGameObject.Self.Eail_Num = TCP_SaveGameObject.Self.Eail_Num - TCP_SaveGameObject.Self.WaitReduce_Num;
        
        // Joins the record autoids with commas and leaves no trailing comma. Example: autoids 11,
        // 12 and 13 give "11,12,13".
        string ids = string.Empty;
        for (int i = 0; i < GiftList_New.ListgiftinfoNewJIlu.Count; i++)
        {
            if (i == (GiftList_New.ListgiftinfoNewJIlu.Count - 1))
            {
                ids = ids + GiftList_New.ListgiftinfoNewJIlu[i].autoid;
            }
            else
            {
                ids = ids + GiftList_New.ListgiftinfoNewJIlu[i].autoid + ",";
            }
        }
         // The local record list is cleared before the request goes out, without waiting for the
         // server's reply.
         GiftList_New.ListgiftinfoNewJIlu.Clear();
       // Delete operation "2", the same call GiftTip.Sm_del_mail makes for a single mail.
       GameWWW.Tool_msgNew("2", ids);
        StartCoroutine(ShowEmail());
    }

    /// <summary>
    /// Shows the delete tip for one second, hides it, and then reopens the mail frame on tab 1
    /// through CtrlTips.
    /// </summary>
    IEnumerator ShowEmail()
    {
        //删除成功
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.Delhead);
        yield return new WaitForSeconds(1F);
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        UIManage.Self.GetFrm<CtrlTips>().ShowEmail(1);
    }

}
