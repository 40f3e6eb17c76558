/// 玩家状态（Player.State 的值，与 int 直接比较）
public class PlayerState
{
    public const int Free = 0;          //空闲，没进桌
    public const int Ready = 20;        //已准备
    public const int Playering = 30;    //游戏中
}
