/// <summary>
/// Handler type that a prompt box calls with the value of the pressed button.
/// </summary>
public delegate void UIFrmOperRet(int val); //提示框按钮返回 0/1
