using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The account and money jobs of the hall: bank, shop, bag, profile, head image, recharge and relief.
public class MoneyTests
{
    // A widget of a screen, as the prefab holds it.
    internal static T Widget<T>(object screen, string name)
    {
        return (T)screen.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(screen);
    }

    static UIManage UI => UIManage.Self;
    static Player Me => Desk.Players[0];

    // Sets the bank password from the hall's bank button, as a player types it into the password screen.
    static void SetBankPassword(string pwd)
    {
        UI.GetFrm<UIFrmSystem>().sm_bank_click();
        Widget<UIInput>(UI.GetFrm<UIFrmInputPwd>(), "txtVal").value = pwd;
        UI.GetFrm<UIFrmInputPwd>().sm_ok_click();
        Assert.True(Frames.RunUntil(() => Me.IsBankPwd, 10f));
    }

    static void BankOper(System.Action click, string amount, string pwd)
    {
        UIFrmBank bank = UI.GetFrm<UIFrmBank>();
        Widget<UILabel>(bank, "MongNum").text = amount;
        Widget<UIInput>(bank, "MimaInput").value = pwd;
        click();
    }

    [Fact]
    public void BankSetsAPasswordThenDepositsAndWithdraws()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        long coins = Me.m_Coin0;
        SetBankPassword("123456");
        UIFrmBank bank = UI.GetFrm<UIFrmBank>();
        BankOper(bank.sm_btnIn_click, "3000", "123456");
        Assert.True(Frames.RunUntil(() => Me.m_Coin2 == 3000, 10f));
        Assert.Equal(coins - 3000, Me.m_Coin0);
        Assert.Equal("3,000", Widget<UILabel>(bank, "lbBankCoin").text);
        BankOper(bank.sm_btnOut_click, "1000", "123456");
        Assert.True(Frames.RunUntil(() => Me.m_Coin2 == 2000, 10f));
        Assert.Equal(coins - 2000, Me.m_Coin0);
        Assert.Equal(string.Format("{0:N0}", coins - 2000), Widget<UILabel>(bank, "lbHaveCoin").text);
    }

    [Fact]
    public void BankRefusesAWrongPasswordAndMoreThanThereIs()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        long coins = Me.m_Coin0;
        SetBankPassword("123456");
        UIFrmBank bank = UI.GetFrm<UIFrmBank>();
        UILabel tip = Widget<UILabel>(UI.GetFrm<UIFrmGirlTips>(), "lbMsg");
        BankOper(bank.sm_btnIn_click, (coins + 1).ToString(), "123456");
        Assert.True(Frames.RunUntil(() => tip.text == ConstString.Constring.strSafeBoxTip17, 10f));
        BankOper(bank.sm_btnIn_click, "1000", "123456");
        Assert.True(Frames.RunUntil(() => Me.m_Coin2 == 1000, 10f));
        BankOper(bank.sm_btnOut_click, "500", "654321");
        Assert.True(Frames.RunUntil(() => tip.text == ConstString.Constring.strSafeBoxTip15, 10f));
        tip.text = string.Empty;
        BankOper(bank.sm_btnOut_click, "5000", "123456");
        Assert.True(Frames.RunUntil(() => tip.text == ConstString.Constring.strSafeBoxTip17, 10f));
        Assert.Equal(1000, Me.m_Coin2);
        Assert.Equal(coins - 1000, Me.m_Coin0);
    }

    // The shop's item of the given shop item id, as the shop screen lists it on the tab of the shop.
    static UIShopItem ShopItem(int shopid, int itemid)
    {
        if (UI.GetFrmState<UIFrmShop>() != 1) UI.GetFrm<UIFrmSystem>().sm_shop_click();
        Assert.True(Frames.RunUntil(() => !Widget<bool>(UI.GetFrm<UIFrmShop>(), "IsShowing"), 10f));
        UIToggle[] tabs = Widget<UIToggle[]>(UI.GetFrm<UIFrmShop>(), "UIShopType");
        for (int i = 0; i < tabs.Length; i++) tabs[i].value = i == shopid - 1;
        UI.GetFrm<UIFrmShop>().OnCheck();
        var items = Widget<System.Collections.Generic.List<UIShopItem>>(UI.GetFrm<UIFrmShop>(), "itemList");
        Assert.True(Frames.RunUntil(() => items.Exists(i => Widget<ShopItem>(i, "shopItem").Itemid == itemid), 10f));
        return items.Find(i => Widget<ShopItem>(i, "shopItem").Itemid == itemid);
    }

    [Fact]
    public void ShopBuysAnItemThatTheBagThenHolds()
    {
        using StandIn standIn = new StandIn();
        var (user, pwd) = standIn.LoggedIn();
        long diamonds = Me.m_Coin1;
        UITexture icon = Widget<UITexture>(ShopItem(1, 20), "TexIco");
        Assert.True(Frames.RunUntil(() => icon.mainTexture != null, 10f));
        BuyInShop(1, 20, 2);
        UI.GetFrm<UIFrmShopBuyItem>().btnBuyItem();     // pressed again before the answer: bought once
        UILabel result = Widget<UILabel>(UI.GetFrm<UIFrmBuyResult>(), "lbName");
        Assert.True(Frames.RunUntil(() => result.text == "自行车  x2", 10f));

        Assert.Equal(1, standIn.Login(user, pwd));
        Assert.True(Frames.RunUntil(() => Me.Bag.FindItem(20) != null, 10f));
        Assert.Equal(2, Me.Bag.FindItem(20).Count);
        Assert.Equal(diamonds - 40, Me.m_Coin1);
    }

    static void BuyInShop(int shopid, int itemid, int count)
    {
        ShopItem(shopid, itemid).BtnBuy_OnClick();
        UIFrmShopBuyItem buy = UI.GetFrm<UIFrmShopBuyItem>();
        Widget<UIInput>(buy, "InputCount").value = count.ToString();
        buy.sm_On_Change();
        buy.btnBuyItem();
    }

    internal static void Exchange(int diamonds)
    {
        UI.GetFrm<UIFrmSystem>().Sm_click_ledou();
        UIFrmExchange exchange = UI.GetFrm<UIFrmExchange>();
        Widget<UIInput>(exchange, "InputCount").value = diamonds.ToString();
        exchange.sm_On_Change();
        exchange.btnBuyItem();
    }

    [Fact]
    public void ExchangeTurnsDiamondsIntoCoins()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        long coins = Me.m_Coin0, diamonds = Me.m_Coin1;
        Exchange(30);
        Assert.True(Frames.RunUntil(() => Me.m_Coin1 == diamonds - 30, 10f));
        Assert.Equal(coins + 30, Me.m_Coin0);
        Assert.Equal("金豆  x30", Widget<UILabel>(UI.GetFrm<UIFrmBuyResult>(), "lbName").text);
    }

    // The web buy leaves the program's own diamond count as it was: buys beyond what the stand-in holds are refused.
    [Fact]
    public void BuysBeyondTheBalanceAreRefusedWithTheStandInsText()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        long diamonds = Me.m_Coin1;
        BuyInShop(1, 20, 2);
        UILabel result = Widget<UILabel>(UI.GetFrm<UIFrmBuyResult>(), "lbName");
        Assert.True(Frames.RunUntil(() => result.text == "自行车  x2", 10f));
        BuyInShop(1, 20, 4);
        UILabel tip = Widget<UILabel>(UI.GetFrm<AllSuccesTips>(), "lbtip");
        Assert.True(Frames.RunUntil(() => tip.text == "余额不足", 10f));
        Assert.False(UI.GetFrm<UIFrmShopBuyItem>().gameObject.activeSelf);
        BuyInShop(1, 20, 1);
        Assert.True(Frames.RunUntil(() => result.text == "自行车  x1", 10f));
        Exchange((int)diamonds);
        UILabel exchangeResult = Widget<UILabel>(UI.GetFrm<UIFrmExchange>(), "lbResult");
        Assert.True(Frames.RunUntil(() => exchangeResult.text == "余额不足", 10f));
        Assert.Equal(diamonds, Me.m_Coin1);
    }

    [Fact]
    public void BagUsesAnItemBought()
    {
        using StandIn standIn = new StandIn();
        var (user, pwd) = standIn.LoggedIn();
        BuyInShop(2, 1, 2);
        Assert.True(Frames.RunUntil(() => standIn.Logged("POST /URL_BuyItemNew") == 1, 10f));
        Assert.Equal(1, standIn.Login(user, pwd));
        Assert.True(Frames.RunUntil(() => Me.Bag.FindItem(1) != null, 10f));

        UI.GetFrm<UIFrmSystem>().sm_bag_click();
        UIFrmPlayerinfo bag = UI.GetFrm<UIFrmPlayerinfo>();
        Widget<System.Collections.Generic.List<UIBagItem>>(bag, "ListBagItem").Find(i => i.mItemSrc.Srcid == 1).SelectItem();
        bag.btnUseOnClick();
        Assert.True(Frames.RunUntil(() => Me.Bag.FindItem(1).Count == 1, 10f));
        Assert.True(Frames.RunUntil(() => standIn.Logged("<- 3_5") == 3, 10f));
    }

    [Fact]
    public void ProfileTakesARandomNickAndShowsIt()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        UI.GetFrm<UIFrmSystem>().sm_PlayerClick();
        UIFrmPlayerinfo info = UI.GetFrm<UIFrmPlayerinfo>();
        info.sm_btn1_click();
        UIFrmEditNick edit = UI.GetFrm<UIFrmEditNick>();
        edit.sm_Rdm_click();
        UIInput nick = Widget<UIInput>(edit, "txtNick");
        Assert.True(Frames.RunUntil(() => nick.value != string.Empty, 10f));
        string chosen = nick.value;
        edit.sm_OK_click();
        Assert.True(Frames.RunUntil(() => Me.Nick == chosen && Widget<UILabel>(info, "lbNick").text == chosen, 10f));
        Assert.Equal(chosen, MessageLogic.AccountList.GetAccountInfoByUid(Me.Uid).nick);
    }

    [Fact]
    public void ProfileEditRefusedShowsTheStandInsText()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        string before = Me.Nick;
        UI.GetFrm<UIFrmSystem>().sm_PlayerClick();
        UI.GetFrm<UIFrmPlayerinfo>().sm_btn1_click();
        Widget<UIInput>(UI.GetFrm<UIFrmEditNick>(), "txtNick").value = new string('长', 31);
        UI.GetFrm<UIFrmEditNick>().sm_OK_click();
        UILabel tip = Widget<UILabel>(UI.GetFrm<UIFrmGirlTips>(), "lbMsg");
        Assert.True(Frames.RunUntil(() => tip.text == "修改的内容不合法", 10f));
        Assert.Equal(before, Me.Nick);
    }



    // A picture the test makes (40 x 30), written where the phone's picker would leave it.
    static string PictureFile()
    {
        Texture2D picture = new Texture2D(40, 30);
        for (int x = 0; x < 40; x++) picture.SetPixel(x, x * 30 / 40, Color.red);
        string path = System.IO.Path.GetTempFileName();
        System.IO.File.WriteAllBytes(path, picture.EncodeToPNG());
        return path;
    }

    // From the album's add slot (after the pictures, from slot 4 on) the picker's picture is uploaded.
    static void UploadToAlbum()
    {
        int count = dataStore.ImgItem.Count;
        typeof(UIFrmPlayerinfo).GetMethod("Sm_headN_clilk" + (count + 4)).Invoke(UI.GetFrm<UIFrmPlayerinfo>(), null);
        UI.androidCallBack(PictureFile());
        UI.GetFrm<UIFrmImgPhotoupload>().Sm_clilk_ok();
        Assert.True(Frames.RunUntil(() => dataStore.ImgItem.Count == count + 1 && !UI.GetFrm<UIFrmImgPhotoupload>().Visible, 10f));
    }

    // Pictures uploaded to the album from the picker, seen as the stand-in serves them, one chosen as the
    // head; another deleted; the head itself is not deleted.
    [Fact]
    public void HeadImagesAreUploadedChosenAndDeleted()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        UI.GetFrm<UIFrmSystem>().sm_PlayerClick();
        UploadToAlbum();
        long charm = Me.m_Coin3;
        UIFrmPlayerinfo info = UI.GetFrm<UIFrmPlayerinfo>();
        UIFrmImgPhotoalbum album = UI.GetFrm<UIFrmImgPhotoalbum>();
        // The album's first slot shows the picture as the stand-in serves it, then the album view.
        UITexture slot = Widget<UITexture[]>(info, "imgHead_web")[4], shown = Widget<UITexture>(album, "imghead");
        Assert.True(Frames.RunUntil(() => slot.mainTexture != null && slot.mainTexture.width == 40 && slot.mainTexture.height == 30, 10f));
        info.Sm_headN_clilk4();
        Assert.True(Frames.RunUntil(() => shown.mainTexture != null && shown.mainTexture.width == 40, 10f));
        string head = dataStore.ImgItem[0].id;
        album.Sm_set_clilk();
        Assert.True(Frames.RunUntil(() => Me.Newhead == head && dataStore.ImgItem[0].type == "1" && info.Visible, 10f));

        UploadToAlbum();
        Assert.Equal(charm + 10, Me.m_Coin3);
        info.Sm_headN_clilk5();
        album.Sm_del_clilk();
        Assert.True(Frames.RunUntil(() => dataStore.ImgItem.Count == 1 && Me.m_Coin3 == charm, 10f));
        info.Sm_headN_clilk4();
        album.Sm_del_clilk();
        UILabel tip = Widget<UILabel>(UI.GetFrm<AllSuccesTips>(), "lbtip");
        Assert.Equal(ConstString.Constring.headdefault1, tip.text);
        Assert.Single(dataStore.ImgItem);
    }

    // The camera's picture (the camera is a device this machine has not: the test makes the picture) is
    // uploaded as the head.
    [Fact]
    public void CameraPictureIsUploadedAsTheHead()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        Texture2D picture = new Texture2D(40, 30);
        picture.LoadImage(System.IO.File.ReadAllBytes(PictureFile()));
        string stored = null;
        GameWWW.UpLoadHead(Me.Uid, Me.pwdMd5, picture, (result, desc, name) => stored = result == 0 ? name : desc);
        Assert.True(Frames.RunUntil(() => stored != null, 10f));
        GameWWW.GetImgHead(Me, 0, string.Empty);
        Assert.True(Frames.RunUntil(() => Me.Newhead == stored, 10f));
    }

    // The SMS code the stand-in sent to the phone (as its log shows it), and one that is not it.
    static (string code, string wrong) SmsCode(StandIn standIn, string phone)
    {
        Assert.True(Frames.RunUntil(() => standIn.LastLogged("sms code for " + phone) != null, 10f));
        string code = standIn.LastLogged("sms code for " + phone).Split(' ')[^1];
        return (code, code == "100000" ? "100001" : (int.Parse(code) - 1).ToString());
    }

    // From the settings' phone button: a code is sent to the phone; a wrong code is refused, the right one
    // registers the phone as an account, back at the login screen.
    [Fact]
    public void PhoneRegistrationChecksTheSmsCodeThenTheAccountLogsIn()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        UI.GetFrm<UIFrmSystem>().sm_set_click();
        UI.GetFrm<UIFrmSeting>().Sm_click_Genghsj();
        UIFrmPhoneBinding reg = UI.GetFrm<UIFrmPhoneBinding>();
        string phone = "13912345678";
        Widget<UIInput>(reg, "Phone").value = phone;
        Widget<UIInput>(reg, "Mima").value = Widget<UIInput>(reg, "Mimaok").value = "abc123";
        Widget<UIInput>(reg, "Nick").value = "手机玩家";
        reg.Xieyi();
        reg.Sm_click_yanz();
        var (code, wrong) = SmsCode(standIn, phone);
        UILabel tip = Widget<UILabel>(UI.GetFrm<AllSuccesTips>(), "lbtip");
        Widget<UIInput>(reg, "YanzhengMa").value = wrong;
        reg.Sm_click_ok();
        Assert.True(Frames.RunUntil(() => tip.text == "注册失败", 10f));
        Assert.True(reg.Visible);
        Widget<UIInput>(reg, "YanzhengMa").value = code;
        reg.Sm_click_ok();
        Assert.True(Frames.RunUntil(() => UI.GetFrm<UIFrmLogin>().Visible && !reg.Visible, 10f));
        Assert.Equal(1, standIn.Login(phone, "abc123"));
    }


    // The share screen binds a phone to the account by the SMS code sent to it (a wrong code is refused), with
    // a nick and a password: the account logs in by the phone.
    [Fact]
    public void ShareScreenBindsAPhoneByItsSmsCodeAndTheAccountLogsInByIt()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        UI.GetFrm<UIFrmSystem>().Sm_clike_jinbi();
        UIFrmShare share = UI.GetFrm<UIFrmShare>();
        string phone = "13912345678";
        Widget<UIInput>(share, "Phone").value = phone;
        share.Sm_click_yanz();
        var (code, wrong) = SmsCode(standIn, phone);
        Widget<UIInput>(share, "NIckName").value = "手机玩家";
        Widget<UIInput>(share, "Mima").value = Widget<UIInput>(share, "ReMima").value = "abc123";
        UILabel tip = Widget<UILabel>(UI.GetFrm<AllSuccesTips>(), "lbtip");
        foreach (var (typed, text) in new[] { (wrong, ConstString.Constring.strBinding1), (code, ConstString.Constring.strBinding0) })
        {
            Widget<UIInput>(share, "YanzhengMa").value = typed;
            share.Sm_click_ok();
            Assert.True(Frames.RunUntil(() => tip.text == text, 10f));
        }
        Assert.True(Frames.RunUntil(() => !share.Visible && standIn.Logged("POST /REG_UPDATE_URL") == 1 && !Frames.Downloading, 10f));
        Assert.Equal(1, standIn.Login(phone, "abc123"));
        Assert.Equal("手机玩家", Me.Nick);
    }


    // The recharge screen lists the stand-in's packages; buying one hands the payment to the phone, which
    // this machine has not: nothing is paid, nothing credited. The payment provider's notice (the test's own
    // call) credits it, and the program shows the payment's result.
    [Fact]
    public void RechargeListsThePackagesAndCreditsOnlyAPaymentMade()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        UI.GetFrm<UIFrmSystem>().sm_chongzhi_click();
        var items = Widget<System.Collections.Generic.List<PayItem>>(UI.GetFrm<UiFrmPay>(), "payitems");
        Assert.True(Frames.RunUntil(() => items.FindAll(i => i.gameObject.activeSelf).Count == 4, 10f));
        Assert.Equal("30元", Widget<UILabel>(items[1], "lbrmb").text);
        Assert.Equal("300钻石", Widget<UILabel>(items[1], "lbld").text);

        long diamonds = Me.m_Coin1;
        items[1].btnbuy();
        RewardTests.CoinsOnServer(standIn);
        Assert.Equal(diamonds, Me.m_Coin1);
        Assert.False(UI.GetFrm<UIFrmpay_finish>().Visible);

        Paid(30);
        Assert.True(Frames.RunUntil(() => UI.GetFrm<UIFrmpay_finish>().Visible && Me.m_Coin1 == diamonds + 300, 10f));
    }

    // The payment provider's notice that the account paid a package of these yuan (the test's own call).
    internal static void Paid(int rmb)
    {
        string notify = GameConfig.URL_PayConfig.Replace("URL_PayConfig", "pay/notify?uid=" + Me.Uid + "&rmb=" + rmb);
        var answer = new System.Net.Http.HttpClient().Send(new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, notify));
        Assert.Equal("0", new System.IO.StreamReader(answer.Content.ReadAsStream()).ReadToEnd());
    }

    static void LogIn(StandIn standIn, (string user, string pwd) account)
    {
        Assert.Equal(1, standIn.Login(account.user, account.pwd));
        Assert.True(Frames.RunUntil(() => MessageLogic.m_LoginState == 3, 20f));
    }

    // The bank's tab, as a player clicks it.
    static void BankTab(int tab)
    {
        UIToggle[] tabs = Widget<UIToggle[]>(UI.GetFrm<UIFrmBank>(), "Toggle");
        for (int i = 0; i < tabs.Length; i++) tabs[i].value = i == tab;
        UI.GetFrm<UIFrmBank>().ToggleTypeOnClick();
    }

    // What the account has paid makes its VIP tier (the pay screen's), which the bank's gift tab needs.
    [Fact]
    public void PaymentsMakeTheVipTierThatOpensTheBanksGiftTab()
    {
        using StandIn standIn = new StandIn();
        var account = standIn.LoggedIn();
        UILabel vip = Widget<UILabel>(UI.GetFrm<UiFrmPay>(), "lbvip");
        UI.GetFrm<UIFrmSystem>().sm_chongzhi_click();
        Assert.Equal("VIP0", vip.text);
        BankTab(1);
        Assert.Equal(ConstString.Constring.strCanSai2, Widget<UILabel>(UI.GetFrm<AllSuccesTips>(), "lbtip").text);
        Assert.True(Widget<UIToggle[]>(UI.GetFrm<UIFrmBank>(), "Toggle")[0].value);

        Paid(30);
        LogIn(standIn, account);
        UI.GetFrm<UIFrmSystem>().sm_chongzhi_click();
        Assert.Equal("VIP2", vip.text);
        BankTab(1);
        Assert.True(Widget<GameObject[]>(UI.GetFrm<UIFrmBank>(), "Banknum")[1].activeSelf);
    }


    // Whether row i of a bank records' tab (2 gifts, 3 payments) comes to show the text in the label.
    static bool BankRow<T>(string rows, int i, string label, string text) where T : Component
    {
        var list = Widget<System.Collections.Generic.List<GameObject>>(UI.GetFrm<UIFrmBank>(), rows);
        return Frames.RunUntil(() => list.Count > i && Widget<UILabel>(list[i].GetComponent<T>(), label).text == text, 10f);
    }

    // A VIP gives coins from the bank to another account's bank (refused to an unknown id, with a wrong
    // password and beyond what the bank holds); both accounts' gift records list it, the recharge records the payments.
    [Fact]
    public void BankGiftMovesCoinsToAnotherAccountsBankAndTheRecordsListIt()
    {
        using StandIn standIn = new StandIn();
        var other = standIn.LoggedIn();
        string otherUid = Me.Uid.ToString(), otherNick = Me.Nick;
        var account = standIn.Register();
        LogIn(standIn, account);
        for (int i = 0; i < 5; i++) Paid(500);
        LogIn(standIn, account);
        Exchange(25000);
        Assert.True(Frames.RunUntil(() => Me.m_Coin0 >= 30000, 10f));
        long coins = Me.m_Coin0;
        SetBankPassword("123456");
        BankOper(UI.GetFrm<UIFrmBank>().sm_btnIn_click, coins.ToString(), "123456");
        Assert.True(Frames.RunUntil(() => Me.m_Coin2 == coins, 10f));

        UIFrmBank bank = UI.GetFrm<UIFrmBank>();
        // OK looks the receiver up and has the gift tab's bank password checked: it passes.
        BankTab(1);
        Widget<UIInput>(bank, "UiInfoinput").value = otherUid;
        Widget<UIInput>(bank, "ZizhunText").value = "30000";
        Widget<UIInput>(bank, "UiInfoInputMima").value = "123456";
        bank.Sm_clike_Ok();
        Assert.True(Frames.RunUntil(() => standIn.Logged("<- 2_31") == 3, 10f));
        Assert.False(Frames.RunUntil(() => UI.GetFrmState<UIFrmGirlTips>() == 1, 2f));
        UILabel tip = Widget<UILabel>(UI.GetFrm<AllSuccesTips>(), "lbtip");
        foreach (var (uid, amount, pwd, text) in new[] { ("1", "30000", "123456", "用户不存在"), (otherUid, "30000", "654321", "密码错误"),
            (otherUid, (coins + 1).ToString(), "123456", "保险箱余额不足"), (otherUid, "30000", "123456", ConstString.Constring.FundingOk) })
        {
            BankTab(1);
            Widget<UIInput>(bank, "UiInfoinput").value = uid;
            Widget<UIInput>(bank, "UiInfoInputMong").value = amount;
            Widget<UIInput>(bank, "UiInfoInputMima").value = pwd;
            bank.Show_click_Zizhu();
            Assert.True(Frames.RunUntil(() => tip.text == text, 10f));
        }
        Assert.Equal(coins - 30000, Me.m_Coin2);
        BankTab(2);
        Assert.True(BankRow<BankJilu>("ShuBankJilu", 0, "moneynum", "-30000"));
        Assert.True(BankRow<BankJilu>("ShuBankJilu", 0, "nickName", otherNick));
        BankTab(3);
        Assert.True(BankRow<BankChongJilu>("CHongShuBankJilu", 4, "moneynum", "500"));

        string nick = Me.Nick;
        LogIn(standIn, other);
        Assert.Equal(30000, Me.m_Coin2);
        BankTab(2);
        Assert.True(BankRow<BankJilu>("ShuBankJilu", 0, "nickName", nick));
        Assert.True(BankRow<BankJilu>("ShuBankJilu", 0, "moneynum", "30000"));
    }

    // Coins too few for a room: the quick pay offers the stand-in's package; closing it asks for relief.
    [Fact]
    public void QuickPayOffersAPackageWhenCoinsAreShortAndClosingItAsksForRelief()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        RedPacketTests.Send(Me.m_Coin0 - 50);
        Assert.True(Frames.RunUntil(() => Me.m_Coin0 == 50, 10f));
        UI.GetFrm<UIFrmRoom>().sm_roomItem0();
        UIFrmPayOne pay = UI.GetFrm<UIFrmPayOne>();
        Assert.True(Frames.RunUntil(() => pay.Visible && Widget<UILabel>(pay, "lbcost").text == "充值6元", 10f));
        Assert.Equal("60000金豆", Widget<UILabel>(pay, "lbcoin").text);
        Assert.Equal("仅需6元", Widget<UILabel>(pay, "lbdes1").text);
        pay.sm_close();
        UILabel tip = Widget<UILabel>(UI.GetFrm<uiFrmBenefits>(), "lbtip");
        Assert.True(Frames.RunUntil(() => tip.text == "领取救济金2000，今日还剩2次" && Me.m_Coin0 == 2050, 10f));
    }

    // Relief is asked at login when the coins (with the bank's) are low: the stand-in grants it three times a day.
    [Fact]
    public void ReliefIsAddedWhenTheBalanceIsLowUntilNoneIsLeft()
    {
        using StandIn standIn = new StandIn();
        var (user, pwd) = standIn.LoggedIn();
        UILabel tip = Widget<UILabel>(UI.GetFrm<uiFrmBenefits>(), "lbtip");
        foreach (string text in new[] { "领取救济金2000，今日还剩2次", "领取救济金2000，今日还剩1次", "领取救济金2000", "今日救济金已领完" })
        {
            RedPacketTests.Send(Me.m_Coin0 - 50);
            Assert.True(Frames.RunUntil(() => Me.m_Coin0 == 50, 10f));
            Assert.Equal(1, standIn.Login(user, pwd));
            Assert.True(Frames.RunUntil(() => tip.text == text, 10f));
            Assert.True(Frames.RunUntil(() => Me.m_Coin0 == (text == "今日救济金已领完" ? 50 : 2050), 10f));
        }
        Assert.True(RewardTests.CoinsOnServerAre(standIn, 50));
    }
}
