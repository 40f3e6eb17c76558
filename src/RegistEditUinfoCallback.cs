/// <summary>
/// Reports a profile edit: result code, uid, edited field, new value and description.
/// </summary>
public delegate void RegistEditUinfoCallback(int result, int uid, int edittype, string editval, string resultdesc); //修改资料结果
