/// 桌子事件类型（event_Desk 的 type）：1 坐下成功，2 桌上玩家更新(Desk)，4 离开桌子，5 进房间还没分到桌子；100/101 失败
public enum DeskHandle
{
    ShowInVideBegin = 1,    //坐到桌上
    JustBegin = 2,          //桌上玩家变化
    HideOper = 3,           //隐藏操作按钮
    GameStart = 4,          //离开桌子，重新显示开始操作
    ShowInCription = 5      //在房间排队，自动准备
}
