/// <summary>
/// Returning false keeps the input open.
/// </summary>
public delegate bool CheckRet(string val); //输入框确定时校验
