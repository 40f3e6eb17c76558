using System.Collections.Generic;

/// <summary>
/// 自己可做的一个操作(MJHelper.CurrOper 的一项)。吃的 Pai 是顺子的第一张，听的 tingPaiDic 为 打出的牌 -> 打出后能胡的牌
/// </summary>
public class PlayerOper
{
    public const byte m_notJoinDesk = 0;    //Player.State: 没进桌
    public const byte m_ReadyOper = 20;     //Player.State: 已准备(4_1 的准备值)

    public PaiOper Oper;
    public byte Pai;
    public Dictionary<byte, List<byte>> tingPaiDic = new Dictionary<byte, List<byte>>();

    public PlayerOper(PaiOper oper, byte pai)
    {
        Oper = oper;
        Pai = pai;
    }
}
