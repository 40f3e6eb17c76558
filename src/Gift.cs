/*
 * Gift picker for sending to another player. Show fills up to six item widgets from
 * giftstore.mygiftstore and stores the recipient nick and which send path to use. SendGift runs
 * for the chosen item: it shows a confirmation when the player owns the item or can pay for it,
 * and otherwise a shop purchase window or a not-enough-money notice. sm_confirm then passes the
 * stored item to CtrlTips through the chosen path.
 */
using UnityEngine;

public class Gift : MonoBehaviour 
{  
    [SerializeField]
    private GiftItem[] myGiftItem;

    [SerializeField]
    private GameObject gift;
    
    [SerializeField]
    private GameObject Confirm;
    [SerializeField]
    private UILabel lbGiftName;
    /// <summary>
    /// Chooses the CtrlTips method in sm_confirm: false uses SendGift, true uses SendGift_List.
    /// </summary>
    private bool isGiftList = false;

    /// <summary>
    /// Item from the latest SendGift call, read by sm_confirm.
    /// </summary>
    private ItemSrc tempval;

    [SerializeField]
    private GameObject nomoney;
    [SerializeField]
    private UILabel lbnomoeny;

    /// <summary>
    /// Recipient name placed into the confirmation text.
    /// </summary>
    private string tempnick = string.Empty;

    /// <summary>
    /// Resets the view to the picker, with the confirmation and money notice hidden. Widgets past
    /// the store's count stay cleared; for example, 4 stored gifts fill widgets 0–3. The widget
    /// array needs at least six entries.
    /// </summary>
    public void Show(bool val,string nick)
    {
        this.gameObject.SetActive(true);

        Confirm.SetActive(false);
        gift.SetActive(true);
        nomoney.SetActive(false);
        isGiftList = val;
        tempnick = nick;

        foreach (var item in myGiftItem)
        {
            item.Show(null);}
        int len = 6;
        if(giftstore.mygiftstore.Count < 6)
        {
            len = giftstore.mygiftstore.Count;}

        for (int i = 0; i < len; i++)
        {myGiftItem[i].Show(giftstore.mygiftstore[i]);}
    }

    public void close()
    {this.gameObject.SetActive(false);}

    /// <summary>
    /// The checks run in this order. An item in the bag with a count above zero goes straight to
    /// confirmation. Otherwise the shop entry decides: shop types other than 4 open the buy window,
    /// and the entry from GetShopItemByCointype (called with 0) is used when one exists. Type 4
    /// confirms only when the player's coin of the entry's CoinType covers CoinVal. If there is no
    /// shop entry, or a type-4 CoinType other than 0 or 1, nothing is shown. tempval is stored even
    /// when isLock blocks the checks.
    /// </summary>
    public void SendGift(ItemSrc val)
    {
        tempval = val;
        if (!UiFrmNewLBS.isLock)
        {
            ItemSrc iss = Desk.Players[0].Bag.FindItem(val.Srcid);

            if (iss != null && iss.Count > 0)
            {
                Confirm.SetActive(true);
                lbGiftName.text = string.Format(ConstString.Constring.gifttips, iss.SrcName,tempnick);
                gift.SetActive(false);
            }
            else
            {
                ShopItem shopItem = ShopConfig.GetShopItemByID(val.Srcid);
                if (shopItem != null)
                {
                    if (shopItem.ShopType != 4)
                    {
                        ShopItem shopItemNew = ShopConfig.GetShopItemByCointype(GameConfig.ShopList, 0, val.Srcid);

                        if (shopItemNew == null)
                        {
                            UIManage.Self.GetFrm<UIFrmShopBuyItem>().ShowBuyItem(shopItem);
                        }
                        else
                        {
                            UIManage.Self.GetFrm<UIFrmShopBuyItem>().ShowBuyItem(shopItemNew);
                        }
                    }
                    else
                    {
                        if (shopItem.CoinType == 0)
                        {
                            // Example: CoinVal 500 with m_Coin0 300 shows the notice naming
                            // CoinName[0]. With 500 or more, the confirmation is shown.
                            if (Desk.Players[0].m_Coin0 < shopItem.CoinVal)
                            {
                                nomoney.SetActive(true);
                                lbnomoeny.text = ConstString.CoinName[0] + ConstString.Constring.strBuZu;
                            }
                            else
                            {
                                Confirm.SetActive(true);
                                lbGiftName.text = string.Format(ConstString.Constring.gifttips, val.SrcName, tempnick);
                                gift.SetActive(false);
                            }
                        }
                        else if (shopItem.CoinType == 1)
                        {
                            if (Desk.Players[0].m_Coin1 < shopItem.CoinVal)
                            {
                                nomoney.SetActive(true);
                                lbnomoeny.text = ConstString.CoinName[1] + ConstString.Constring.strBuZu;
                            }
                            else
                            {
                                Confirm.SetActive(true);
                                lbGiftName.text = string.Format(ConstString.Constring.gifttips, val.SrcName, tempnick);
                                gift.SetActive(false);
                            }
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// After passing the item on, the view goes back to the picker so another gift can be chosen.
    /// </summary>
    public void sm_confirm()
    {
        if (!isGiftList)
        {
            CtrlTips.Self.SendGift(tempval);
        }
        else
        {
            //赠送礼物
            CtrlTips.Self.SendGift_List(tempval);
        }
        Confirm.SetActive(false);
        gift.SetActive(true);
    }

    public void sm_cancel()
    {
        Confirm.SetActive(false);
        gift.SetActive(true);
    }

    /// <summary>
    /// Opens the top-up screen from the not-enough-money notice.
    /// </summary>
    public void sm_chongzhi()
    {
        UIManage.Self.ShowChongzhi();
    }

    public void sm_moneyclose()
    {
        nomoney.SetActive(false);
    }
}
