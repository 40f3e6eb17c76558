/*
 * Settings panel for background-music and sound-effect volume. Show copies the stored volumes and
 * mute flags from GameConfig.GameSetConfig into the sliders and toggles. The slider and icon
 * handlers write each change back into that config and apply it at once through SoundHelper and
 * NGUITools. In the code shown, the config is written to storage only in btnCloseOnClick.
 */
using UnityEngine;

public class UIFrmSetingSoundMute : UIFrmBase
{
    [SerializeField]
    private GameObject Set;
    [SerializeField]
    private UISlider MusicSlider;
    [SerializeField]
    private UIToggle MusicMuteIco;
    [SerializeField]
    private UISlider SoundSlider;
    [SerializeField]
    private UIToggle SoundMuteIco;

    public override void Show()
    {
        base.Show();

        // Music
        MusicSlider.value = GameConfig.GameSetConfig.MusicVoice / 100.0f;
        // The sliders take the stored volume divided by 100, so a stored 75 gives 0.75. A mute
        // flag of 1 turns its toggle on; any other value leaves it off.
        MusicMuteIco.value = (GameConfig.GameSetConfig.MusicMute == 1);

        // Sound
        SoundSlider.value = GameConfig.GameSetConfig.SoundVoice / 100.0f;
        SoundMuteIco.value = (GameConfig.GameSetConfig.SountMute == 1);

        Set.SetActive(true);
    }

    // 背景音乐声音设置
    public void MusicSliderChange()
    {
        // Any slider movement turns background music back on before the new level is stored and
        // applied.
        SoundHelper.Self.BackSoundEnable = true; 
        GameConfig.GameSetConfig.SetMusicVoice(MusicSlider.value);
        SoundHelper.Self.SoundValBack = MusicSlider.value;
    }

    //设置 -> 背景音乐开关 背景音乐开关图标
    public void MusicMuteIcoOnClick()
    {
        velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0], null, "SYSSet click_Music");
        // The icon click clears the mute flag rather than flipping it, so this path always ends
        // unmuted.
        GameConfig.GameSetConfig.MusicMute = 0;
        SoundHelper.Self.BackSoundEnable = true; 
    }

    //设置 -> 背景音乐声音图标 100%
    public void MusicMuteIcoOnClick1()
    {
        GameConfig.GameSetConfig.MusicMute = 0;
        SoundHelper.Self.BackSoundEnable = true;
        // Only the slider is moved here; this method does not write MusicVoice itself.
        MusicSlider.value = 1.0f;
    }

    //设置 -> 背景音乐声音图标 0%
    public void MusicMuteIcoOnClick2()
    {
        GameConfig.GameSetConfig.MusicMute = 0;
        SoundHelper.Self.BackSoundEnable = true;
        MusicSlider.value = 0.01f;
    }

    // 游戏音效声音设置
    public void SoundSliderChange()
    {
        SoundHelper.Self.OtherSoundEnable = true; 
        GameConfig.GameSetConfig.SetSoundVoice(SoundSlider.value);
        SoundHelper.Self.SoundValOther = SoundSlider.value;

        // This branch runs after SetSoundVoice, so it reads whatever SoundVoice that call stored.
        // Unmuted, a stored 40 gives 0.4; muted, a near-silent 0.01 is used.
        if (GameConfig.GameSetConfig.SountMute == 0)
        {
            NGUITools.soundVolume = GameConfig.GameSetConfig.SoundVoice / 100f;
        }
        else
        {
            NGUITools.soundVolume = 0.01f;
        }
         
    }

    //设置 -> 游戏音效开关 游戏音效开关图标
    public void SoundMuteIcoOnClick()
    {
        velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0], null, "SYSSet click_Sound");
        GameConfig.GameSetConfig.SountMute = 0;
        // SountMute was set to 0 just above, so effects are enabled and the branch below always
        // takes the unmuted path.
        SoundHelper.Self.OtherSoundEnable = (GameConfig.GameSetConfig.SountMute == 0);

        if (GameConfig.GameSetConfig.SountMute == 0)
        {
            NGUITools.soundVolume = GameConfig.GameSetConfig.SoundVoice / 100f;
        }
        else
        {
            NGUITools.soundVolume = 0.01f;
        }
    }

    //设置 -> 游戏音效声音图标 100%
    public void SoundMunteIcoOnClik1()
    {
        GameConfig.GameSetConfig.SountMute = 0;
        SoundHelper.Self.OtherSoundEnable = true;
        NGUITools.soundVolume =1.0f;
        SoundSlider.value = 1.0f;
    }

    //设置 -> 游戏音效声音图标 0%
    public void SoundMunteIcoOnClik2()
    {
        GameConfig.GameSetConfig.SountMute = 0;
        SoundHelper.Self.OtherSoundEnable = true;
        // Both NGUI's volume and the slider are set to exactly 0 here, while the music counterpart
        // uses 0.01.
        NGUITools.soundVolume =0.0f;
        SoundSlider.value = 0.0f;
    }

    //关闭
    public void btnCloseOnClick()
    {
        Hide();

        // The panel is hidden first, then the whole config is saved, including the changes made by
        // the handlers above.
        ConfigManage.SaveGameSet(GameConfig.GameSetConfig);
    }
}
