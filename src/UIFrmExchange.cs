/*
 * Shows a buy dialog for one shop item. ShowBuyItem stores the item and fills the coin label and
 * quantity box from the first player's balance of its coin type. Each edit of the box runs
 * sm_On_Change, which turns the text into BuyCount and refreshes the total and rebated price
 * labels. btnBuyItem sends BuyCount either as message 2_76 or through ShopConfig.BuyItemByWeb, and
 * IsBuying blocks repeat taps until a reply arrives. Both reply paths end in BuyCallback, which
 * shows the server text or passes the result to the shop frame.
 */
using UnityEngine;
using System;

public class UIFrmExchange : UIFrmBase
{
    [SerializeField]
    private UILabel lbName;
    [SerializeField]
    private UILabel lbDesc;

    [SerializeField]
    private UILabel lbMyCoin;//我拥有的钱

    [SerializeField]
    private UILabel lbUnitPrice;//物品单价

    [SerializeField]
    private UILabel lbAllPrice;//一共多少

    [SerializeField]
    private UILabel lbVipPriceTitle;

    [SerializeField]
    private UILabel lbVipPrice;
    [SerializeField]
    private UILabel lbVipTip;
    [SerializeField]
    private UISprite lbVipTipStar;

    [SerializeField]
    private UILabel lbResult;

    [SerializeField]
    private UIInput InputCount;

    [SerializeField]
    private UITexture TextItem;
    [SerializeField]
    private GameObject NoVip;


    /// <summary>
    /// Set by ShowBuyItem. The input handler and the buttons read it, so it must be set before they
    /// run.
    /// </summary>
    private ShopItem mShopItem = null;
    private int BuyCount;
    private bool IsBuying = false;
    /// <summary>
    /// VipLevel is never changed in this class, so the price labels always use VipRebate[0].
    /// </summary>
    public int Type; private int VipLevel = 0;
    /// <summary>
    /// Never assigned after this, so the price labels show the bare number.
    /// </summary>
    private string coinName = string.Empty;
    /// <summary>
    /// Static handle to the first instance that reaches Awake or Start. Later instances leave it
    /// unchanged.
    /// </summary>
    private static UIFrmExchange self;
    public static UIFrmExchange Self
    {
        get
        {
            return self;
        }
    }
    void Start()
    {
        if (self == null)
        {
            self = this;
        }
    }
    void Awake()
    {
		if (self == null)
		{
			self = this;
		}
	}
    public void ShowBuyItem(ShopItem item, int type)
    {
        Type = type;
        Show();
        NoVip.SetActive(false);
        mShopItem = item;
        ItemSrc src = GameConfig.SrcItemList.GetSrcItemById(item.Srcid);
        lbMyCoin.text = Desk.Players[0].GetCoin(mShopItem.CoinType).ToString();
        lbResult.enabled = false;
        // The quantity box starts at the player's whole balance of that coin type, which is the
        // same cap that sm_On_Change applies.
        InputCount.value = Desk.Players[0].GetCoin(mShopItem.CoinType).ToString();
    }

    protected override void Init()
    {
        // Wiring the handler here makes every edit of the quantity box recompute BuyCount and the
        // price labels.
        InputCount.onChange.Add(new EventDelegate(sm_On_Change));

        base.Init();
    }
    /// <summary>
    /// Turns the box text into BuyCount. Empty text gives 0 and blanks the box, and "0" or any text
    /// with a minus sign gives 1. A number above the balance is cut to the balance, or to 1 if the
    /// balance is 0 or less. The count is written back to the box so it shows the value used.
    /// </summary>
    public void sm_On_Change()
    {
        {
            #region aaa
            lbResult.enabled = false;
            if (InputCount.value != string.Empty)
            {
                if (InputCount.value == "0" || InputCount.value.Contains("-"))
                {
                    BuyCount = 1;
                    lbAllPrice.text = mShopItem.CoinVal * BuyCount + coinName;
                    // The rebate is in ten-thousandths and uses integer math: CoinVal 50, count 3
                    // and rebate 8000 give 150 * 8000 / 10000 = 120.
                    lbVipPrice.text = mShopItem.CoinVal * BuyCount * mShopItem.VipRebate[VipLevel] / 10000 + coinName;
                    InputCount.value = BuyCount.ToString();
                }
                else
                {
                    // With a balance of 20, an input of 35 gives BuyCount 20. With a balance of 0,
                    // an input of 5 gives BuyCount 1.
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
                    lbAllPrice.text = mShopItem.CoinVal * BuyCount + coinName;
                    lbVipPrice.text = mShopItem.CoinVal * BuyCount * mShopItem.VipRebate[VipLevel] / 10000 + coinName;
                    InputCount.value = BuyCount.ToString();
                }

            }
            else
            {
                // An empty box leaves BuyCount at 0, which btnBuyItem answers with a prompt rather
                // than a purchase.
                BuyCount = 0;
                lbAllPrice.text = mShopItem.CoinVal * BuyCount + coinName;
                lbVipPrice.text = mShopItem.CoinVal * BuyCount * mShopItem.VipRebate[VipLevel] / 10000 + coinName;
                InputCount.value = string.Empty;
            }
            #endregion
        }
    }
    /// <summary>
    /// Runs one purchase at a time. A positive count is sent, and IsBuying stays set until the
    /// reply handler or BuyCallback clears it. A zero count shows a prompt in lbResult, and a
    /// negative count shows a tip and closes the dialog; both clear IsBuying at once.
    /// </summary>
    public void btnBuyItem()
    {
        {
            if (IsBuying)
            {
                return;
            }
            Player p = Desk.Players[0];
            IsBuying = true;
            if (BuyCount > 0)
            {
                // Bit value 2 in BuyType selects the socket message. Otherwise the purchase goes
                // through the web call.
                if ((mShopItem.BuyType & 2) > 0)
                {
                    // The handler is added before sending so the reply cannot arrive unheard. It
                    // removes itself on the first reply.
                    MessageLogic.event_DecodeMsg_2_76 += new Event_DecodeMsg_2_76(MessageLogic_event_DecodeMsg_2_76);
                    MessageLogic.SendMsg_2_76(mShopItem.Itemid, BuyCount, (byte)mShopItem.CoinType);
                    return;
                }
                else
                {
                    ShopConfig.BuyItemByWeb(p.Uid, p.pwdMd5, p.sp, mShopItem, BuyCount, null, new BuyItemCallback(BuyCallback));
                }
            }
            else
            {
                if (BuyCount == 0)
                {
                    lbResult.text = ConstString.Constring.ShopBuyTishi;
                    lbResult.enabled = true;
                }
				else
				{
					UIManage.Self.GetFrm<AllSuccesTips> ().Show (ConstString.Constring.HongLeDnum,88);
					btnClose ();
				}
                IsBuying = false;
            }
        }
    }

    void MessageLogic_event_DecodeMsg_2_76(int ret, int itemid, int num, int ucoin, int giveitem, long givenum, string desc)
    {
        MessageLogic.event_DecodeMsg_2_76 -= new Event_DecodeMsg_2_76(MessageLogic_event_DecodeMsg_2_76);
        IsBuying = false;
        // The message reports success as 1 while BuyCallback expects 0, so the code is mapped. The
        // ucoin value is passed in the coin type slot, and the coin value is passed as 0.
        if (ret == 1)
        {
            BuyCallback(0, desc, itemid, num, ucoin, 0);
        }
        else
        {
            BuyCallback(ret, desc, itemid, num, ucoin, 0);
        }
    }

    public void btnAdd()
    {
        BuyCount = int.Parse(Desk.Players[0].GetCoin(mShopItem.CoinType).ToString());
        InputCount.value = BuyCount.ToString();
    }
    public void btnSub()
    {
    }
    public void btnClose()
    {
        Hide();
    }
    private void BuyCallback(int ret, string retdesc, int itemid, int num, int cointype, int coinval)
    {
        IsBuying = false;
        if (ret != 0)
        {
            lbResult.text = retdesc;
            lbResult.enabled = true;
            // Code 101 also opens the UIFrmPayOne frame for the first player.
            if (ret == 101)
            {
                UIManage.Self.GetFrm<UIFrmPayOne>().Show(Desk.Players[0], 2, null);
            }
        }
        else
        {
            // On success the item is looked up again by coin type and id in the configured shop
            // list. If it is found, UIFrmShop shows the result; otherwise only the server text
            // appears here.
            ShopItem item = ShopConfig.GetShopItemByCointype(GameConfig.ShopList, cointype, itemid);
            if (item != null)
            {
                UIManage.Self.GetFrm<UIFrmShop>().ShowBuyItemResult(item, num, cointype, coinval, retdesc);
            }
            else
            {
                lbResult.text = retdesc;
                lbResult.enabled = true;
            }
        }

    }
}
