/// 统计事件的用户行为分类（velnetraTalkingData.SetUserEvent）
public enum UserWant
{
    /// <summary>
    /// Values follow declaration order from 0, so add new members at the end to keep existing
    /// values.
    /// </summary>
    Login,          //登陆
    Regist,         //注册
    GetRegistAccont,//获取自动注册账号
    InRoom,         //进出房间
    Game,           //游戏中
    Baofang,        //包房
    Bisai,          //比赛
    Dibao,          //低保
    Duihuan,        //兑换
    Recharge,       //充值
    Vip,            //VIP
    Yinhang,        //银行
    BagItem,        //背包道具
    PlayerInfo,     //个人信息
    Lbs,            //好友/附近
    OtherBtn        //其他按钮
}
