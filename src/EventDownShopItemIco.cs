/// <summary>
/// Handler signature taking only the ShopItem whose icon is meant.
/// </summary>
public delegate void EventDownShopItemIco(ShopItem item); //商品图标下载完成
