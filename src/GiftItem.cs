/*
 * Displays one gift from the store and sends it through the Gift component when clicked. Show
 * fills the name, description and icon from the gift's ItemSrc and remembers that ItemSrc for
 * sm_click. The price comes from the shop entry with the same id. It is replaced by the entry
 * found in GameConfig.ShopList for coin type 0 when one exists, and is then abbreviated by size.
 */
using UnityEngine;
using System;
using static ConstString;
public class GiftItem : MonoBehaviour {
    [SerializeField]
    UILabel lbname;
    [SerializeField]
    UITexture tximg;
    [SerializeField]
    UILabel lbdes;
    [SerializeField]
    UILabel lbval;
    [SerializeField]
    Gift myGift;
    ItemSrc tempval;

    public void Show(giftstore val)
    {
        if (val != null)
        {
            tempval = val.itemsrc;
            gameObject.SetActive(true);
            lbname.text = val.itemsrc.SrcName;
            lbdes.text = val.itemsrc.SrcDesc2 ;
            tximg.mainTexture = val.itemsrc.GetItemIco();

            // One of the two lookups must return an entry, since CoinVal is read below without a
            // null check.
            ShopItem shopitem = ShopConfig.GetShopItemByID(val.itemsrc.Srcid);
            ShopItem shopitem1 = ShopConfig.GetShopItemByCointype(GameConfig.ShopList, 0, val.itemsrc.Srcid);
            if (shopitem1 != null)
            {
                shopitem = shopitem1;
            }

            long val1 = shopitem.CoinVal;
            // Prices are scaled to one decimal. For example, 250000000 shows 2.5 plus
            // coinScale[8], 15000 shows 1.5 plus coinScale[4], and 9999 shows as is. Each is
            // followed by the coin name for CoinType.
            if (val1 >= 100000000)
            {
                lbval.text = (Math.Round(val1 / 100000000f, 1).ToString() + ConstString.coinScale[8] + ConstString.CoinName[shopitem.CoinType]);
            }
            else if (val1 >= 10000)
            {
                lbval.text = Math.Round(val1 / 10000f, 1).ToString() + ConstString.coinScale[4] + ConstString.CoinName[shopitem.CoinType];
            }
            else
            {
                lbval.text = val1 + ConstString.CoinName[shopitem.CoinType];
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void sm_click()
    {
        myGift.SendGift(tempval);
    }
}
