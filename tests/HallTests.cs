using UnityEngine;
using Xunit;

// The hall's other screens: the god of wealth, share and invite, ads and recommended games, guild, settings.
public class HallTests
{
    static string Tip()
    {
        return UIManage.Self.GetFrm<AllSuccesTips>().transform.Find("lbtip").GetComponent<UILabel>().text;
    }

    static T Part<T>(Component screen, string path) where T : Component
    {
        return screen.transform.Find(path).GetComponent<T>();
    }

    // The share screen's four milestone rows as its prefab holds them: a sprite with a collider, the
    // milestone's label and its coins.
    static void AddMilestoneRows(UIFrmShare share)
    {
        GameScene.Fill(share, "BGJiangli", 4);
        for (int i = 0; i < 4; i++)
        {
            GameObject row = share.transform.Find("BGJiangli" + i).gameObject;
            row.AddComponent<UISprite>();
            row.AddComponent<BoxCollider>();
            new GameObject("Label", typeof(UILabel)).transform.parent = row.transform;
            new GameObject("jinbi", typeof(UILabel)).transform.parent = row.transform;
        }
    }

    // The share screen's first tab: the player's shares and their milestones.
    static void ShowShares(UIFrmShare share, int count)
    {
        // The screen's loading tip of an earlier refresh is gone, as a player waits for it.
        Assert.True(Frames.RunUntil(() => !Frames.Downloading && !UIManage.Self.GetFrm<UIFrmTips>().Visible, 10f));
        share.Show();
        Part<UIToggle>(share, "Toggle2").value = false;
        Part<UIToggle>(share, "Toggle0").value = true;
        share.ToggleTypeOnClick();
        Assert.True(Frames.RunUntil(() => Part<UILabel>(share, "NameChi").text == string.Format(ConstString.Constring.shareString, count), 10f));
    }

    [Fact]
    public void TheGodOfWealthTakesItsCostAndPaysWhatTheDrawWins()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        long coins = RewardTests.CoinsOnServer(standIn);
        int ret = 0;
        string desc = null;
        UIfrmCaishen.event_oper += (oper, r, d) => { ret = r; desc = d; };
        UIManage.Self.GetFrm<UIFrmSystem>().sm_caishen_click();
        UIManage.Self.GetFrm<UIfrmCaishen>().btnBai();
        Assert.True(Frames.RunUntil(() => ret != 0, 10f));
        Assert.True(ret == 1 ? UIManage.Self.GetFrm<UIFrmGetCoin>().Visible : Tip() == ConstString.Constring.strCaishenZhufu + desc);
        // The client adds the prize it is told of; the stand-in took the cost as well.
        long shown = Desk.Players[0].m_Coin0;
        Assert.Equal(ret == 1 ? coins + long.Parse(desc.Split('_')[0]) : coins, shown);
        long cost = long.Parse(GameConfig.LbsCaiShenCost.Split('_')[0]);
        Assert.True(RewardTests.CoinsOnServerAre(standIn, shown - cost));

        // With fewer coins on hand than the cost (the rest in the bank), the screen asks nothing.
        long keep = cost - 1;
        UIManage.Self.GetFrm<UIFrmBank>().cback_setIn((Desk.Players[0].m_Coin0 - keep).ToString(), 1);
        Assert.True(Frames.RunUntil(() => Desk.Players[0].m_Coin0 == keep, 10f));
        UIManage.Self.GetFrm<UIFrmSystem>().sm_caishen_click();
        UIManage.Self.GetFrm<UIfrmCaishen>().btnBai();
        Assert.True(Frames.RunUntil(() => Tip() == ConstString.Constring.strRoomTip2, 10f));
        Assert.Equal(1, standIn.Logged("POST /URL_MoneyCost"));
    }

    [Fact]
    public void ASharePaysOnceADayAndAReachedMilestonePaysOnce()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        UIFrmShare share = UIManage.Self.GetFrm<UIFrmShare>();
        AddMilestoneRows(share);
        UIManage.Self.GetFrm<UIFrmSystem>().Sm_clike_jinbi();
        ShowShares(share, 0);
        long coins = RewardTests.CoinsOnServer(standIn);

        // The phone's share services are not here: the share button stops at the native call.
        share.Sm_clike_WEIXHY();
        Frames.Run(20);
        Assert.Equal(0, standIn.Logged("POST /invitePrize_app_new"));
        // What the phone's share service sends back once a share is done (WeChat, to a friend).
        MessageLogic.getInstance().gameObject.SendMessage("callbackShare", "1_1");
        Assert.True(Frames.RunUntil(() => !share.Visible, 10f));
        Assert.True(RewardTests.CoinsOnServerAre(standIn, coins + long.Parse(share.Share[0].data.coin)));
        // The hall, shown again, has no share button while today's share prize is taken.
        Assert.True(Frames.RunUntil(() => !UIManage.Self.GetFrm<UIFrmSystem>().fxjb.gameObject.activeSelf, 10f));
        // A second share the same day counts but pays nothing.
        MessageLogic.getInstance().gameObject.SendMessage("callbackShare", "1_1");
        Assert.True(Frames.RunUntil(() => standIn.Logged("POST /invitePrize_app_new") == 2, 10f));
        coins = RewardTests.CoinsOnServer(standIn);

        // Two shares reach the first milestone: its prize is taken once; the next one is not reached.
        ShowShares(share, 2);
        Assert.True(Part<BoxCollider>(share, "BGJiangli0").enabled);
        Assert.False(Part<BoxCollider>(share, "BGJiangli1").enabled);
        share.Sm_clike_Yi();
        Assert.True(Frames.RunUntil(() => standIn.Logged("POST /get_invite_achievement") == 1, 10f));
        Assert.True(Frames.RunUntil(() => Tip().EndsWith(share.Share[0].data.leiji_data[0].coin), 10f));
        Assert.True(RewardTests.CoinsOnServerAre(standIn, coins + long.Parse(share.Share[0].data.leiji_data[0].coin)));
        share.Sm_clike_Yi();
        Assert.True(Frames.RunUntil(() => !Tip().EndsWith(share.Share[0].data.leiji_data[0].coin), 10f));
        share.Sm_clike_Er();
        Assert.True(Frames.RunUntil(() => standIn.Logged("POST /get_invite_achievement") == 3, 10f));
        Assert.True(RewardTests.CoinsOnServerAre(standIn, coins + long.Parse(share.Share[0].data.leiji_data[0].coin)));

        // The invite code: a picture of the game's link for the channel.
        share.Erwmtexture();
        Assert.True(Frames.RunUntil(() => Part<UITexture>(share, "Erwm").gameObject.activeSelf, 10f));
        Assert.True(Part<UITexture>(share, "Erwm").mainTexture.width > 0);
    }

    [Fact]
    public void TheHallShowsItsBannerActivitiesRecommendedButtonAndGames()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        // The banner that the hall asks for at login.
        Assert.True(Frames.RunUntil(() => Part<UITexture>(UIManage.Self.GetFrm<UIFrmAds>(), "imgAds").mainTexture != null, 10f));

        // The activities screen lists the activities; the god of wealth's opens its screen.
        Assert.True(Frames.RunUntil(() => standIn.Logged("GET /Active_adsUrl_new") == 2 && Room.jsonadslist.data != null, 10f));
        Frames.Run(20);
        UIFrmSystem system = UIManage.Self.GetFrm<UIFrmSystem>();
        system.sm_active_click();
        UIFrmConvert convert = UIManage.Self.GetFrm<UIFrmConvert>();
        JsonAdsInfoLsit.adsinfolist[] list = Room.jsonadslist.data.list;
        for (int i = 0; i < list.Length; i++)
            Assert.Equal(list[i].title, Part<UILabel>(convert, "Convertitme" + i + "/name").text);
        Assert.False(convert.transform.Find("Convertitme" + list.Length).gameObject.activeSelf);
        Part<ConvertItem>(convert, "Convertitme" + System.Array.FindIndex(list, a => a.id == "-1")).Sm_Click_xiangqing();
        Assert.True(UIManage.Self.GetFrm<UIfrmCaishen>().Visible);

        // The hall's recommended game button.
        Assert.True(Frames.RunUntil(() => OperWWW.Self.Tuijianyiyuan.Count == 1, 10f));
        system.Show();
        Assert.True(system.transform.Find("TuiJian").gameObject.activeSelf);
        Assert.Equal(OperWWW.Self.Tuijianyiyuan[0].data.Find(b => b.button_type == "0").name, Part<UILabel>(system, "Tuijianname").text);

        // The hall's games, from the friends panel's game tab (a new process has none yet).
        OperWWW.GameshowList.Clear();
        UiFrmNewLBS.isLock = false;
        GameScene.Build(typeof(MapItems)).SetActive(true);
        GameScene.Build(typeof(MyFriendPanel)).SetActive(true);
        MyFriendPanel.Self.Show(4);
        bool listed = Frames.RunUntil(() => OperWWW.GameshowList.Count > 0, 10f);
        // Nothing frees the panel's lock after the game list (the LBS screen that would is not reachable).
        UiFrmNewLBS.isLock = false;
        Assert.True(listed);
        Assert.Contains(OperWWW.GameshowList, g => g.id == GameConfig.GameId && g.item.num > 0);
    }

    [Fact]
    public void TheGuildScreenShowsTheLevelsAndAGuildThatIsGoneIsRefused()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        UIFrmPlayerinfo info = UIManage.Self.GetFrm<UIFrmPlayerinfo>();
        info.Show(Desk.Players[0]);
        info.sm_click_gonghui();
        UIFrmGuild guild = UIManage.Self.GetFrm<UIFrmGuild>();
        Assert.True(guild.Visible);
        Assert.True(Frames.RunUntil(() => Part<UILabel>(guild, "lblLv0").text == "1" + ConstString.Constring.guildLv, 10f));
        Assert.Equal(ConstString.Constring.giveAway + "1%", Part<UILabel>(guild, "lblDesc0").text);
        Assert.Equal("4" + ConstString.Constring.guildLv, Part<UILabel>(guild, "lblLv3").text);
        guild.Close();
        Assert.True(info.Visible);

        // Another player whose guild (as the player's details carried it) is no longer there.
        Player other = new Player { m_Uid = Desk.Players[0].m_Uid + 1, guild = 99, PlayerIndex = 1 };
        info.Show(other);
        info.sm_click_gonghui();
        Assert.True(Frames.RunUntil(() => Tip() == "公会不存在", 10f));
    }

    [Fact]
    public void SettingsAreKeptForTheNextStartBesideTheRulesPhoneFeedbackAndSwitchAccount()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        UIFrmSystem system = UIManage.Self.GetFrm<UIFrmSystem>();
        UIFrmSeting set = UIManage.Self.GetFrm<UIFrmSeting>();
        system.sm_set_click();
        Assert.True(Frames.RunUntil(() => Part<UILabel>(set, "ShouJH").text == ConstString.Constring.Newunbounded, 10f));
        Part<UISlider>(set, "MusicSlider").value = 0.25f;
        set.MusicSliderChange();
        Part<UISlider>(set, "SoundSlider").value = 0.75f;
        set.SoundSliderChange();
        Assert.Equal(0.25f, SoundHelper.Self.SoundValBack);
        set.btnHelpOnClick();
        Assert.False(string.IsNullOrEmpty(GameConfig.GameRuleXmlConfig.RuleText));
        Assert.Equal(GameConfig.GameRuleXmlConfig.RuleText, Part<UILabel>(set, "lbContent").text);
        set.Sm_click_Jixu();

        // Feedback: an empty one is not sent.
        system.sm_task_click();
        UIFrmHelp help = UIManage.Self.GetFrm<UIFrmHelp>();
        Part<UIToggle>(help, "Toggle0").value = false;
        Part<UIToggle>(help, "Toggle1").value = true;
        help.ToggleTypeOnClick();
        help.Sm_clike_ok();
        Assert.Equal(ConstString.Constring.servicefeedback, Tip());
        Part<UIInput>(help, "input").value = "胡牌提示能再快一点吗";
        help.Sm_clike_ok();
        Assert.True(Frames.RunUntil(() => Tip() == ConstString.Constring.FangKui, 10f));
        Assert.Equal(1, standIn.Logged("胡牌提示能再快一点吗"));

        system.sm_set_click();
        set.Sm_click_Qiehzh();
        Assert.True(UIManage.Self.GetFrm<UIFrmLogin>().Visible);

        // A new process reads the saved settings when it reaches the hall.
        standIn.Stop();
        typeof(GameConfig).GetField("mGameSetConfig", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
        int asks = standIn.Logged("POST /URL_Rank_new");
        standIn.Start();
        Assert.True(Frames.RunUntil(() => MessageLogic.m_LoginState == 3 && SoundHelper.Self.SoundValBack == 0.25f, 20f));
        Assert.Equal(0.75f, SoundHelper.Self.SoundValOther);
        // The hall's rank lists of this login are all in before the test ends.
        Assert.True(Frames.RunUntil(() => standIn.Logged("POST /URL_Rank_new") == asks + 3 && Room.rangk.Count == 3, 20f));
    }

    [Fact]
    public void TheAgreementPageComesFromThePortalsHostName()
    {
        using StandIn standIn = new StandIn();
        UIFrmAgreement agreement = UIManage.Self.GetFrm<UIFrmAgreement>();
        UILabel text = Part<UILabel>(agreement, "Showhelp");
        text.text = "...";
        // Port 80 is one stand-in's at a time on this machine: the page is asked again until one answers it.
        Assert.True(Frames.RunUntil(() =>
        {
            if (!UIManage.Self.GetFrm<UIFrmTips>().Visible)
                agreement.Show();
            return text.text != "...";
        }, 60f));
    }
}
