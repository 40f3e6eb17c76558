/*
 * Bag window that lays out the player's items in a five-column grid of pooled UIBagItem cells and
 * shows details and action buttons for the selected cell. Show subscribes once to
 * UIBagItem.eventSelectItem and redraws. ShowBagItems clears the selection, then reuses or
 * instantiates cells. The selection handler picks the use, Hf or Laba button by item type and id.
 * btnUseOnClick sends message 2_74, and the reply handler registered in Init records the equipped
 * type 3 item.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFrmBagItem : UIFrmBase
{
    /// <summary>
    /// Grid origin and cell pitch: each column moves 113 right and each row 114 down from (-214,
    /// 85).
    /// </summary>
    const int BeginItemPosX = -214;
    const int BeginItemPosY = 85;
    const int ItemWidth = 113;
    const int ItemHeight = 114;
    const int MaxItemCount = 20;
    [SerializeField]
    private UIBagItem bagItemPrfb;
    [SerializeField]
    private UILabel lbItemInfo;
    [SerializeField]
    private Transform bagItemRoot;
    [SerializeField]
    private UIPlayAnimation btnUse;
    [SerializeField]
    private UIPlayAnimation BtnHf;
    [SerializeField]
    private UIPlayAnimation BtnLaba;
    [SerializeField]
    UIScrollView bgView;



    /// <summary>
    /// Cell pool that only grows; cells beyond the current item count are hidden, not destroyed.
    /// </summary>
    List<UIBagItem> ListBagItem = new List<UIBagItem>();

    private bool IsAddEvent = false;

    private UIBagItem mCurrSelectItem;

    int huafenum;
	int  BGstate;

	protected override void Init()
	{
		base.Init();

		MessageLogic.event_DecodeMsg_2_74 += MessageLogic_event_DecodeMsg_2_74;
	}
 

	/// <summary>
	/// ret 1 means success; any other value shows desc through the success-tips call with 5.
	/// </summary>
	void MessageLogic_event_DecodeMsg_2_74 (int ret, int itemid, int num, int usetype, int usetarget, string desc)
	{
		if (ret == 1)
		{
			PlayerBag bag = Desk.Players[0].Bag;
			ItemSrc item = bag.FindItem(itemid);
			// A successful use of a type 3 item makes it the player's MotoringID, and the player
			// info frame is redrawn if its state is 1.
			if (item != null && item.SrcType == 3)
			{
				Desk.Players[0].MotoringID = itemid;
				if (mCurrSelectItem != null && mCurrSelectItem.mItemSrc.BagCanUse==1)
				{
					if (Desk.Players[0].MotoringID == item.Srcid)
					{
						lbItemInfo.text = ConstString.Constring.strBagCarUse;
						ShowBagItems();
						btnUse.gameObject.SetActive(false);
					}
				}
				if (UIManage.Self.GetFrmState<UIFrmPlayerinfo>() == 1)
				{
					UIManage.Self.GetFrm<UIFrmPlayerinfo>().Show(Desk.Players[0]);
				}
			}
		}
		else
		{
			UIManage.Self.ShowAllSuccesTips(desc,5);
		}
	}

    public void Show(int statebg)
    {
		// All three buttons start hidden; one appears only after a cell is selected.
		btnUse.gameObject.SetActive(false);
		BtnLaba.gameObject.SetActive(false);
		BtnHf.gameObject.SetActive(false);
		base.Show();

		 BGstate = statebg;

        if (!IsAddEvent)
        {
            UIBagItem.eventSelectItem += UIBagItem_eventSelectItem;
            IsAddEvent = true;
        }
        ShowBagItems();
        bgView.UpdatePosition();
    }

    private void ShowBagItems()
    {
        PlayerBag bag = Desk.Players[0].Bag;
        UIBagItem itemlg;
		
		int k = 0;
		// Cleared before redrawing because cells may be reassigned to different items.
		if (mCurrSelectItem != null)
		{
			mCurrSelectItem.unSelectItem();
			mCurrSelectItem = null;
		}
		
		btnUse.gameObject.SetActive(false);
		BtnHf.gameObject.SetActive(false);
		lbItemInfo.text = string.Empty;
        for (int i = 0; i < ListBagItem.Count; i++)
        {
            ListBagItem[i].gameObject.SetActive(false);
        }
		
		for (int i = 0; i < bag.MyItem.Count; i++)
		{
			// Ids 2, 3 and 31 never get a cell, and neither do items with a count of zero or less.
			if (bag.MyItem[i].Srcid ==2 || bag.MyItem[i].Srcid==3 ||bag.MyItem[i].Srcid ==31)
			{
				continue;
			}
			if (bag.MyItem[i].Count>0)
			{
				// k counts placed cells, so a new cell is instantiated only when the pool has run
				// out.
				if (k >= ListBagItem.Count)
				{
					itemlg = Instantiate(bagItemPrfb) as UIBagItem;
					ListBagItem.Add(itemlg);
				}
				else
				{
					 itemlg = ListBagItem[k];
				}
				// E.g. k=7 gives column 2, row 1, so position (-214+226, 85-114) = (12, -29).
				int j = k % 5;
				int n = k / 5;
				int tempX = BeginItemPosX + j * ItemWidth;
				int tempY = BeginItemPosY - n * ItemHeight;
				// New instances start outside bagItemRoot, so the parent is set each time and the
				// scale reset to 1.
				itemlg.transform.parent = bagItemRoot;
				itemlg.transform.localPosition = new Vector3(tempX, tempY, 0);
				itemlg.transform.localScale = new Vector3(1,1,1);
				itemlg.ShowItem(bag.MyItem[i]);
				itemlg.gameObject.SetActive(true);
				k++;
			}
		}
    }

    #region 事件监听
    void UIBagItem_eventSelectItem(UIBagItem item)
    {
        Debug.LogError("select = " + item.mItemSrc.SrcType);
        // Re-tapping the selected cell changes nothing.
        if (mCurrSelectItem == item)
        {
            return;
        }
        if (mCurrSelectItem != null)
        {
            mCurrSelectItem.unSelectItem();
        }
        mCurrSelectItem = item;
        if (item.mItemSrc.SrcType == 3)
        {
            // For type 3 a Count of zero or more is shown after the currentdefense text; a
            // negative Count shows the damage text instead.
            if (item.mItemSrc.Count >= 0)
            {
                System.DateTime endTime = GameSDK.GetNoralTime (item.mItemSrc.Count.ToString());
                lbItemInfo.text = item.mItemSrc.SrcDesc + " [ff0000]" + ConstString.Constring.currentdefense + item.mItemSrc.Count + "[-]";
                if (Desk.Players[0].MotoringID == item.mItemSrc.Srcid)
				{
					lbItemInfo.text = item.mItemSrc.SrcDesc +" [ff0000]"+ ConstString.Constring.currentdefense +item.mItemSrc.Count+ "[-]";
				}
            }
            else
            {
                lbItemInfo.text = item.mItemSrc.SrcDesc + " [ff0000]" + ConstString.Constring.damage+"[-]";
            }
        }
        else
        {
            lbItemInfo.text = item.mItemSrc.SrcDesc;
        }
        // Usable items other than id 31 get the use button unless they are type 3 with Count <= 0
        // or already equipped. Id 31 hides both buttons. Unusable type 1 id 1 gets the use button,
        // and id 101 gets Laba. Everything else hides all three buttons.
        if (item.mItemSrc.BagCanUse == 1)
        {
			//不是花分
			if (item.mItemSrc.Srcid!=31)
			{
				BtnHf.gameObject.SetActive(false);
				if (item.mItemSrc.SrcType == 3 && item.mItemSrc.Count <= 0)
				{
					if (btnUse.gameObject.activeSelf)
						btnUse.gameObject.SetActive(false);
				}
				else if (Desk.Players[0].MotoringID != item.mItemSrc.Srcid)
				{
					if (!btnUse.gameObject.activeSelf)
					{
						btnUse.gameObject.SetActive(true);
						BtnLaba.gameObject.SetActive(false);
					}
				}
				else
				{
					btnUse.gameObject.SetActive(false);
					BtnLaba.gameObject.SetActive(false);
				}
			}
			//是花分
			else if (item.mItemSrc.Srcid==31)
			{
				if (!BtnHf.gameObject.activeSelf)
				{
					btnUse.gameObject.SetActive(false);
					BtnHf.gameObject.SetActive(false);
				}
				BtnLaba.gameObject.SetActive(false);
				btnUse.gameObject.SetActive(false);
			}
			
        }
        else if (item.mItemSrc.SrcType == 1&&item.mItemSrc.Srcid == 1)
        {
			btnUse.gameObject.SetActive(true);
			BtnHf.gameObject.SetActive(false);
			BtnLaba.gameObject.SetActive(false);
        }
        else if(item.mItemSrc.Srcid==101)
        {		
			BtnLaba.gameObject.SetActive(true);
			btnUse.gameObject.SetActive(false);
			BtnHf.gameObject.SetActive(false);
        }
		else
		{
			btnUse.gameObject.SetActive(false);
			BtnHf.gameObject.SetActive(false);
			BtnLaba.gameObject.SetActive(false);
		}
    }
    #endregion
    #region 按钮
    public void  Sm_laba_click()
    {
		// Closes the bag before opening the Laba selection.
		btnCloseOnClick();
		UIManage.Self.GetFrm<UIFrmLaba>().onSelect();
    }

    public void btnUseOnClick()
    {
        // Usable items go to the server as message 2_74, and the reply arrives in
        // MessageLogic_event_DecodeMsg_2_74.
        if (mCurrSelectItem != null && mCurrSelectItem.mItemSrc.BagCanUse == 1)
        {
            MessageLogic.SendMsg_2_74(mCurrSelectItem.mItemSrc.Srcid, 1, 0, 0, 0, string.Empty);
        }
		else if (mCurrSelectItem.mItemSrc.SrcType==1)
		{
            UIManage.Self.ShowSendLaba();
		}
    }
    public void BtnHfOnClick()
    {
        if (mCurrSelectItem != null && mCurrSelectItem.mItemSrc.BagCanUse == 1)
        {
            UIManage.Self.GetFrm<UIFrmHf>().Show();
        }
    }

    public void btnCloseOnClick()
    {
        // Hides the bag and asks UIManage to show its other frames again.
        Hide();
        if (BGstate == 2)
			{
				UIManage.Self.Sm_clicl_ShowAll();
			}
			else
			{
				UIManage.Self.Sm_clicl_ShowAll();
			}

    }
    #endregion
    void OnDestroy()
    {
        // Removes the cell-tap subscription that Show added.
        UIBagItem.eventSelectItem -= UIBagItem_eventSelectItem;
    }
}
