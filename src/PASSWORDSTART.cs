/// 密码输入框的模式
public enum PASSWORDSTART
{
    /// <summary>
    /// This is the value 0, i.e. what an unset field holds.
    /// </summary>
    NULL_PASSWORDSTART,     //未设置
    SET_PASSWORDSTART,      //设置密码
    IMPORT_PASSWORDSTART    //输入密码
}
