using UnityEngine;
using Xunit;

// The rules of the shared classes that the hall's jobs read.
public class SharedClassesTests
{
    static VipConfig ShippedVipConfig()
    {
        // The tiers come from the XML the game ships, so the thresholds below follow that file.
        return XMlDesSer.XmlDeserialize<VipConfig>(Resources.Load<TextAsset>("game/vipinfo").text);
    }

    [Fact]
    public void VipLevelIsTheHighestTierReached()
    {
        VipConfig config = ShippedVipConfig();
        // Below 600 there is no tier. 2999 is still tier 1, and 3000 reaches tier 2.
        Assert.Null(config.GetVip(599));
        Assert.Equal(1, config.GetVip(600).VipLevel);
        Assert.Equal(1, config.GetVip(2999).VipLevel);
        Assert.Equal(2, config.GetVip(3000).VipLevel);
        Vip top = config.VipInfo[config.VipInfo.Length - 1];
        // Any amount past the last threshold returns the last tier itself.
        Assert.Same(top, config.GetVip(long.MaxValue));
        Assert.Equal(3, config.VipGetNextVip(config.GetVip(3000)).VipLevel);
        Assert.Null(config.VipGetNextVip(top));
    }

    [Fact]
    public void ZipUnpacksWhatLzmaPacked()
    {
        byte[] voice = new byte[5000];
        // i*7 % 251 gives a varied byte pattern, so the packed length differs from the 5000 input
        // bytes.
        for (int i = 0; i < voice.Length; i++) voice[i] = (byte)(i * 7 % 251);
        byte[] packed = Zip.ZipDate(voice);
        Assert.NotEqual(voice.Length, packed.Length);
        Assert.Equal(voice, Zip.UnZipDate(packed));
    }

    [Fact]
    public void DeskIndexesCountFromMySeat()
    {
        // Resets the shared desk, since other tests leave their seats in Desk.Players.
        Desk.InitDeskPlayer();
        Desk.Players[0].Siteid = 2;
        Desk.Players[1].m_Uid = 0;
        Desk.Players[3].m_Uid = 77;
        Assert.Equal(0, Desk.GetSiteIndexBySiteId(2));
        Assert.Equal(1, Desk.GetSiteIndexBySiteId(3));
        // With my seat at 2, seat 3 is index 1 and seat 1 wraps round to index 3. Seat 4 comes
        // back as 4.
        Assert.Equal(3, Desk.GetSiteIndexBySiteId(1));
        Assert.Equal(4, Desk.GetSiteIndexBySiteId(4));
        Desk.Update_deskPlayer(new[] { true, true, false, true });
        Assert.Equal(2, Desk.currDeskPlayerNum);
        // Seat 3 maps to index 1, whose player has uid 0, and 255 comes back.
        Assert.Equal(255, Desk.GetPlayerIndexBySiteId(3));
        Assert.Equal(3, Desk.GetPlayerIndexBySiteId(1));
        Assert.Same(Desk.Players[3], Desk.GetPlayerByID(77));
        Assert.Null(Desk.GetPlayerByID(78));
    }

    [Fact]
    public void BagCountsItemsByList()
    {
        PlayerBag bag = new PlayerBag();
        bag.MyItem.Add(new ItemSrc { Srcid = 101, Count = 2 });
        bag.RecItem.Add(new ItemSrc { Srcid = 105, Count = 4 });
        bag.AddItem(101, 3);
        bag.AddItem(101, -1);
        // 2 + 3 - 1 = 4 in MyItem.
        Assert.Equal(4, bag.FindItem(101).Count);
        // Item 105 is only in RecItem, which FindItem does not search.
        Assert.Null(bag.FindItem(105));
        Assert.Equal(4, bag.GetRevItemCountByID(105).Count);
        Assert.Null(bag.GetRevItemCountByID2(105));
    }

    [Fact]
    public void HallUrlsReadFromXml()
    {
        HallURL urls = XMlDesSer.XmlDeserialize<HallURL>(
            "<?xml version=\"1.0\"?><HallURL><LoginIP><string>127.0.0.2</string><string>127.0.0.3</string></LoginIP>" +
            "<REG_URL>http://h/reg</REG_URL></HallURL>");
        Assert.Equal(new[] { "127.0.0.2", "127.0.0.3" }, urls.LoginIP);
        Assert.Equal("http://h/reg", urls.REG_URL);
    }
}
