/// 牌桌阶段（DeskData.CurrGameState 的值，与 int 直接比较）
public class GameState
{
    /// <summary>
    /// Plain int constants, so the stored int compares without a cast.
    /// </summary>
    public const int S_NULL = 0;    //无
    public const int Begin = 1;     //开局
    public const int Game = 2;      //游戏中
    public const int Suanfen = 3;   //算分
}
