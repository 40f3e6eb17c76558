using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The table's own rules (MJHelper) as GameRun feeds them: a hand dealt (Init, SetLaizi, AddPai), then the options
// that another seat's discard (CheckOper) or the player's draw (CheckOperZimo) gives, and the operations done (Oper).
// Tiles: 1-4 winds, 5-7 dragons, 10-18, 20-28, 30-38 the suits; seat 3 plays before the player.
public class MJHelperTests : IClassFixture<MJHelperTests.TableScene>
{
    public sealed class TableScene : IDisposable
    {
        readonly StandIn standIn = new StandIn();

        public TableScene()
        {
            Application.LoadLevelAsync("Game");
            Assert.True(Frames.RunUntil(() => GameRun.Self != null, 20f));
        }

        public void Dispose() { standIn.Dispose(); }
    }

    // 东南北 and 中发白 are runs; waits on 17 for its pair.
    static readonly byte[] Waiting = { 1, 2, 4, 5, 6, 7, 10, 11, 12, 20, 21, 22, 17 };

    // A new hand as GameRun.G_Init and G_Begin deal it; 3 is the pizi (a tile that is ganged when drawn).
    static MJHelper Hand(byte[] tiles, params byte[] laizi)
    {
        MJHelper helper = GameRun.Self.mjHelper;
        helper.Init();
        GameRun.Self.currDeskData.Init();
        helper.SetLaizi(laizi.ToList(), new List<byte> { 3 });
        helper.AddPai(tiles.ToList());
        return helper;
    }

    static string Discard(MJHelper helper, byte pai, byte from, int left = 50)
    {
        Majiang tile = new GameObject("pai", typeof(Majiang)).GetComponent<Majiang>();
        tile.PaiVal = pai;
        tile.Owner = from;
        helper.CheckOper(tile, left);
        return Opers(helper);
    }

    static string Draw(MJHelper helper, byte pai, int left = 50)
    {
        helper.AddPai(PaiOper.OPER_NULL, pai);
        helper.CheckOperZimo(pai, left);
        return Opers(helper);
    }

    static string Opers(MJHelper helper)
    {
        return string.Join(" ", helper.CurrOper.Where(o => o.Oper != PaiOper.OPER_TING).Select(o => o.Oper + ":" + o.Pai));
    }

    [Fact]
    public void HuOnlyWithFourSetsAndAPair()
    {
        MJHelper helper = Hand(Waiting);
        Assert.Equal("", Discard(helper, 18, 1));
        Assert.Equal("OPER_HU:17", Discard(helper, 17, 1));
        Assert.True(helper.IsAskingHu);
        // A hu passed: none on a discard until the player draws.
        Assert.Equal("", Discard(helper, 17, 2));
        Assert.StartsWith("OPER_HU:17", Draw(helper, 17));
        // The server's answer to the hu query: 1 leaves hu the only option.
        helper = Hand(new byte[] { 1, 2, 4, 5, 6, 7, 10, 11, 12, 17, 17, 33, 33 });
        Assert.Equal("OPER_HU:33 OPER_PENG:33", Discard(helper, 33, 1));
        helper.AskHuCallBack(1, 0, 0, 0);
        Assert.Equal("OPER_HU:33", Opers(helper));
        Assert.False(helper.IsAskingHu);
    }

    [Fact]
    public void LaiziStandForAnyTileButAreNeitherClaimedNorUsedToClaim()
    {
        byte[] withLaizi = { 1, 2, 4, 5, 6, 7, 10, 11, 25, 20, 21, 22, 17 };
        Assert.Equal("", Discard(Hand(withLaizi), 17, 1));
        Assert.Equal("OPER_HU:17", Discard(Hand(withLaizi, 25, 26), 17, 1));
        // Two laizi are a pair; each one drawn or held may be ganged.
        MJHelper helper = Hand(new byte[] { 1, 2, 4, 5, 6, 7, 10, 11, 12, 20, 21, 22, 25 }, 25, 26);
        Assert.Equal("OPER_HU:26 OPER_LAIZIG:25 OPER_LAIZIG:26", Draw(helper, 26));
        helper = Hand(new byte[] { 1, 2, 4, 5, 6, 7, 10, 13, 16, 23, 24, 25, 25 }, 25);
        Assert.Equal("", Discard(helper, 25, 3));
        Assert.Equal("", Discard(helper, 26, 3));
    }

    [Fact]
    public void ChiOnlyFromTheSeatBeforeAndPengOrGangWithTwoOrThreeAlike()
    {
        MJHelper helper = Hand(new byte[] { 1, 2, 10, 11, 13, 14, 36, 36, 5, 5, 5, 20, 30 });
        Assert.Equal("OPER_CHI_R:10 OPER_CHI_M:11 OPER_CHI_L:12", Discard(helper, 12, 3));
        Assert.Equal("", Discard(helper, 12, 1));
        Assert.Equal("OPER_CHI_R:1", Discard(helper, 3, 3));
        Assert.Equal("OPER_PENG:36", Discard(helper, 36, 2));
        Assert.Equal("OPER_PENG:5 OPER_MGANG:5", Discard(helper, 5, 1));
        Assert.Equal("OPER_PENG:5", Discard(helper, 5, 1, 0));
        Assert.Equal("", Discard(helper, 20, 1));
    }

    [Fact]
    public void OnTheDrawGangFourAlikeTheTileToAPengAndThePizi()
    {
        MJHelper helper = Hand(new byte[] { 5, 5, 5, 5, 3, 36, 36 });
        Discard(helper, 36, 1);
        helper.Oper(0, PaiOper.OPER_PENG, 36, 36);
        helper.CheckOperNoHu(50);
        Assert.Equal("OPER_AGANG:5 OPER_PIZI:3", Opers(helper));
        helper.Oper(0, PaiOper.OPER_PIZI, 3, 0);
        Assert.Equal("OPER_AGANG:5 OPER_BGANG:36", Draw(helper, 36));
        helper.Oper(0, PaiOper.OPER_CHUPAI, 36, 0);
        Assert.Equal("", Draw(helper, 36, 0));
    }

    [Fact]
    public void TingNamesTheDiscardsThatLeaveAWaitAndAfterItNoClaimsButHu()
    {
        MJHelper helper = Hand(new byte[] { 1, 2, 4, 5, 6, 7, 10, 11, 12, 17, 17, 33, 33 });
        Draw(helper, 38);
        PlayerOper ting = helper.CurrOper.Single(o => o.Oper == PaiOper.OPER_TING);
        Assert.Equal(new byte[] { 38 }, ting.tingPaiDic.Keys);
        Assert.Equal(new byte[] { 17, 33 }, ting.tingPaiDic[38]);
        helper.Oper(0, PaiOper.OPER_TING, 38, 0);
        helper.Oper(0, PaiOper.OPER_CHUPAI, 38, 0);
        Assert.Equal(new byte[] { 17, 33 }, helper.CurrCanhuPai);
        Assert.Equal("OPER_HU:33", Discard(helper, 33, 1));
        // The tiles left to draw: four less those in hand and those shown.
        helper.Oper(2, PaiOper.OPER_CHUPAI, 17, 0);
        Assert.Equal(1, helper.GetDeskNoShow(17));
        // A new hand starts without the ting.
        Assert.Equal("OPER_HU:33 OPER_PENG:33", Discard(Hand(new byte[] { 1, 2, 4, 5, 6, 7, 10, 11, 12, 17, 17, 33, 33 }), 33, 1));
    }
}
