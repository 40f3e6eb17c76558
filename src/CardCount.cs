/// 翻牌次数（Lucky_card 的 arr8）
public enum CardCount
{
    One = 0,    //翻一次
    Ten = 1     //翻十次
}
