// Stand-in for the game's servers: a TCP listener that cuts each connection's stream into
// messages by the head's size (MessageDate) and hands each one to the handler of its (cmd, sub).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

class MessageServer
{
    public readonly Dictionary<(int, int), Action<Session, MessageDate>> Handlers = new Dictionary<(int, int), Action<Session, MessageDate>>();
    public event Action<Session> SessionOpened;
    public event Action<Session> SessionClosed;

    readonly Hall hall;
    readonly string name;
    TcpListener listener;

    public MessageServer(Hall hall, string name)
    {
        this.hall = hall;
        this.name = name;
    }

    public void Start(int port)
    {
        listener = new TcpListener(IPAddress.Parse(Settings.Host), port);
        listener.Start();
        Thread thread = new Thread(Accept);
        thread.IsBackground = true;
        thread.Start();
        Console.WriteLine(name + " server on " + Settings.Host + ":" + port);
    }

    void Accept()
    {
        while (true)
        {
            Socket socket = listener.AcceptSocket();
            socket.NoDelay = true;
            Thread thread = new Thread(() => Run(new Session(socket, name)));
            thread.IsBackground = true;
            thread.Start();
        }
    }

    void Run(Session session)
    {
        lock (hall.Lock)
        {
            if (SessionOpened != null)
                SessionOpened(session);
        }
        byte[] head = new byte[MessageDate.HeadSize];
        try
        {
            while (Receive(session.Socket, head, head.Length))
            {
                MessageDate msg = new MessageDate();
                msg.DecodeHead(head);
                if (!Receive(session.Socket, msg.MessageValue, msg.MessageSize))
                    break;
                Action<Session, MessageDate> handler;
                lock (hall.Lock)
                {
                    if (Handlers.TryGetValue((msg.MessageCmd, msg.MessageSCmd), out handler))
                    {
                        Console.WriteLine("[" + name + "] <- " + msg.MessageCmd + "_" + msg.MessageSCmd);
                        handler(session, msg);
                    }
                    else
                    {
                        Console.WriteLine("[" + name + "] <- " + msg.MessageCmd + "_" + msg.MessageSCmd + " (no handler)");
                    }
                }
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("[" + name + "] connection error: " + e.Message);
        }
        session.Close();
        lock (hall.Lock)
        {
            if (SessionClosed != null)
                SessionClosed(session);
        }
    }

    static bool Receive(Socket socket, byte[] buffer, int size)
    {
        int read = 0;
        while (read < size)
        {
            int n = socket.Receive(buffer, read, size - read, SocketFlags.None);
            if (n <= 0)
                return false;
            read += n;
        }
        return true;
    }

    // Text the client reads with MessageDate.ReadString: UTF-8 up to a 0.
    public static void WriteText(MessageDate msg, string text)
    {
        msg.WriteDate(System.Text.Encoding.UTF8.GetBytes(text));
        msg.WriteDate((byte)0);
    }
}
