// Stand-in for the game's servers: the game server's money messages: the bank (2_31), using an
// item of the bag (2_74) and buying one from the shop with coins (2_76), from the account's state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

class MoneyHandlers
{
    readonly MessageServer server;
    public event Action<Session, int, int, int> Given;      // an item given to another player (2_74 use type 1): item, num, target uid
    public readonly Dictionary<int, ShopPrice> Shop = new Dictionary<int, ShopPrice>();    // shop item id -> price (game/shop)

    public class ShopPrice
    {
        public int Srcid, SrcNum, CoinType;
        public long CoinVal;
    }

    public MoneyHandlers(Hall hall, MessageServer server)
    {
        this.server = server;
        if (hall.Settings.ConfigDir != null)
            ReadShop(Path.Combine(hall.Settings.ConfigDir, "game", "shop.xml"));
        On(2, 31, Bank);
        On(2, 74, UseItem);
        On(2, 76, Buy);
    }

    void On(int cmd, int scmd, Action<Session, MessageDate> handler)
    {
        server.Handlers[(cmd, scmd)] = (s, m) =>
        {
            if (s.Account != null)
                handler(s, m);
        };
    }

    // game/shop: each ShopItem's Itemid, Srcid, SrcNum, CoinType, CoinVal
    void ReadShop(string file)
    {
        if (!File.Exists(file))
            return;
        XmlDocument doc = new XmlDocument();
        doc.Load(file);
        foreach (XmlNode item in doc.SelectNodes("//ShopItem"))
            Shop[int.Parse(item["Itemid"].InnerText)] = new ShopPrice
            {
                Srcid = int.Parse(item["Srcid"].InnerText),
                SrcNum = int.Parse(item["SrcNum"].InnerText),
                CoinType = int.Parse(item["CoinType"].InnerText),
                CoinVal = long.Parse(item["CoinVal"].InnerText),
            };
    }

    // 2_31: u8 opt (1 check pwd, 2 set pwd, 3 deposit, 4 withdraw), s32 pwdMd5, s32 newPwdMd5, i64 value
    // -> u8 opt, u8 result (0 ok, 1 failed, 5 wrong password), i64 coins on hand, i64 bank (coin0, coin2)
    void Bank(Session session, MessageDate msg)
    {
        Account account = session.Account;
        byte opt = msg.ReadByte();
        string pwd = msg.ReadUTf8String(32).ToLower();
        string newPwd = msg.ReadUTf8String(32).ToLower();
        long value = msg.ReadInt64();
        bool pwdRight = (account.BankPwdMd5 ?? string.Empty) == pwd;
        byte result = 0;
        if (opt == 1)
            result = (byte)(pwdRight ? 0 : 5);
        else if (opt == 2)
        {
            if (!pwdRight)
                result = (byte)(pwd.Length == 0 ? 1 : 5);
            else if (newPwd.Length != 32)
                result = 1;
            else
                account.BankPwdMd5 = newPwd;
        }
        else if (opt == 3)
        {
            if (value <= 0 || value > account.Coins[0])
                result = 1;
            else
            {
                account.Coins[0] -= value;
                account.Coins[2] += value;
            }
        }
        else if (opt == 4)
        {
            if (!pwdRight)
                result = 5;
            else if (value <= 0 || value > account.Coins[2])
                result = 1;
            else
            {
                account.Coins[2] -= value;
                account.Coins[0] += value;
            }
        }
        else
            result = 1;
        MessageDate reply = session.NewMessage(2, 31);
        reply.WriteDate(opt);
        reply.WriteDate(result);
        reply.WriteDate(account.Coins[0]);
        reply.WriteDate(account.Coins[2]);
        session.Send(reply);
    }

    // 2_74: i32 item, i32 num, u8 use type, i32 target uid, i32 target site, i32 len, text
    // -> u8 type (1 used, 0 not in the bag), i32 item, i32 num, u8 use type, i32 target (the horn, 101: ChatHandlers)
    void UseItem(Session session, MessageDate msg)
    {
        Account account = session.Account;
        int item = msg.ReadInt32();
        int num = msg.ReadInt32();
        byte useType = msg.ReadByte();
        int target = msg.ReadInt32();
        byte type = (byte)(account.Take(item, num) ? 1 : 0);
        MessageDate reply = session.NewMessage(2, 74);
        reply.WriteDate(type);
        reply.WriteDate(item);
        reply.WriteDate(num);
        reply.WriteDate(useType);
        reply.WriteDate(target);
        session.Send(reply);
        if (type == 1 && useType == 1 && Given != null)
            Given(session, item, num, target);
    }

    // 2_76: i32 shop item, i32 num, u8 coin type -> u8 result, i32 item, i32 num, u8 coin type;
    // 1 bought: i32 item got (>= 10000: coin type + 10000), i64 count got; 2 refused: text
    void Buy(Session session, MessageDate msg)
    {
        Account account = session.Account;
        int itemid = msg.ReadInt32();
        int num = msg.ReadInt32();
        byte coinType = msg.ReadByte();
        MessageDate reply = session.NewMessage(2, 76);
        ShopPrice price;
        string refused = null;
        if (!Shop.TryGetValue(itemid, out price) || price.CoinType != coinType || num <= 0)
            refused = "没有这个商品";
        else if (account.Coins[coinType] < price.CoinVal * num)
            refused = "余额不足";
        reply.WriteDate((byte)(refused == null ? 1 : 2));
        reply.WriteDate(itemid);
        reply.WriteDate(num);
        reply.WriteDate(coinType);
        if (refused == null)
        {
            long got = (long)price.SrcNum * num;
            account.Coins[coinType] -= price.CoinVal * num;
            Give(account, price.Srcid, got);
            reply.WriteDate(price.Srcid);
            reply.WriteDate(got);
        }
        else
            MessageServer.WriteText(reply, refused);
        session.Send(reply);
    }

    // An item of the bag, or coins of type id - 10000.
    public static void Give(Account account, int id, long count)
    {
        if (id >= 10000)
            account.Coins[id - 10000] += count;
        else
        {
            int have;
            account.Items.TryGetValue(id, out have);
            account.Items[id] = have + (int)count;
        }
    }
}
