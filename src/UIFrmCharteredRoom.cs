/*
 * Lets the player create a private room from the shown VIP options, and reacts to desk events from
 * MessageLogic. Init subscribes the handler and OnDestroy removes it. Show writes each VIP
 * option's round count and fee, clears the ticks and selects the first option. CreateDesk then
 * enters the last room in Room.RoomList with a mode byte of 1 plus the chosen option. isCreateing
 * marks a pending create, so a type 1 event closes the panel only for that request.
 */
using UnityEngine;

public class UIFrmCharteredRoom : UIFrmBase
{
    private int RoomNum;

    [SerializeField]
    private UIPlayAnimation btnCreates;

    /// <summary>
    /// 房间类型
    /// </summary>
    [SerializeField]
    private GameObject[] RoomType;

    private bool isCreateing;

    private int CRoom;

    protected override void Init()
    {
        base.Init();
        MessageLogic.event_Desk += MessageLogic_event_Desk;
    }

    void MessageLogic_event_Desk(int type, string desc)
    {
        if (type == 1)
        {
            // Closes only for a create this panel started, and only once the desk password is
            // above 0. The flag is cleared either way.
            if (Desk.DeskPwd > 0 && isCreateing)
            {
                Hide();
            }
            isCreateing = false;
        }
        else if (type == 100)
        {
            UIManage.Self.LeaveGame();
            AllSuccesTips tip = UIManage.Self.GetFrm<AllSuccesTips>();
            tip.Show(desc, 88);
            isCreateing = false;
        }
        else if (type == 101)
        {
            AllSuccesTips tip = UIManage.Self.GetFrm<AllSuccesTips>();
            tip.Show(desc, 1);
            // Removing the handler before adding it keeps a single subscription, so repeated type
            // 101 events leave the game once when the tip closes.
            tip.eventFrmHide -= frmtip_eventFrmHide;
            tip.eventFrmHide += frmtip_eventFrmHide;
            isCreateing = false;
        }
    }

    void frmtip_eventFrmHide()
    {
        UIManage.Self.LeaveGame();
    }

    public override void Show()
    {
        base.Show();
        ShowInit();
    }

    private void ShowInit()
    {
        // RoomType needs at least as many entries as vipRoomList, since both are indexed by i.
        for (int i = 0; i < Room.vipRoomList.Count; i++)
        {
            RoomType[i].transform.FindChild("BackGround/lblJushu").GetComponent<UILabel>().text = Room.vipRoomList[i].num + "局";
            RoomType[i].transform.FindChild("BackGround/lblCost").GetComponent<UILabel>().text = "桌费" + Room.vipRoomList[i].coin + "元宝";

            RoomType[i].transform.FindChild("BackGround/choose").GetComponent<UISprite>().spriteName = "yuanquan";
            RoomType[i].transform.FindChild("BackGround/chooseok").GetComponent<UISprite>().gameObject.SetActive(false);

        }
        RoomNum = 0;
        // CreateDesk reads the room at CRoom - 1, which is the last entry in RoomList when the
        // panel was shown, so RoomList needs at least one room.
        CRoom = Room.RoomList.Count;
        btnAddsOnClick();
    }

    public void btnCloseOnClick()
    {
        Hide();
        UIManage.Self.ShowRoom();
        velnetraTalkingData.Self.SetUserEvent(UserWant.Baofang, Desk.Players[0], Room.GetCurrRoomType(), "baofang _Close");
    }

    public void btnAddsOnClick()
    {
        // Only the first two RoomType entries are toggled. RoomNum 1 means the first option and 2
        // means the second.
        RoomType[0].transform.FindChild("BackGround/chooseok").GetComponent<UISprite>().gameObject.SetActive(true);
        RoomType[1].transform.FindChild("BackGround/chooseok").GetComponent<UISprite>().gameObject.SetActive(false);
        RoomNum = 1;
    }

    public void btnSubsOnClick()
    {
        RoomType[0].transform.FindChild("BackGround/chooseok").GetComponent<UISprite>().gameObject.SetActive(false);
        RoomType[1].transform.FindChild("BackGround/chooseok").GetComponent<UISprite>().gameObject.SetActive(true);
        RoomNum = 2;
    }

    public void btnCreate1OnClick()
    {
        CreateDesk(Room.RoomList.Count);
    }

    public void btnFindOnClick()
    {
        UIManage.Self.ShowFrmFindDesk();
    }

    private void CreateDesk(int index)
    {
        // Creating a room is refused during a game, and a tip is shown instead.
        if (MessageLogic.IsInGameing)
        {
            UIFrmGirlTips tip = UIManage.Self.GetFrm<UIFrmGirlTips>();
            tip.Show(2, ConstString.Constring.strRoomInGameCreateFalse, 1);
            return;
        }
        // If the room cannot be created, nothing happens and no tip is shown.
        if (Room.RoomList[CRoom - 1].IsCreate)
        {
            if (Room.checkCanEnterRoom(Desk.Players[0], Room.RoomList[CRoom - 1]))
            {
                Desk.IsdeskPwd = true;
                velnetraTalkingData.Self.SetUserEvent(UserWant.Baofang, Desk.Players[0], Room.GetCurrRoomType(), "baofang create");
                // The mode byte is 2 for the first option and 3 for the second.
                UIManage.Self.EnterRoom(Room.RoomList[CRoom - 1], (byte)(1 + RoomNum), 0);
                isCreateing = true;
            }
            else
            {
                UIFrmGirlTips tip = UIManage.Self.GetFrm<UIFrmGirlTips>();
                tip.Show(2, ConstString.Constring.strRoomCreateFalse, 1);
            }
        }
    }


    public void sm_chongzhi_click()
    {
        UIManage.Self.Sm_clicl_ShowAll();
        UIManage.Self.ShowChongzhi();
    }

    void OnDestroy()
    {
        MessageLogic.event_Desk -= MessageLogic_event_Desk;
    }

}
