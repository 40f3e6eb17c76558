using UnityEngine;
using Xunit;

// The rules of the shared classes that the hall's jobs read.
public class SharedClassesTests
{
    static VipConfig ShippedVipConfig()
    {
        return XMlDesSer.XmlDeserialize<VipConfig>(Resources.Load<TextAsset>("game/vipinfo").text);
    }

    [Fact]
    public void VipLevelIsTheHighestTierReached()
    {
        VipConfig config = ShippedVipConfig();
        Assert.Null(config.GetVip(599));
        Assert.Equal(1, config.GetVip(600).VipLevel);
        Assert.Equal(1, config.GetVip(2999).VipLevel);
        Assert.Equal(2, config.GetVip(3000).VipLevel);
        Vip top = config.VipInfo[config.VipInfo.Length - 1];
        Assert.Same(top, config.GetVip(long.MaxValue));
        Assert.Equal(3, config.VipGetNextVip(config.GetVip(3000)).VipLevel);
        Assert.Null(config.VipGetNextVip(top));
    }

    [Fact]
    public void ZipUnpacksWhatLzmaPacked()
    {
        byte[] voice = new byte[5000];
        for (int i = 0; i < voice.Length; i++) voice[i] = (byte)(i * 7 % 251);
        byte[] packed = Zip.ZipDate(voice);
        Assert.NotEqual(voice.Length, packed.Length);
        Assert.Equal(voice, Zip.UnZipDate(packed));
    }
}
