public class Event_addMsg
{
    /// 道具使用方式（2_74 的 usetype）：0 自己使用，3 喇叭
    public class GiveWay
    {
        public const byte 道具送给其他玩家 = 1;
    }
}
