/*
 * Keeps one TCP connection for newline-separated JSON messages as a singleton component that
 * survives scene loads. Connect starts an asynchronous connect with a short wait; once connected,
 * a thread-pool loop keeps calling Recv, which raises OnJsonDataArrived for each complete line.
 * Update checks the link on a timer while MessageManage reports a connection, reconnects with a
 * growing interval, and then sends a login string built by GetMyCheckInfo. Closed sends the
 * matching logout string before shutting the socket, and the Get methods map received JSON into
 * LitJson types.
 */
using UnityEngine;  
using System;  
using System.Net;  
using System.Net.Sockets;  
using System.Text;  
using System.IO;
using LitJson;
public class TcpSocket : MonoBehaviour 
{
	private byte[] jsondata = new byte[5120];
	/// <summary>
	/// One decoder is kept across reads, so a multi-byte UTF-8 character split between two reads
	/// decodes whole. It is reset whenever a new socket is created.
	/// </summary>
	private Decoder utf8 = Encoding.UTF8.GetDecoder();
	private string rest = string.Empty;
    public static TcpSocket instance;
    public delegate void JsonHandler(string jsondata);
    public event JsonHandler OnJsonDataArrived;  
	public Socket ts;
	int count;
    /// <summary>
    /// count holds consecutive failed checks. After SettingCount of them, the check interval jumps
    /// to resetTime, which is in seconds because time is compared with summed Time.deltaTime.
    /// </summary>
    private const int SettingCount = 10;
    private const float resetTime = 3600;
    float time = 5f; //五秒检测是否掉线
    float timedate;
    bool isResetTime = false;


    /// <summary>
    /// Returns the cached instance, otherwise any TcpSocket found in the scene, otherwise a new
    /// GameObject carrying one that is kept across scene loads. It uses Unity object calls, so it
    /// belongs on the main thread.
    /// </summary>
    public static TcpSocket GetInstance()  
    {  
        
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(TcpSocket)) as TcpSocket;
                if (instance == null)
                {
                    GameObject go = new GameObject();
                    go.name = "TcpSocket";
                    instance = go.AddComponent(typeof(TcpSocket)) as TcpSocket;
                    DontDestroyOnLoad(go);
                }
            }
            return instance;  
    }  

	/// <summary>
	/// Connects to the first address DNS returns for host. A socket is created only when none
	/// exists, which also clears leftover text and decoder state; an existing socket is reused. The
	/// call blocks for up to 500 ms, and if the connect has not finished by then, Closed drops the
	/// socket.
	/// </summary>
	public void Connect(string host, int port)
	{  
      
		//获取所有映射到指定的DNS名的IP 地址  
		var hostName = Dns.GetHostEntry(host);  
		//获取IP 地址  
		var iPAddress = hostName.AddressList[0];  
		//表示一个网络端点  
		var endpoint = new IPEndPoint(iPAddress, port);  
		//ts为空，则创建一个新的Socket类对象  
		if (ts == null)
		{
			ts = new Socket(endpoint.AddressFamily,SocketType.Stream, ProtocolType.Tcp);  
			rest = string.Empty;
			utf8.Reset();
		}
		//用于连接正在侦听连接请求的主机  
		try  
		{  
			//异步  
			var rt = ts.BeginConnect(endpoint, ConnectedCallBack,ts);  
			//最多等待500毫秒  
			bool success = rt.AsyncWaitHandle.WaitOne(500, true);//当此句反回false   
			if (!success)
			{  
				Closed();  
			}
		}  
		catch (Exception eio)  
		{   
            Debug.Log(eio.ToString());
		}             
	}  
    
    /// <summary>
    /// Reads on a thread-pool thread until Recv returns null (socket closed or failed); nothing when the
    /// connect timed out and the socket was dropped. The callback itself runs on the connecting thread
    /// when the connect completes at once.
    /// </summary>
    void ConnectedCallBack(IAsyncResult rt)  
    {
        if (ts != null && ts.Connected)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(_ => { while (Recv() != null) { } });
        }
	}  
	/// <summary>
	/// On a dead link, it drops the socket, reconnects and sends the login string (ot 0, type 11).
	/// Each failure adds 5 to the interval: 10, 15 and so on. The tenth failure switches the
	/// interval to 3600, and the next failure after that restarts at 5 + 5 = 10.
	/// </summary>
	void Update() 
    {  
        if (!MessageManage.IsConnected)
        {
            return;
        }
        timedate += Time.deltaTime;
        if (timedate >= time)//5秒检测一次
        {
            timedate = 0;//重新计算时间
            if (MessageLogic.ts != null && (ts == null || !ts.Connected)) //检测系统是否断开
            {
                if (isResetTime)
                {
                    isResetTime = false;
                    time = 5;//每五秒检测一次tcp连接
                    count = 0;
                }
                time += 5;//每次断线后下次检测时间增加5秒
                count++;
                if (count >= SettingCount)
                {
                    isResetTime = true;
                    time = resetTime;
                }
                if (ts != null)
                {
                    ts.Close();
                    ts = null;
                }
                MessageLogic.ts.Connect("push.example", 8292);
                int opt = 0;
                opt = 11;
                if (ts != null)
                {
                    MessageLogic.ts.Send(Encoding.UTF8.GetBytes(MessageLogic.ts.GetMyCheckInfo(0, opt)));
                }
            }   
            else
            {
                // A healthy check after failures restores the 5-second interval and clears the
                // failure count.
                if (count > 0)
                {
                    count = 0;
                    isResetTime = false;
                    time = 5;//每五秒检测一次tcp连接
                }
             
            }
        }
    }  

    /// <summary>
    /// Returns the buffer when bytes were read. It returns null when the socket is gone, when the
    /// read returned 0 or when the read threw, and the reading loop stops on null. Example: rest
    /// '{"a":' plus a read of '2}\n{"b":' splits into '{"a":2}' and '{"b":'; the first is raised
    /// and the second is kept. Empty lines are skipped. Bytes that arrive with no subscriber are
    /// neither decoded nor kept.
    /// </summary>
    public byte[] Recv()
    {
        int recv = 0;
		if(ts == null || !ts.Connected)
		{
            return null;
		}
        try
        {
            // A new zeroed buffer for each read; only the bytes read are decoded. The text after the
            // last newline is kept for the next read, so a message cut across two reads arrives whole.
            jsondata = new byte[5120];
            recv = ts.Receive(jsondata, SocketFlags.None);
            if (recv > 0)
            {
                if (OnJsonDataArrived != null)
                {
                    Debug.Log(Encoding.UTF8.GetString(jsondata));
                    char[] chars = new char[recv];
                    string jdata = rest + new string(chars, 0, utf8.GetChars(jsondata, 0, recv, chars, 0));
                    string[] jdatalist = jdata.Split('\n');
                    rest = jdatalist[jdatalist.Length - 1];
                    string tempdata = string.Empty;
                    for (int i = 0; i < jdatalist.Length - 1; i++)
                    {
                        if (!jdatalist[i].Equals(tempdata))
                        {
                            OnJsonDataArrived(jdatalist[i]);
                        }
                    }
                }
            }
            return recv > 0 ? jsondata : null;
        }
        catch (Exception)
        {
            return null;
        }
	}
	//同步发送数据  
	public void Send(byte[] outBuffer)  
	{  
		byte[] buffer = outBuffer;  
		if(ts == null || !ts.Connected)  
		{  
			Closed();  
		}  
		try  
		{  
			IAsyncResult rt=ts.BeginSend(buffer, 0, buffer.Length, SocketFlags.None, SendCallBack,ts);  
			bool success = rt.AsyncWaitHandle.WaitOne(5000, true);  
			if (!success)
			{  
				Closed(); 
			}
		}  
		catch (Exception)  
		{  
			Closed();  
		}    

	}  
	void SendCallBack(IAsyncResult rt)  
	{  
         
	}  
	/// <summary>
	/// While still connected, it sends the logout string (ot 1, type 11) before shutting the socket
	/// down; ts is cleared in every case.
	/// </summary>
	public void Closed() 
    {
		if(ts != null && ts.Connected)
		{
            int opt = 0;
            opt = 11;
            Send(Encoding.UTF8.GetBytes(MessageLogic.ts.GetMyCheckInfo(1, opt))); 
			ts.Shutdown(SocketShutdown.Both);  
			ts.Close();  
		}

        ts = null;
       
    }  
    /// <summary>
    /// ot 0 表示登陆 1 退出 
    /// type 1 安卓 11 ios
    /// </summary>
    /// <param name="ot"></param>
    /// <returns></returns>
	public string GetMyCheckInfo(int ot,int type)
	{
        int uid = Desk.Players[0].Uid;
        int sp = Desk.Players[0].sp;
        int opt = ot;
        string pwd = Desk.Players[0].pwdMd5;
        int mach = type;
        long stime = GameSDK.GetCurrTime();
        string smscheck = MessageDate.JalrevexPwdMd5(uid.ToString() + sp.ToString() + pwd + mach.ToString() + stime.ToString());

        string str = "uid=" + uid.ToString() + "&sp=" + sp.ToString() + "&mach=" + mach.ToString() + "&opt=" + opt.ToString()
          + "&pwd=" + pwd + "&stime=" + stime.ToString() + "&ckey=" + smscheck;
        return str;
	}
	public string GetStatus(string data)
	{
		// Maps the JSON into Status and returns only its status field.
		Status s=JsonMapper.ToObject<Status>(data);
		return s.status;
	}
	public PushInfo GetPushInfo(string data)
	{
		PushInfo info=JsonMapper.ToObject<PushInfo>(data);
        Debug.Log(info.ToString());
        Debug.Log(info.data.ToString());
        Debug.Log(info.data.extra.ToString());
		return info;
	}
    public ChatInfo GetChatInfo(string data)
    {
        ChatInfo info = JsonMapper.ToObject<ChatInfo>(data);
        // Splits data.sms on any character of the separator literal, dropping empty pieces, and
        // assigns the first nine pieces in order to nick, head, level, stime, msg, suid, coin,
        // charm and keep.
        string[] s = info.data.sms.Split("υσξ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        info.data.jesonChatSMS.nick = s[0];
        info.data.jesonChatSMS.head = s[1];
        info.data.jesonChatSMS.level = s[2];
        info.data.jesonChatSMS.stime = s[3];
        info.data.jesonChatSMS.msg = s[4];
        info.data.jesonChatSMS.suid = s[5];
        info.data.jesonChatSMS.coin = s[6];
        info.data.jesonChatSMS.charm = s[7];
        info.data.jesonChatSMS.keep = s[8];
        Debug.Log(s);
        Debug.Log(info.ToString());
        Debug.Log(info.data.ToString());
        return info;
    }
}
/// <summary>
/// Receives the status and info fields of a JSON reply through LitJson's mapper.
/// </summary>
public class Status
{
	public string status { get; set; }  
	public string info { get; set; }  
}
public class PushInfo
{
	public string status { get; set; }  
	public string info { get; set; } 
	public Data data=new Data();
}
public class Data
{
	public string content{ get; set; }
    public Extra extra = new Extra();
    public MailInfo mail = new MailInfo();//邮件
}
