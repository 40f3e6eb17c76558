/// UIFrmPayOne 的打开场景（Show 的 idx）
public class SceneType
{
    public const int KindPageView = 2; //商城/兑换页，关闭时不离开游戏
}
