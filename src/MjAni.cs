/// 麻将动画（Majiang.PlayAni），名字即 Animation 里的动画名
public enum MjAni
{
    /// <summary>
    /// PlayAni passes ToString(), so each name must match its clip name exactly.
    /// </summary>
    mjStandAni,     //发牌立起(自己)
    mjStandAni1,    //发牌立起(别人)
    mjStandBigAni,  //杠后摸牌
    mjMoveBeg,      //插牌抬起
    mjMoveEnd,      //插牌落下
    mjNextAni,      //牌墙癞子位置
    mjPupai,        //扣牌(听牌后)
    mjDaopai,       //倒牌(亮牌)
    mjTurnOverAni   //翻牌(翻癞子)
}
