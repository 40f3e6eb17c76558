/*
 * Runs a purchase dialog for a single ShopItem. ShowBuyItem fills in the name, description, the
 * player's balance, unit and total price and a VIP-discounted price, and starts the quantity at
 * the item's minimum. The input field (through sm_On_Change, registered in Init), btnAdd and
 * btnSub each change BuyCount, recompute both price labels and write the count back into the
 * field. btnBuyItem checks the balance, sets IsBuying and calls ShopConfig.BuyItemByWebNew; its
 * reply reaches BuyCallbackNew, which clears IsBuying and either shows an error or hands the
 * result to UIFrmShop. Icon downloads reported through the static ShopConfig.DownIco event refresh
 * the picture; the handler is added in Awake and removed in OnDestroy.
 */
using System;
using UnityEngine;
using LitJson;

public class UIFrmShopBuyItem : UIFrmBase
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

    /// <summary>
    /// The item on show; ShopConfig_DownIco compares against it by reference to decide whether a
    /// finished download belongs to this dialog.
    /// </summary>
    ShopItem mShopItem;
    int BuyCount;
    /// <summary>
    /// Set while a purchase request is in flight so extra clicks on btnBuyItem return early; the
    /// callback clears it.
    /// </summary>
    bool IsBuying;
    /// <summary>
    /// Index into mShopItem.VipRebate, kept inside the array's range by ShowBuyItem.
    /// </summary>
    int VipLevel;

    /// <summary>
    /// Currency name added after every price and balance label, taken from ConstString.CoinName by
    /// the item's CoinType.
    /// </summary>
    string coinName = string.Empty;

    private void Awake()
    {
        ShopConfig.DownIco += new EventDownShopItemIco(ShopConfig_DownIco);

    }

    void ShopConfig_DownIco(ShopItem item)
    {
        // The event is static and reaches every subscriber, so the texture is replaced only while
        // this dialog is active and showing that same item.
        if (enabled == true && gameObject.activeSelf == true && item == mShopItem)
        {
            TextItem.mainTexture = item.GetShopIco();
        }
    }

    public void ShowBuyItem(ShopItem item)
    {
        base.Show();
        IsBuying = false;
        NoVip.SetActive(false);
        mShopItem = item;
        ItemSrc src = GameConfig.SrcItemList.GetSrcItemById(item.Srcid);
        // Without VipInfo the level is 0, and NoVip is shown when the rebate at index 5 is not
        // 10000; this path reads index 5, so VipRebate needs at least six entries.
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
        // Example: level 9 with a seven-entry rebate array becomes 6, and a negative level becomes
        // 0.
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
        // The source item's description is preferred; the shop's own text is used only when
        // GetSrcItemById finds nothing.
        if (src != null)
        {
            lbDesc.text = src.SrcDesc;
        }
        else
        {
            lbDesc.text = mShopItem.Shopdesc;
        }
        lbMyCoin.text = Desk.Players[0].GetCoin(mShopItem.CoinType) + coinName;
        lbUnitPrice.text = mShopItem.CoinVal + coinName;
        lbAllPrice.text = (mShopItem.CoinVal * mShopItem.MinBuyNum) + coinName;
        // Rebates are in units of 1/10000, and 10000 means full price. Example: CoinVal 50,
        // MinBuyNum 2 and rebate 8000 give 50*2*8000/10000 = 80; integer division drops any
        // remainder.
        lbVipPrice.text = (mShopItem.CoinVal * mShopItem.MinBuyNum * mShopItem.VipRebate[VipLevel] / 10000) + coinName;

        // The tip and star appear only when the rate is a real discount; a {0} in the tip receives
        // the rebate divided by 1000, so 8000 shows as 8.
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





        // Items whose source has SrcType 3 get a 100x50 icon; all others, including items with no
        // source entry, get 60x60.
        if (src != null && src.SrcType == 3)
        {
            TextItem.height = 50;
            TextItem.width = 100;
        }
        else
        {
            TextItem.height = 60;
            TextItem.width = 60;
        }
        // The quantity restarts at MinBuyNum each time the dialog opens, and the old result text
        // is hidden.
        BuyCount = mShopItem.MinBuyNum;
        InputCount.value = BuyCount.ToString();
        lbResult.enabled = false;
    }

    protected override void Init()
    {
        InputCount.onChange.Add(new EventDelegate(sm_On_Change));
        base.Init();
    }

    /// <summary>
    /// Empty text, "0" or any text containing "-" becomes 1. Any other number is taken as typed but
    /// capped at the player's balance of the item's coin type, or set to 1 when that balance is not
    /// positive. Example: balance 30 and input 45 give 30. The count is written back into the field
    /// and both prices are recomputed.
    /// </summary>
    public void sm_On_Change()
    {
        if (InputCount.value != string.Empty)
        {

            if (InputCount.value == "0" || InputCount.value.Contains("-"))
            {
                BuyCount = 1;

                lbAllPrice.text = (mShopItem.CoinVal * BuyCount) + coinName;

                lbVipPrice.text = (mShopItem.CoinVal * BuyCount * mShopItem.VipRebate[VipLevel] / 10000) + coinName;
                InputCount.value = BuyCount.ToString();
            }
            else
            {
                if (int.Parse(InputCount.value) > int.Parse(Desk.Players[0].GetCoin(mShopItem.CoinType).ToString()))
                {
                    if (int.Parse(Desk.Players[0].GetCoin(mShopItem.CoinType).ToString()) > 0)
                    {
                        BuyCount = int.Parse(Desk.Players[0].GetCoin(mShopItem.CoinType).ToString());
                    }
                    else
                    {
                        BuyCount = 1;
                    }
                }
                else
                {
                    BuyCount = int.Parse(InputCount.value);
                }
                lbAllPrice.text = (mShopItem.CoinVal * BuyCount) + coinName;

                lbVipPrice.text = (mShopItem.CoinVal * BuyCount * mShopItem.VipRebate[VipLevel] / 10000) + coinName;
                InputCount.value = BuyCount.ToString();
            }
        }
        else
        {
            BuyCount = 1;

            lbAllPrice.text = (mShopItem.CoinVal * BuyCount) + coinName;

            lbVipPrice.text = (mShopItem.CoinVal * BuyCount * mShopItem.VipRebate[VipLevel] / 10000) + coinName;
            InputCount.value = BuyCount.ToString();
        }
    }

    /// <summary>
    /// The affordability test always uses m_Coin1, whatever CoinType the item has, and refuses when
    /// that balance is zero; a refusal shows a tip and closes the dialog without sending anything.
    /// </summary>
    public void btnBuyItem()
    {
        if (IsBuying)
        {
            return;
        }
        Player player = Desk.Players[0];
        lbResult.text = string.Empty;
        //判断自己的钻石和金币买的时候
        if (Desk.Players[0].m_Coin1 >= mShopItem.CoinVal * BuyCount&&Desk.Players[0].m_Coin1 != 0)
        {
            IsBuying = true;
            // IsBuying is set before the request, so further clicks do nothing until
            // BuyCallbackNew clears it.
            ShopConfig.BuyItemByWebNew(mShopItem, BuyCount, 1, null, BuyCallbackNew);
        }
        else
        {

            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.HongLeDnum, 88);
            btnClose();
        }
    }
    /// <summary>
    /// Applies the same balance test as btnBuyItem, then opens the giving form with the item id,
    /// BuyCount and coin type; the last argument is the price of MinBuyNum units, not of BuyCount.
    /// </summary>
    public void Sm_click_Zengsong()
    {
        if (Desk.Players[0].m_Coin1 >= mShopItem.CoinVal * BuyCount && Desk.Players[0].m_Coin1 != 0)
        {
            UIManage.Self.GetFrm<UIFrmShowGiving>().Show(mShopItem.Itemid, BuyCount, ((byte)mShopItem.CoinType), 1, "0", mShopItem.CoinVal * mShopItem.MinBuyNum);  //点击赠送传递数据
        }
        else
        {

            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.HongLeDnum, 88);
            btnClose();
        }
    }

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
    /// With Limit_Num 0 the count steps by 1 up to 1000; otherwise it steps by MinBuyNum and is
    /// capped at the largest multiple of MinBuyNum not above 1000. Example: MinBuyNum 3 at 999 goes
    /// to 1002, then drops to 333*3 = 999.
    /// </summary>
    public void btnAdd()
    {
        if (mShopItem.Limit_Num == 0)
        {
            BuyCount++;
            if (BuyCount > 1000)
            {
                BuyCount = 1000;//最大购买1000个
            }
        }
        else
        {
            BuyCount += mShopItem.MinBuyNum;
            if (BuyCount > 1000)
            {
                BuyCount = (1000 / mShopItem.MinBuyNum) * mShopItem.MinBuyNum;//循环购买的话，最大1000*数量最小购买特性
            }
        }

        lbAllPrice.text = (mShopItem.CoinVal * BuyCount) + coinName;

        lbVipPrice.text = (mShopItem.CoinVal * BuyCount * mShopItem.VipRebate[VipLevel] / 10000) + coinName;
        InputCount.value = BuyCount.ToString();
    }

    /// <summary>
    /// Steps down by 1 or by MinBuyNum under the same Limit_Num rule, and resets to 1 or MinBuyNum
    /// once the count would reach zero or less; the VIP price is refreshed only when the player has
    /// VipInfo.
    /// </summary>
    public void btnSub()
    {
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

    void BuyCallback(int ret, string retdesc, int itemid, int num, int cointype, int coinval)
    {
        IsBuying = false;
        Debug.LogError("???");
        if (ret != 0)
        {
            lbResult.text = retdesc;
            lbResult.enabled = true;
            Debug.Log("ret = " + ret);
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
    /// <summary>
    /// 新的！为了通过钻石购买。跳过之前的钻石方案不变。
    /// </summary>
    public void BuyCallbackNew(int ret, string retdesc, int itemid, int num, int cointype, int coinval)
    {
        // Clearing IsBuying first lets the player try again after a failed request.
        IsBuying = false;
        if (ret != 0)
        {
            lbResult.text = retdesc;
            lbResult.enabled = true;
            // A non-zero ret leaves the server text in lbResult, and code 101 also opens
            // UIFrmPayOne over this dialog.
            if (ret == 101)
            {
                UIManage.Self.GetFrm<UIFrmPayOne>().Show(Desk.Players[0], SceneType.KindPageView, null);
            }
        }
        else
        {
            // On success the item is looked up with coin type 0, and the shop's result form gets a
            // fixed success text with coin type and value 0; if the lookup finds nothing, the
            // server text is shown here instead.
            ShopItem mitem = ShopConfig.GetShopItemByCointype(GameConfig.ShopList, 0, itemid);//赋值为0
            if (mitem != null)
            {
                retdesc = "购买成功！";
                UIManage.Self.GetFrm<UIFrmShop>().ShowBuyItemResult(mitem, num, 0, 0, retdesc);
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
        // Removing a freshly built delegate works because delegates compare equal when target and
        // method match.
        ShopConfig.DownIco -= new EventDownShopItemIco(ShopConfig_DownIco);
    }
}
