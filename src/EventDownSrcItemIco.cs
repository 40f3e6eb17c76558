/// <summary>
/// Handler signature taking only the ItemSrc whose icon is meant.
/// </summary>
public delegate void EventDownSrcItemIco(ItemSrc item); //道具图标下载完成
