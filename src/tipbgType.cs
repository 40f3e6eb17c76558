/// AllSuccesTips 的显示类型（即 Show 的 stoptime）
public class tipbgType
{
    public const int OnlyContent = 0; //只显示内容，10秒后关闭
}
