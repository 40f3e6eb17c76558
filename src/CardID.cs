/// 翻牌种类（Lucky_card 的 arr7）
public enum CardID
{
    ledouyiH = 1,
    ledouyiy = 2,
    ledouyij = 3
}
