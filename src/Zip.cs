/*
 * Packs and unpacks byte arrays with LZMA. The compressed body is prefixed with the 5 encoder
 * property bytes and the 8-byte original length, so UnZipDate can set up the decoder and knows how
 * many bytes to produce.
 */
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

/// <summary>
/// LZMA 压缩/解压（语音数据），格式：5字节属性 + 8字节原长度(小端) + 压缩数据
/// </summary>
public class Zip
{
    //压缩
    public static byte[] ZipDate(byte[] data)
    {
        MemoryStream body = new MemoryStream();
        LzmaStream lzma = new LzmaStream(new LzmaEncoderProperties(), false, body);
        lzma.Write(data, 0, data.Length);
        // Disposing flushes the encoder, so body holds the complete compressed data only after
        // this call.
        lzma.Dispose();

        MemoryStream output = new MemoryStream();
        output.Write(lzma.Properties, 0, 5);
        output.Write(BitConverter.GetBytes((long)data.Length), 0, 8);
        byte[] packed = body.ToArray();
        output.Write(packed, 0, packed.Length);
        return output.ToArray();
    }

    //解压
    public static byte[] UnZipDate(byte[] data)
    {
        MemoryStream input = new MemoryStream(data);
        byte[] properties = new byte[5];
        input.Read(properties, 0, 5);
        byte[] size = new byte[8];
        input.Read(size, 0, 8);
        long outSize = BitConverter.ToInt64(size, 0);

        Decoder coder = new Decoder();
        coder.SetDecoderProperties(properties);
        MemoryStream output = new MemoryStream();
        // Decodes every byte left after the 13-byte header and stops once outSize bytes of output
        // are written.
        coder.Code(input, output, input.Length - input.Position, outSize, null);
        return output.ToArray();
    }
}
