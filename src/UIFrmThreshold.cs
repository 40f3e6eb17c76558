/*
 * Shows a timed notice panel and, when it closes by countdown or button, runs a follow-up chosen
 * by the stop code passed to Show or VipShow. Both show methods set the label, store the code in
 * state and start a five-second countdown that ends in AllHide. AllHide acts on code 6 by trying
 * to move the player into a higher room. It then opens the girl-tips panel if StatevipTishi set
 * the flag, or else hides this panel, and resets state to 0.
 */
using UnityEngine;
using System.Collections;

public class UIFrmThreshold : UIFrmBase
{
    [SerializeField]
    UILabel lbtip;

    [SerializeField]
    UISprite sprRoom;

    int state = 0;
    int roomindex= -1;
    bool vipstate = false;
   
    /// <summary>
    /// An empty val shows the panel but skips the text, the stop code and the countdown, so the
    /// panel stays open until btnClose. The countdown is always 5 seconds whatever stoptime is.
    /// </summary>
    public void Show(string val, int stoptime)
    {
        base.Show();
        if (val == string.Empty) return;
        lbtip.text = val;
        StartCoroutine(timer(5));
        state = stoptime;
    }
    /// <summary>
    /// Only roomIndex 2 and 4 change the background sprite; any other index keeps whatever sprite
    /// was set before.
    /// </summary>
    public void VipShow(string val, int stoptime, int roomIndex)
    {
        Debug.LogError("roomIndex = " + roomIndex);
        if (roomIndex == 2)
        {
            sprRoom.spriteName = "bg_gaoshou";
        }
        else if (roomIndex == 4)
        {
            sprRoom.spriteName = "bg_dashi";
        }
        base.Show();
        if (val == string.Empty) return;
        lbtip.text = val;
        state = stoptime;	
		StartCoroutine(timer(5));
    }
    /// <summary>
    /// Waits one second i times, so timer(5) calls AllHide after about five seconds. A btnClose
    /// before then does not stop it, so that later AllHide finds state 0 and just hides.
    /// </summary>
    System.Collections.IEnumerator timer(int i)
    {
        int temp=0;
        while (temp < i)
        {
            yield return new WaitForSeconds(1);
            temp++;
        }
        AllHide();
    }

    /// <summary>
    /// Makes the next AllHide open the girl-tips panel instead of hiding this one. roomindex is
    /// stored and cleared here but never read in this class.
    /// </summary>
    public void StatevipTishi(int i)
    {
        vipstate = true;
        roomindex = i;
    }
    public void btnClose()
    {
        AllHide();
    }

    /// <summary>
    /// Case 6 acts only when the current room index is above 0, the coin type is 0 and the player's
    /// m_Coin0 exceeds limitMax of the room type's entry for that coin type.
    /// </summary>
    void AllHide()
    {
        switch (state)
        {
            case 6:
                if (Room.currRoomInfo.roomIndex > 0)
                {
                    long tims = Room.GetRoomTypeByRoomIndex(Room.currRoomInfo.roomIndex).LimitCoin[(int)Room.currRoomInfo.coinType].limitMax;
                    if (Desk.Players[0].m_Coin0 > tims&&Room.currRoomInfo.coinType==0)
                    {
                        // Walks the list from the start and skips index 3 and any room not above the
                        // current one; the first room that passes checkCanEnterRoom2, the one the
                        // notice named, leads to an EnterRoom call.
                        for (int i = 0; i < Room.RoomList.Count; i++)
                        {
                            if (Room.RoomList[i].RoomIndex != 3 && Room.RoomList[i].RoomIndex > Room.currRoomInfo.roomIndex)
                            {
                                Player p = Desk.Players[0];
                                int error = Room.checkCanEnterRoom2(p, Room.RoomList[i]);
                                if (error == 0)
                                {
                                    uiMainOper.Self.Hide();
                                    UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadingGame);
                                    UIManage.Self.EnterRoom(Room.RoomList[i], 0, 0);
                                    break;
                                }
                            }
                        }
                    }
                }
                break;
        }

        if (vipstate)
        {
            UIManage.Self.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strmenkan, 1);
            vipstate = false;
            roomindex = -1;
        }
        else
        {
            Hide();
        }
        // Reset last, so a later close with no new Show does nothing in the switch.
        state = 0;
    }

    /// <summary>
    /// Opens the pay panel for the local player with 3 and the first listed room, then runs the
    /// back-to-hall flow, which also hides this panel.
    /// </summary>
    public void Vip_Btn()
    {
        UIManage.Self.GetFrm<UIFrmPayOne>().Show(Desk.Players[0], 3, Room.RoomList[0]);
        sm_back_click();
        Hide();
    }

    //labelevent
    public void sm_back_click()
    {
        // Logs a hall-return event and leaves the game in every player state. Only while the state
        // is Gameing does it first send message 4_1 with false.
        UIFrmGameMatch.Self.MatchTishiHide();
        velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_GoBackHall");
        UIManage.Self.GetFrm<UIFrmBegin>().Hide();
        if (Desk.Players[0].State == (byte)SelfState.Init)//没进入游戏桌面
        {
            UIManage.Self.LeaveGame();
        }
        else if (Desk.Players[0].State != (byte)SelfState.Gameing)
        {
            UIManage.Self.LeaveGame();
        }
        else
        {
            GameMsg.Self.SendMsg_4_1(false);
            UIManage.Self.LeaveGame();
        }
        Hide();
    }

}
