/*
 * Finds a private desk by number and joins it. InputNumFinish parses the typed number and sends
 * message 2_13. The reply handler opens this frame through Show, or shows the server text as a
 * tip. Show fills the labels from the reply and the room type, then calls btnEnterOnClick at once,
 * which checks the join threshold and enters the room with the desk password.
 */
using UnityEngine;

public class UIFrmFindDesk : UIFrmBase
{
	[SerializeField]
	private GameObject Deskinfo;
	[SerializeField]
	private UILabel lbDeskDesc;
	[SerializeField]
	private UILabel lbDijing;
	[SerializeField]
	private UILabel lbHost;
	[SerializeField]
	private UILabel lbMenkan;
	[SerializeField]
	private UILabel InputDeskPwd;
	
	/// <summary>
	/// Format templates copied from the labels in Init, before Show overwrites the label texts with
	/// formatted values.
	/// </summary>
	string const_Dijing = string.Empty;
	string const_Host = string.Empty;
	string const_Menkan = string.Empty;
	
	/// <summary>
	/// Coin threshold for joining, set by Show and checked in btnEnterOnClick.
	/// </summary>
	int const_MenkanCoin = 0;
	
	int mRoomIndex;
	int mPwd = 0;
	protected override void Init ()
	{
		base.Init ();
		const_Dijing = lbDijing.text;
		const_Host = lbHost.text;
		const_Menkan = lbMenkan.text;
	}
	

	
	public void Show(int opt,int roomIndex, int Deskid,int pwd ,int dijin, string hostName)
	{
		mRoomIndex = roomIndex;
		mPwd = pwd;
		RoomType room = Room.GetRoomTypeByRoomIndex (roomIndex);
		lbDeskDesc.text = room.roomDesc1;
		lbDijing.text = string.Format (const_Dijing, dijin);
		lbHost.text = string.Format (const_Host, hostName);
		// The threshold is the base stake times the room's first minimum limit: dijin 100 and
		// limitMin 20 give 2000.
		lbMenkan.text = string.Format (const_Menkan, dijin * room.LimitCoin [0].limitMin + ConstString.Constring.strJin);
		const_MenkanCoin = dijin * room.LimitCoin[0].limitMin;
		InputDeskPwd.text = pwd.ToString();
		Deskinfo.SetActive (true);

		btnEnterOnClick();
	}
	
	/// <summary>
	/// 输入密码，确定进入房间
	/// </summary>
	public void btnEnterOnClick()
	{
		if(MessageLogic.IsInGameing)
		{
			//游戏中...，不能离开游戏...
			UIFrmGirlTips tips = UIManage.Self.GetFrm<UIFrmGirlTips>();
			tips.Show(2, ConstString.Constring.strRoomInGameEnterFalse , 1);
			return;
		}
		RoomType rt = Room.GetRoomTypeByRoomIndex(mRoomIndex );
		// On success the frame subscribes to event_Desk so that it hides when a type 1 desk event
		// arrives while visible. The handler then unsubscribes.
		if(Room.checkCanJoinDesk( Desk.Players [0], rt, const_MenkanCoin ))
		{
			Desk.IsdeskPwd = true;
			UIManage.Self.EnterRoom (rt, 0, mPwd);
			MessageLogic.event_Desk += new Event_Desk (MessageLogic_event_Desk);
		}
		else
		{
			UIFrmGirlTips tips = UIManage.Self.GetFrm<UIFrmGirlTips>();
			tips.Show(2, ConstString.Constring.strRoomEnterFalse , 1);
		}
	}
	/// <summary>
	/// X close the find desk interface.
	/// </summary>
	public void btnCloseOnClick()
	{
		Hide ();
	}
	void MessageLogic_event_Desk (int type, string desc)
	{
		if(type==1 && Visible )
		{	
			Hide ();
			MessageLogic.event_Desk -= new Event_Desk (MessageLogic_event_Desk);
		}
	}

	/// <summary>
	/// Checks the desk pwd ret.检查桌号
	/// </summary>
	/// <returns><c>true</c>, if desk pwd ret was checked, <c>false</c> otherwise.</returns>
	/// <param name="val">Value.</param>
	public static bool CheckDeskPwdRet(string val)
	{
        // Accepts lengths 4 to 9: "123" fails, "1234" passes, and a ten-character string fails.
        if (val.Length <= 3 || val.Length >= 10)
        {
            return false;
        }
		return true;
	}

	/// <summary>
	/// Inputs the num finish.
	/// </summary>
	/// <param name="val">Value.</param>
	/// <param name="oper">Oper.</param>
	public static void InputNumFinish(string val,byte oper)
	{
		// Only oper 1 is handled. Text that does not parse, or a number of 0 or less, sends
		// nothing.
		if(oper==1)
		{
			int deskpwd = 0;
			try
			{
				deskpwd = int.Parse(val);
			}
			catch(System.Exception)
			{
				return;
			}
			if(deskpwd > 0)
			{
				// Subscribed before sending. The static handler removes itself on the reply,
				// whether the reply reports success or not.
				MessageLogic.event_DecodeMsg_2_13 += new Event_DecodeMsg_2_13(MessageLogic_event_DecodeMsg_2_13);
				MessageLogic.SendMsg_2_13(deskpwd,0);
				velnetraTalkingData.Self.SetUserEvent(UserWant.Baofang, Desk.Players[0],Room.GetCurrRoomType(), "baofang find");
			}
		}
	}

	private static void MessageLogic_event_DecodeMsg_2_13(int ret, string desc,int room_index,int deskid,int pwd,int dijin,int opt,string hostname)
	{
		MessageLogic.event_DecodeMsg_2_13 -= new Event_DecodeMsg_2_13(MessageLogic_event_DecodeMsg_2_13);
		if(ret == 1)
		{
			UIManage.Self.GetFrm<UIFrmFindDesk> ().Show (opt,room_index, deskid,pwd,dijin,hostname);
			UIManage.Self.GetFrm<UIFrmInputNum>().Hide();
		}
		else
		{
            UIFrmGirlTips tips = UIManage.Self.GetFrm<UIFrmGirlTips>();
            tips.Show(2, desc, 1);
		}
	}

}
