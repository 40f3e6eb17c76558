// Part of the game server stand-in: a gift bought and given in one step (URL_Hiddenshop op 5): the shop's
// price (game/shop) leaves the giver's coins and the item goes to the other player's mailbox.
using System.Collections.Specialized;

class HiddenShopRoutes
{
    readonly Hall hall;
    readonly MoneyHandlers money;
    readonly FriendRoutes friends;

    public HiddenShopRoutes(Hall hall, WebServer web, MoneyHandlers money, FriendRoutes friends)
    {
        this.hall = hall;
        this.money = money;
        this.friends = friends;
        web.Routes["/URL_Hiddenshop"] = Buy;
    }

    // sig-A op 5 + arr7 1, arr8 shop item, arr9 the other's uid, arr10 the gift's text fields joined by "υσξ"
    // -> {arr0, arr1, result, msg, arr7, arr8 (item), arr9, arr10 (the text fields)}
    string Buy(NameValueCollection f)
    {
        Account account = ChatRoutes.SignedA(hall, f);
        Account other = RewardRoutes.ByUid(hall, f["arr9"]);
        MoneyHandlers.ShopPrice price;
        money.Shop.TryGetValue(int.Parse(f["arr8"] ?? "0"), out price);
        string why = account == null ? "校验失败" : f["arr0"] != "5" || price == null ? "没有这件礼物" : other == null ? "用户不存在"
            : account.Coins[price.CoinType] < price.CoinVal ? "余额不足" : null;
        if (why == null)
        {
            account.Coins[price.CoinType] -= price.CoinVal;
            friends.Gift(account, other, price.Srcid, price.SrcNum, FriendRoutes.GiftWords(account, f["arr10"]));
        }
        return RewardRoutes.Json(new { arr0 = f["arr0"], arr1 = f["arr1"], result = why == null ? "0" : "1", msg = why ?? "赠送成功", arr7 = f["arr7"],
            arr8 = f["arr8"], arr9 = f["arr9"], arr10 = f["arr10"] ?? string.Empty });
    }
}
