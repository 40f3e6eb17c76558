/// 注册方式
public enum Reg_Type
{
    REG_EMAIL,  //账号注册（含自动注册）
    REG_PHONE   //手机验证码注册
}
