/*
 * Drives the chat screens through a StandIn: each test logs accounts in, calls the screens' click
 * methods directly, then runs frames with Frames.RunUntil until a label text, a log count or a
 * buffered message appears. Counts from standIn.Logged must reach an exact value, not merely rise,
 * so a request sent twice fails the test. Every StandIn is opened in a using declaration, so it is
 * disposed when the test method returns.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Chat: private messages over the web and the push channel, chat at the desk, the horn and voice.
public class ChatTests
{
    // A screen part that the prefab holds, built and shown.
    static T Part<T>() where T : Component
    {
        // Builds the object GameScene.Build makes for type T, switches it on with SetActive(true),
        // and only then takes its T component.
        GameObject go = GameScene.Build(typeof(T));
        go.SetActive(true);
        return go.GetComponent<T>();
    }

    [Fact]
    public void APrivateMessageIsPushedToItsReceiverAtLoginAndReadFromTheMailbox()
    {
        using StandIn standIn = new StandIn();
        // A timeScale of 20 speeds up the game's timers, while RunUntil's limits stay in real
        // milliseconds from its Stopwatch, so waits counted in game time fit well inside them.
        Time.timeScale = 20f;
        var a = standIn.LoggedIn();
        // Desk.Players[0] is the account logged in last, so its Uid is read right after each
        // login: here a's, and below b's.
        string aUid = Desk.Players[0].Uid.ToString();
        var b = standIn.Register();
        Assert.Equal(1, standIn.Login(b.user, b.pwd));
        Assert.True(Frames.RunUntil(() => MessageLogic.m_LoginState == 3, 20f));
        string bUid = Desk.Players[0].Uid.ToString();

        CtrlTips tips = UIManage.Self.GetFrm<CtrlTips>();
        tips.SHow_wenzi(new MyFriendStore(0) { uid = aUid }, aUid, "a");
        ChatTip.Self.GetComponentInChildren<UIInput>().value = "hello a";
        ChatTip.Self.sm_click_SendChat();
        // Sending the chat must bring this run's URL_Friend post count to exactly 3.
        Assert.True(Frames.RunUntil(() => standIn.Logged("POST /URL_Friend") == 3, 10f));

        Assert.Equal(1, standIn.Login(a.user, a.pwd));
        // a's second login must open the push channel exactly once before the pushed chat can be
        // looked for.
        Assert.True(Frames.RunUntil(() => standIn.Logged("[push] <- login " + aUid) == 1, 30f));
        GameObject redPoint = TCP_SaveGameObject.Self.Dic_save_GameObject[SAVEGAMEOBJECT_KEYS.SAVEGAMEOBJECT_KEYS_BUTTON_FRIENDSCHAT_REDPOINT];
        // The wait needs both the friends-chat red point switched on and a buffered chat under
        // CHAT_PANEL_FLASHING; the counter below must then read exactly 1.
        Assert.True(Frames.RunUntil(() => redPoint.activeSelf && UIManage.Self.Dic_TcpMessageBuffer.ContainsKey(PANEL_FLASHING.CHAT_PANEL_FLASHING), 10f));
        Assert.Equal(1, TCP_SaveGameObject.Self.FriendsChat_Num);
        List<TCP_MessageBuffer> chats = UIManage.Self.Dic_TcpMessageBuffer[PANEL_FLASHING.CHAT_PANEL_FLASHING];
        Assert.Equal("hello a", chats[0].Chatdata.data.jesonChatSMS.msg);
        Assert.Equal(bUid, chats[0].Chatdata.data.fuid);

        tips.SHow_wenzi(new MyFriendStore(0) { uid = bUid }, bUid, b.user);
        // Opening the chat with b from a's side shows in a's friend item list, which must gain b's
        // uid with read still "0".
        Assert.True(Frames.RunUntil(() => dataStore.NewMyFriendItme.Exists(m => m.uid == bUid && m.read == "0"), 10f));
    }

    [Fact]
    public void DeskChatAndAVoiceMessageReachThePlayersOfTheRoom()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        GameObject screen = GameScene.Build(typeof(UIFrmGameChat));
        screen.transform.Find("btnArr0").gameObject.AddComponent<UIButton>();
        screen.SetActive(true);
        UIFrmGameChat chat = screen.GetComponent<UIFrmGameChat>();
        Part<uiUserinfo>();
        screen.transform.Find("Input_Chat").GetComponent<UIInput>().value = "hi all";
        chat.btnSend();
        // The bubble is the first UILabel, inactive ones included, of the first uichatboxItem
        // under the screen; it is taken before the wait, so the wait watches that one label.
        UILabel bubble = chat.GetComponentsInChildren<uichatboxItem>(true)[0].GetComponentsInChildren<UILabel>(true)[0];
        Assert.True(Frames.RunUntil(() => bubble.text == "hi all", 10f));

        // Four samples go to the microphone; the played clip must hold the middle two, 0.5 and
        // -0.5, to three decimal places, and Samples is set back to null once recording has ended.
        Microphone.Samples = new float[] { 0f, 0.5f, -0.5f, 0.25f };
        chat.Begin_RecordSound();
        chat.End_RecordSound();
        Microphone.Samples = null;
        // The voice plays on the third AudioSource of SoundHelper, at index 2.
        AudioSource voice = SoundHelper.Self.GetComponents<AudioSource>()[2];
        Assert.True(Frames.RunUntil(() => voice.isPlaying, 10f));
        float[] played = new float[4];
        voice.clip.GetData(played, 0);
        Assert.Equal(0.5f, played[1], 3);
        Assert.Equal(-0.5f, played[2], 3);
        // A single upload post shows the recording went to URL_UpLoadYuYin once.
        Assert.Equal(1, standIn.Logged("POST /URL_UpLoadYuYin"));
    }

    [Fact]
    public void AHornGoesToTheHallBarAndTakesItsHornFromTheBagAndWithNoneLeftTheProgramRefuses()
    {
        using StandIn standIn = new StandIn();
        var me = standIn.LoggedIn();
        // The login reward put one horn into the bag, which the next login lists.
        Assert.Equal(1, standIn.Login(me.user, me.pwd));
        // The wait needs both login state 3 and item 101 in the bag, so the reward's horn is
        // listed before it is used.
        Assert.True(Frames.RunUntil(() => MessageLogic.m_LoginState == 3 && Desk.Players[0].Bag.FindItem(101) != null, 20f));
        UIfrmSendLaba send = UIManage.Self.GetFrm<UIfrmSendLaba>();
        UILabel bar = MoneyTests.Widget<UILabel>(UIManage.Self.GetFrm<UIFrmLaba>(), "lbMsg");
        send.Show();
        MoneyTests.Widget<UIInput>(send, "inputLaba").value = "hello hall";
        send.btnSendLaba();
        // The bar shows the sender's nick inside the [00ff00]…[-] colour tags, then the message.
        Assert.True(Frames.RunUntil(() => bar.text == "[00ff00]" + Desk.Players[0].Nick + ":[-]hello hall", 10f));
        // The send uses up the only horn: FindItem(101) must still find the item, now with Count
        // 0.
        Assert.True(Frames.RunUntil(() => Desk.Players[0].Bag.FindItem(101).Count == 0, 10f));

        // Messages that come while one scrolls wait for it, also once a scroll has finished.
        Time.timeScale = 10f;
        UIFrmLaba laba = UIManage.Self.GetFrm<UIFrmLaba>();
        laba.Show();
        laba.AddMsg("one", false);
        laba.AddMsg("two", false);
        // With one and two queued, the wait ends when two shows after the strChatTip1 prefix;
        // three, added while two is on the bar, must leave the text unchanged.
        Assert.True(Frames.RunUntil(() => bar.text == ConstString.Constring.strChatTip1 + "two", 10f));
        laba.AddMsg("three", false);
        Assert.Equal(ConstString.Constring.strChatTip1 + "two", bar.text);
        Time.timeScale = 1f;

        send.Show();
        MoneyTests.Widget<UIInput>(send, "inputLaba").value = "again";
        send.btnSendLaba();
        // With no horn left, the send stops at the propsNum tip, and the log still holds a single
        // 2_74 entry, so the refused send added none.
        Assert.Equal(ConstString.Constring.propsNum, MoneyTests.Widget<UILabel>(UIManage.Self.GetFrm<AllSuccesTips>(), "lbtip").text);
        Assert.Equal(1, standIn.Logged("<- 2_74"));
    }
}
