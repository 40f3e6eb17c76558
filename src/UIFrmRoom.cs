/*
 * Lists the rooms of Room.RoomList and lets the player enter one. Show(type) records the mode in
 * TypeState and, in mode 0, writes each room's description, base stake and entry range into the
 * label arrays. The room buttons either open the timed-game list (mode 1) or pass a list index to
 * sm_ok_click. That method asks Room.checkCanEnterRoom2 whether Desk.Players[0] may enter and
 * branches on the result. Sm_Clikc_begin scans rooms from the end to enter the highest-indexed
 * allowed one. Successful entries, result 2 and closing are logged through
 * velnetraTalkingData.Self.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIFrmRoom : UIFrmBase
{
    [SerializeField]
    private GameObject[] roomItem;
    [SerializeField]
    private GameObject Root;
    private UIScrollView dpanel;
    [SerializeField]
    private UILabel[] Rujin;
    [SerializeField]
    private UILabel[] Dijin;
    [SerializeField]
    private UITexture[] imgAds;
    [SerializeField]
    private UILabel[] TiShi;


    private int IsPlayedAnimation = 0;
    /// <summary>
    /// spriteList and colorList are paired lists: reColor gives spriteList[j] back colorList[j], so
    /// both must grow together.
    /// </summary>
    private List<UISprite> spriteList = new List<UISprite>();
    private List<Color> colorList = new List<Color>();
    /// <summary>
    /// In mode 0, Show fills the room labels. In mode 1, every room button opens ShowTiemGame(2)
    /// instead of entering a room.
    /// </summary>
    private int TypeState;


    /// <summary>
    /// This holds the room last picked through sm_ok_click. It stays null until then and is what
    /// sm_close_click logs.
    /// </summary>
    private RoomType currRoom;

    #region Method
    protected override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// The button handlers map to list indices 0, 1, 3 and 4; list index 2 has no button here.
    /// </summary>
    public void sm_roomItem0()
    {
        if (TypeState == 1)
        {
            UIManage.Self.ShowTiemGame(2);
        }
        else
        {
            sm_ok_click(0);
        }
    }

    public void sm_roomItem1()
    {
        if (TypeState == 1)
        {
            UIManage.Self.ShowTiemGame(2);
        }
        else
        {
            sm_ok_click(1);
        }
    }
    /// <summary>
    /// 3
    /// </summary>
    public void sm_roomItem2()
    {
        if (TypeState == 1)
        {
            UIManage.Self.ShowTiemGame(2);
        }
        else
        {
            sm_ok_click(3);
        }
    }
    /// <summary>
    /// 4
    /// </summary>
    public void sm_roomitem3()
    {
        if (TypeState == 1)
        {
            UIManage.Self.ShowTiemGame(2);
        }
        else
        {
            sm_ok_click(4);
        }
    }

    public void sm_ok_click(int roomIdex)
    {
        // roomIdex indexes Room.RoomList directly, so it must be below its count. The player
        // checked is always Desk.Players[0].
        currRoom = Room.RoomList[roomIdex];
        Player player = Desk.Players[0];
        int result = Room.checkCanEnterRoom2(player, currRoom);
        // On result 0 the desk-password flag is cleared, the room is entered, and control falls
        // through to sm_close_click.
        if (result == 0)
        {
            Desk.IsdeskPwd = false;
            UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadingGame);
            UIManage.Self.EnterRoom(currRoom, 0, 0);
            velnetraTalkingData.Self.SetUserEvent(UserWant.InRoom, Desk.Players[0], currRoom, "in room begin");
        }
        else if (result == 2)
        {
            // Result 2 shows strmenkan, logs err_MoneyOver and returns, leaving this panel open.
            UIFrmGirlTips girl = UIManage.Self.GetFrm<UIFrmGirlTips>();
            girl.Show(1, ConstString.Constring.strmenkan, 1);
            //显示更多房间提示
            velnetraTalkingData.Self.SetUserEvent(UserWant.InRoom, Desk.Players[0], currRoom, "in room err_MoneyOver");
            return;
        }
        else if (result == 1)
        {
            // On result 1, result1 stays true only if no room with RoomState >= 0 passes
            // checkCanEnterRoom for the player. UIFrmPayOne then opens with 1, otherwise with 0,
            // and afterwards the panel closes.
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
            if (result1)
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
            // Result 3 shows the strVipRoom tip and returns without closing.
            UIFrmGirlTips girl = UIManage.Self.GetFrm<UIFrmGirlTips>();
            girl.Show(2, ConstString.Constring.strVipRoom, 1);
            return;
        }
        // This line is reached for results 0 and 1 and for any other code, which just closes the
        // panel.
        sm_close_click();

    }
    #endregion

    public void Show(int type)
    {
        Root.transform.localScale = new Vector3(1, 1, 1);
        TypeState = type;
        base.Show();
        if (TypeState == 0)
        {
            // Rooms with RoomIndex 3 get no labels. Entries 0 and 1 use label slots 0 and 1, and
            // entries above 1 use slot i - 1, so entry 3 fills slot 2 and entry 4 fills slot 3.
            // Entries 1 and 2 share slot 1, and the later write wins if neither is skipped.
            for (int i = 0; i < Room.RoomList.Count; i++)
            {
                if (Room.RoomList[i].RoomIndex != 3)
                {
                    if (i > 1)
                    {
                        TiShi[i - 1].text = Room.RoomList[i].roomDesc1;
                        Dijin[i - 1].text = Room.RoomList[i].DiJin.ToString() + ConstString.Constring.strJin;
                        string zuiValStr1 = "0";
                        // The minimum entry coin is shortened. Values from 100000000 up are
                        // divided by 100000000, rounded to one decimal and given coinScale[8].
                        // Values from 10000 up use 10000 and coinScale[4], and smaller values
                        // print as they are. So 250000 becomes 25 plus coinScale[4], and 150000000
                        // becomes 1.5 plus coinScale[8].
                        if (Room.RoomList[i].LimitCoin[0].limitMin >= 100000000)
                        {
                            zuiValStr1 = System.Math.Round((float)Room.RoomList[i].LimitCoin[0].limitMin / 100000000, 1).ToString() + ConstString.coinScale[8];
                        }
                        else if (Room.RoomList[i].LimitCoin[0].limitMin >= 10000)
                        {
                            zuiValStr1 = System.Math.Round((float)Room.RoomList[i].LimitCoin[0].limitMin / 10000, 1).ToString() + ConstString.coinScale[4];
                        }
                        else
                        {
                            zuiValStr1 = Room.RoomList[i].LimitCoin[0].limitMin.ToString();
                        }
                        // A positive limitMax gives a min~max range, and zero or less shows only
                        // the minimum. Only LimitCoin[0] is read.
                        if (Room.RoomList[i].LimitCoin[0].limitMax > 0)
                        {
                            string zuiValStr2 = "0";
                            if (Room.RoomList[i].LimitCoin[0].limitMax >= 100000000)
                            {
                                zuiValStr2 = System.Math.Round((float)Room.RoomList[i].LimitCoin[0].limitMax / 100000000, 1).ToString() + ConstString.coinScale[8];
                            }
                            else if (Room.RoomList[i].LimitCoin[0].limitMax >= 10000)
                            {
                                zuiValStr2 = System.Math.Round((float)Room.RoomList[i].LimitCoin[0].limitMax / 10000, 1).ToString() + ConstString.coinScale[4];
                            }
                            else
                            {
                                zuiValStr2 = Room.RoomList[i].LimitCoin[0].limitMax.ToString();
                            }
                            Rujin[i - 1].text = zuiValStr1 + "~" + zuiValStr2 + ConstString.Constring.strJin;
                        }
                        else
                        {
                            Rujin[i - 1].text = zuiValStr1 + ConstString.Constring.strJin;
                        }
                    }
                    else
                    {
                        // This uses the same formatting as above, written to slot i.
                        TiShi[i].text = Room.RoomList[i].roomDesc1;
                        Dijin[i].text = Room.RoomList[i].DiJin.ToString() + ConstString.Constring.strJin;
                        string zuiValStr1 = "0";
                        if (Room.RoomList[i].LimitCoin[0].limitMin >= 100000000)
                        {
                            zuiValStr1 = System.Math.Round((float)Room.RoomList[i].LimitCoin[0].limitMin / 100000000, 1).ToString() + ConstString.coinScale[8];
                        }
                        else if (Room.RoomList[i].LimitCoin[0].limitMin >= 10000)
                        {
                            zuiValStr1 = System.Math.Round((float)Room.RoomList[i].LimitCoin[0].limitMin / 10000, 1).ToString() + ConstString.coinScale[4];
                        }
                        else
                        {
                            zuiValStr1 = Room.RoomList[i].LimitCoin[0].limitMin.ToString();
                        }
                        if (Room.RoomList[i].LimitCoin[0].limitMax > 0)
                        {
                            string zuiValStr2 = "0";
                            if (Room.RoomList[i].LimitCoin[0].limitMax >= 100000000)
                            {
                                zuiValStr2 = System.Math.Round((float)Room.RoomList[i].LimitCoin[0].limitMax / 100000000, 1).ToString() + ConstString.coinScale[8];
                            }
                            else if (Room.RoomList[i].LimitCoin[0].limitMax >= 10000)
                            {
                                zuiValStr2 = System.Math.Round((float)Room.RoomList[i].LimitCoin[0].limitMax / 10000, 1).ToString() + ConstString.coinScale[4];
                            }
                            else
                            {
                                zuiValStr2 = Room.RoomList[i].LimitCoin[0].limitMax.ToString();
                            }
                            Rujin[i].text = zuiValStr1 + "~" + zuiValStr2 + ConstString.Constring.strJin;
                        }
                        else
                        {
                            Rujin[i].text = zuiValStr1 + ConstString.Constring.strJin;
                        }
                    }
                }
            }
           
        }
       
    }
    /// <summary>
    /// arg carries the imgAds index, and the texture is applied only when ret is 0.
    /// </summary>
    void GetimgCallback(int ret, Texture2D Tex, object arg)
    {
        if (ret == 0)
        {
            imgAds[(int)arg].mainTexture = Tex;
        }
    }

    /// <summary>
    /// Passing true touches roomItem entries 1 to 3, so the array needs at least four. Passing
    /// false restores the saved sprite colours.
    /// </summary>
    public void ShowLock(bool val)
    {
        if (val)
        {
            setItemAlpha(roomItem[1].transform);
            setItemAlpha(roomItem[2].transform);
            setItemAlpha(roomItem[3].transform);
        }
        else
        {
            reColor();
        }
    }
    /// <summary>
    /// Recurses depth-first over t and all its descendants, fetching each one's UISprite.
    /// </summary>
    private void setItemAlpha(Transform t)
    {
        UISprite sprite = t.GetComponent<UISprite>();

        int j = t.childCount;
        for (int i = 0; i < j; i++)
        {
            setItemAlpha(t.GetChild(i));
        }
    }
    /// <summary>
    /// Restores each saved colour and then empties both lists, so a second call does nothing.
    /// </summary>
    private void reColor()
    {
        int i = spriteList.Count;
        if (i > 0)
        {
            for (int j = 0; j < i; j++)
            {
                spriteList[j].color = colorList[j];
            }
            spriteList.Clear();
            colorList.Clear();
        }
    }

    /// <summary>
    /// Waits half a second and then asks dpanel to restrict its content within bounds.
    /// </summary>
    IEnumerator laterShow()
    {
        yield return new WaitForSeconds(0.5f);
        dpanel.RestrictWithinBounds(false);
    }

    /// <summary>
    /// Routes the hide event through sm_close_click so that the close is logged.
    /// </summary>
    void t0_eventFrmHide()
    {
        sm_close_click();
    }
    public void sm_close_click()
    {

        // currRoom can still be null here if no room has been chosen yet.
        velnetraTalkingData.Self.SetUserEvent(UserWant.InRoom, Desk.Players[0], currRoom, "in room _Close");
        Hide();
    }

    /// <summary>
    /// Goes from the last room to the first, skips RoomIndex 3, and enters the first room for which
    /// checkCanEnterRoom2 returns 0, so the highest-indexed allowed room wins. Unlike sm_ok_click,
    /// it does not close this panel.
    /// </summary>
    public void Sm_Clikc_begin()
    {
        Player player = Desk.Players[0];
        bool isVIPRoomOver = false;
        for (int i = Room.RoomList.Count - 1; i >= 0; i--)
        {
            if (Room.RoomList[i].RoomIndex == 3)
            {
                continue;
            }
            int result = Room.checkCanEnterRoom2(player, Room.RoomList[i]);
            if (result == 0)
            {
                Desk.IsdeskPwd = false;
                UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadingGame);
                UIManage.Self.EnterRoom(Room.RoomList[i], 0, 0);
                velnetraTalkingData.Self.SetUserEvent(UserWant.InRoom, Desk.Players[0], Room.RoomList[i], "in room begin");
                break;
            }
            else if (result == 3)
            {
                // Any result 3 seen along the way makes the final message strRoomTip11 instead of
                // strRoomTip3.
                isVIPRoomOver = true;
            }
            // The message is decided only at i == 0. If entry 0 has RoomIndex 3, the continue
            // skips this check and no tip appears. An empty list shows no tip either.
            if (i == 0 && result != 0)
            {
                if(isVIPRoomOver)
                {
                    UIManage.Self.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strRoomTip11, 1);
                }
                else
                {
                    UIManage.Self.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strRoomTip3, 1);
                }
            }
        }
    }
}
