/*
 * Runs a singleton VIP-room panel with an exit button and a continue button. Awake attaches
 * UIButton components to two child objects, hides the panel and subscribes to MessageLogic
 * messages 3_70 and 3_71. Show, ShowBegin and the 3_71 handler set the labels, positions and
 * visibility of the buttons. The shared roomType field decides what each click does, and the value
 * 10 marks invite mode, where continue shares the room. viptype comes from message 3_70 and
 * indexes Room.vipRoomList. Hide resets both fields.
 */
using UnityEngine; 
using System.Collections;
using System.Collections.Generic;
public class uiVIPRoomOper : MonoBehaviour
{
    #region 外部引用Object（在Unity上绑定）
    /// <summary>
    /// Only the first instance to run Awake is stored here, and later instances do not replace it.
    /// </summary>
    private static uiVIPRoomOper self = null;
    public static uiVIPRoomOper Self { get { return uiVIPRoomOper.self; } }

    #endregion

    #region 内部Object引用
    GameObject objSelf;
    UIButton btnExit;
    UIButton btnJixu;
    byte roomType;
    #endregion
    #region 属性
    bool isWaitShow;
    public bool IsWaitShow
    {
        get { return isWaitShow; }
        set { isWaitShow = value; }
    }
    #endregion
    #region 客户端初始化
    void Awake()
    {
        if (uiVIPRoomOper.self == null)
        {
            uiVIPRoomOper.self = this;
        }
        objSelf = gameObject;
        // objSelf must be assigned before this call, because Hide deactivates it and resets
        // viptype and roomType.
        Hide();
        // Both child paths must exist under this object, or FindChild returns null and reading
        // .gameObject throws.
        btnExit = gameObject.transform.FindChild("root/btnExit").gameObject.AddComponent<UIButton>();
        btnJixu = gameObject.transform.FindChild("root/btnJixu").gameObject.AddComponent<UIButton>();

        btnExit.gameObject.AddComponent<UIButtonScale>();
        btnJixu.gameObject.AddComponent<UIButtonScale>();

        btnExit.onClick.Add(new EventDelegate(sm_click_exit));
        btnJixu.onClick.Add(new EventDelegate(sm_click_jixu));

        // Both buttons start hidden until Show, ShowBegin or message 3_71 turns them on.
        btnExit.gameObject.SetActive(false);
        btnJixu.gameObject.SetActive(false);

        MessageLogic.event_DecodeMsg_3_70 += MessageLogic_event_DecodeMsg_3_70;
        MessageLogic.event_DecodeMsg_3_71 += MessageLogic_event_DecodeMsg_3_71;
    }

    /// <summary>
    /// 255 means unset and is restored by Hide. The owner path of sm_click_jixu indexes
    /// Room.vipRoomList with it, so it expects a 3_70 message to have arrived since the last Hide.
    /// </summary>
    byte viptype = 255;
    void MessageLogic_event_DecodeMsg_3_70(byte type)
    {
        viptype = type;
        roomType = type;
    }

    void MessageLogic_event_DecodeMsg_3_71(byte type)
    {
        roomType = type;
        Debug.LogError("type = " + type);
        // The owner id is Desk.Owner when it is positive, otherwise Desk.DeskPwd. If player 0 is
        // the owner, the panel is left unchanged and message 3_5 is sent with 1.
        if (Desk.Players[0].m_Uid != (Desk.Owner > 0 ? Desk.Owner : Desk.DeskPwd))
        {
            objSelf.SetActive(true);
            // Types 2 and 4 show only the exit button, centred at x 0. Type 1 shows both buttons
            // at x -80 and x 80. Any other type hides the panel again.
            if (type == 2 || type == 4)//用户数不够 解散房间
            {
                btnExit.gameObject.SetActive(true);
                btnExit.transform.localPosition = new Vector3(0, 220, 0);
                btnExit.transform.FindChild("back/Label").GetComponent<UILabel>().text = ConstString.Constring.ExitVIPRoom;
                UIManage.Self.GetFrm<UIFrmTips>().Hide();
                btnJixu.gameObject.SetActive(false);
            }
            else if (type == 1)//提示专用
            {
                btnExit.gameObject.SetActive(true);
                btnJixu.gameObject.SetActive(true);
                btnExit.transform.FindChild("back/Label").GetComponent<UILabel>().text = ConstString.Constring.ExitVIPRoom;
                btnJixu.transform.FindChild("back/Label").GetComponent<UILabel>().text = ConstString.Constring.ContinueGame;
                btnExit.transform.localPosition = new Vector3(-80, 220, 0);
                btnJixu.transform.localPosition = new Vector3(80, 220, 0);
                UIManage.Self.GetFrm<UIFrmTips>().Hide();
            }
            else
            {
                objSelf.SetActive(false);
            }
        }
        else
        {
            MessageLogic.SendMsg_3_5(1);
        }
    }

    public void Show(bool isDeskOwer)
    {
        if (isDeskOwer)
        {
            objSelf.SetActive(true);
            // && binds tighter than ||, so invite mode is chosen when both counters are 0, or when
            // isXuFei is 1. For example, games 0, save_games 3 and isXuFei 0 give false, and the
            // label becomes AgainGame.
            if (MessageLogic.games == 0 && MessageLogic.save_games == 0 || MessageLogic.isXuFei == 1)
            {
                // roomType 10 makes continue share the room and sends exit to its invite-mode
                // branch.
                roomType = 10;
                btnJixu.transform.FindChild("back/Label").GetComponent<UILabel>().text = ConstString.Constring.WeChatilnvite;
                UIManage.Self.GetFrm<UIFrmTips>().Show(string.Format(ConstString.Constring.strCreateDeskTip, Desk.DeskPwd));
            }
            else
            {
                btnJixu.transform.FindChild("back/Label").GetComponent<UILabel>().text = ConstString.Constring.AgainGame;
            }
            btnExit.transform.FindChild("back/Label").GetComponent<UILabel>().text = ConstString.Constring.ReleaseRoom;
            // The auto-exit tip is shown only when the AllSuccesTips frame exists and is not
            // active.
            if (UIManage.Self.GetFrm<AllSuccesTips>() != null && !UIManage.Self.GetFrm<AllSuccesTips>().isActiveAndEnabled)
            {
                UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.AutoExit, 300);
            }
            btnExit.transform.localPosition = new Vector3(-80, 220, 0);
            btnJixu.transform.localPosition = new Vector3(80, 220, 0);
            btnExit.gameObject.SetActive(true);
            btnJixu.gameObject.SetActive(true);
        }
        else
        {
            if (UIManage.Self.GetFrm<AllSuccesTips>() != null && !UIManage.Self.GetFrm<AllSuccesTips>().isActiveAndEnabled)
            {
                UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.WaitVIPResult);
            }
        }
    }

    public void ShowBegin(bool isDeskOwer, byte type)
    {
        objSelf.SetActive(true);
        roomType = type;
        // The release label appears only for the owner before any game is played. Everyone else
        // sees the exit label.
        if (isDeskOwer && MessageLogic.games == 0)
        {
            btnExit.transform.FindChild("back/Label").GetComponent<UILabel>().text = ConstString.Constring.ReleaseRoom;
        }
        else
        {
            btnExit.transform.FindChild("back/Label").GetComponent<UILabel>().text = ConstString.Constring.ExitVIPRoom;
        }
        btnJixu.transform.FindChild("back/Label").GetComponent<UILabel>().text = ConstString.Constring.WeChatilnvite;
        btnExit.transform.localPosition = new Vector3(-80, 220, 0);
        btnJixu.transform.localPosition = new Vector3(80, 220, 0);
        btnExit.gameObject.SetActive(true);
        btnJixu.gameObject.SetActive(true);
    }

    public void sm_click_shareWeChat()
    {
        ShareVIPRoom();
    }

    public void sm_click_jixu()
    {
        if(roomType == 10)
        {
            sm_click_shareWeChat();
        }
        else if (Desk.Players[0].m_Uid == (Desk.Owner > 0 ? Desk.Owner : Desk.DeskPwd))
        {
            UIManage.Self.GetFrm<UIFrmTips>().Hide();
            Debug.LogError("viptype = " + viptype);
            // If player 0 has enough coins for this VIP type, action 1 is sent, the player readies
            // and the panel hides. Otherwise a failure tip is shown, action 1 is still sent, and
            // the panel stays open.
            if (Desk.Players[0].m_Coin1 >= Room.vipRoomList[viptype].coin)
            {
                MessageLogic.SendMsg_3_70(Desk.Players[0].m_Uid, viptype, 1);
                uiMainOper.Self.sm_Ready_Click();
                Hide();
            }
            else
            {
                UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.strRoomCreateFalse2, 0);
                MessageLogic.SendMsg_3_70(Desk.Players[0].m_Uid, viptype, 1);
            }
        }
        else
        { 
            // A non-owner only readies and closes the panel.
            uiMainOper.Self.sm_Ready_Click();
            Hide();
        }
    }

    public void sm_click_exit()
    {
        if (roomType == 10)
        {
            // In invite mode, an owner with no games played sends action 4 and sees the deduction
            // tip. Anyone else leaves through sm_back_click.
            if ((Desk.Owner > 0 ? Desk.Owner : Desk.DeskPwd) == Desk.Players[0].m_Uid && MessageLogic.games == 0)
            {
                UIManage.Self.GetFrm<UIFrmTips>().Hide();
                UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.deductwing, 3333);
                MessageLogic.SendMsg_3_70(Desk.Players[0].m_Uid, viptype, 4);
            }
            else
            {
                uiMainOper.Self.sm_back_click();
            }
        }
        else
        {
            // Outside invite mode, only the owner sends action 2. Every player then hides the
            // panel and goes back.
            if ((Desk.Owner > 0 ? Desk.Owner : Desk.DeskPwd) == Desk.Players[0].m_Uid)
            { 
                MessageLogic.SendMsg_3_70(Desk.Players[0].m_Uid, viptype, 2);
            }
            Hide();
            uiMainOper.Self.sm_back_click();
        }
    }

    public void Hide()
    {
        IsWaitShow = false;
        viptype = 255;
        roomType = 0;
        // Hide also clears MessageLogic.isJixu and the type fields, so the next opening starts
        // from the unset state.
        MessageLogic.isJixu = false;
        objSelf.SetActive(false);
    }

    public void ShareVIPRoom()
    {
        StartCoroutine(shareVipRoom());
    }

    IEnumerator shareVipRoom()
    { 
        // The desk password is the integer passed to the Java vipRoomShare method.
        int playerIndex = Desk.DeskPwd;
        Debug.LogError(playerIndex);
        using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
        {
            // A zero raw class handle ends the coroutine without calling into Java.
            if (jc.GetRawClass().ToInt32() == 0)
            {
                yield break;
            }
            // Any exception from the Java call is caught and ignored, so the using block still
            // disposes the class object.
            try
            {
                jc.CallStatic("vipRoomShare", playerIndex);
            }
            catch (System.Exception)
            {

            }
        }
        yield return 0;

    }

    #endregion
}
