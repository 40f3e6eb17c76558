/// uiMainOper.ShowGameOper 的按钮组
public enum Oper_BTN
{
    /// <summary>
    /// Values are explicit and not contiguous, so don't rely on their order.
    /// </summary>
    ChangeDesk = 2, //换桌/退桌
    Join = 4,       //私人场准备
    Cripten = 5,    //比赛场
    ReBegin = 6     //包房继续游戏
}
