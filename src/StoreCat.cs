/// 对其他玩家使用的道具id（2_75 itemid）
public enum StoreCat
{
    /// <summary>
    /// Values are item ids, not positions. Keep each number as it is, gaps included.
    /// </summary>
    Emoticon = 2,       //表情
    Person = 3,         //mm-赠送的加倍数
    Entertainment = 4,  //夜总会
    GuyuCharm = 6,      //整蛊
    GoodCollect = 102,  //赞
    Chicken = 103,      //鸡
    PlayRose = 105,     //玫瑰花
    Slipper = 106,      //拖鞋
    PlayNarcissus = 107,//水仙花
    PlaySheep = 108     //胜利羊
}
