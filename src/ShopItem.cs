/*
 * Describes one shop entry loaded from configuration and fetches its icon texture lazily. It
 * caches the icon locally and announces downloads that finish later through ShopConfig.EventDown.
 */
using System.Xml.Serialization;
using UnityEngine;
using LitJson;

public class ShopItem
{
    public int Itemid;
    public string ItemName;
    public string ItemImg;
    public string Shopdesc;
    public int ItemFlag;
    public int Srcid;
    public int SrcNum;
    public int CoinType;
    public long CoinVal;
    public int ShorOrder;
    public int ShopType;
    public int BuyType;
    public int Limit_vip;
    public int Num;
    public int Defense;
    /// <summary>
    /// Six entries, each 10000 unless loaded data replaces the array.
    /// </summary>
    public int[] VipRebate = { 10000, 10000, 10000, 10000, 10000, 10000 };
    public string VipTip = string.Empty;
    public int Limit_Num = 1;
    [XmlIgnore]
    private Texture2D Texture;
    [XmlIgnore]
    public DownItemIcoCallBack callback;

    /// <summary>
    /// Returns SrcNum for any Srcid below 10000, so Srcid 20 with SrcNum 5 gives 5. Any Srcid of
    /// 10000 or more gives 1.
    /// </summary>
    public int MinBuyNum {
	 get {
                if (Srcid < 10000)
		      return SrcNum;
                else
                   return 1;
         }
    }

	/// <summary>
	/// Asks GameWWW.GetTexture for the image at the local path, passing the URL as well. A non-null
	/// return is cached now; otherwise GetimgCallback stores it later when ret is 0. Until then
	/// this returns null, so callers must ask again or listen on ShopConfig.DownIco.
	/// </summary>
	public Texture2D GetShopIco()
		{
			if(Texture == null)
		{
						string url = GameConfig.URL_ItemIco + ItemImg;
						string path = GameConfig.ImgDataPath + ItemImg;

						Texture2D ret = GameWWW.GetTexture(path, "0",url, null, GetimgCallback);
						if (ret != null)
						{
								Texture = ret;
						}
		}
		return Texture; 
		}

		public void SetShopIco(Texture2D Tex)
		{
			Texture = Tex;
		}

    private void GetimgCallback(int ret, string num, Texture2D Tex, object arg)
    {
        if (ret == 0)
        {
            Texture = Tex;
            ShopConfig.EventDown(ret, this, Tex);
        }
    }
}
