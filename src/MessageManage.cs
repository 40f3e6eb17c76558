/*
 * Holds one shared server connection and the login identity that is written into outgoing message
 * headers. Callers either set an address with SetNewConnect and open it with ConnectServer, or
 * pass address lists to connectLoginServer or AsyncConnectLoginServer. Those two shuffle the
 * primary addresses, append the backups, and try each address in turn until one connects. The
 * asynchronous path chains its attempts through a SecketAdds instance and stores the finished
 * socket in Socket. SendMessage writes through Socket, pre_Decode is polled to raise
 * event_MessageArrivaled, and Clear resets all of this state.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;


public static class MessageManage
{
	//全局使用通讯消息控制数据=============

	private static int MessageToken;	//认证Token
	/// <summary>
	/// Set through SetMessageUid and written into each header built by InitMessageHead; Clear
	/// resets it to 0.
	/// </summary>
	public static int MessageUid;	//用户的userid

	/// <summary>
	/// Replaced by ConnectServer, and by Socket_ConnectFinish even after a failed async attempt, so
	/// a non-null Socket does not mean a live connection; check IsConnected instead.
	/// </summary>
	public static clientSocket Socket = null;

	//===================

	public static event Event_Socket_Close event_Socket_Close;

	public static event Event_MessageArrivaled event_MessageArrivaled; //消息到达事件

	private static int SendMessageCount = 0;	//发送消息次数

	//IP和端口

	private static string Ip;	//目标通讯服务器IP地址

	private static int Port;	//目标通讯服务器的端口

	private static int SocketKey = 0;	//通讯对象的KEY
	//========================

	static int msgErrCount = 0;

	public static bool IsConnected
	{
		get
		{
			return Socket != null && Socket.Connected;
		}
	}

	public static Event_Socket_ConnectResult ConnectResult;



	/// <summary>
	/// Disconnects before dropping the reference, so the old connection is closed rather than just
	/// forgotten; SetNewConnect must run again before the next ConnectServer.
	/// </summary>
	public static void Clear()
	{
		if(Socket != null)
		{
			CloseSocket();
		}

		Socket = null;

		MessageUid = 0;
		MessageToken = 0;

		SendMessageCount = 0;
		Ip = string.Empty;
		Port = 0;
		SocketKey = 0;
	}

	//设置需要连接的服务器地址
	public static void SetNewConnect(string IP, int port, int Index)
	{
		Ip = IP;
		Port = port;
		SocketKey = Index;
	}
	//设置登录过程验证数据
	public static void SetMessageUid(int Uid)
	{
		MessageUid = Uid;
	}
	public static void SetMessageToken(int Token)
	{
		MessageToken = Token;
	}

	//连接服务器
	public static bool ConnectServer()
	{
		// Reuses Socket while it is connected; otherwise builds a new clientSocket from the
		// address last given to SetNewConnect.
		if (!IsConnected)
		{
			Socket = new clientSocket(Ip, Port, SocketKey);
		}

		if (Socket.Connected)
		{
			return true;
		}

		// Handlers are attached only to sockets that were not already connected, and the result is
		// the Connected state right after SockConnect returns.
		Socket.SockConnect();

		Socket.SocketClose += Socket_SocketClose;
		Socket.SocketError += Socket_SocketError;

		return IsConnected;
	}

    public static void ConnectServerAsync(List<string> adds, int port, int index,
						Event_Socket_ConnectResult connectResult, 
						CallBack_Socket_ConnectResult callBack)
    {

        SecketAdds secketAdds = new SecketAdds();
        secketAdds.ConnectSecketAdds(adds, port, index, connectResult, callBack);
    }

	//测试用
	private static void Socket_DataArrivaled2(clientSocket socket, string log)
	{

	}

	//登录服务器的连接

	public static bool connectLoginServer(string[] LoginIP, string[] LoginIpBak, int LoginPort)
	{
		int loginip_index = 0;

		int loginipNum = LoginIP.Length;


		List<string> loginIpString = new List<string>();

		int[] randReadIPArray = new int[loginipNum];

		for (int i = 0; i < loginipNum; i++)
		{
			randReadIPArray[i] = i;
		}

		// Makes loginipNum random swaps of positions p and j, each drawn from 0..99 modulo the
		// count, so with 3 addresses a draw of 47 picks index 2; with no addresses the loop never
		// runs and the modulo is never evaluated.
		for(int i = 0; i < loginipNum; i++) //产生loginIP个随机数交换位置 
		{
			int p = UnityEngine.Random.Range(0,100)%loginipNum;
			int j = UnityEngine.Random.Range(0,100)%loginipNum;

			int TempValue = randReadIPArray[p];
			randReadIPArray[p] = randReadIPArray[j];
			randReadIPArray[j] = TempValue;
		}

		for(int i =0;i < loginipNum;i ++)
		{
			loginIpString.Add(LoginIP[randReadIPArray[i]]);
		}
		// Backups are appended unshuffled, so they are tried only after all primary addresses.
		for (int i = 0; i < LoginIpBak.Length; i++)
		{
			loginIpString.Add(LoginIpBak[i]);
		}


		// Each address is tried once, and the loop is skipped if already connected; loginip_index
		// advances before ConnectServer, so an exception moves on to the next address instead of
		// retrying.
		while (IsConnected == false && loginip_index < loginIpString.Count)
		{
			try
			{
				SetNewConnect(loginIpString[loginip_index], LoginPort, 1);

				loginip_index++;

				
				ConnectServer();
				if (IsConnected)
				{
					break;
				}
				
			}
			catch (Exception)
			{
				//悬挂，開發者自己定義
			}
		}
		return IsConnected;

	}

    public static void AsyncConnectLoginServer(string[] LoginIP, string[] LoginIpBak, int LoginPort
                                            ,int socketindex, 
                                            CallBack_Socket_ConnectResult result)
    {
        int loginipNum = LoginIP.Length;

        List<string> loginAddList = new List<string>();
        int[] randReadIPArray = new int[loginipNum];

        for (int i = 0; i < loginipNum; i++)
        {
            randReadIPArray[i] = i;
        }

        for (int i = 0; i < loginipNum; i++) //产生loginIP个随机数交换位置 
        {
            int p = UnityEngine.Random.Range(0, 100) % loginipNum;
            int j = UnityEngine.Random.Range(0, 100) % loginipNum;

            int TempValue = randReadIPArray[p];
            randReadIPArray[p] = randReadIPArray[j];
            randReadIPArray[j] = TempValue;
        }

        for (int i = 0; i < loginipNum; i++)
        {
            loginAddList.Add(LoginIP[randReadIPArray[i]]);
        }
        // A null backup array is accepted here, and the list then holds only the shuffled
        // primaries.
        if (LoginIpBak != null)
        {
            for (int i = 0; i < LoginIpBak.Length; i++)
            {
                loginAddList.Add(LoginIpBak[i]);
            }
        }

        // Socket_ConnectFinish publishes the socket to MessageManage before the caller's result
        // callback runs.
        ConnectServerAsync(loginAddList, LoginPort, socketindex, Socket_ConnectFinish, result);
    }

    /// <summary>
    /// Runs on success and on final failure alike, so Socket ends up holding the last attempted
    /// socket either way.
    /// </summary>
    private static void Socket_ConnectFinish(clientSocket socket, bool connected)
    {
        Socket = socket;
    }

    /// <summary>
    /// Tries one address per asynchronous connect and stores the attempt index in each
    /// clientSocket's Count, so the finish handler knows which address comes next.
    /// </summary>
    public class SecketAdds
    {
        public Event_Socket_ConnectResult ConnectResult;    //连接Socket 结果回调（内部）
        public CallBack_Socket_ConnectResult ConnectCallBack; //连接Socket 结果回调（外部）

        public clientSocket mSocket;
        
        private List<string> mAdds;
        private int mPort;


        private int socketIndex;

        public SecketAdds()
        {
        }

        public void ConnectSecketAdds(List<string> adds, int port, int index,
                Event_Socket_ConnectResult callResult, CallBack_Socket_ConnectResult CallBack)
        {
            mAdds = adds;
            mPort = port;

            ConnectResult = callResult;
            ConnectCallBack = CallBack;
            socketIndex = index;

            Connect(mAdds[0], mPort, socketIndex, 0);
        }

        private void Connect(string adds, int port, int index, int count)
        {
            clientSocket csocket = new clientSocket(adds, port, index);

            mSocket = csocket;

            csocket.Count = count;

            csocket.ConnectFinish += socket_ConnectFinish;
            csocket.SockAsyncConnect();

            csocket.SocketClose += MessageManage.Socket_SocketClose;
            csocket.SocketError += MessageManage.Socket_SocketError;
        }

        /// <summary>
        /// With three addresses, failures at Count 0 and 1 start attempts on indices 1 and 2; a
        /// failure at Count 2 fails the 2 &lt; 2 test and reports false to both callbacks. After a
        /// success, the remaining addresses are not tried.
        /// </summary>
        private void socket_ConnectFinish(clientSocket socket, bool Connected)
        {
            if (Connected)
            {
                if (ConnectResult != null)
                {
                    ConnectResult(socket, Connected);
                }
                if (ConnectCallBack != null)
                {
                    ConnectCallBack(socket,Connected);
                }
            }
            else if (socket.Count < mAdds.Count - 1)
            {
                Connect(mAdds[socket.Count + 1], mPort, socketIndex, socket.Count + 1);
            }
            else
            {

                if (ConnectResult != null)
                {
                    ConnectResult(socket, Connected);
                }
                if (ConnectCallBack != null)
                {
                    ConnectCallBack(socket, Connected);
                }
            }
            
        }
        
    }



	//网络事件通知=========

	//TCP控制事件，


	//====================

	private static void Socket_SocketClose(clientSocket socket)
	{
		if (event_Socket_Close != null)
		{
			event_Socket_Close(0);
		}
	}

	private static void Socket_SocketError(clientSocket socket, string Error)
	{
	}

	//取得通讯数据判断是数据否合法并分派
	public static void pre_Decode()
	{
		// Because the loop breaks once decodeCount reaches 1, each call dispatches at most one
		// message; the Socket check inside the loop covers a handler that clears the connection.
		int decodeCount = 0;
		if (Socket != null)
		{
			MessageDate msg = Socket.pre_Decode();

			while (msg != null && Socket != null)
			{
				if (event_MessageArrivaled != null)
				{
					event_MessageArrivaled(msg);
				}

				decodeCount++;

				if (decodeCount >= 1)
				{
					break;
				}
				msg = Socket.pre_Decode();
			}
		}

	}

	//构造消息包头
	public static void InitMessageHead(MessageDate Msg, UInt16 cmd, UInt16 scmd)
	{
		// Uses the current MessageUid and MessageToken, so set both before building headers.
		Msg.InitMessageHead(cmd, scmd, 1024, MessageUid, MessageToken);
	}

	//发送消息到服务器
	public static int SendMessage(MessageDate msg)
	{
		// Without a connection it returns -1 and increments msgErrCount; a send resets that count,
		// adds one to SendMessageCount and returns 0.
		if (!IsConnected)
		{
			msgErrCount++;

			return -1;	//没连上服务器不发
		}
		msgErrCount = 0;


		Socket.SendMessage(msg);
		SendMessageCount++;

		return 0;
	}

	//关闭连接
	public static void CloseSocket()
	{
		if (Socket != null)
		{
			Socket.DisConnect();
		}
	}

	/// <summary>
	/// Reads Socket.StateObj directly, so call it only while Socket is non-null.
	/// </summary>
	public static string GetSendAndRevSize()
	{
		return " totalBytesWrite =" + Socket.StateObj.totalBytesWrite + "  totalBytesRead =" + Socket.StateObj.totalBytesRead;
	}
}
