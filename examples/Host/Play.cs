// The start with --play: the player at the table. In the hall it presses the quick-start button (what
// UIFrmSystem.Sm_Clikc_begin does); at the desk it takes an option the table offers (hu, peng, gang,
// else pass) and on its turn clicks a tile of its hand, as the player would. It prints the hand from
// the messages the table decodes (read from their bytes, after GameMsg has read them).
using System;
using System.Linq;
using UnityEngine;

static class Play
{
    static bool entered, settled, answered = true;
    static float settledAt;

    public static void Start()
    {
        MessageLogic.event_DecodeMsg_2_10 += rooms =>
        {
            if (entered) return;
            entered = true;
            Console.WriteLine("== quick start: room " + rooms[0].RoomIndex);
            UIManage.Self.GetFrm<UIFrmSystem>().Sm_Clikc_begin();
        };
        MessageLogic.event_MessageArrivaled += Show;
        MessageLogic.event_GameState += state =>
        {
            if (state == 2)
                Console.WriteLine("== settlement: " + string.Join(", ", Enumerable.Range(0, 4).Select(i => Desk.Players[i].Nick.TrimEnd('\0') + " " + GameRun.Self.currDeskData.deFen[i])));
        };
    }

    static void Show(MessageDate msg)
    {
        byte[] v = msg.MessageValue;
        if (msg.MessageCmd == 3 && msg.MessageSCmd == 1 && v[0] == 1 && v[1] == 1 && BitConverter.ToInt32(v, 3) > 0)
            Console.WriteLine("== seated at desk " + BitConverter.ToInt32(v, 3) + ", seat " + v[2]);
        if (msg.MessageCmd != 4) return;
        switch (msg.MessageSCmd)
        {
            case 10:
                Console.WriteLine("== deal: dealer seat " + v[1] + ", my tiles " + string.Join(" ", v.Skip(8).Take(v[7]).OrderBy(p => p)));
                break;
            case 11:
                Console.WriteLine("== laizi " + string.Join(" ", v.Skip(3).Take(v[2])));
                break;
            case 20:
                Console.WriteLine("== turn: seat " + v[0] + (v[5] == 0 ? " plays" : " draws " + (v[5] == 100 ? "a tile" : v[5].ToString())) + ", " + BitConverter.ToInt32(v, 6) + " left");
                break;
            case 21:
                Console.WriteLine("== seat " + v[0] + (v[0] == Desk.GetMySiteID() ? " (me)" : "") + ": " + (PaiOper)v[1] + " " + v[2]);
                answered |= v[0] == Desk.GetMySiteID();
                break;
            case 50:
                settled = true;
                settledAt = Time.time;
                break;
        }
    }

    // One frame of the player; true once the settlement has been shown a while.
    public static bool Step()
    {
        uiGameOper oper = uiGameOper.Self;
        if (oper == null || GameRun.Self == null || GameRun.Self.currDeskData.CurrGameState != GameState.Game && !settled) return false;
        string[] buttons = { "btnHu", "btnPeng", "btnGang", "btnGuo" };
        string shown = buttons.FirstOrDefault(b => oper.transform.Find("objBtnArr/" + b).gameObject.activeSelf);
        if (shown != null)
        {
            Console.WriteLine("== I press " + shown);
            if (shown == "btnHu") oper.sm_hu_click();
            else if (shown == "btnPeng") oper.sm_peng_click();
            else if (shown == "btnGang") oper.sm_gang_click();
            else oper.sm_guo_click();
            // A tile is played only once the stand-in has answered the operation, as a player sees it first.
            answered = shown == "btnGuo";
        }
        else if (answered && GameRun.Self.CanChupai && GameRun.Self.playerHandsPai.keyPoint[0].GetComponentsInChildren<Majiang>().FirstOrDefault(m => m.Visible && m.EventsEnable) is Majiang tile)
        {
            Console.WriteLine("== I click tile " + tile.PaiVal);
            tile.SendMessage("OnClick");
        }
        return settled && Time.time > settledAt + 15f;
    }
}
