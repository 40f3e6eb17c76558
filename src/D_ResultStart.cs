/// 一局结束后的状态（DeskData.rec_state 的值）：0 开局(MessageLogic.OnGameStart)，2 收到 4_100 收局，100 整场结束(3_1 operType 10)
public enum D_ResultStart
{
    GameStart = 0,              //开局了
    PlayReadyJLSPlayer = 2      //结算收局，等玩家准备下一局
}
