/// <summary>
/// Reports an operation's result code and description.
/// </summary>
public delegate void ResultCallback(int result, string desc); //上传文件/获取背包结果
