/// 拜财神结果（URL_MoneyCost 返回的 ret），2 为服务器提示
public enum CaishenRet
{
    win = 0,    //中奖
    fail = 1    //未中奖
}
