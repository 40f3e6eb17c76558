/*
 * Tests friends, mail and gifts by logging several accounts into one StandIn, switching between
 * them with standIn.Login, and driving the screens' click methods. Each step then waits with
 * Frames.RunUntil on post counts from standIn.Logged, on the shared dataStore and GiftList_New
 * lists, or on bag contents. Mailbox and InBag ask the server again and wait until its answer is
 * in, so checks made after them read fresh data. One test instead runs a TcpSocket against a local
 * TcpListener, with no StandIn, to check how pushed lines are split.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

// Friends, the mailbox and gifts between two accounts of the stand-in.
public class FriendTests
{
    static T Part<T>(Component screen, string name) where T : Component
    {
        // Transform.Find looks the name or path up among the screen's children and returns null
        // when nothing matches, so a wrong name fails here with a NullReferenceException.
        return screen.transform.Find(name).GetComponent<T>();
    }

    static void Mailbox(StandIn standIn)
    {
        // The gift-list post count is read first. The wait then ends only after a newer list has
        // been posted and Frames.Downloading shows no coroutine still waiting on a web answer, so
        // GiftList_New.ListgiftinfoNew holds that newer answer.
        int lists = standIn.Logged("POST /URL_Tool_gift_list");
        GameWWW.GiftoperNew();
        Assert.True(Frames.RunUntil(() => standIn.Logged("POST /URL_Tool_gift_list") > lists && !Frames.Downloading, 20f));
    }

    [Fact]
    public void AFriendRequestAcceptedShowsInTheListAndARefusedOneDoesNot()
    {
        using StandIn standIn = new StandIn();
        var b = standIn.LoggedIn();
        // Each LoggedIn leaves the new account as Desk.Players[0]; A, logged in last, is the
        // account that sends the requests.
        int bUid = Desk.Players[0].Uid;
        var c = standIn.LoggedIn();
        int cUid = Desk.Players[0].Uid;
        standIn.LoggedIn();
        int aUid = Desk.Players[0].Uid;

        // A finds B by id and asks; then asks C.
        CtrlTips tips = UIManage.Self.GetFrm<CtrlTips>();
        AddUid add = Part<AddUid>(tips, "myadduid");
        foreach (int uid in new[] { bUid, cUid })
        {
            tips.ShowAddUid();
            Part<UIInput>(add, "input").value = uid.ToString();
            add.sm_click_find();
            // sm_click_add is pressed only after the find has answered and switched btnadd on.
            Assert.True(Frames.RunUntil(() => Part<Transform>(add, "btnadd").gameObject.activeSelf, 10f));
            add.sm_click_add();
            Part<Confirm>(tips, "myConfirm").sm_click_yes();
        }
        // The two requests together must bring URL_Friend to exactly 4 posts.
        Assert.True(Frames.RunUntil(() => standIn.Logged("POST /URL_Friend") == 4, 10f));

        // B accepts from the mailbox, C refuses.
        foreach (var (who, yes) in new[] { (b, true), (c, false) })
        {
            Assert.Equal(1, standIn.Login(who.user, who.pwd));
            Assert.True(Frames.RunUntil(() => MessageLogic.m_LoginState == 3, 10f));
            Mailbox(standIn);
            // Single throws unless exactly one mail is listed: the request from A.
            giftinfoNew request = GiftList_New.ListgiftinfoNew.Single();
            Assert.Equal(aUid.ToString(), request.senduserid);
            tips.ShowGiftTip(request);
            GiftTip tip = Part<GiftTip>(tips, "myGiftTip");
            // Accepting and refusing both post URL_lbs_game_1_new; the count taken just before
            // lets the wait see this answer's own post, and the second Mailbox must then show the
            // request gone either way.
            int answers = standIn.Logged("POST /URL_lbs_game_1_new");
            if (yes) tip.Sm_clicl_Tongyi(); else tip.Sm_clicl_NOTongyi();
            Assert.True(Frames.RunUntil(() => standIn.Logged("POST /URL_lbs_game_1_new") > answers, 10f));
            Mailbox(standIn);
            Assert.Empty(GiftList_New.ListgiftinfoNew);
        }

        // The friend list of each: A has B only.
        Assert.Equal(1, standIn.Login(c.user, c.pwd));
        UIManage.Self.GetFrm<UIFrmMyFriend>().Show();
        // dataStore.json must hold one entry each time: C's list count is "0", and B's is "1",
        // with A's uid first.
        Assert.True(Frames.RunUntil(() => dataStore.json.Count == 1 && dataStore.json[0].data.count == "0", 10f));
        Assert.Equal(1, standIn.Login(b.user, b.pwd));
        UIManage.Self.GetFrm<UIFrmMyFriend>().Show();
        Assert.True(Frames.RunUntil(() => dataStore.json.Count == 1 && dataStore.json[0].data.count == "1", 10f));
        Assert.Equal(aUid.ToString(), dataStore.json[0].data.jsonarr[0].uid);
    }

    [Fact]
    public void AMailIsPushedToItsReceiverOnlineAndShownInTheMailbox()
    {
        using StandIn standIn = new StandIn();
        // A timeScale of 20 speeds up game time against the real-time limits of RunUntil.
        Time.timeScale = 20f;
        standIn.LoggedIn();
        int bUid = Desk.Players[0].Uid;
        standIn.LoggedIn();
        int cUid = Desk.Players[0].Uid;
        standIn.LoggedIn();
        int aUid = Desk.Players[0].Uid;
        // A's push channel must be logged in before a request can be pushed to it.
        Assert.True(Frames.RunUntil(() => standIn.Logged("[push] <- login " + aUid) == 1, 30f));

        // B asks A to be friends from another device (URL_Friend op 2).
        WWWForm form = new WWWForm();
        // The request is posted straight to URL_Friend with WWW, not through a screen: arr1
        // carries the sender's uid and arr7 the receiver's.
        form.AddField("arr0", "2");
        form.AddField("arr1", bUid.ToString());
        form.AddField("arr7", aUid.ToString());
        new WWW(GameConfig.URL_Friend, form);
        Assert.True(Frames.RunUntil(() => TCP_SaveGameObject.Self.Eail_Num == 1 && UIManage.Self.Dic_TcpMessageBuffer.ContainsKey(PANEL_FLASHING.EMAIL_PANEL_FLASHING), 10f));
        // The autoid comes from the pushed mail in the buffer, and the mailbox must then list an
        // entry with that autoid from B.
        string autoid = UIManage.Self.Dic_TcpMessageBuffer[PANEL_FLASHING.EMAIL_PANEL_FLASHING][0].Jsondata.data.mail.autoid;

        UIManage.Self.GetFrm<CtrlTips>().ShowEmail(1);
        Assert.True(Frames.RunUntil(() => GiftList_New.ListgiftinfoNew.Exists(g => g.autoid == autoid && g.senduserid == bUid.ToString()), 10f));

        // C asks too. B's request, opened from its row (which lowers the unread count) and accepted, lowers it once.
        // (At time scale 1: the mailbox fills its rows 0.8 s after it asks for the list.)
        Time.timeScale = 1f;
        form = new WWWForm();
        form.AddField("arr0", "2");
        form.AddField("arr1", cUid.ToString());
        form.AddField("arr7", aUid.ToString());
        new WWW(GameConfig.URL_Friend, form);
        Assert.True(Frames.RunUntil(() => TCP_SaveGameObject.Self.Eail_Num == 2, 10f));
        UIManage.Self.GetFrm<CtrlTips>().ShowEmail(1);
        GiftListItem[] rows = null;
        // The wait needs two rows and Eail_Num still at 2, so filling the rows has not itself
        // lowered the count.
        Assert.True(Frames.RunUntil(() => (rows = UIManage.Self.GetFrm<CtrlTips>().GetComponentsInChildren<GiftListItem>()).Length == 2 && TCP_SaveGameObject.Self.Eail_Num == 2, 10f));
        rows[0].Sm_click();
        // Opening B's row lowers Eail_Num from 2 to 1 at once; accepting must leave it at 1, so
        // the one request is not counted off twice.
        Assert.Equal(1, TCP_SaveGameObject.Self.Eail_Num);
        Part<GiftTip>(UIManage.Self.GetFrm<CtrlTips>(), "myGiftTip").Sm_clicl_Tongyi();
        Assert.Equal(1, TCP_SaveGameObject.Self.Eail_Num);

        // The push channel lost, the next check (every 5 s) connects a new socket and logs in again.
        MessageLogic.ts.ts.Disconnect(false);
        // A's push-login count must go from 1 to 2 within 8 seconds of real time.
        Assert.True(Frames.RunUntil(() => standIn.Logged("[push] <- login " + aUid) == 2, 8f));
    }

    [Fact]
    public void APushMessageCutAcrossTwoReadsArrivesWhole()
    {
        // Port 0 lets the system pick a free port, which Connect reads back through LocalEndpoint.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        TcpSocket push = new GameObject().AddComponent<TcpSocket>();
        push.ts = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        push.ts.Connect(listener.LocalEndpoint);
        using Socket server = listener.AcceptSocket();
        List<string> got = new List<string>();
        // Each whole line the socket takes in is added to got, without its newline.
        push.OnJsonDataArrived += got.Add;
        // The cut falls inside a character's bytes.
        byte[] data = Encoding.UTF8.GetBytes("{\"status\":\"1\",\"info\":\"你好\"}\n{\"status\":\"3\"}\n");
        server.Send(data, 0, 24, SocketFlags.None);
        // Recv is called by hand, not through Frames; a partial line given out by this first read
        // would add an entry and fail the final comparison.
        push.Recv();
        server.Send(data, 24, data.Length - 24, SocketFlags.None);
        push.Recv();
        Assert.Equal(new[] { "{\"status\":\"1\",\"info\":\"你好\"}", "{\"status\":\"3\"}" }, got);
        push.ts.Close();
        listener.Stop();
    }

    // Whether the game server's bag (2_72, as the refresh 2_91 brings it) comes to hold this many of the item.
    static bool InBag(int item, int count)
    {
        // The bag is emptied first, and the wait also needs MyItem to be non-empty, so a count,
        // even 0, is accepted only once the bag refreshed by 2_91 has arrived; an item not found
        // counts as 0.
        Desk.Players[0].Bag.MyItem.Clear();
        MessageLogic.SendMsg_2_91(1);
        return Frames.RunUntil(() => (Desk.Players[0].Bag.FindItem(item)?.Count ?? 0) == count && Desk.Players[0].Bag.MyItem.Count > 0, 10f);
    }

    [Fact]
    public void AGiftGivenLeavesTheBagAndLandsInTheOthersWhenTaken()
    {
        using StandIn standIn = new StandIn();
        var b = standIn.LoggedIn();
        int bUid = Desk.Players[0].Uid;
        standIn.LoggedIn();
        // Two logins give two login_reward posts; the second account, now current, must hold two
        // of item 103.
        Assert.True(Frames.RunUntil(() => standIn.Logged("POST /login_reward") == 2, 10f));
        Assert.True(InBag(103, 2));

        CtrlTips tips = UIManage.Self.GetFrm<CtrlTips>();
        tips.ShowGift_List(bUid.ToString(), "B");
        tips.SendGift_List(GameConfig.SrcItemList.GetSrcItemById(103));
        // Giving one lowers the local count to 1, and InBag then confirms the server holds 1 as
        // well.
        Assert.True(Frames.RunUntil(() => Desk.Players[0].Bag.FindItem(103).Count == 1, 10f));
        Assert.True(InBag(103, 1));

        Assert.Equal(1, standIn.Login(b.user, b.pwd));
        Assert.True(Frames.RunUntil(() => MessageLogic.m_LoginState == 3, 10f));
        // B has two of item 103 from its own login reward; taking the gift makes three.
        Assert.True(InBag(103, 2));
        Mailbox(standIn);
        giftinfoNew gift = GiftList_New.ListgiftinfoNew.Single();
        Assert.Equal("103", gift.toolid);
        tips.ShowGiftTip(gift);
        Part<GiftTip>(tips, "myGiftTip").sm_click_Shouqu();
        Assert.True(Frames.RunUntil(() => standIn.Logged("POST /Url_tool_revice") == 1, 10f));
        Assert.True(InBag(103, 3));

        // Taken once: the mail is gone, a second take gets nothing.
        Mailbox(standIn);
        Assert.Empty(GiftList_New.ListgiftinfoNew);
        // Taking the same autoid again posts Url_tool_revice a second time, yet the bag must stay
        // at three.
        GameWWW.Tool_reviceNew(gift.autoid, 103);
        Assert.True(Frames.RunUntil(() => standIn.Logged("POST /Url_tool_revice") == 2, 10f));
        Assert.True(InBag(103, 3));
    }

    [Fact]
    public void AGiftBoughtForAnotherIsPaidFromTheCoinsAndLandsInTheirMailbox()
    {
        using StandIn standIn = new StandIn();
        var b = standIn.LoggedIn();
        int bUid = Desk.Players[0].Uid;
        standIn.LoggedIn();
        // The server's coins are read before buying and must then drop by exactly CoinVal, the
        // shop price of item 105.
        long coins = RewardTests.CoinsOnServer(standIn);
        CtrlTips tips = UIManage.Self.GetFrm<CtrlTips>();
        tips.ShowGift_List(bUid.ToString(), "B");
        tips.SendGift_List(GameConfig.SrcItemList.GetSrcItemById(105));
        Assert.True(Frames.RunUntil(() => standIn.Logged("POST /URL_Hiddenshop") == 1, 10f));
        Assert.True(RewardTests.CoinsOnServerAre(standIn, coins - ShopConfig.GetShopItemByID(105).CoinVal));

        // One for a player who is not there is refused with the stand-in's words, and nothing is paid.
        tips.ShowGift_List("1", "X");
        tips.SendGift_List(GameConfig.SrcItemList.GetSrcItemById(105));
        UILabel tip = Part<UILabel>(UIManage.Self.GetFrm<AllSuccesTips>(), "lbtip");
        Assert.True(Frames.RunUntil(() => tip.text == "用户不存在", 10f));
        Assert.True(RewardTests.CoinsOnServerAre(standIn, coins - ShopConfig.GetShopItemByID(105).CoinVal));

        Assert.Equal(1, standIn.Login(b.user, b.pwd));
        Assert.True(Frames.RunUntil(() => MessageLogic.m_LoginState == 3, 10f));
        Mailbox(standIn);
        Assert.Equal("105", GiftList_New.ListgiftinfoNew.Single().toolid);
    }

    [Fact]
    public void AnotherPlayersDetailsComeFromTheirAccount()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        int bUid = Desk.Players[0].Uid;
        long bCoins = RewardTests.CoinsOnServer(standIn);
        // bCoins and bCharm are read while B is still current, before the next LoggedIn makes
        // another account Desk.Players[0].
        Assert.True(Frames.RunUntil(() => Desk.Players[0].m_Coin3 > 0, 10f));     // the login reward's charm is in (3_5 asked)
        long bCharm = Desk.Players[0].m_Coin3;
        standIn.LoggedIn();
        UIFrmShowGiving giving = UIManage.Self.GetFrm<UIFrmShowGiving>();
        giving.Show(0, 0, 0, 2, bUid.ToString());
        // The wait needs Room.UesJson to hold B's uid and the money label to show B's coins; the
        // Charm label must then match as well.
        Assert.True(Frames.RunUntil(() => Room.UesJson.m_Uid == bUid && Part<UILabel>(giving, "money").text == bCoins.ToString(), 10f));
        Assert.Equal(bCharm.ToString(), Part<UILabel>(giving, "Charm").text);
    }
}
