/*
 * Records from the default microphone into an AudioSource's clip and turns the recording into
 * compressed WAV bytes. BeginMicrophone must run first so that audio.clip holds the recording.
 * EndMicrophone then reads how far recording got, stops the device and passes those samples
 * through ToWav and Zip.ZipDate.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// 麦克风录音：录到 AudioSource 的 clip 里，结束时转成 wav(16位PCM) 并压缩
/// </summary>
public class RecordSound
{
    //最长录音时间(秒)
    public static int maxTime = 6;
    //采样率
    const int frequency = 8000;

    private AudioSource audio;

    public RecordSound(AudioSource audio)
    {
        this.audio = audio;
    }

    //开始录音，callback 10为成功，0为没有录音设备
    public void BeginMicrophone(BeginRecord_CallBack callback)
    {
        // A null device means the default microphone; recording does not loop and lasts at most
        // maxTime seconds at 8000 Hz.
        audio.clip = Microphone.Start(null, false, maxTime, frequency);
        if (audio.clip == null)
        {
            callback(0);
            return;
        }
        callback(10);
    }

    //结束录音，返回压缩后的wav数据
    public byte[] EndMicrophone()
    {
        // Read before End stops the device; it counts samples per channel, for example 16000 after
        // 2 s.
        int length = Microphone.GetPosition(null);
        Microphone.End(null);
        AudioClip clip = audio.clip;
        float[] samples = new float[length * clip.channels];
        clip.GetData(samples, 0);
        return Zip.ZipDate(ToWav(samples, clip.channels, clip.frequency));
    }

    static byte[] ToWav(float[] samples, int channels, int hz)
    {
        MemoryStream stream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(stream);
        int dataSize = samples.Length * 2;
        writer.Write(new char[] { 'R', 'I', 'F', 'F' });
        // RIFF size is the 36 header bytes after this field plus the data.
        writer.Write(36 + dataSize);
        writer.Write(new char[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
        writer.Write(16);
        writer.Write((short)1);
        writer.Write((short)channels);
        writer.Write(hz);
        // Byte rate: mono at 8000 Hz gives 16000.
        writer.Write(hz * channels * 2);
        writer.Write((short)(channels * 2));
        writer.Write((short)16);
        writer.Write(new char[] { 'd', 'a', 't', 'a' });
        writer.Write(dataSize);
        for (int i = 0; i < samples.Length; i++)
        {
            // Clamped, then scaled: 0.5 becomes 16383.
            writer.Write((short)(Mathf.Clamp(samples[i], -1f, 1f) * short.MaxValue));
        }
        writer.Flush();
        return stream.ToArray();
    }
}
