using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Rooms, desks and a hand of mahjong, through the hall's and the table's own code against the stand-in.
public class TableTests
{
    static TableTests()
    {
        Environment.SetEnvironmentVariable("GAMESERVER_ROBOT_MS", "30");
    }

    [Fact]
    public void QuickStartEntersTheFirstRoomAndSitsAtADeskWithRobots()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        UIManage.Self.GetFrm<UIFrmSystem>().Sm_Clikc_begin();
        Assert.True(Frames.RunUntil(() => Desk.Deskid > 0 && Desk.currDeskPlayerNum == 4, 20f));
        Assert.Equal(Room.RoomList[0].RoomIndex, Room.currRoomInfo.roomIndex);
        Assert.NotNull(GameRun.Self);
        Assert.StartsWith("机器人", Desk.Players[1].Nick);
    }

    [Fact]
    public void AHandIsPlayedToItsSettlement()
    {
        using StandIn standIn = new StandIn();
        standIn.LoggedIn();
        Time.timeScale = 5f;
        int state = 0, discards = 0, opers = 0;
        MessageLogic.event_GameState += s => state = s;
        UIManage.Self.EnterRoom(Room.RoomList[0], 0, 0);
        Assert.True(Frames.RunUntil(() =>
        {
            if (Button("btnHu")) uiGameOper.Self.sm_hu_click();
            else if (Button("btnPeng")) uiGameOper.Self.sm_peng_click();
            else if (Button("btnGang")) uiGameOper.Self.sm_gang_click();
            else if (Button("btnGuo")) uiGameOper.Self.sm_guo_click();
            else if (GameRun.Self != null && GameRun.Self.currDeskData.CurrGameState == GameState.Game && GameRun.Self.CanChupai && MyTile() is Majiang tile)
            {
                tile.SendMessage("OnClick");
                discards++;
                return false;
            }
            else return state == 2;
            opers++;
            Answered(standIn);
            return false;
        }, 90f));
        Assert.True(discards > 0 && opers > 0);
        Assert.True(Frames.RunUntil(() => uiSuanfen.Self.suanFenFrm.gameObject.activeSelf, 20f));
        Assert.Equal(1, standIn.Logged("-> 4_50"));
        Assert.True(standIn.Logged("[game] <- 4_21") >= discards + opers);
    }

    // Runs frames until the stand-in has been quiet a while: the answer to an operation (its echo, a replacement
    // draw) is in before a tile is clicked, as a player sees it before playing on.
    internal static void Answered(StandIn standIn)
    {
        int lines = -1;
        System.Diagnostics.Stopwatch quiet = System.Diagnostics.Stopwatch.StartNew();
        Frames.RunUntil(() =>
        {
            if (standIn.Logged("[game]") != lines) { lines = standIn.Logged("[game]"); quiet.Restart(); }
            return quiet.ElapsedMilliseconds > 300;
        });
    }

    internal static bool Button(string name)
    {
        return uiGameOper.Self != null && uiGameOper.Self.transform.Find("objBtnArr/" + name).gameObject.activeSelf;
    }

    internal static Majiang MyTile()
    {
        return GameRun.Self.playerHandsPai.keyPoint[0].GetComponentsInChildren<Majiang>().FirstOrDefault(m => m.Visible && m.EventsEnable);
    }
}
