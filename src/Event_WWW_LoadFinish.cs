using UnityEngine;

/// <summary>
/// savedate is passed back unchanged to match the request.
/// </summary>
public delegate void Event_WWW_LoadFinish(int ret, object savedate, WWW www); //MessageLogic.WWWLoadRes 下载完成
