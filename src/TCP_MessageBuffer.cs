using UnityEngine;

/// <summary>
/// Tcp消息监听器
/// </summary>
public class TCP_MessageBuffer
{
    private PANEL_FLASHING panel_Flashing; //此消息缓存所对应的面板Tag，用于在对应闪烁面板没被打开时可以拿到此消息做点什么

    /// <summary>
    /// Each buffer carries only one payload: mail messages fill Jsondata and chat messages fill
    /// Chatdata, and the other stays at its default.
    /// </summary>
    private PushInfo jsondata;//消息对象

    private ChatInfo chatdata;//聊天消息对象

    /// <summary>
    /// 对应面板Tag
    /// </summary>
    public PANEL_FLASHING Panel_Flashing
    {
        set { panel_Flashing = value; }
        get { return panel_Flashing; }
    }
    /// <summary>
    /// 邮件消息对象
    /// </summary>
    public PushInfo Jsondata
    {
        set { jsondata = value; }
        get { return jsondata; }
    }
    /// <summary>
    /// 聊天邮件对象
    /// </summary>
    public ChatInfo Chatdata
    {
        get { return chatdata; }
        set { chatdata = value; }
    }
}
