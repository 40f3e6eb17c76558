/// <summary>
/// Reports whether the given clientSocket's connection attempt succeeded.
/// </summary>
public delegate void CallBack_Socket_ConnectResult(clientSocket socket, bool connected); //Socket连接结果（外部回调）
