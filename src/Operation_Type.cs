/// 进出房间操作（2_11 的 opt）
public enum Operation_Type
{
    OT_ENTER = 1,   //进入房间
    OT_EXIT = 2     //离开房间
}
