/*
 * Settings panel with two pages, Set and Help. Show copies the stored music and sound levels
 * (0-100) into the sliders as 0-1 and the mute flags into the toggles. It also starts a request
 * for the player's bound phone number, and ShouWait writes the reply into ShouJH. Slider and
 * button handlers write straight into GameConfig.GameSetConfig, SoundHelper and
 * NGUITools.soundVolume. ConfigManage.SaveGameSet stores the settings when the panel closes
 * through Sm_click_Jixu or btnCloseOnClick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class UIFrmSeting : UIFrmBase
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
    [SerializeField]
    private GameObject Help;
    [SerializeField]
    private UILabel lbContent;
    [SerializeField]
    private UIToggle[] ToggleType;         // 游戏规则的选择
    [SerializeField]
    private UIPanel PanelContent;          // 游戏规则的panel
    [SerializeField]
    private UILabel ZhangH;               // 给账户名进行赋值（玩家的uid）
    [SerializeField]
    private UILabel ShouJH;               // 手机号码，为空显示绑定手机

    /// <summary>
    /// 设置界面显示
    /// </summary>
    public override void Show()
    {
        base.Show();
        // A stored MusicVoice of 80 puts the slider at 0.8.
        MusicSlider.value = GameConfig.GameSetConfig.MusicVoice / 100.0f;
        MusicMuteIco.value = (GameConfig.GameSetConfig.MusicMute == 1) ? true : false;
        SoundSlider.value = GameConfig.GameSetConfig.SoundVoice / 100.0f;
        SoundMuteIco.value = (GameConfig.GameSetConfig.SountMute == 1) ? true : false;
        // The panel always opens on the Set page, even if Help was showing when it was last
        // hidden.
        Set.SetActive(true);
        Help.SetActive(false);
        ZhangH.text = Desk.Players[0].Userid;
        StartCoroutine(ShouJiBD());
    }
    /// <summary>
    /// 手机绑定
    /// </summary>
    /// <returns></returns>
    public IEnumerator ShouJiBD()
    {
        //获取自身用户对象
        Player p = Desk.Players[0];
        WWWForm form = new WWWForm();
        // The player's uid and pwdmd5 fields are posted, and the reply goes to ShouWait.
        form.AddField("uid", Desk.Players[0].m_Uid);
        form.AddField("pwdmd5", Desk.Players[0].pwdMd5);
       
        StartCoroutine(GameWWW.VelnetraWWW(GameConfig.URL_getTelphone, form, 20, 3.0f, 0, ShouWait, null));

       


        yield return 1;
    }

    public void ShouWait(int result, float btime, float etime, float delaytime, WWW www, object arg)
    {
        // A zero result with non-empty text and no error is parsed, and any non-zero result shows
        // the unbound text. A zero result with empty text or an error, or a status other than "0",
        // leaves ShouJH unchanged.
        if (result == 0)
        {
            if (www.text != string.Empty && www.error == null)
            {
                try
                {
                    GetTelphoneJson ste = JsonMapper.ToObject<GetTelphoneJson>(www.text.Trim());
                    
                    if (ste.status == "0")
                    {
                        // is_tel "1" shows the number, and any other value shows the unbound text.
                        if (ste.data.is_tel == "1")
                        {
                            ShouJH.text = ste.data.telphone;
                        }
                        else
                        {
                            ShouJH.text = ConstString.Constring.Newunbounded;
                        }
                    }
                }
                catch (System.Exception)
                {
                    // Malformed JSON, or a status-0 reply whose data is null, throws and lands
                    // here with the unbound text.
                    ShouJH.text = ConstString.Constring.Newunbounded;
                }
            }
        }
        else
        {
            ShouJH.text = ConstString.Constring.Newunbounded;
        }
    }

    /// <summary>
    /// 点击切换手机
    /// </summary>
    public void Sm_click_Genghsj()
    {
        UIManage.Self.GetFrm<UIFrmPhoneBinding>().Show();
    }

    /// <summary>
    /// 点击切换账号
    /// </summary>
    public void Sm_click_Qiehzh()
    {
       
        // The click only works while uiGameMain is inactive; otherwise it does nothing.
        if (!UIManage.Self.GetFrm<uiGameMain>().gameObject.activeSelf)
        {
            // ThirdAcccount 0 goes to UIFrmLogin, and any other value hands off through
            // sm_Android_Events(2).
            if (GameConfig.ThirdAcccount == 0)
            {
                UIManage.Self.GetFrm<UIFrmLogin>().Show();
                Hide();
            }
            else
            {
                UIManage.Self.sm_Android_Events(2);
                Hide();
            }
        }
    }
    /// <summary>
    /// 点击退出游戏
    /// </summary>
    public void Sm_click_exit()
    {
        if (!UIManage.Self.GetFrm<uiGameMain>().gameObject.activeSelf)
        {
            GameSDK.ExitApp();
            velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0], null, "CloseApp");
        }
    }
    /// <summary>
    /// 点击继续游戏
    /// </summary>
    public void Sm_click_Jixu()
    {
        // Slider and mute changes made on this panel are saved here, after hiding.
        Hide();
        ConfigManage.SaveGameSet(GameConfig.GameSetConfig);
    }

	/// <summary>
	/// 拖动音乐滑块时
	/// </summary>
	public void MusicSliderChange()
    {
        SoundHelper.Self.BackSoundEnable = true;
        // The slider's 0-1 value goes to SetMusicVoice and also becomes the live background level
        // in SoundHelper.
        GameConfig.GameSetConfig.SetMusicVoice(MusicSlider.value);
        SoundHelper.Self.SoundValBack = MusicSlider.value;
    }

	/// <summary>
	/// 点击音乐静音按钮时
	/// </summary>
	public void MusicMuteIcoOnClick()
    {
        velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0], null, "SYSSet click_Music");
        // MusicMute is set to 0 and background sound is enabled; the toggle's own value is not
        // read.
        GameConfig.GameSetConfig.MusicMute = 0;
        SoundHelper.Self.BackSoundEnable = true;
    }
    /// <summary>
    /// 背景音乐开
    /// </summary>
    public void MusicMuteIcoOnClick1()
    {
        //关闭静音
        GameConfig.GameSetConfig.MusicMute = 0;
        SoundHelper.Self.BackSoundEnable = true;
        // Setting the slider to 1 is the "on" counterpart of the 0.01 set by MusicMuteIcoOnClick2.
        MusicSlider.value = 1;//声音设为最大
    }
    /// <summary>
    /// 背景音乐关
    /// </summary>
    public void MusicMuteIcoOnClick2()
    {
        GameConfig.GameSetConfig.MusicMute = 0;
        SoundHelper.Self.BackSoundEnable = true;     
        // The lowest level used here is 0.01, not 0.
        MusicSlider.value = 0.01f;  //声音设为最小
    }
	/// <summary>
	/// 拖动音效滑块时
	/// </summary>
	public void SoundSliderChange()
    {
        SoundHelper.Self.OtherSoundEnable = true;
        // SoundVoice is read after SetSoundVoice, so the NGUI volume follows whatever that call
        // stored: 60 gives 0.6. When SountMute is non-zero, the volume is held at 0.01 instead.
        GameConfig.GameSetConfig.SetSoundVoice(SoundSlider.value);
        SoundHelper.Self.SoundValOther = SoundSlider.value;
        if (GameConfig.GameSetConfig.SountMute == 0)
        {
            NGUITools.soundVolume = GameConfig.GameSetConfig.SoundVoice / 100f;
        }
        else
        {
            NGUITools.soundVolume = 0.01f;
        }
    }

	/// <summary>
	/// 点击音效静音按钮时
	/// </summary>
	public void SoundMuteIcoOnClick()
    {
        velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0], null, "SYSSet click_Sound");
        GameConfig.GameSetConfig.SountMute = 0;
        SoundHelper.Self.OtherSoundEnable = true;
		// SountMute was just set to 0, so this branch sets the volume to SoundVoice / 100.
		if (GameConfig.GameSetConfig.SountMute == 0)
		{
			NGUITools.soundVolume = GameConfig.GameSetConfig.SoundVoice / 100f;
		}
		else
		{
			NGUITools.soundVolume = 0.01f;
		}
    }
    public void SoundMunteIcoOnClik1()
    {
        GameConfig.GameSetConfig.SountMute = 0;
        SoundHelper.Self.OtherSoundEnable = true;
		// The NGUI volume and the slider are set together to 1 here; the next handler sets both to
		// 0.01.
		NGUITools.soundVolume = 1;
        SoundSlider.value = 1;
    }
    public void SoundMunteIcoOnClik2()
    {
        GameConfig.GameSetConfig.SountMute = 0;
        SoundHelper.Self.OtherSoundEnable = true;
		NGUITools.soundVolume = 0.01f;
        SoundSlider.value = 0.01f;
    }

    /// <summary>
	/// 点击关闭时
	/// </summary>
	public void btnCloseOnClick()
    {
        Hide();
        ConfigManage.SaveGameSet(GameConfig.GameSetConfig);
    }

    // 点击游戏规则显示
    public void btnHelpOnClick()
    {
        Help.SetActive(true);
        Set.SetActive(false);
        // 先给游戏规则进行赋值
        lbContent.text = GameConfig.GameRuleXmlConfig.RuleText;
        // Adds a collider sized to the label, so the rule text can take touches.
        NGUITools.AddWidgetCollider(lbContent.gameObject);
        // Selecting the first toggle before calling ToggleTypeOnClick makes it take the rule-text
        // branch. ToggleType needs at least one entry.
        this.ToggleType[0].value = true;
        // 选中游戏规则
        ToggleTypeOnClick();
        velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0], null, "SYSSet click_Help");

    }


    //游戏规则类型选择
    public void ToggleTypeOnClick()
    {

        // Acts only on the first toggle that is on. Index 0 reloads the rule text, and any
        // selected toggle moves the content panel back to position zero with a zero clip offset.
        for (int i = 0; i < this.ToggleType.LongLength; i++)
        {
            if (ToggleType[i].value)
            {
                if (i == 0)
                {
                    lbContent.text = GameConfig.GameRuleXmlConfig.RuleText;
                    NGUITools.AddWidgetCollider(lbContent.gameObject);
                }

                PanelContent.transform.localPosition = new Vector3(0, 0, 0);
                PanelContent.clipOffset = Vector2.zero;
                break;
            }
        }
    }

}
