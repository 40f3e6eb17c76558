/*
 * Detail panel for one room. Show(roomIdex) fills the name, base stake and description from
 * ConstString and Room.RoomList. sm_ok_click then tries to enter that room for Desk.Players[0],
 * branching on Room.checkCanEnterRoom2 the same way the room list panel does. currIdex ties the
 * panel to the shown room so that late image callbacks can be matched.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIFrmRoomInfo : UIFrmBase
{
    [SerializeField]
    private UILabel lbCoin;
    [SerializeField]
    private UILabel lbTips;
    [SerializeField]
    private UILabel lbRoomName;
    [SerializeField]
    private UITexture imgAds;
    private RoomType currRoom;
    /// <summary>
    /// A value of -1 means no room is shown. Show sets it and sm_close_click resets it.
    /// </summary>
    private int currIdex = -1;

    public void sm_close_click()
    {

        velnetraTalkingData.Self.SetUserEvent(UserWant.InRoom, Desk.Players[0], currRoom, "in room _Close");
        Hide();
        currIdex = -1;
    }

    public void Show(int roomIdex)
    {
        currRoom = Room.RoomList[roomIdex];
        currIdex = roomIdex;

        // RoomName is indexed with the same roomIdex as RoomList, so both need an entry at that
        // index.
        lbRoomName.text= ConstString.Constring.RoomName[roomIdex];
        lbCoin.text = ConstString.Constring.strDijin + "：" + currRoom.DiJin.ToString();//底金
        lbTips.text = currRoom.roomDesc1;//"房间描述"
        imgAds.enabled = true;
        try
        {

        }
        catch (Exception)
        {
            Debug.LogError("ads room info err");
        }
        base.Show();
    }

    void GetimgCallback(int ret, string num, Texture2D Tex, object arg)
    {
        // A texture is applied only if its arg still equals currIdex. A reply for a room shown
        // earlier, or one arriving after close (currIdex -1), is dropped.
        if (ret == 0 && ((int)arg) == currIdex)
        {
            imgAds.mainTexture = Tex;
        }
    }
    /// <summary>
    /// Unlike the room list panel, entering from here does not clear Desk.IsdeskPwd.
    /// </summary>
    public void sm_ok_click()
    {
        Player player = Desk.Players[0];
        int result = Room.checkCanEnterRoom2(player, currRoom);
        if (result == 0)
        {
            UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadingGame);
            UIManage.Self.EnterRoom(currRoom, 0, 0);
            velnetraTalkingData.Self.SetUserEvent(UserWant.InRoom, Desk.Players[0], currRoom, "in room begin");
        }
        else if (result == 2)
        {
            UIFrmGirlTips girl = UIManage.Self.GetFrm<UIFrmGirlTips>();
            girl.Show(1, ConstString.Constring.strmenkan, 1);
            //显示更多房间提示
            velnetraTalkingData.Self.SetUserEvent(UserWant.InRoom, Desk.Players[0], currRoom, "in room err_MoneyOver");
            return;
        }
        else if (result == 1)
        {
            // The mode-1 pay panel opens only when no room with RoomState >= 0 accepts the player
            // and this is room 0. Every other result-1 case opens mode 0.
            bool result1 = true;

            List<RoomType> roomList = Room.RoomList;
            Player p = Desk.Players[0];
            for (int i = 0; i < roomList.Count; i++)
            {
                if (roomList[i].RoomState >= 0 && Room.checkCanEnterRoom(p, roomList[i], true))
                {
                    result1 = false;
                    break;
                }
            }

            //check if more than all rooms,show recommond room
            if (result1 && currIdex == 0)
            {
                UIManage.Self.GetFrm<UIFrmPayOne>().Show(player, 1, currRoom);
            }
            else
            {
                UIManage.Self.GetFrm<UIFrmPayOne>().Show(player, 0, currRoom);
            }
        }
        //VIP房间
        else if (result == 3)
        {
            UIFrmGirlTips girl = UIManage.Self.GetFrm<UIFrmGirlTips>();
            girl.Show(2, ConstString.Constring.strVipRoom, 1);
            return;
        }
        sm_close_click();

    }

    void t0_eventFrmHide()
    {
        sm_close_click();
    }

}
