using UnityEngine;

//下载完成回调（三个名字只差大小写，放在同一个文件里）
public delegate void DownLoadCallBack(WWW www); //HallResHelper 资源包下载完成
/// <summary>
/// Handlers must check www for null before use.
/// </summary>
public delegate void DownLoadCallback(WWW www, object callbackArg); //GameWWW.DownLoad 完成，超时 www 为 null
public delegate void DownLoadCallbackNew(WWW www, object callbackArg, int roomindex, int dayTak); //GameWWW.DownLoadNew 完成
