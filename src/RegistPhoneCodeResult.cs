/// <summary>
/// Reports a verification code request: registration kind, result code, phone and code.
/// </summary>
public delegate void RegistPhoneCodeResult(Reg_Type regtype, int result, string phone, string code); //手机验证码结果
