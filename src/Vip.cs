using System.Collections.Generic;

/// <summary>
/// One VIP tier of the VIP config: reached from MinVal (accumulated recharge) up to MaxVal.
/// </summary>
public class Vip
{
    public int VipLevel;
    public string VipName = string.Empty;
    public long MinVal;
    public long MaxVal;
    public string Desc = string.Empty;     //特权说明,用'|'分行
    public List<PrizeItem> Prize = new List<PrizeItem>();   //VIP大礼包
}
