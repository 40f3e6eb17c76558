/*
 * Splits a broadcast string on each of three separator characters, stamps it with the local
 * 12-hour time, and inserts it at the front of a shared static list.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class NoticeItem
{
    /// <summary>
    /// 在线大喇叭的子数据
    /// </summary>
    public string[] Itemlist;
    public string strTime = string.Empty;
    public NoticeItem(string val)
    {
        Itemlist = val.Split("υσξ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
        strTime=System.DateTime.Now.ToString("hh:mm");
        NoticeList.Insert(0, this);
    }
    /// <summary>
    /// 数据
    /// </summary>
    public static List<NoticeItem> NoticeList = new List<NoticeItem>();
}
