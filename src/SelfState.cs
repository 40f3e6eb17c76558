/// 自己的状态（Player.State）：0 未进桌 10 坐下 20 准备 30 游戏中
public enum SelfState
{
    Init = 0,       //没进入游戏桌面
    Gameing = 30    //游戏中
}
