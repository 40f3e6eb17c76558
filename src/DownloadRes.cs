/*
 * Serialises integers into bytes lowest byte first and formats strings, plus a small holder object
 * for image requests. IP2String builds on Int32ToBytes and prints the four bytes it writes as a
 * dotted address.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// Plain holder for an arbitrary object, a callback, a local path and a num string. Both strings
/// start empty rather than null.
/// </summary>
internal class DownHeadImgArg
{
    public object obj;
    public GetImgCallBack callback;
    public string localPath = string.Empty;
    public string num = string.Empty;
}

public class GameZXMath
{
    /// <summary>
    /// Writes value into data[dataIndex] and data[dataIndex+1], low byte first, so 0x1234 gives
    /// 0x34 then 0x12. Returns false without writing anything when data holds fewer than 2 bytes.
    /// </summary>
    public static bool Ushort16ToBytes(ushort value, byte[] data, int dataIndex)
    {
        int size = 2;
        if (data.Length < size)
            return false;

        for (int i = 0; i < size; i++)
        {
            data[dataIndex++] = (byte)((value >> (i * 8)) & 0xff);
        }
        return true;
    }

    public static bool Ushort16ToBytes(ushort value, byte[] data)
    {
        return Ushort16ToBytes(value, data, 0);
    }

    public static bool Short16ToBytes(short value, byte[] data, int dataIndex)
    {
        int size = 2;
        if (data.Length < size)
            return false;

        for (int i = 0; i < size; i++)
        {
            data[dataIndex++] = (byte)((value >> (i * 8)) & 0xff);
        }
        return true;
    }

    public static bool Short16ToBytes(short value, byte[] data)
    {
        return Short16ToBytes(value, data, 0);
    }

    public static bool Int32ToBytes(int value, byte[] data, int dataIndex)
    {
        int size = 4;
        if (data.Length < size)
            return false;

        for (int i = 0; i < size; i++)
        {

            data[dataIndex++] = (byte)((value >> (i * 8)) & 0xff);
        }
        return true;
    }

    public static bool Int32ToBytes(int value, byte[] data)
    {
        return Int32ToBytes(value, data, 0);
    }

    public static bool LongToBytes(long value, byte[] data, int dataIndex)
    {
        int size = 8;
        if (data.Length < size)
            return false;

        for (int i = 0; i < size; i++)
        {

            data[dataIndex++] = (byte)((value >> (i * 8)) & 0xff);
        }
        return true;
    }

    public static bool LongToBytes(long value, byte[] data)
    {
        return LongToBytes(value, data, 0);
    }

    public static string IP2String(int ip)
    {
        string retstr;
        byte[] ips = new byte[4];

        GameZXMath.Int32ToBytes(ip, ips);
        retstr = ips[0].ToString();

        for (int i = 1; i < ips.Length; i++)
        {
            retstr = retstr + "." + ips[i].ToString();
        }

        return retstr;
    }

    /// <summary>
    /// Left-pads str by prepending fill once per missing character, so FillString("7", 3, "0")
    /// gives "007". When str is already Maxlen long or longer, the loop never runs and str comes
    /// back unchanged.
    /// </summary>
    public static string FillString(string str, int Maxlen, string fill)
    {
        string retstr = string.Empty;
        int len = str.Length;
        for (int i = 0; i < Maxlen - len; i++)
        {
            retstr = retstr + fill;
        }

        retstr = retstr + str;

        return retstr;
    }
}
