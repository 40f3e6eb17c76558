/// <summary>
/// The value is passed whether the input was confirmed or cancelled.
/// </summary>
public delegate void InputNumClose(string val, byte oper); //输入框关闭 oper 1确定 0取消
