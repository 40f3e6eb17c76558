/// 牌的操作。数值就是 4_20(i32)/4_21(u8) 线上的值，重连的牌组里 0 表示空项
public enum PaiOper
{
    /// <summary>
    /// Being 0, this is also what a default value or an empty reconnect entry reads as.
    /// </summary>
    OPER_NULL = 0,      //无操作；4_20 里是普通摸牌
    OPER_CHUPAI = 1,    //出牌
    OPER_CHI_L = 2,     //吃，吃的牌在左(最小)，Pai 为顺子第一张
    OPER_CHI_M = 3,     //吃，吃的牌在中间
    OPER_CHI_R = 4,     //吃，吃的牌在右
    OPER_PENG = 5,      //碰
    OPER_MGANG = 6,     //明杠
    OPER_BGANG = 7,     //补杠
    OPER_AGANG = 8,     //暗杠
    OPER_PIZI = 9,      //痞子杠
    OPER_LAIZIG = 10,   //癞子杠
    OPER_BUHUA = 11,    //补花
    OPER_TING = 12,     //听
    OPER_JIABEI = 13,   //加倍
    OPER_HU = 14,       //胡
    OPER_ZHAHU = 15,    //诈胡
    OPER_HAIDILAO = 16, //海底捞(4_20)
    OPER_GUO = 17       //过
}
