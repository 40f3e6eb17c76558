/// <summary>
/// The logged-in account (MessageLogic.MyGameInfo): what the login and relogin messages send.
/// </summary>
public class MyInifo
{
    public string userid = string.Empty;    //账号
    public string pwd = string.Empty;       //密码(明文或32位md5)
    public string nick = string.Empty;
    public string head = string.Empty;
    public int uid;
    public int sp;
    public int token;
    public bool IsLogin;
    public string PhoneNum = string.Empty;  //绑定的手机号
    public bool flgBindIdentity;            //是否绑定身份

    /// <summary>
    /// Everything is reset, including IsLogin, uid and token, so nothing from the old account is
    /// left to send.
    /// </summary>
    public void Clear()
    {
        userid = string.Empty;
        pwd = string.Empty;
        nick = string.Empty;
        head = string.Empty;
        uid = 0;
        sp = 0;
        token = 0;
        IsLogin = false;
        PhoneNum = string.Empty;
        flgBindIdentity = false;
    }
}
