/// <summary>
/// Handler signature; its only argument is the gameid entry concerned.
/// </summary>
public delegate void DownGameIcoCallBack(gameid item); //游戏图标下载完成
