/// UI所在层，顺序即 UIFrmBase.depthArr 的下标（从下到上）
public enum UILayer
{
    /// <summary>
    /// Each value is used as a depthArr index, so a new layer needs a matching entry there.
    /// </summary>
    BackGround = 0, //背景层
    Main = 1,       //主界面层
    Game = 2,       //游戏层
    Oper = 3,       //操作层
    MsgBox = 4,     //信息提示框层
    OptTop = 5,     //操作提示层
    BoxTop = 6      //信息强提醒层
}
