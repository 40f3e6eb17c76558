// Part of the game server stand-in: the push server (127.0.0.1, where the hosts entries of the names the
// client connects to point; port --push-port, 8292). A client sends its check line
// "uid=&sp=&mach=&opt=&pwd=&stime=&ckey=" (opt 0 login, 1 logout); the server writes newline-ended JSON
// lines: status "3" at login, "9" a private message (FriendMessages), "7" a mail.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

class PushServer
{
    static readonly Regex CheckLine = new Regex(@"uid=(\d+)&sp=(\d+)&mach=(\d+)&opt=(\d+)&pwd=(\w*)&stime=(\d+)&ckey=([0-9a-f]{32})");
    readonly Hall hall;
    readonly Dictionary<int, Socket> online = new Dictionary<int, Socket>();   // uid -> its push connection
    public readonly FriendMessages Messages = new FriendMessages();

    public PushServer(Hall hall)
    {
        this.hall = hall;
    }

    public void Start(int port)
    {
        // The port is the one the client's code names: while another stand-in holds it, this one waits.
        Thread thread = new Thread(() =>
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            while (!TryStart(listener))
                Thread.Sleep(200);
            Console.WriteLine("push server on 127.0.0.1:" + port);
            while (true)
            {
                Socket socket = listener.AcceptSocket();
                Thread reader = new Thread(() => Run(socket));
                reader.IsBackground = true;
                reader.Start();
            }
        });
        thread.IsBackground = true;
        thread.Start();
    }

    static bool TryStart(TcpListener listener)
    {
        try
        {
            listener.Start();
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    void Run(Socket socket)
    {
        byte[] buffer = new byte[4096];
        try
        {
            int n;
            while ((n = socket.Receive(buffer)) > 0)
            {
                lock (hall.Lock)
                {
                    foreach (Match m in CheckLine.Matches(Encoding.UTF8.GetString(buffer, 0, n)))
                        Check(socket, m);
                }
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("[push] connection error: " + e.Message);
        }
        lock (hall.Lock)
        {
            foreach (int uid in online.Where(p => p.Value == socket).Select(p => p.Key).ToList())
                online.Remove(uid);
        }
        socket.Close();
    }

    // ckey = md5(uid + sp + pwd + mach + stime), pwd the account's password hash.
    void Check(Socket socket, Match m)
    {
        int uid = int.Parse(m.Groups[1].Value);
        Account account = hall.Accounts.Values.FirstOrDefault(a => a.Uid == uid);
        string ckey = MessageDate.JalrevexPwdMd5(m.Groups[1].Value + m.Groups[2].Value + m.Groups[5].Value + m.Groups[3].Value + m.Groups[6].Value);
        if (account == null || account.PwdMd5 != m.Groups[5].Value.ToLower() || ckey != m.Groups[7].Value)
        {
            Console.WriteLine("[push] <- check refused");
            return;
        }
        if (m.Groups[4].Value == "1")
        {
            if (online.TryGetValue(uid, out Socket s) && s == socket)
                online.Remove(uid);
            Console.WriteLine("[push] <- logout " + uid);
            return;
        }
        online[uid] = socket;
        Console.WriteLine("[push] <- login " + uid);
        List<FriendMessages.Message> unread = Messages.To(uid).Where(x => !x.Read).ToList();
        Send(uid, JsonText.Object("status", "3", "info", unread.Count.ToString()));
        foreach (FriendMessages.Message x in unread)
            SendChat(x);
    }

    // A private message to its receiver, when online.
    public void SendChat(FriendMessages.Message x)
    {
        Send(x.To, "{\"status\":\"9\",\"info\":\"\",\"data\":" + JsonText.Object("sms", x.Sms, "read", x.Read ? "1" : "0", "fuid", x.From.ToString(), "stime", x.Stime.ToString()) + "}");
    }

    // A mail (a gift or a friend request in the receiver's mailbox): its autoid, state "0" unread.
    public void SendMail(int uid, string autoid, string content)
    {
        Send(uid, "{\"status\":\"7\",\"info\":\"\",\"data\":{\"content\":" + JsonText.Text(content) + ",\"extra\":{},\"mail\":" + JsonText.Object("autoid", autoid, "state", "0") + "}}");
    }

    void Send(int uid, string line)
    {
        Socket socket;
        if (!online.TryGetValue(uid, out socket))
            return;
        try
        {
            socket.Send(Encoding.UTF8.GetBytes(line + "\n"));
            Console.WriteLine("[push] -> " + uid + " " + line.Substring(0, line.IndexOf(',')));
        }
        catch (Exception e)
        {
            Console.WriteLine("[push] send failed: " + e.Message);
        }
    }
}
