/*
 * A tip popup that stores a numeric code in `state` when opened; that code then decides which
 * buttons show, whether an auto-hide timer runs, and what the close button, an outside click or
 * the timeout does. Show and VipShow open the window and start the `timer` coroutine, which calls
 * AllHide once it runs out. btnClose and HideBtnClose handle clicks and also end in AllHide.
 * AllHide may show a follow-up tip, move the player into a higher room, or reopen the popup
 * through VipShow before it clears `state`.
 */
using System.Collections.Generic;
using static ConstString;
using System.Collections;
using UnityEngine;
/// <summary>
/// 全局直接调用的窗口.
/// </summary>
public class AllSuccesTips : UIFrmBase
{
    [SerializeField] private UILabel lbtip;

    private int state = 0;
    [SerializeField] private GameObject[] vipbtn;
    [SerializeField] private GameObject[] btnVipRoom;
    [SerializeField] private GameObject closeBtn;
	/// <summary>
	/// 显示通用提示.
	/// </summary>
	/// <param name="val">ValTitle.</param>
    public void Show(string val,int stoptime = 0)
    {
        // A null `val` is not equal to string.Empty, so only an empty string returns here.
        if (val == string.Empty)
            return;
        Show();
        vipbtn[0].SetActive(true);
        vipbtn[1].SetActive(false);
        vipbtn[2].SetActive(false);
        btnVipRoom[0].SetActive(false);
        btnVipRoom[1].SetActive(false);
        lbtip.text = val;
        lbtip.fontSize = 20;
        // `stoptime` is not a duration; the stored code is compared against fixed values here and
        // in btnClose and AllHide.
        state = stoptime;
        if (state == 3334)
        {
            closeBtn.SetActive(true);                     
        }
        else
        {
            closeBtn.SetActive(false); 
        }
        StopAllCoroutines();
        // Codes 99 and 3333 start no timer, so the popup stays until it is clicked.
        if (state != 99&&state != 3333)
        {
            StartCoroutine(timer(10));
        }
        // For code 3 the ten-second timer above is already running, so both timers run and the
        // five-second one reaches AllHide first.
        if (state == 3)
        {
            lbtip.fontSize = 16;
            StartCoroutine(timer(5));
        }
    }
	/// <summary>
	/// vip专用显示提示.
	/// </summary>
	/// <param name="val">Valval.</param>
    public void VipShow(string val,int stoptime)
    {
        // The button layout is changed before the empty-text check, so an empty `val` still opens
        // the window with the new buttons. Codes other than 60 and 110 leave the buttons as they
        // were.
        Show();
        if (stoptime == 60)
        {
            vipbtn[0].SetActive(false);
            vipbtn[1].SetActive(true);
            vipbtn[2].SetActive(true);
        }
        else if (stoptime == 110)
        {
            vipbtn[0].SetActive(false);
            btnVipRoom[0].SetActive(true);
            btnVipRoom[1].SetActive(true);
        }
        // `state` still holds the code from the previous call, because it is only updated at the
        // end. For example, after Show(text, 3334), a call to VipShow(text, 60) still shows the
        // close button.
        if (state == 3)
        {
            lbtip.fontSize = 16;
        }
        else
        {
            lbtip.fontSize = 20;
        }
        if (state == 3334)
        {
            closeBtn.SetActive(true);
        }
        else
        {
            closeBtn.SetActive(false);
        }
        if (val == string.Empty)
            return;
        lbtip.text = val;     
        StopAllCoroutines();
        StartCoroutine(timer(7));
        // This line is skipped when `val` is empty, so `state` then keeps its previous value.
        state = stoptime;
    }
    /// <summary>
    /// 消息提示时间控制.
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    private IEnumerator timer(int i)
    {
        int temp = 0;
        // Counts whole seconds; Show and VipShow stop any earlier timer before starting one.
        while (temp < i)
        {
            yield return new WaitForSeconds(1);
            temp++;
        }
        AllHide();     
    }
   
    /// <summary>
    /// 临时提示里的关闭按钮
    /// </summary>
    public void btnClose()
    {
        // Each branch runs its own action, and then AllHide runs for every code. For code 44 this
        // means the desk-code tip is shown here and shown again in AllHide.
        if (state == 88)
        {
            UIManage.Self.GetFrm<UiFrmPay>().Show(0);
        }
        else if (state == 2225)
	    {
	        UIManage.Self.GetFrm<UIFrmHelp>().Close();
	    }
	    else if (state == 99) //在线进入登录留张
	    {
	        UIManage.Self.GetFrm<UIFrmSystem>().Sm_clike_jinbi();
	    }
        else if (state == 6666) //临时地址.
        {
            if (UIManage.Self.GetFrm<UIFrmLekaDizhi>().gameObject.activeSelf)
            {
                UIManage.Self.GetFrm<UIFrmLekaDizhi>().Hide();
            }
        }
        else if (state == 3333||state == 3334) //临时关闭界面按钮刷新界面
        {
            Debug.LogError("233333333333333333333333");
            uiMainOper.Self.sm_back_click();
        }
        else if (state == 44)//显示约战码
        {
            UIManage.Self.GetFrm<UIFrmTips>().Show(string.Format(Constring.strCreateDeskTip, Desk.DeskPwd));
        }
            AllHide();
        // This reset also replaces the 60 that VipShow sets when AllHide reopens the popup for
        // codes 61 to 87.
        state = 0;
    }

	/// <summary>
	/// 如果显示模板提示 再点击了其他地方 隐藏提示框.
	/// 若为约战码的提示的话 执行约战码提示 
	/// </summary>
    public void HideBtnClose()
    {
        // Only code 3334 with a positive desk password shows the desk-code tip here.
        if (state == 3334 && Desk.DeskPwd > 0)
        {
            UIManage.Self.GetFrm<UIFrmTips>().Show(string.Format(Constring.strCreateDeskTip, Desk.DeskPwd));
        }
        
        AllHide();
    }

    #region 内部方法

    /// <summary>
    /// Alls the hide.
    /// </summary>
    private void AllHide()
    {
        if (state == 44)//显示约战码
        {
            UIManage.Self.GetFrm<UIFrmTips>().Show(string.Format(Constring.strCreateDeskTip, Desk.DeskPwd));
        }
        // 如果是筛子类模板界面 判断当前金币数量是否可以进入大一个房间
        {
            // The move to a higher room only applies to code 6 while the player is in a room with
            // an index above 0.
            if (state == 6 && Room.currRoomInfo.roomIndex > 0)
            {
                long limitjb = Room.GetRoomTypeByRoomIndex(Room.currRoomInfo.roomIndex).LimitCoin[(int) Room.currRoomInfo.coinType].limitMax;

                // The move happens only when the room has a positive limit, the coin type is
                // Coin0, and the player's coins exceed the limit.
                if (limitjb > 0 && Desk.Players[0].m_Coin0 > limitjb && Room.currRoomInfo.coinType == EmCoinType.Coin0)
                {
                    for (int i = 0; i < Room.RoomList.Count; i++)
                    {
                        // Scans from the first room up, skipping RoomIndex 3; the first higher
                        // room the player qualifies for (checkCanEnterRoom2 returns 0) is
                        // entered and the loop stops.
                        if (Room.RoomList[i].RoomIndex != 3 && Room.RoomList[i].RoomIndex > Room.currRoomInfo.roomIndex)
                        {
                            Player _p = Desk.Players[0];
                            int temp = Room.checkCanEnterRoom2(_p, Room.RoomList[i]);
                            if (temp == 0)
                            {
                                UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadingGame);
                                UIManage.Self.EnterRoom(Room.RoomList[i], 0, 0);
                                break;
                            }
                        }
                    }
                }
            }
        }
        Hide();
        // Codes 61 to 87 pick a room by offset. For example, code 62 uses RoomList[2] for the
        // name, leaves the game, and reopens the popup as a VIP tip with code 60. The early return
        // skips the reset below.
        if (state > 60 && state < 88)
        {
            string vipText = string.Format(Constring.roomindexTypevip, Constring.RoomName[Room.RoomList[state - 60].RoomIndex]);
            sm_back_click();
            UIManage.Self.GetFrm<AllSuccesTips>().VipShow(vipText, 60);
            return;
        }
        state = 0;
    }

    public void Vip_Btn()
    {
        // Opens the pay window for the local player, passing 3 and the first room in the list.
        UIManage.Self.GetFrm<UIFrmPayOne>().Show(Desk.Players[0], 3,Room.RoomList[0]);
    }

    #region   商城购买成功回到主页界面

    public void sm_back_click()
    {
        UIFrmGameMatch.Self.MatchTishiHide();
        velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_GoBackHall");

        UIManage.Self.GetFrm<UIFrmBegin>().Hide();

        // Every branch leaves the game. Only a player whose state is m_ReadyOper first gets
        // SendMsg_4_1(false).
        if (Desk.Players[0].State == (int)PlayerOper.m_notJoinDesk)
        {
            UIManage.Self.LeaveGame();
        }
        else if (Desk.Players[0].State != (int) PlayerOper.m_ReadyOper)
        {
            UIManage.Self.LeaveGame();
        }
        else//不提示
        {
            GameMsg.Self.SendMsg_4_1(false);
            UIManage.Self.LeaveGame();
        }
        Hide();
    }

    #endregion


    //微信分享
    public void sm_click_shareWeChat()
    {
        // Sharing is handed off to uiVIPRoomOper.
        uiVIPRoomOper.Self.sm_click_shareWeChat();
    }

    #endregion
}
