/*
 * Shows one shop page as a scrolling two-column grid and keeps the coin labels in step with the
 * first player's balances. Show or a toggle change through OnCheck passes a shop id to
 * IEShowShopType. That coroutine looks the id up in GameConfig.ShopList, hides every pooled row,
 * then reuses or creates one row per visible item, one per frame. CurrShowType and IsShowing
 * together stop the same page from being rebuilt and stop two builds from overlapping. Purchases
 * finished in the buy dialogs come back through ShowBuyItemResult.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class UIFrmShop : UIFrmBase
{
    /// <summary>
    /// Top-left slot of the grid in itemRoot's local space; IEShowShopType offsets columns by 390
    /// and rows by -80 from here.
    /// </summary>
    private const int BeginItemPosX = -195;
    private const int BeginItemPosY = -275;
    UIScrollView rootView;
    /// <summary>
    /// Pool of item rows that are hidden and reused across shop switches instead of being
    /// destroyed.
    /// </summary>
    List<UIShopItem> itemList = new List<UIShopItem>();

    [SerializeField]
    UIShopItem PrebShopItem;
    [SerializeField]
    Transform itemRoot;
    [SerializeField]
    private UIPanel itemRootPanel;
    [SerializeField]
    private UIToggle[] UIShopType;
    [SerializeField]
    private UILabel[] UIShopName;
    [SerializeField]
    private UILabel jinbi;//金币或点卷的label

    [SerializeField]
    private UILabel ledou;//金币或点卷的label
    /// <summary>
    /// Id of the page last started; it begins at 0, so the first request for any other id goes
    /// ahead, and asking again for the same id returns without rebuilding.
    /// </summary>
    private int CurrShowType;

    /// <summary>
    /// True while IEShowShopType is placing rows over several frames; a request that arrives then
    /// is dropped, not queued.
    /// </summary>
    private bool IsShowing;
    protected override void Init()
    {
        base.Init();
    }

    public override void Show()
    {
        // The parameterless Show opens shop id 2, which is toggle index 1.
        Show(2);
    }
    /// <summary>
    /// This builds shop id `type` first, then checks toggle `type`-1. Toggle index i maps to shop
    /// id i+1 through OnCheck.
    /// </summary>
    public void Show(int type)
    {
        base.Show();
        // StartCoroutine runs the coroutine up to its first yield at once, so CurrShowType already
        // equals type when the toggle is checked below; an OnCheck that follows returns early for
        // the same id.
        ShowShopType(type);
        UIManage.Self.GetFrm<UIFrmShopBuyItem>().Hide();
        UIManage.Self.GetFrm<UIFrmBuyResult>().Hide();
        UIShopType[type - 1].value = true;
        jinbi.text = Desk.Players[0].m_Coin0.ToString();
        ledou.text = Desk.Players[0].m_Coin1.ToString();
        rootView.UpdatePosition();
    }
    private float deltaTime = 0.0F;
    float AllTime = 1;

    /// <summary>
    /// Last balances copied into the labels; Update compares the player's coins against these
    /// before rewriting text.
    /// </summary>
    private long jinbistate;
    private long yuanbaoistate;

    void Update()
    {
        // Frame time builds up, and the balance comparison runs only once more than AllTime
        // seconds have passed.
        deltaTime += Time.deltaTime;
        if (deltaTime > AllTime)
        {
            if (jinbistate != Desk.Players[0].m_Coin0 || yuanbaoistate != Desk.Players[0].m_Coin1)
            {
                jinbi.text = Desk.Players[0].m_Coin0.ToString();
                ledou.text = Desk.Players[0].m_Coin1.ToString();
                jinbistate = Desk.Players[0].m_Coin0;
                yuanbaoistate = Desk.Players[0].m_Coin1;
                deltaTime = 0;
                yuanbaoistate = 0;
                AllTime = 0;
            }
        }


    }
    public void ShowShopType(int shopid)
    {
        StartCoroutine(IEShowShopType(shopid));
    }
    public void ShowShopType()
    {

    }
    /// <summary>
    /// Opens the page of the first checked toggle, mapping index i to shop id i+1; if no toggle is
    /// checked, nothing changes.
    /// </summary>
    public void OnCheck()
    {
        for (int i = 0; i < UIShopType.Length; i++)
        {
            if (UIShopType[i].value == true)
            {
                ShowShopType((i + 1));
                break;
            }
        }
    }
    IEnumerator IEShowShopType(int shopid)
    {
        if (CurrShowType == shopid)
            yield break;
        if(IsShowing)
            yield break;
        if (rootView == null)
        { rootView = itemRoot.GetComponent<UIScrollView>(); }
        // Dragging is switched off while rows are placed and restored as MomentumAndSpring at the
        // end.
        rootView.dragEffect = UIScrollView.DragEffect.None;
        IsShowing = true;
        CurrShowType = shopid;

        ShopType shop = null;
        // Resetting the root position and clip offset puts the scroll view back at its top before
        // rows are laid out.
        itemRoot.localPosition = Vector3.zero;
        itemRootPanel.clipOffset = new Vector2(0f, -15f);
        // Takes the first ShopList entry with this id; with no match, shop stays null and the page
        // is left with every row hidden.
        for (int i = 0; i < GameConfig.ShopList.List.Count; i++)
        {
            if (GameConfig.ShopList.List[i].ShopID == shopid)
            {
                shop = GameConfig.ShopList.List[i];
                break;
            }
        }
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }

        if (shop != null)
        {
            UIShopItem item = null;
            int count = 0;
            int countXnum = 0;
            int countYnum = 0;
            for (int i = 0; i < shop.ItemList.Count; i++)
            {
                // Entries with Srcid 2, 3 or 103 through 108 get no row, but they still advance
                // count.
                if (shop.ItemList[i].Srcid != 2 && shop.ItemList[i].Srcid != 3 //金币道具已经不存在
                    && (shop.ItemList[i].Srcid<103||shop.ItemList[i].Srcid>108))
                {
                    if (count >= itemList.Count)
                    {
                        item = Instantiate(PrebShopItem) as UIShopItem;
                        itemList.Add(item);
                    }
                    else
                    {
                        item = itemList[i];
                    }
                    item.transform.parent = itemRoot;
                    // countXnum even gives x = -195 and odd gives x = 195, and the row moves down
                    // after each odd slot. Example: the third shown item has countXnum 2 and
                    // countYnum 1, so it sits at (-195, -355).
                    item.transform.localPosition = new Vector3(BeginItemPosX + (countXnum % 2) * 390, BeginItemPosY - countYnum * 80, 0);
                    item.transform.localScale = new Vector3(1, 1, 1);
                    item.Init(shop.ItemList[i]);
                    item.gameObject.SetActive(true);
                    if ((countXnum % 2) == 1)
                    {
                        countYnum++;
                    }
                    countXnum++;
                    // One row per frame is why IsShowing must guard against a second build
                    // starting halfway.
                    yield return 0;
                }
                count++;
            }
            for (int i = count; i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }
        // Scroll bounds are refreshed for the new rows before IsShowing is cleared.
        rootView.UpdatePosition();
        IsShowing = false;
        rootView.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
    }

    public void ShowBuyItemResult(ShopItem item, int count, int cointype, int coinval, string desc)
    {
        UIManage.Self.GetFrm<UIFrmBuyResult>().Show(item, count, cointype, coinval, desc);
        // Besides opening the result form, records a BagItem user event whose label ends with the
        // purchased item id.
        velnetraTalkingData.Self.SetUserEvent(UserWant.BagItem, Desk.Players[0], null, "BagItem _BuyResult_" + item.Itemid);


    }
    public void btnClose()
    {
        Hide();
        UIManage.Self.Sm_clicl_ShowAll();

        // When the current room index is -1, the room view is shown as well after the shop closes.
        if(Room.currRoomInfo.roomIndex == -1)
        {
            UIManage.Self.ShowRoom();
        }
    }
    /// <summary>
    /// 按下背包方法跳转呢
    /// </summary>
    public void sm_bag_click()
    {
        UIManage.Self.ShowMyBag(2);
    }
}
