/*
 * Owns three audio sources created in Awake: looping background music, one-shot effects and voice
 * chat. Every setting change calls UpdateVolume, which derives all three sources' mute and volume
 * from the enable flags, the volumes, the background scale and the recording flag. Effects and
 * tile-operation voices load clips from Sound/ by name. Chat voice decodes raw 16-bit PCM WAV
 * bytes into a new clip. Recording mutes every source until SoundOtherEnd clears the flag after a
 * delay.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 声音管理：背景音乐、音效、玩家语音
/// 声音资源在 Resources/Sound/ 下
/// </summary>
public class SoundHelper : MonoBehaviour
{
    static SoundHelper self = null;
    public static SoundHelper Self { get { return self; } }

    AudioSource backSource;   //背景音乐
    AudioSource otherSource;  //音效
    AudioSource voiceSource;  //聊天语音

    bool backEnable = true;
    bool otherEnable = true;
    float valBack = 0.5f;
    float valOther = 0.5f;
    float backScale = 1f;     //背景音乐在大厅/游戏中的音量比例
    int backIndex = 1;        //背景音乐编号
    bool recording = false;   //录音时其他声音静音

    void Awake()
    {
        if (self == null)
            self = this;
        backSource = gameObject.AddComponent<AudioSource>();
        backSource.loop = true;
        otherSource = gameObject.AddComponent<AudioSource>();
        voiceSource = gameObject.AddComponent<AudioSource>();
        // Applies the default settings to the new sources before any Init call.
        UpdateVolume();
    }

    public bool BackSoundEnable
    {
        get { return backEnable; }
        set { backEnable = value; UpdateVolume(); }
    }

    public bool OtherSoundEnable
    {
        get { return otherEnable; }
        set { otherEnable = value; UpdateVolume(); }
    }

    //背景音乐音量 0-1
    public float SoundValBack
    {
        get { return valBack; }
        set { valBack = value; UpdateVolume(); }
    }

    //音效音量 0-1
    public float SoundValOther
    {
        get { return valOther; }
        set { valOther = value; UpdateVolume(); }
    }

    //按用户设置初始化
    public void Init(GameSet set)
    {
        // A mute value of 0 means on; volumes arrive as 0-100, so 50 becomes 0.5.
        backEnable = set.MusicMute == 0;
        otherEnable = set.SountMute == 0;
        valBack = set.MusicVoice / 100f;
        valOther = set.SoundVoice / 100f;
        UpdateVolume();
    }

    public void PlayBackSound()
    {
        backSource.clip = LoadClip("back" + backIndex);
        backSource.Play();
    }

    //scale 背景音乐音量比例，index 背景音乐编号
    public void SetBackSound(float scale, int index)
    {
        backScale = scale;
        // Only a different index restarts the music; with the same index the current track keeps
        // playing, and the scale applies either way.
        if (index != backIndex)
        {
            backIndex = index;
            PlayBackSound();
        }
        UpdateVolume();
    }

    public void PlaySound(string name)
    {
        // Skipped entirely while disabled or recording, rather than played muted.
        if (!otherEnable || recording)
            return;
        AudioClip clip = LoadClip(name);
        if (clip != null)
            otherSource.PlayOneShot(clip);
    }

    //播放语音数据(wav 16位PCM)
    public void PlaySound(byte[] wav, bool loop)
    {
        // Offsets follow the 44-byte header that RecordSound.ToWav writes: channels at 22, rate at
        // 24 and samples from 44. A 1044-byte mono file gives 500 samples.
        int channels = BitConverter.ToInt16(wav, 22);
        int hz = BitConverter.ToInt32(wav, 24);
        float[] samples = new float[(wav.Length - 44) / 2];
        for (int i = 0; i < samples.Length; i++)
        {
            // Dividing by 32768 maps each sample into the range -1 to just under 1.
            samples[i] = BitConverter.ToInt16(wav, 44 + i * 2) / 32768f;
        }
        // The clip length is counted per channel.
        AudioClip clip = AudioClip.Create("chat", samples.Length / channels, channels, hz, false);
        clip.SetData(samples, 0);
        voiceSource.clip = clip;
        voiceSource.loop = loop;
        voiceSource.Play();
    }

    //玩家操作的语音：1_声音编号_操作，出牌时读牌名
    public void PlayOper(byte playerIndex, PaiOper oper, byte pai)
    {
        string name = null;
        switch (oper)
        {
            case PaiOper.OPER_CHUPAI:
                // A discard announces the tile value, so tile 23 plays 1_<SoundID>_23.
                name = pai.ToString();
                break;
            case PaiOper.OPER_CHI_L:
            case PaiOper.OPER_CHI_M:
            case PaiOper.OPER_CHI_R:
                name = "chi";
                break;
            case PaiOper.OPER_PENG:
                name = "peng";
                break;
            case PaiOper.OPER_MGANG:
            case PaiOper.OPER_BGANG:
            case PaiOper.OPER_AGANG:
            case PaiOper.OPER_PIZI:
            case PaiOper.OPER_LAIZIG:
                name = "gang";
                break;
            case PaiOper.OPER_TING:
                name = "ting";
                break;
            case PaiOper.OPER_HU:
                name = "hu";
                break;
        }
        // Operations without a case, such as pass, play nothing.
        if (name != null)
            PlaySound("1_" + Desk.Players[playerIndex].SoundID + "_" + name);
    }

    //开始录音：其他声音静音
    public void SoundOtherBegin()
    {
        recording = true;
        UpdateVolume();
    }

    //结束录音：delay 秒后恢复声音
    public void SoundOtherEnd(float delay)
    {
        StartCoroutine(soundOtherEnd(delay));
    }

    IEnumerator soundOtherEnd(float delay)
    {
        yield return new WaitForSeconds(delay);
        recording = false;
        UpdateVolume();
    }

    void UpdateVolume()
    {
        backSource.mute = !backEnable || recording;
        // Background volume is valBack times backScale, so 0.5 × 0.6 gives 0.3.
        backSource.volume = valBack * backScale;
        otherSource.mute = !otherEnable || recording;
        otherSource.volume = valOther;
        // Voice follows the effects flag and volume.
        voiceSource.mute = !otherEnable || recording;
        voiceSource.volume = valOther;
    }

    AudioClip LoadClip(string name)
    {
        return Resources.Load<AudioClip>("Sound/" + name);
    }
}
