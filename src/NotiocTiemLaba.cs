using System.Collections.Generic;

using UnityEngine;
/// <summary>
/// 喇叭上拉出来的 通知
/// </summary>
public class NotiocTiemLaba 
{
    /// <summary>
    /// item 的发送者名字
    /// </summary>
    public string name;
    /// <summary>
    /// 内容
    /// </summary>
    public string NeiRou;
    /// <summary>
    /// 数据
    /// </summary>
    public static List<NotiocTiemLaba> NoticeList = new List<NotiocTiemLaba>();
}
