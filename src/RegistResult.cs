/// <summary>
/// Reports a registration: kind, result code, account id, password, sp and description.
/// </summary>
public delegate void RegistResult(Reg_Type regtype, int result, string userid, string pwd, int sp, string desc); //注册结果
