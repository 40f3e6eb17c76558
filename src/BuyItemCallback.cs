/// <summary>
/// Purchase result: code and text, item id, count, coin type and amount paid.
/// </summary>
public delegate void BuyItemCallback(int ret, string retdesc, int itemid, int num, int cointype, int coinval); //购买道具结果
