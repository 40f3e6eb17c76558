/// <summary>
/// The arg is handed back to the handler unchanged by the caller.
/// </summary>
public delegate void CheckConfigFinshCallBack(int ret, object arg); //配置检查完成
