/// 货币类型（与 byte coinType 直接比较）
public class EmCoinType
{
    public const byte Coin0 = 0; //金币
}
