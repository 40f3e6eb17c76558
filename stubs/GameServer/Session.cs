// Stand-in for the game's servers: one client connection to the login or the game server.
using System;
using System.Net;
using System.Net.Sockets;

class Session
{
    public readonly Socket Socket;
    public readonly string Name;        // "login" / "game", for the log
    public Account Account;             // logged in over this connection
    public Account KickAccount;         // 1_1 answered "online elsewhere": a 1_2 kicks that one out
    public int RoomIndex;               // room the player is in (0 = hall)
    readonly object sendLock = new object();

    public Session(Socket socket, string name)
    {
        Socket = socket;
        Name = name;
    }

    public int RemoteIP
    {
        get { return BitConverter.ToInt32(((IPEndPoint)Socket.RemoteEndPoint).Address.MapToIPv4().GetAddressBytes(), 0); }
    }

    // A reply or push: head with the player's uid, body written by the caller.
    public MessageDate NewMessage(ushort cmd, ushort scmd)
    {
        MessageDate msg = new MessageDate();
        msg.InitMessageHead(cmd, scmd, 8192, Account != null ? Account.Uid : 0, 0);
        return msg;
    }

    public void Send(MessageDate msg)
    {
        try
        {
            lock (sendLock)
            {
                Socket.Send(msg.GetSendDate());
            }
            Console.WriteLine("[" + Name + "] -> " + msg.MessageCmd + "_" + msg.MessageSCmd + " (" + msg.MessageSize + " bytes)");
        }
        catch (Exception e)
        {
            Console.WriteLine("[" + Name + "] send failed: " + e.Message);
        }
    }

    public void Close()
    {
        try
        {
            Socket.Shutdown(SocketShutdown.Both);
        }
        catch (Exception)
        {
        }
        Socket.Close();
    }
}
