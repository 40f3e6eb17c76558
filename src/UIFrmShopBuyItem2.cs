/*
 * Runs a second purchase dialog for one ShopItem, with the quantity limited by the player's
 * balance of the item's coin type. ShowBuyItem fills the labels and VIP prices the same way,
 * blanks the description, and starts the quantity field at the player's balance. Editing the
 * field, btnAdd and btnSub recompute BuyCount and both prices. btnBuyItem sends the request over
 * one of two paths chosen by BuyType: a MessageLogic 2_76 message whose reply comes back through a
 * one-shot event handler, or a web call to ShopConfig.BuyItemByWeb. Both replies end in
 * BuyCallback, which clears IsBuying and either shows the error or hands the result to UIFrmShop.
 * A static Self gives other code access to the first started instance.
 */
using System;
using UnityEngine;
using LitJson;

public class UIFrmShopBuyItem2 : UIFrmBase
{

    [SerializeField]
    UILabel lbName;
    [SerializeField]
    UILabel lbDesc;
    [SerializeField]
    UILabel lbMyCoin;
    [SerializeField]
    UILabel lbUnitPrice;
    [SerializeField]
    UILabel lbAllPrice;

    [SerializeField]
    UILabel lbVipPriceTitle;
    [SerializeField]
    UILabel lbVipPrice;
    [SerializeField]
    UILabel lbVipTip;
    [SerializeField]
    UISprite lbVipTipStar;

    [SerializeField]
    UILabel lbResult;
    [SerializeField]
    UIInput InputCount;
   
   
   
    [SerializeField]
    UITexture TextItem;
    [SerializeField]
    GameObject NoVip;

    ShopItem mShopItem;
    int BuyCount;
    bool IsBuying;
    /// <summary>
    /// Stored from ShowBuyItem's type argument; nothing in this class reads it.
    /// </summary>
    public int Type;
    int VipLevel;

    /// <summary>
    /// Set in Start by the first instance that runs Start while it is null; Self returns null
    /// before that.
    /// </summary>
    static UIFrmShopBuyItem2 self;
    public static UIFrmShopBuyItem2 Self { get { return UIFrmShopBuyItem2.self; } }

    string coinName = string.Empty;

    void Start()
    {
        if (UIFrmShopBuyItem2.self == null)
        { UIFrmShopBuyItem2.self = this; }
    }

    private void Awake()
    {
        ShopConfig.DownIco += new EventDownShopItemIco(ShopConfig_DownIco);

    }

    void ShopConfig_DownIco(ShopItem item)
    {
        if (enabled == true && gameObject.activeSelf == true && item == mShopItem)
        {
            TextItem.mainTexture = item.GetShopIco();
        }
    }

    public void ShowBuyItem(ShopItem item, int type)
    {
      Type = type;
        base.Show();
        NoVip.SetActive(false);
        mShopItem = item;
        ItemSrc src = GameConfig.SrcItemList.GetSrcItemById(item.Srcid);
        // A player without VipInfo is treated as level 0, and NoVip appears when the rebate at
        // index 5 is below or above 10000; the level is then clamped to the array's range.
        if (Desk.Players[0].VipInfo == null)
        {
            VipLevel = 0;
            if (mShopItem.VipRebate[5] != 10000)
            {
                NoVip.SetActive(true);
            }
        }
        else
        {
            VipLevel = Desk.Players[0].VipInfo.VipLevel;
        }
        if (VipLevel >= mShopItem.VipRebate.Length)
        {
            VipLevel = mShopItem.VipRebate.Length - 1;
        }
        if (VipLevel < 0)
        {
            VipLevel = 0;
        }
        coinName = ConstString.CoinName[mShopItem.CoinType];
        lbName.text = mShopItem.ItemName;
        lbDesc.text = string.Empty;
        // The balance line is built from the strNiHaiYou format string, with the amount and
        // currency name as its two arguments.
        lbMyCoin.text = string.Format(ConstString.Constring.strNiHaiYou, Desk.Players[0].GetCoin(mShopItem.CoinType), coinName);
        lbUnitPrice.text = mShopItem.CoinVal + coinName;
        lbAllPrice.text = (mShopItem.CoinVal * mShopItem.MinBuyNum) + coinName;
        // Same 1/10000 rebate arithmetic: CoinVal 20, MinBuyNum 5 and rebate 9000 give
        // 20*5*9000/10000 = 90.
        lbVipPrice.text = (mShopItem.CoinVal * mShopItem.MinBuyNum * mShopItem.VipRebate[VipLevel] / 10000) + coinName;

        if (mShopItem.VipTip != null && mShopItem.VipRebate[VipLevel] < 10000)
        {
            if (mShopItem.VipTip.Contains("{0}"))
            {
                lbVipTip.text = string.Format(mShopItem.VipTip, mShopItem.VipRebate[VipLevel] / 1000); ;
            }
            else
            {
                lbVipTip.text = mShopItem.VipTip;
            }
            lbVipTip.enabled = true;
            lbVipTipStar.enabled = true;
        }
        else
        {
            lbVipTip.enabled = false;     
            lbVipTipStar.enabled = false;     
        }
        if (mShopItem.VipRebate[VipLevel] < 10000)
        {
            lbVipPriceTitle.enabled = true;
            lbVipPrice.enabled = true;
        }
        else
        {
            lbVipPriceTitle.enabled = false;
            lbVipPrice.enabled = false;
        }


        TextItem.mainTexture = mShopItem.GetShopIco();

        // Both branches give a 60x60 icon, so SrcType has no effect on its size here.
        if (src != null && src.SrcType == 3)
        {
            TextItem.height = 60;
            TextItem.width = 60;
        }
        else
        {
            TextItem.height = 60;
            TextItem.width = 60;
        }
        // The field is first set to MinBuyNum and then overwritten with the player's balance of
        // the item's coin type, so the dialog opens showing the balance as the quantity.
        BuyCount = mShopItem.MinBuyNum;
        InputCount.value = BuyCount.ToString();
        lbResult.enabled = false;
        // 购买数量
        InputCount.value = Desk.Players[0].GetCoin(mShopItem.CoinType).ToString();
    }

    protected override void Init()
    {
        InputCount.onChange.Add(new EventDelegate(sm_On_Change));
        base.Init();
    }

    /// <summary>
    /// Empty text sets the count to 0; any other text is parsed and capped at the player's balance
    /// of the item's coin type, then both prices are recomputed and the count is written back.
    /// </summary>
    public void sm_On_Change()
    {
        if (InputCount.value != string.Empty)
        {
            if (int.Parse(InputCount.value) > int.Parse(Desk.Players[0].GetCoin(mShopItem.CoinType).ToString()))
            {
                BuyCount = int.Parse(Desk.Players[0].GetCoin(mShopItem.CoinType).ToString());
            }
            else
            {
                BuyCount = int.Parse(InputCount.value);
            }
            lbAllPrice.text = (mShopItem.CoinVal * BuyCount) + coinName;

            lbVipPrice.text = (mShopItem.CoinVal * BuyCount * mShopItem.VipRebate[VipLevel] / 10000) + coinName;
            InputCount.value = BuyCount.ToString();
        }
        else
        {
            BuyCount = 0;

            lbAllPrice.text = (mShopItem.CoinVal * BuyCount) + coinName;

            lbVipPrice.text = (mShopItem.CoinVal * BuyCount * mShopItem.VipRebate[VipLevel] / 10000) + coinName;
            InputCount.value = BuyCount.ToString();
        }
    }

    /// <summary>
    /// IsBuying is set before either path, and only MessageLogic_event_DecodeMsg_2_76 or
    /// BuyCallback clears it again.
    /// </summary>
    public void btnBuyItem()
    {
        if (IsBuying)
            return;
        Player player = Desk.Players[0];
        lbResult.text = string.Empty;
        IsBuying = true;
        // buytype位操作1是钻石2是金币
        if ((mShopItem.BuyType & 2) > 0)
        {
            // The handler is added for each request and removes itself on the first reply, so one
            // click produces one callback; the coin type is sent as a byte.
            MessageLogic.event_DecodeMsg_2_76 += new Event_DecodeMsg_2_76(MessageLogic_event_DecodeMsg_2_76);
            //2_76金币购买物品协议
            // 购买商品
            MessageLogic.SendMsg_2_76(mShopItem.Itemid, BuyCount, (byte)mShopItem.CoinType);
            
        }
        else
        {
            // 购买商品
            ShopConfig.BuyItemByWeb(player.Uid, player.pwdMd5, player.sp, mShopItem, BuyCount, null, BuyCallback);
        }
    }

    /// <summary>
    /// Maps the message's success code 1 to 0 so BuyCallback reads both purchase paths the same
    /// way; ucoin is forwarded as the coin type and the coin value as 0.
    /// </summary>
    void MessageLogic_event_DecodeMsg_2_76(int ret, int itemid, int num, int ucoin, int giveitem, long givenum, string desc)
    {
        MessageLogic.event_DecodeMsg_2_76 -= MessageLogic_event_DecodeMsg_2_76;

        IsBuying = false;
        if (ret == 1)
        {
            BuyCallback(0, desc, itemid, num, ucoin, 0);
        }
        else
            BuyCallback(ret, desc, itemid, num, ucoin, 0);

    }


    /// <summary>
    /// Caps the count at the player's balance of the item's coin type. Example with MinBuyNum 4 and
    /// balance 10: 8 + 4 = 12 exceeds 10, so the count becomes (10/4)*4 = 8.
    /// </summary>
    public void btnAdd()
    {
        if (mShopItem.Limit_Num == 0)
        {
            BuyCount++;

            if (BuyCount > Desk.Players[0].GetCoin(mShopItem.CoinType))
            {
                BuyCount = int.Parse(Desk.Players[0].GetCoin(mShopItem.CoinType).ToString());
            }
        }
        else
        {
            BuyCount += mShopItem.MinBuyNum;

            if (BuyCount > Desk.Players[0].GetCoin(mShopItem.CoinType))
            {
                BuyCount = (int.Parse(Desk.Players[0].GetCoin(mShopItem.CoinType).ToString()) / mShopItem.MinBuyNum) * mShopItem.MinBuyNum;
            }
        }

        lbAllPrice.text = (mShopItem.CoinVal * BuyCount) + coinName;

        lbVipPrice.text = (mShopItem.CoinVal * BuyCount * mShopItem.VipRebate[VipLevel] / 10000) + coinName;
        InputCount.value = BuyCount.ToString();
    }

    /// <summary>
    /// 减按下方法
    /// </summary>
    public void btnSub()
    {
        // Steps down by 1 when Limit_Num is 0, otherwise by MinBuyNum, and resets to 1 or
        // MinBuyNum once the count would reach zero or less.
        if (mShopItem.Limit_Num == 0)
        {
            BuyCount--;
            if (BuyCount <= 0)
            {
                BuyCount = 1;
            }
        }
        else
        {
            BuyCount -= mShopItem.MinBuyNum;
            if (BuyCount <= 0)
            {
                BuyCount = mShopItem.MinBuyNum;
            }
        }
        lbAllPrice.text = (mShopItem.CoinVal * BuyCount) + coinName;

        // The VIP price label is refreshed here only when the player has VipInfo.
        if (Desk.Players[0].VipInfo != null)
        {
            lbVipPrice.text = (mShopItem.CoinVal * BuyCount * mShopItem.VipRebate[VipLevel] / 10000) + coinName;
        }
        InputCount.value = BuyCount.ToString();
    }

    public void btnClose()
    {
        Hide();
    }

    /// <summary>
    /// ret 0 means success: the item is looked up by the reported coin type and id and passed with
    /// the server text to UIFrmShop.ShowBuyItemResult, or the text stays here if no item matches.
    /// Any other ret shows the text in lbResult, and 101 also opens UIFrmPayOne.
    /// </summary>
    void BuyCallback(int ret, string retdesc, int itemid, int num, int cointype, int coinval)
    {
        IsBuying = false;
        if (ret != 0)
        {
            lbResult.text = retdesc;
            lbResult.enabled = true;
            if (ret == 101)
            {

                UIManage.Self.GetFrm<UIFrmPayOne>().Show(Desk.Players[0], SceneType.KindPageView, null);
            }
        }
        else
        {
            ShopItem mitem = ShopConfig.GetShopItemByCointype(GameConfig.ShopList, cointype, itemid);
            if (mitem != null)
            {
                UIManage.Self.GetFrm<UIFrmShop>().ShowBuyItemResult(mitem, num, cointype, coinval, retdesc);
            }
            else
            {
                lbResult.text = retdesc;
                lbResult.enabled = true;
            }
        }
    }
    void OnDestroy()
    {
        // Removes the static DownIco subscription made in Awake.
        ShopConfig.DownIco -= new EventDownShopItemIco(ShopConfig_DownIco);
    }
}
