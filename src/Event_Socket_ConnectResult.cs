/// <summary>
/// Handler signature naming the clientSocket and whether it connected.
/// </summary>
public delegate void Event_Socket_ConnectResult(clientSocket socket, bool connected); //Socket连接结果（内部）
