/// 桌上玩家变化的类型（event_DeskPlayerChangeInfo），不与 Player 变化标志 0-23 重合
public enum FrameType
{
    OnSideIn = 50,      //玩家坐下
    LeavingDesk = 51    //玩家离开桌子
}
