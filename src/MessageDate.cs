/*
 * Builds and parses one network message made of a 14-byte header and a body buffer. To send,
 * InitMessageHead sets the header and allocates a maxsize body, each WriteDate appends and
 * advances MessageSize, and GetSendDate joins header and body. To receive, DecodeHead fills the
 * header and allocates a body of the stated length; the caller fills MessageValue, then the Read
 * methods take fields in order and advance ReadIndex.
 */
using System;
using System.Text;
using System.Security.Cryptography;

//通讯消息：包头 + 包体
//包头 14 字节：主命令(2) 子命令(2) 包体长度(2) 用户ID(4) Token(4)
//所有数值同 GameZXMath，低位在前
public class MessageDate
{
    /// <summary>
    /// 2 + 2 + 2 + 4 + 4 bytes.
    /// </summary>
    public const int HeadSize = 14;

    public ushort MessageCmd;       //主命令
    public ushort MessageSCmd;      //子命令
    /// <summary>
    /// Doubles as the write cursor; as a ushort it can describe at most 65535 body bytes.
    /// </summary>
    public ushort MessageSize;      //包体长度，WriteDate 从这里接着写
    public int MessageUid;          //用户ID
    public int MessageToken;        //认证Token
    public byte[] MessageValue;     //包体

    /// <summary>
    /// Separate from MessageSize; reading past the end of MessageValue throws from the array
    /// access.
    /// </summary>
    private int ReadIndex = 0;      //读取位置

    //构造消息包头，maxsize 为包体缓冲区大小
    public void InitMessageHead(ushort cmd, ushort scmd, int maxsize, int uid, int token)
    {
        MessageCmd = cmd;
        MessageSCmd = scmd;
        MessageUid = uid;
        MessageToken = token;
        // Fixed size: writes beyond maxsize throw instead of growing the buffer.
        MessageValue = new byte[maxsize];
        MessageSize = 0;
        ReadIndex = 0;
    }

    //解析收到的包头，按包体长度分配包体
    public void DecodeHead(byte[] head)
    {
        MessageCmd = BitConverter.ToUInt16(head, 0);
        MessageSCmd = BitConverter.ToUInt16(head, 2);
        MessageSize = BitConverter.ToUInt16(head, 4);
        MessageUid = BitConverter.ToInt32(head, 6);
        MessageToken = BitConverter.ToInt32(head, 10);
        // The body is only allocated here; the caller must copy the received bytes into it before
        // reading.
        MessageValue = new byte[MessageSize];
        ReadIndex = 0;
    }

    //发送用的数据：包头 + 包体
    public byte[] GetSendDate()
    {
        byte[] date = new byte[HeadSize + MessageSize];
        PutValue(date, 0, MessageCmd, 2);
        PutValue(date, 2, MessageSCmd, 2);
        PutValue(date, 4, MessageSize, 2);
        PutValue(date, 6, MessageUid, 4);
        PutValue(date, 10, MessageToken, 4);
        // Only the written MessageSize bytes are sent, not the whole maxsize buffer.
        Array.Copy(MessageValue, 0, date, HeadSize, MessageSize);
        return date;
    }

    static void PutValue(byte[] date, int index, long value, int size)
    {
        for (int i = 0; i < size; i++)
        {
            // Lowest byte first: value 0x1234 with size 2 gives 0x34 then 0x12, and negative
            // values keep their two's-complement low bytes.
            date[index++] = (byte)((value >> (i * 8)) & 0xff);
        }
    }

    #region 写
    public void WriteDate(byte value)
    {
        MessageValue[MessageSize] = value;
        MessageSize++;
    }
    public void WriteDate(short value)
    {
        PutValue(MessageValue, MessageSize, value, 2);
        MessageSize += 2;
    }
    public void WriteDate(int value)
    {
        PutValue(MessageValue, MessageSize, value, 4);
        MessageSize += 4;
    }
    public void WriteDate(long value)
    {
        PutValue(MessageValue, MessageSize, value, 8);
        MessageSize += 8;
    }
    public void WriteDate(byte[] value)
    {
        Array.Copy(value, 0, MessageValue, MessageSize, value.Length);
        MessageSize = (ushort)(MessageSize + value.Length);
    }
    //定长字符串，UTF8，不足补0
    public void WriteDate(string value, int len)
    {
        byte[] date = Encoding.UTF8.GetBytes(value);
        // Longer strings are cut at len bytes, which can split a character; the slot always
        // advances by len. For example, "ab" with len 4 writes 61 62 and leaves the fresh zero
        // bytes.
        Array.Copy(date, 0, MessageValue, MessageSize, Math.Min(date.Length, len));
        MessageSize = (ushort)(MessageSize + len);
    }
    #endregion

    #region 读
    public byte ReadByte()
    {
        return MessageValue[ReadIndex++];
    }
    public short ReadInt16()
    {
        short value = BitConverter.ToInt16(MessageValue, ReadIndex);
        ReadIndex += 2;
        return value;
    }
    public int ReadInt32()
    {
        int value = BitConverter.ToInt32(MessageValue, ReadIndex);
        ReadIndex += 4;
        return value;
    }
    public long ReadInt64()
    {
        long value = BitConverter.ToInt64(MessageValue, ReadIndex);
        ReadIndex += 8;
        return value;
    }
    public ulong ReadUInt64()
    {
        ulong value = BitConverter.ToUInt64(MessageValue, ReadIndex);
        ReadIndex += 8;
        return value;
    }
    //定长字符串，读 len 字节，到第一个0为止
    public string ReadUTf8String(int len)
    {
        // Decodes all len bytes and then cuts at the first NUL, so "ab\0\0" gives "ab".
        string str = Encoding.UTF8.GetString(MessageValue, ReadIndex, len);
        ReadIndex += len;
        int end = str.IndexOf('\0');
        if (end >= 0)
            str = str.Substring(0, end);
        return str;
    }
    //以0结尾的字符串（没有0则到包体结束）
    public string ReadString(Encoding encoding)
    {
        int end = ReadIndex;
        while (end < MessageSize && MessageValue[end] != 0)
            end++;
        string str = encoding.GetString(MessageValue, ReadIndex, end - ReadIndex);
        // Skips the terminator when one is found: a body of "hi\0x" read from 0 returns "hi" and
        // leaves ReadIndex at 3.
        ReadIndex = end < MessageSize ? end + 1 : end;
        return str;
    }
    //读满 date
    public void ReadDate(ref byte[] date)
    {
        // The caller sizes date, and its whole length is read.
        Array.Copy(MessageValue, ReadIndex, date, 0, date.Length);
        ReadIndex += date.Length;
    }
    #endregion

    //密码MD5：UTF8 字节的 MD5，32位小写十六进制
    public static string JalrevexPwdMd5(string pwd)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(pwd));
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            // x2 gives two lowercase hex digits per byte, so the 16 hash bytes become 32
            // characters.
            sb.Append(hash[i].ToString("x2"));
        }
        return sb.ToString();
    }

    //注册/资料接口用的MD5，与 JalrevexPwdMd5 相同（注册存的密码要与登录发的一致）
    public static string LaiyouxiPwdMd5(string pwd)
    {
        return JalrevexPwdMd5(pwd);
    }
}
