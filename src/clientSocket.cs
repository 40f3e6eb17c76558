/*
 * Wraps one TCP connection to a server. A connect, either direct or on a background thread, starts
 * a receive loop. The loop reads a fixed-size head, then exactly the body length that head gives,
 * and queues each complete MessageDate under a lock. The main thread drains that queue with
 * pre_Decode, while sends run on the caller's thread. Close is guarded by isClosed, so SocketClose
 * fires at most once, whether the loop ends, a send fails or DisConnect is called.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

//游戏通讯Socket：连接、发送，接收线程按包头长度切包，主线程用 pre_Decode 逐条取
public class clientSocket
{
    public delegate void Event_SocketClose(clientSocket socket);
    public delegate void Event_SocketError(clientSocket socket, string error);

    public class StateObject
    {
        public long totalBytesRead;     //收到的字节数
        public long totalBytesWrite;    //发出的字节数
    }

    public static int ConnectTimeOut = 5000;    //连接超时（毫秒）

    public event Event_Socket_ConnectResult ConnectFinish;
    public event Event_SocketClose SocketClose;
    public event Event_SocketError SocketError;

    public int MyIndex;     //通讯对象的KEY（1 登录服务器，2 游戏服务器）
    public int Count;       //地址列表中的序号
    public StateObject StateObj = new StateObject();

    private string mIp;
    private int mPort;
    private Socket mSocket;
    /// <summary>
    /// Once set, exceptions that the receive thread hits afterwards are expected and are not
    /// reported through SocketError.
    /// </summary>
    private volatile bool isClosed = false;
    private Queue<MessageDate> recvQueue = new Queue<MessageDate>();

    public bool Connected
    {
        get
        {
            return mSocket != null && !isClosed && mSocket.Connected;
        }
    }

    public clientSocket(string ip, int port, int index)
    {
        mIp = ip;
        mPort = port;
        MyIndex = index;
    }

    //同步连接，连上后开接收线程
    public void SockConnect()
    {
        if (Connect())
        {
            Thread thread = new Thread(ReceiveLoop);
            thread.IsBackground = true;
            thread.Start();
        }
    }

    //异步连接：在线程里连接，结果由 ConnectFinish 通知，连上后同一线程接收
    public void SockAsyncConnect()
    {
        Thread thread = new Thread(AsyncConnect);
        thread.IsBackground = true;
        thread.Start();
    }

    void AsyncConnect()
    {
        bool connected = Connect();
        // Raised on the connect thread, before any receiving starts.
        if (ConnectFinish != null)
            ConnectFinish(this, connected);
        if (connected)
            ReceiveLoop();
    }

    bool Connect()
    {
        try
        {
            mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            mSocket.NoDelay = true;
            IAsyncResult result = mSocket.BeginConnect(mIp, mPort, null, null);
            // Waits at most ConnectTimeOut milliseconds; a timeout or an unconnected socket falls
            // through to the close below and returns false.
            if (result.AsyncWaitHandle.WaitOne(ConnectTimeOut) && mSocket.Connected)
            {
                mSocket.EndConnect(result);
                return true;
            }
        }
        catch (Exception e)
        {
            OnError(e.Message);
        }
        // A failed attempt marks the socket closed directly, so Close does nothing for it later
        // and SocketClose isn't raised; callers learn of the failure from the false result or from
        // ConnectFinish.
        isClosed = true;
        mSocket.Close();
        return false;
    }

    void ReceiveLoop()
    {
        byte[] head = new byte[MessageDate.HeadSize];
        try
        {
            while (Receive(head, head.Length))
            {
                MessageDate msg = new MessageDate();
                msg.DecodeHead(head);
                // The body length comes from the decoded head; a disconnect in the middle of a
                // body drops that partial message and ends the loop.
                if (!Receive(msg.MessageValue, msg.MessageSize))
                    break;
                lock (recvQueue)
                {
                    recvQueue.Enqueue(msg);
                }
            }
        }
        catch (Exception e)
        {
            if (!isClosed)
                OnError(e.Message);
        }
        // However the loop ends, the socket is closed and SocketClose is raised once.
        Close();
    }

    //读满 size 字节，连接断开返回 false
    bool Receive(byte[] buffer, int size)
    {
        int read = 0;
        while (read < size)
        {
            int n = mSocket.Receive(buffer, read, size - read, SocketFlags.None);
            // A return of 0 means the peer closed; short reads keep looping until size bytes have
            // arrived.
            if (n <= 0)
                return false;
            read += n;
            StateObj.totalBytesRead += n;
        }
        return true;
    }

    public void SendMessage(MessageDate msg)
    {
        // Sends are dropped without notice while not connected.
        if (!Connected)
            return;
        try
        {
            byte[] date = msg.GetSendDate();
            mSocket.Send(date);
            StateObj.totalBytesWrite += date.Length;
        }
        catch (Exception e)
        {
            OnError(e.Message);
            Close();
        }
    }

    //取一条完整消息，没有返回 null
    public MessageDate pre_Decode()
    {
        lock (recvQueue)
        {
            if (recvQueue.Count > 0)
                return recvQueue.Dequeue();
        }
        return null;
    }

    public void DisConnect()
    {
        Close();
    }

    void Close()
    {
        // The check and set happen under the queue lock, so the receive thread and another caller
        // can't both get past it.
        lock (recvQueue)
        {
            if (isClosed)
                return;
            isClosed = true;
        }
        if (mSocket == null)
            return;
        try
        {
            // Shutdown may throw if the peer is already gone; that exception is ignored so the
            // socket still gets closed and the event raised.
            if (mSocket.Connected)
                mSocket.Shutdown(SocketShutdown.Both);
        }
        catch (Exception)
        {
        }
        mSocket.Close();
        if (SocketClose != null)
            SocketClose(this);
    }

    void OnError(string error)
    {
        if (SocketError != null)
            SocketError(this, error);
    }
}
