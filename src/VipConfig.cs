/// <summary>
/// VIP config (game/vipinfo): the tiers in rising order and the coins the tiger tally gives per kg.
/// </summary>
public class VipConfig
{
    public Vip[] VipInfo = new Vip[0];
    public long HingHuCoin;     //虎符每kg金币数

    //取VIP值所在的等级,未达到最低等级返回null
    public Vip GetVip(long val)
    {
        for (int i = VipInfo.Length - 1; i >= 0; i--)
        {
            if (val >= VipInfo[i].MinVal)
            {
                return VipInfo[i];
            }
        }
        return null;
    }

    //下一等级,已是最高返回null
    public Vip VipGetNextVip(Vip vip)
    {
        for (int i = 0; i < VipInfo.Length - 1; i++)
        {
            if (VipInfo[i] == vip)
            {
                return VipInfo[i + 1];
            }
        }
        return null;
    }

    public long GetHingHuCoin(int kg)
    {
        return kg * HingHuCoin;
    }
}
