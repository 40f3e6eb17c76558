/*
 * Runs the prompt shown after the player loses and falls below a room's coin floor. Show picks the
 * wording and button labels and stores the chosen follow-up in MessageLogic.roomType. sm_click_pay
 * then opens UIFrmPayOne with reason 0, and sm_click_back moves on only when roomType is positive.
 * sm_click_bank opens the bank.
 */
using UnityEngine;

public class UIFrmPayOne2 : UIFrmBase {

    private static UIFrmPayOne2 self;

    private RoomType curRoom;

    [SerializeField]
    private UILabel lblContent;

    [SerializeField]
    private UIButton btnChongzhi;

    [SerializeField]
    private UIButton btnClose;

    public static UIFrmPayOne2 Self {
        get { return self; }
    }

    public void sm_click_pay() {
        sm_close();
        UIManage.Self.GetFrm<UIFrmPayOne>().Show(Desk.Players[0], 0, curRoom);
        // roomType is reset to -1 after the quick top-up window opens, so a later back click only
        // closes.
        MessageLogic.roomType = -1;
    }

    /// <summary>
    /// Shows the prompt after a loss; MessageLogic.roomType records the choice: a lower room index,
    /// 0 for top-up only, or -1 if no lower room fits.
    /// </summary>
    public void Show(RoomType room) {
        Show();

        Player m_Player = Desk.Players[0];
        curRoom = room;
        // The threshold is the limitMin, for the current coin type, of the room at the first list
        // position. Only a player above it, in a coin type 0 room, gets a lower room searched.
        long canEnterRoom = Room.GetRoomTypeByRoomIndex(Room.RoomList[0].RoomIndex).LimitCoin[(int)Room.currRoomInfo.coinType].
            limitMin;
        Debug.LogError("canEnterRoom = " + canEnterRoom);
        if (Desk.Players[0].m_Coin0 > canEnterRoom && room.CoinType == 0) {
            lblContent.text = string.Format(
                "尊敬的玩家：您已被{0}打败，金币低于{1}场要求，补充金币马上复仇",
                ConstString.Constring.RoomName[room.RoomIndex],
                ConstString.Constring.RoomName[room.RoomIndex]);
            // -1 stays if the search below finds nothing, leaving the close button as "再想想".
            MessageLogic.roomType = -1;
            btnChongzhi.transform.FindChild("animation/back/Label").GetComponent<UILabel>().
                text = "快速充值";
            btnClose.transform.FindChild("animation/back/Label").GetComponent<UILabel>().
                text = "再想想";
            // Walks list positions from room.RoomIndex - 1 down to 0, skipping entries whose
            // RoomIndex is 3 or 5. The first entry for which checkCanEnterRoom2 returns 0 becomes
            // the target. From RoomIndex 4 it tries positions 3, 2, 1, 0 in that order.
            for (int i = room.RoomIndex - 1; i >= 0; i--) {
                if (Room.RoomList[i].RoomIndex == 3 || Room.RoomList[i].RoomIndex == 5) {
                    continue;
                }
                int ret = Room.checkCanEnterRoom2(m_Player,
                    Room.RoomList[i]);
                Debug.LogError("ret" + ret + "======= i = " + i);
                if (ret == 0) {
                    MessageLogic.roomType = Room.RoomList[i].RoomIndex;
                    btnChongzhi.transform.FindChild("animation/back/Label").GetComponent<UILabel>().
                        text = "快速充值";
                    btnClose.transform.FindChild("animation/back/Label").GetComponent<UILabel>().
                        text = string.Format("去{0}场试试",
                        ConstString.Constring.RoomName[Room.RoomList[i].RoomIndex]);
                    break;
                }
            }
        }
        else {
            // 0 means top-up only, so sm_click_back just closes.
            MessageLogic.roomType = 0;
            lblContent.text = string.Format(
                "尊敬的玩家：您被玩家打败，金币低于本房间要求，充点金币马上复仇");
            btnChongzhi.transform.FindChild("animation/back/Label").
                GetComponent<UILabel>().text = "马上复仇";
            btnClose.transform.FindChild("animation/back/Label").GetComponent<UILabel>().
                text = "再想想";
        }

        UIManage.Self.Sm_Click_cloesAll();
    }

    public void sm_click_back() {
        // Only a positive roomType, set by the search in Show, hides the score window and calls
        // UIFrmSystem's Sm_Clikc_begin.
        if (MessageLogic.roomType > 0) {
            uiSuanfen.Self.suanFenFrm.hide();
            sm_close();
      
            UIManage.Self.GetFrm<UIFrmSystem>().Sm_Clikc_begin();
        }
        else {
            sm_close();
        }
    }

    public void sm_click_bank() {
        sm_close();
        UIManage.Self.GetFrm<UIFrmSystem>().sm_bank_click();
    }

    /// <summary>
    /// Hides both this window and uiMainOper before calling Sm_clicl_ShowAll.
    /// </summary>
    public void sm_close() {
        Hide();
        uiMainOper.Self.Hide();
        UIManage.Self.Sm_clicl_ShowAll();
    }
}
