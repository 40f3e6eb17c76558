/// Lucky_card 的操作：one 翻牌，two 取中奖列表（arr7 one 我的记录，two 所有人）
public enum MarqueInfo
{
    one = 1,
    two = 2
}
