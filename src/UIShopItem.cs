/*
 * Fills one shop row from a ShopItem and keeps its icon current. Init subscribes once to the
 * static ShopConfig.DownIco event, resets the corner flags, writes the name, description, price
 * and currency sprite, then sizes the icon by the item's source type. The handler swaps in a new
 * icon when the matching item's download arrives, and OnDestroy unsubscribes.
 */
using UnityEngine;

public class UIShopItem : MonoBehaviour {

    [SerializeField]
    private UILabel lbName;
    [SerializeField]
    private UILabel lbDesc;
    [SerializeField]
    private UILabel lbCoin;
    [SerializeField]
    private UITexture TexIco;
    [SerializeField]
    private UISprite TexCoin;

    [SerializeField]
    private GameObject vipflg;
    /// <summary>
    /// 角标
    /// </summary>
    [SerializeField]
    private UISprite[] sprFlag;

    private ShopItem shopItem;

    /// <summary>
    /// Makes sure that repeated Init calls on a reused row add the handler only once.
    /// </summary>
    private bool IsAddEvent;

    /// <summary>
    /// Indexed by ShopItem.CoinType; for example CoinType 1 picks ico30_1, while the empty entries
    /// give no sprite name.
    /// </summary>
    static string[] CoinTypeIco = {"ico64_4","ico30_1",string.Empty,
       string.Empty,string.Empty,"ico30_4",string.Empty };

    public void Init(ShopItem item)
    {
        if (!IsAddEvent)
        {
            ShopConfig.DownIco += ShopConfig_DownIco;
            IsAddEvent = true;
        }

        for (int i = 0; i < sprFlag.Length; i++)
        {
            sprFlag[i].gameObject.SetActive(false);
        }
        // ItemFlag counts from one, so flag 1 lights sprFlag[0], and zero leaves every corner flag
        // hidden.
        if (item.ItemFlag > 0)
        {
            sprFlag[item.ItemFlag-1].gameObject.SetActive(true);
        }
        
        
        shopItem = item;
        lbName.text = shopItem.ItemName;
        lbDesc.text = shopItem.Shopdesc;
        lbCoin.text = shopItem.CoinVal.ToString() + ConstString.CoinName[1];
        TexCoin.spriteName = CoinTypeIco[shopItem.CoinType];
        TexIco.mainTexture = shopItem.GetShopIco();

        // 如果该商品飞是Vip 则显示vip的标志
        vipflg.SetActive(item.Limit_vip>0);
        // Source type 3, unless ShorOrder is 20, gets a wide 105x49 icon; every other item gets a
        // square 60x60 icon.
        if (GameConfig.SrcItemList.GetSrcItemById(item.Srcid).SrcType == 3 && item.ShorOrder != 20)
        {
            TexIco.height = 49;
            TexIco.width = 105;
        }
        else
        {
            TexIco.height = 60;
            TexIco.width = 60;
        }
        
        
    }

    void ShopConfig_DownIco(ShopItem item)
    {
        // 避免容器没有释放
        if (enabled && gameObject.activeSelf && item.Itemid == shopItem.Itemid)
        {
            TexIco.mainTexture = item.GetShopIco();
        }

        
    }
	public void BtnBuy_OnClick()
	{
        // Opens the buy form for the item last passed to Init.
        UIManage.Self.GetFrm<UIFrmShopBuyItem>().ShowBuyItem(shopItem);
	}

    void OnDestroy()
    {
        ShopConfig.DownIco -= ShopConfig_DownIco;
    }
}
