/// <summary>
/// Whatever is returned replaces the typed text.
/// </summary>
public delegate string CheckVal(string val); //输入框输入时过滤，返回新的值
