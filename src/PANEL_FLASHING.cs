/// TCP推送消息对应的闪烁面板
public enum PANEL_FLASHING
{
    /// <summary>
    /// NULL is 0, so an unset field reads as NULL rather than NULL_PANEL_FLASHING.
    /// </summary>
    NULL,                   //未设置，没有可处理的消息
    NULL_PANEL_FLASHING,    //无面板
    CHAT_PANEL_FLASHING,    //好友聊天
    EMAIL_PANEL_FLASHING,   //邮件
    FRIENDS_PANEL_FLASHING, //好友
    UPGRADE_PANEL_FLASHING  //升级
}
