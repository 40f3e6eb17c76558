/*
 * Holds item and shop configuration and the web purchase requests built on it. ItemSrc and
 * SrcItemConfig describe base items, which are looked up linearly by Srcid. ShopConfig groups
 * ShopItem entries into ShopType lists, found by ShopID or coin type, plus a separate hidden shop.
 * Purchases post a signed WWWForm through GameWWW.DownLoad, carrying the caller's argument and
 * BuyItemCallback in a WWWArg that the matching response handler unwraps. Icon downloads finish
 * asynchronously and are announced through static events: eventDownSrcItemIco for base items and
 * DownIco for shop items.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using LitJson;

public class ItemSrc
{
    public int Srcid;
    public string SrcName = string.Empty;
    public string SrcPic = string.Empty;
    public string SrcDesc = string.Empty;
    public string SrcDesc2 = string.Empty;
    public int SrcType = 1;
    public int UseType = 3;
    public int BagCanUse;
    public int ShowType;
    public string UseEffect = string.Empty;
    public int UseTarget;
    public int Count;
    public int Defense; 
    [XmlIgnore]
    private Texture2D Texture;

    /// <summary>
    /// Static, so one subscriber list serves every ItemSrc; handlers receive the item whose icon
    /// just arrived.
    /// </summary>
    public static event EventDownSrcItemIco eventDownSrcItemIco;

    /// <summary>
    /// Follows the same lazy pattern as ShopItem.GetShopIco, keyed by SrcPic. It returns null until
    /// the texture is available and raises eventDownSrcItemIco when a later download succeeds.
    /// </summary>
    public Texture2D GetItemIco()
    {
        if (Texture == null)
        {
            string url = GameConfig.URL_ItemIco + SrcPic;
            string path = GameConfig.ImgDataPath + SrcPic;
            Texture2D ret = GameWWW.GetTexture(path, "0", url, null, GetimgCallback);
            if (ret != null)
            {
                Texture = ret;
            }
        }
        return Texture;
    }

    public void SetItemIco(Texture2D Tex)
    {
        Texture = Tex;
    }


    private void GetimgCallback(int ret, string num, Texture2D Tex, object arg)
    {
        if (ret == 0)
        {
            Texture = Tex;
            if (eventDownSrcItemIco != null)
            {
                eventDownSrcItemIco(this);
            }
        }
    }
}

public class SrcItemConfig
{
    public List<ItemSrc> ItemList = new List<ItemSrc>();


    /// <summary>
    /// Returns the first entry with a matching Srcid, or null; any later entries with the same
    /// Srcid are never reached.
    /// </summary>
    public ItemSrc GetSrcItemById(int id)
    {
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].Srcid == id) 
                return ItemList[i];
        }
        return null;
    }

    //克隆物品,并且赋值给其数量
    public ItemSrc CloneItem(int id, int num) 
    {
        // Returns null when id is unknown. ShowType and Defense are not copied and keep their
        // defaults, the cached texture stays behind, and Count is set to num instead of copied.
        ItemSrc item = null;
        ItemSrc srcitem = GetSrcItemById(id);
        if (srcitem != null)
        {
            item = new ItemSrc();
            item.SrcDesc = srcitem.SrcDesc;
            item.Srcid = srcitem.Srcid;
            item.SrcName = srcitem.SrcName;
            item.SrcPic = srcitem.SrcPic;
            item.SrcDesc = srcitem.SrcDesc;
            item.SrcDesc2 = srcitem.SrcDesc2;
            item.SrcType = srcitem.SrcType;
            item.UseEffect = srcitem.UseEffect;
            item.UseTarget = srcitem.UseTarget;
            item.UseType = srcitem.UseType;
            item.BagCanUse = srcitem.BagCanUse;
            item.Count = num; 
        }
        return item;
    }

}

public class ShopType
{
    public int ShopID;
    public string ShopName = string.Empty;
    public int Cointype;
    public List<ShopItem> ItemList = new List<ShopItem>();
}

public class ShopConfig
{
    public List<ShopType> List = new List<ShopType>();
    /// <summary>
    /// Kept outside List, so GetShopTypeByCoinType and GetShopItemByShopid never see it; only
    /// GetShopItemByID searches it.
    /// </summary>
    public ShopType HiddenShop = new ShopType();

    //定义下载回调
    public static event EventDownShopItemIco DownIco;

	/// <summary>
	/// Called from ShopItem when its icon arrives. It forwards to DownIco only when ret is 0 and a
	/// handler is subscribed.
	/// </summary>
	public static void EventDown(int ret,ShopItem item,Texture2D Texurue)
	{
		if (ret ==0  && DownIco !=null)
		{
			DownIco(item);
		}
	}

    /// <summary>
    /// The first shop whose Cointype matches wins, so the coin-type lookups never search a second
    /// shop with the same coin type.
    /// </summary>
    public static ShopType GetShopTypeByCoinType(ShopConfig shop, int cointype)
    {
        for (int i = 0; i < shop.List.Count; i++)
        {
            if (shop.List[i].Cointype == cointype)
            {
                return shop.List[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Scans every shop with a matching ShopID, not just the first, and returns the first item with
    /// that Itemid.
    /// </summary>
    public static ShopItem GetShopItemByShopid(ShopConfig shop, int shopid, int itemid)
    {
        for (int i = 0; i < shop.List.Count; i++)
        {
            if (shop.List[i].ShopID == shopid)
            {
                for (int j = 0; j < shop.List[i].ItemList.Count; j++)
                {
                    if (shop.List[i].ItemList[j].Itemid == itemid)
                    {
                        return shop.List[i].ItemList[j];
                    }
                }
            }
        }

        return null;
    }

    public static ShopItem GetShopItemByCointype(ShopConfig shop, int CoinType, int itemid)
    {
        ShopType stype = GetShopTypeByCoinType(shop, CoinType);
        if (stype != null)
        {
            for (int j = 0; j < stype.ItemList.Count; j++)
            {
                if (stype.ItemList[j].Itemid == itemid)
                {
                    return stype.ItemList[j];
                }
            }
        }

        return null;
    }


    /// <summary>
    /// Reads the global GameConfig.ShopList and tries coin types in the fixed order 1, 0, 4, then
    /// the hidden shop. An Itemid present in several shops resolves to the earliest in that order.
    /// </summary>
    public static ShopItem GetShopItemByID(int itemid)
    {
        ShopItem item = null;
        ShopConfig shop = GameConfig.ShopList;

        item = GetShopItemByCointype(shop, 1, itemid);

        if (item == null)
        {
            item = GetShopItemByCointype(shop, 0, itemid);
        }

        if (item == null)
        {
            item = GetShopItemByCointype(shop, 4, itemid);
        }


        if (item == null)
        {
            for (int j = 0; j < shop.HiddenShop.ItemList.Count; j++)
            {
                if (shop.HiddenShop.ItemList[j].Itemid == itemid)
                {
                    return shop.HiddenShop.ItemList[j];
                }
            }
        }

        return item;
    }


    /// <summary>
    /// When the item is not found, it only logs an error and never invokes callback.
    /// </summary>
    public static void BuyItemByWeb(int uid, string pwdmd5, int sp, ShopConfig shop, int shopid, int itemid, int num, object arg, BuyItemCallback callback)
    {
        ShopItem item = GetShopItemByShopid(shop, shopid, itemid);
        if (item != null)
        {
            BuyItemByWeb(uid, pwdmd5, sp, item, num, arg, callback);
        }
        else
        {
            Debug.LogError("not find item");
        }
    }

    /// <summary>
    /// Credentials come from Desk.Players[0] instead of parameters, and the platform is fixed at
    /// 11.
    /// </summary>
    public static void BuyItemByWebNew(ShopItem item, int num, int type, object arg, BuyItemCallback callback)
    {
        string url = GameConfig.URL_BuyItemNew;
        Player player = Desk.Players[0];
        WWWForm form = new WWWForm();

        int time = MessageLogic.Time_Server;
        int platform = 11;

        // The signature input is uid, sp, pwdMd5, platform and server time joined in that order
        // with no separator. The same values are sent as arr1 to arr5.
        string md5 = MessageDate.JalrevexPwdMd5(player.Uid.ToString() + player.sp.ToString() + player.pwdMd5.ToString() + platform.ToString() + time.ToString());

        form.AddField("arr1", player.Uid);                              //用户id
        form.AddField("arr2", player.sp);                               //sp
        form.AddField("arr3", player.pwdMd5);                           //用户密钥
        form.AddField("arr4", platform);                                //平台
        form.AddField("arr5", time);                                    //时间
        form.AddField("arr6", md5);                                     //md5

        form.AddField("arr7", item.Itemid);                             //购买的物品ID
        form.AddField("arr8", num);                                     //购物物品的数量
        // arr9 carries the caller's type here, where the other overload sends item.CoinType.
        form.AddField("arr9", type);

		// GameWWW.DownLoad hands this object to BuyCallbackNew as its arg, where it is cast back
		// to WWWArg.
		WWWArg www = new WWWArg();
		www.arg = arg;
		www.callback = callback;

        GameWWW.DownLoad(url, form, www, BuyCallbackNew);
    }

    /// <summary>
    /// Unlike BuyItemByWebNew, credentials are passed in, and initKey "1" is prefixed to the
    /// signature input and sent as arr0. The platform is the numeric Application.platform value,
    /// and the URL is the same.
    /// </summary>
    public static void BuyItemByWeb(int uid, string pwdmd5, int sp, ShopItem item, int num, object arg, BuyItemCallback callback)
    {
        string initKey = "1";

        string url = GameConfig.URL_BuyItemNew;
        WWWForm form = new WWWForm();

        int time = MessageLogic.Time_Server;

        string md5 = MessageDate.JalrevexPwdMd5(initKey + uid.ToString() + sp.ToString() + pwdmd5 + ((int)Application.platform).ToString() + time.ToString());

        form.AddField("arr0", initKey);                                 //接口初始化KEY
        form.AddField("arr1", uid);                                     //用户id
        form.AddField("arr2", sp);                                      //sp
        form.AddField("arr3", pwdmd5);                                  //用户密钥
        form.AddField("arr4", (int)Application.platform);              //平台
        form.AddField("arr5", time);                                    //时间
        form.AddField("arr6", md5);                                     //md5

        form.AddField("arr7", item.Itemid);                             //购买的物品ID
        form.AddField("arr8", num);                                     //购物物品的数量
        form.AddField("arr9", item.CoinType);
		
		WWWArg www = new WWWArg();
		www.arg = arg;
		www.callback = callback;


        GameWWW.DownLoad(url, form, www, BuyCallback);
    }


    /// <summary>
    /// The purchase callback runs in every case. After a parse exception, result is set to "1000"
    /// and msg to empty before RetInt and msg are read; the last argument is always 0.
    /// </summary>
    static void BuyCallback(WWW www, object arg)
    {
        Json_BuyItem_Type jsonType = new Json_BuyItem_Type();

        try
        {
            if (www.error == null && www.text != string.Empty)
            {
                Debug.Log(www.text);
                jsonType = JsonMapper.ToObject<Json_BuyItem_Type>(www.text);
                if (jsonType.RetInt == 0)
                {

                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
            jsonType.result = "1000";
            jsonType.msg = string.Empty;
        }
        WWWArg arg1 = (WWWArg)arg;
        if (arg1.callback != null)
        {
            BuyItemCallback callback1 = (BuyItemCallback)arg1.callback;
            callback1(jsonType.RetInt, jsonType.msg, jsonType.arr8.tidInt, jsonType.arr8.tcountInt, jsonType.arr8.coin_typeInt,0);
        }
    }

    /// <summary>
    /// Only status "0" reaches the caller's callback, with tid and tcount parsed from data. Any
    /// other status shows info in AllSuccesTips and hides UIFrmShopBuyItem if it is active. A
    /// transport error, an empty body or a parse exception invokes no callback.
    /// </summary>
    static void BuyCallbackNew(WWW www, object arg)
    {
        Json_BuyItem_TypeNew jsonType = new Json_BuyItem_TypeNew();

        try
        {
            if (www.error == null && www.text != string.Empty)
            {
                Debug.LogError(www.text);
                jsonType = JsonMapper.ToObject<Json_BuyItem_TypeNew>(www.text.Trim());
                if (jsonType.status == "0")
                {
                    WWWArg arg1 = (WWWArg)arg;
                    if (arg1.callback != null)
                    {
                        BuyItemCallback callback1 = (BuyItemCallback)arg1.callback;
                        callback1(int.Parse(jsonType.status), string.Empty, int.Parse(jsonType.data.tid), int.Parse(jsonType.data.tcount), 0, 0);
                    }
                }
                else
                {
                    UIManage.Self.GetFrm<AllSuccesTips>().Show(jsonType.info, 88);
                    if (UIManage.Self.GetFrm<UIFrmShopBuyItem>().gameObject.activeSelf)
                    {
                        UIManage.Self.GetFrm<UIFrmShopBuyItem>().Hide();
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
            jsonType.status = "1000";
            jsonType.info = string.Empty;
        }

    }
}

/// <summary>
/// Pairs the caller's argument with its callback so both pass through GameWWW.DownLoad. The
/// callback is stored as object and cast back to BuyItemCallback by the handlers.
/// </summary>
public class WWWArg
{
    public object arg;
    public object callback;
}
