/// UIFrmTips.ShowTip 的提示类型
public enum TipState
{
    /// <summary>
    /// Members are numbered 0 to 3 by order, so inserting one renumbers the ones after it.
    /// </summary>
    WaitOBReady,    //排队等待
    WaitCConfirm,   //等待离开
    WaitConfirm,    //等待确认
    ExitDesk        //退出桌子
}
