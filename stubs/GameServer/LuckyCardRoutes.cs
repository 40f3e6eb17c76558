// Part of the game server stand-in: the lucky card (URL_lucky_card). A card costs diamonds (coin1) and pays
// coins (coin0) drawn by its odds; each draw is kept as a record, the player's own and everybody's listed.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

class LuckyCardRoutes
{
    class Record
    {
        public int Uid, Card, Time;
        public long Cost, Coins;
        public string Odds;
    }

    // card id (CardID) -> its cost in diamonds and its prizes in coins with the percent of each
    static readonly Dictionary<int, (int cost, (int coins, int percent)[] prizes)> Cards = new Dictionary<int, (int, (int, int)[])>
    {
        [1] = (2, new[] { (500, 60), (1000, 30), (5000, 10) }),
        [2] = (10, new[] { (2500, 60), (5000, 30), (25000, 10) }),
        [3] = (20, new[] { (5000, 60), (10000, 30), (50000, 10) }),
    };
    const int Listed = 20;

    readonly Hall hall;
    readonly List<Record> records = new List<Record>();

    public LuckyCardRoutes(Hall hall, WebServer web)
    {
        this.hall = hall;
        web.Routes["/URL_lucky_card"] = LuckyCard;
    }

    // sig-B + arr0 1 (draw card arr7, arr8 0 once / 1 ten times) -> {status, info, data[card_json]};
    // arr0 2 (records, arr7 1 the player's / 2 everybody's) -> {status, info, data[cardUers_json]}
    string LuckyCard(NameValueCollection f)
    {
        Account account = RewardRoutes.ByUid(hall, f["arr1"]);
        int card;
        int.TryParse(f["arr7"], out card);
        if (account == null)
            return RewardRoutes.Json(new { status = "1", info = "用户不存在" });
        if (f["arr0"] == "2")
            return RewardRoutes.Json(new
            {
                status = "0",
                info = string.Empty,
                data = records.Where(r => card != 1 || r.Uid == account.Uid).OrderByDescending(r => r.Time).Take(Listed).Select(r => new
                {
                    uid = r.Uid.ToString(), card_id = r.Card.ToString(), yb = r.Cost.ToString(), jb = r.Coins.ToString(), gailv = r.Odds, c_time = r.Time.ToString(),
                    c_times = DateTimeOffset.FromUnixTimeSeconds(r.Time).LocalDateTime.ToString("MM-dd HH:mm"), nick = RewardRoutes.ByUid(hall, r.Uid.ToString()).Nick,
                }).ToArray(),
            });
        if (!Cards.ContainsKey(card))
            return RewardRoutes.Json(new { status = "2", info = "没有这种卡" });
        int times = f["arr8"] == "1" ? 10 : 1, cost = Cards[card].cost;
        if (account.Coins[1] < cost * times)
            return RewardRoutes.Json(new { status = "3", info = "钻石不足" });
        List<Record> drawn = new List<Record>();
        for (int i = 0; i < times; i++)
        {
            int roll = hall.Rand.Next(100);
            var prize = Cards[card].prizes.First(p => (roll -= p.percent) < 0);
            Record r = new Record { Uid = account.Uid, Card = card, Time = Hall.Now, Cost = cost, Coins = prize.coins, Odds = prize.percent + "%" };
            account.Coins[1] -= cost;
            account.Coins[0] += prize.coins;
            drawn.Add(r);
        }
        records.AddRange(drawn);
        return RewardRoutes.Json(new
        {
            status = "0",
            info = string.Empty,
            data = drawn.Select(r => new { id = r.Card.ToString(), yb = r.Cost.ToString(), jb = r.Coins.ToString(), gailv = r.Odds }).ToArray(),
        });
    }
}
