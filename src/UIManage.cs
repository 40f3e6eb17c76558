/*
 * Acts as the client's single UI coordinator. It caches and lazily creates UI forms by type,
 * reacts to network events raised by MessageLogic and Desk, and moves the player between the lobby
 * and the Game scene. Awake registers the instance as Self, fixes the reference screen size and
 * subscribes the handlers, so forms and handlers depend on Awake having run. currScene records
 * whether the lobby (0) or a room (1) is active, and it steers the login, ad and leave-game logic.
 * Chat and mail notices queue in tcp_MessageBufferList and are drained in Update through
 * TCP_PanelFlashing, while device builds pass money, events and payments to the Java class named
 * by HallConfig.packageName.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.IO;
using System.Text;
using System;
using static ConstString;
using System.Security.Cryptography;
using LitJson;

/// <summary>
/// MonoBehaviour whose first instance to run Awake becomes Self; a later instance still subscribes
/// its own handlers to the same static events but is not reachable through Self.
/// </summary>
public class UIManage : MonoBehaviour
{



	PASSWORDSTART passwordStart;
	public PASSWORDSTART PasswordStart {
		get {
			return passwordStart;
		}
		set {
			passwordStart = value;
		}
	}

	/// <summary>
	/// 0 while the lobby is shown and 1 once a room's UI has been entered; LeaveGame sets it back
	/// to 0. MessageLogic_event_LoginGame uses it to choose between lobby setup and leaving the
	/// room, and ads_downloadOK only shows the banner at 0.
	/// </summary>
	int currScene = 0;
	/// <summary>
	/// Parent under which GetFrm places every form it creates; Awake shrinks it to 0.8 on screens
	/// whose reference width comes out near 640.
	/// </summary>
	[SerializeField] private Transform root;

	private static UIManage self;

	private string rongyuName = string.Empty;
	public string RongYuName {
		get {
			return rongyuName;
		}
		set {
			rongyuName = value;
		}
	}

	/// <summary>
	/// Queue of incoming TCP notices; Update passes each entry to TCP_PanelFlashing and removes it,
	/// and both login paths clear it.
	/// </summary>
	public List<TCP_MessageBuffer> tcp_MessageBufferList = new List<TCP_MessageBuffer>();
	/// <summary>
	/// Buffered notices grouped by panel kind; TCP_PanelFlashing walks the chat group to mark a
	/// friend's unread messages as read, and ChangeAccount_TCP empties it.
	/// </summary>
	public Dictionary<PANEL_FLASHING, List<TCP_MessageBuffer>> Dic_TcpMessageBuffer = new Dictionary<PANEL_FLASHING, List<TCP_MessageBuffer>>();
	/// <summary>
	/// Form cache keyed by the full type name from typeof(T).ToString(), so it holds at most one
	/// instance per form type.
	/// </summary>
	private Dictionary<string, UIFrmBase> dicFrmArr = new Dictionary<string, UIFrmBase>();

	// 获取窗体
	public T GetFrm<T>() where T : UIFrmBase
	{
		string strUIName = typeof (T).ToString();

		//目前该窗体没有被加载
		if (!dicFrmArr.ContainsKey(strUIName)) {   //创建窗体

			T t = ResHelper.Self.LoadUIFrm<T>(strUIName);
			t.SetParent(root);
			dicFrmArr.Add(strUIName, t);
			return t;
		} else {
			// An entry that compares equal to null is reloaded and overwrites its slot, because
			// Dictionary.Add would throw on the existing key.
			if (dicFrmArr[strUIName] == null) {  //创建窗体
				T t = ResHelper.Self.LoadUIFrm<T>(strUIName);
				t.SetParent(root);
				dicFrmArr[strUIName] = t;
				return t;
			}
		}

		return dicFrmArr[strUIName] as T;
	}

	/// <summary>
	/// Reports a form's state without creating it: -1 when it was never loaded or its entry is
	/// null, 1 when Visible, and 0 when loaded but hidden. Callers test for 1 before hiding a form
	/// so that a form nobody opened is not loaded just to be hidden.
	/// </summary>
	public int GetFrmState<T>() where T : UIFrmBase
	{

		string strUIName = typeof (T).ToString();
		//目前该窗体没有被加载
		if (!dicFrmArr.ContainsKey(strUIName)) {
			return -1;
		} else {
			if (dicFrmArr[strUIName] == null) {
				return -1;
			}
		}

		if (dicFrmArr[strUIName].Visible) {
			return 1;
		} else {
			return 0;
		}
	}


	/// <summary>
	/// Last ad reply parsed by askAdsInfo; it is only replaced when parsing yields a non-null
	/// object, so it survives failed requests.
	/// </summary>
	public static JsonAdsInfo gameAdInfo = null;
	
	
	
	/// <summary>
	/// Instance registered by the first Awake; it is null before that, so static callers must run
	/// after this component has woken.
	/// </summary>
	public static UIManage Self{
		get{
			return self;
		}
	}
	
	
	
	void Awake()
	{

		if (TCP_SaveGameObjectPath.Static_TCP_SaveGameObjPath_Const == null)
			TCP_SaveGameObjectPath.TCP_SaveGameObjectPath_Init();

		// Only the first instance claims Self; a second UIManage does not replace it.
		if (self == null) {
			self = this;
		}

		// Reference width is the screen width scaled to a 480-unit height, plus one. A 1280x960
		// screen gives 1280*480/960 = 640, +1 = 641, which is within 10 of 640, so the layout
		// switches to 800x600 and root shrinks to 0.8. A 1920x1080 screen gives 853 after
		// truncation, +1 = 854, and keeps that width. normalScreenHeight is assigned only in the
		// near-640 branch.
		UIFrmBase.normalScreenWidth = (int)(Screen.width * 480f / Screen.height) + 1;
		if (Mathf.Abs(UIFrmBase.normalScreenWidth - 640) < 10) {
			UIFrmBase.normalScreenWidth = 800;
			UIFrmBase.normalScreenHeight = 600;
			root.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}
		

		GameString.Init();
		GetFrm<UIFrmBG>().Show(true);
		

		// The private MessageLogic_event_ and Desk_event_ handlers below are reached only through
		// these static events; nothing in this class calls them directly.
		MessageLogic.event_beginCheckconfig += new Event_Arg(MessageLogic_event_beginCheckconfig);
		MessageLogic.event_FinishCheckconfig += new Event_Arg(MessageLogic_event_FinishCheckconfig);
		MessageLogic.event_BeginLogin += new Event_BeginLogin(MessageLogic_event_BeginLogin);
		MessageLogic.event_Login += new Event_Login(MessageLogic_event_Login);
		MessageLogic.event_LoginGame += new Event_LoginGame(MessageLogic_event_LoginGame);
		MessageLogic.event_ConnectResult += new Event_ConnectResult(MessageLogic_event_ConnectResult);
		MessageLogic.event_Socket_Close += new Event_Socket_Close(MessageLogic_event_Socket_Close);
		MessageLogic.event_DecodeMsg_2_2 += new Event_DecodeMsg_2_2(MessageLogic_event_DecodeMsg_2_2);
		MessageLogic.event_DecodeMsg_2_31 += new Event_DecodeMsg_2_31(MessageLogic_event_DecodeMsg_2_31);
		MessageLogic.event_DecodeMsg_2_11 += new Event_DecodeMsg_2_11(MessageLogic_event_DecodeMsg_2_11);
		MessageLogic.event_InputMoney += new Event_InputMoney(MessageLogic_event_InputMoney);
		MessageLogic.event_KeyCode += new Event_KeyCode(MessageLogic_event_KeyCode);
		MessageLogic.event_DecodeMsg_2_99 += new Event_void(MessageLogic_event_DecodeMsg_2_99);
		MessageLogic.event_DecodeMsg_3_11 += new Event_DecodeMsg_3_11(MessageLogic_event_DecodeMsg_3_11);
		MessageLogic.event_DecodeMsg_2_74 += new Event_DecodeMsg_2_74(MessageLogic_event_DecodeMsg_2_74);
		MessageLogic.event_DecodeMsg_2_30 += new Event_DecodeMsg_2_30(MessageLogic_event_DecodeMsg_2_30);
		MessageLogic.event_DecodeMsg_2_50 += new Event_DecodeMsg_2_50(MessageLogic_event_DecodeMsg_2_50);
		MessageLogic.event_GameState += new Event_GameState(MessageLogic_event_GameState);

		MessageLogic.event_GetUserInfo_Finish += new Event_GetUserInfo_Finish(MessageLogic_event_GetUserInfo_Finish);
		
		Desk.event_DeskPlayerChangeInfo += new Event_Player_Change(Desk_event_DeskPlayerChangeInfo);

		currScene = 0;
	}
		

	/// <summary>
	/// Opens the login flow only when GameConfig.Test_ShowLogin is set; the result, ids and
	/// password passed in are not used.
	/// </summary>
	void MessageLogic_event_GetUserInfo_Finish(int Result, string userid, string pwd, string nick, int sp)
	{
		if (GameConfig.Test_ShowLogin) {
			this.ShowLogin();
		}
	}
	
	
	/// <summary>
	/// Reacts only to changes of the local player (index 0). Change types 0, 1 and 5 push the
	/// current balances to the Android host through SendUserMoney, and other types are ignored.
	/// </summary>
	void Desk_event_DeskPlayerChangeInfo (Player p, int type)
	{
		if (p.PlayerIndex == 0) {
			switch (type) {
			case 0:
			case 1:
			case 5:
				SendUserMoney();
				break;
			}
		}
	}
	
	void MessageLogic_event_GameState (int state)
	{
		if (state == 4) {
		}
	}


	// 当前房间的集合
	void MessageLogic_event_DecodeMsg_2_50 (int type, List<MatchCoin> list)
	{
		if (type > 2) {
			return;
		}
	}
	
	//退出标记
	private bool IsRecv2_2 = false;
	/// <summary>
	/// Message 2_2 only raises IsRecv2_2. The next socket close of type 2 reads the flag to show
	/// the exit dialog instead of the reconnect one, and then resets it.
	/// </summary>
	private void MessageLogic_event_DecodeMsg_2_2()
	{
		IsRecv2_2 = true;
	}


	/// <summary>
	/// Shows the result of a benefit request in uiFrmBenefits and passes state through. oper 1 with
	/// state 0 is a grant: with val 500 and leftCount 2 the strGetDiBao1 text is formatted with
	/// "500" and 2, and with leftCount 0 only val goes into strGetDiBao. Otherwise oper 1 with
	/// state 2 shows strGetDiBaoOver, states 4 and 5 show their own text for any oper, and any
	/// other combination shows nothing.
	/// </summary>
	void MessageLogic_event_DecodeMsg_2_30 (byte oper, byte state, long val, int leftCount)
	{
		Debug.LogError("oper = " + oper + "==> state = " + state);
		if (oper == 1 && state == 0) {
			if (leftCount > 0) {
				this.GetFrm<uiFrmBenefits>().SHow(string.Format(ConstString.Constring.strGetDiBao1, val.ToString(), leftCount), state);
			} else {
				this.GetFrm<uiFrmBenefits>().SHow(string.Format(ConstString.Constring.strGetDiBao, val.ToString()), state);
			}
		} else {
			if (oper == 1 && state == 2) {
				this.GetFrm<uiFrmBenefits>().SHow(ConstString.Constring.strGetDiBaoOver, state);
			}
			
			if (state == 4) {
				this.GetFrm<uiFrmBenefits>().SHow(ConstString.Constring.LedouJJJ, state);
			} else if (state == 5) {
				this.GetFrm<uiFrmBenefits>().SHow(ConstString.Constring.bankMoney, state);
			}
		}
	}

	/// <summary>
	/// Only result 2 is shown, as a 5-unit tip carrying the server's description; all other results
	/// are ignored.
	/// </summary>
	void MessageLogic_event_DecodeMsg_2_74 (int ret, int itemid, int num, int usetype, int usetarget, string desc)
	{
		if (ret == 2) {
			Self.ShowAllSuccesTips(desc, 5);
		}
	}

	/// <summary>
	/// Only close type 2 is handled. IsRecv2_2 picks the dialog: without message 2_2 the reconnect
	/// prompt reports to frm_OnOperRet, and with it the exit prompt reports to Is2_2ExitAPP. In
	/// both cases the socket is closed and the in-game flag is cleared after the dialog is shown.
	/// </summary>
	void MessageLogic_event_Socket_Close(int type)
	{
		// 连接的网络不稳定
		if (type == 2) {
			
			if (!IsRecv2_2) {
				UIFrmGirlTips frm = this.GetFrm<UIFrmGirlTips>();
				frm.OnOperRet += new UIFrmOperRet(frm_OnOperRet);
				frm.Show(2, ConstString.Constring.strMissRestart, 1);
			} else {
				IsRecv2_2 = false;
				UIFrmGirlTips frm = this.GetFrm<UIFrmGirlTips>();
				frm.OnOperRet += this.Is2_2ExitAPP;
				frm.Show(2, ConstString.Constring.strLoginTip12, 2);
			}

			MessageLogic.ts.Closed();
			MessageLogic.IsInGameing = false;
		}
	}

	// 竞猜过后游戏被关闭的处理函数
	private void Is2_2ExitAPP (int val)
	{
		// Result 0 goes back to login, through the built-in form when ThirdAcccount is 0 or
		// through Android event 2 otherwise. Result 1 exits the app, and any other result does
		// nothing.
		if (val == 0) {
			if (GameConfig.ThirdAcccount == 0) {
				this.GetFrm<UIFrmLogin>().Show();
			} else {
				sm_Android_Events(2);
			}
		} else if (val == 1) {
			GameSDK.ExitApp();
		}
	}

	// 断线重连的处理
	private void frm_OnOperRet(int val)
	{
		// On confirm (0) the saved account is found by the local player's Uid. Game data is then
		// cleared and the login state reset to 0 before Login_server, so the new login does not
		// start from the old session's state.
		if (val == 0) {
			AccountInfo account = MessageLogic.AccountList.GetAccountInfoByUid(Desk.Players[0].Uid);
			MessageLogic.instance.OnClearGameInfo();
			MessageLogic.m_LoginState = 0;
			MessageLogic.Login_server(account.userid, account.pwd);
		}
	}

	private void ReStartApp()
	{
	}


	

	/// <summary>
	/// Handles voice chat notices of type 1. When autoplay is 1, the clip is downloaded with the
	/// sender details as the callback argument and DownLoadSoundFinish plays it. With autoplay 0
	/// nothing is fetched. The coroutine runs on MessageLogic.instance, not on this component.
	/// </summary>
	private void MessageLogic_event_DecodeMsg_3_11 (int type, int uid, int site, byte autoplay, string nick, string filename)
	{
		if (type == 1) {
			ChatSoundInfo chatinfo = new ChatSoundInfo();
			chatinfo.nick = nick;
			chatinfo.site = site;
			chatinfo.uid = uid;
			chatinfo.autoplay = autoplay;
			
			if (autoplay == 1) {
				MessageLogic.instance.StartCoroutine(GameWWW.VelnetraWWW(filename,
                                                                    null, 5, 10, 0, DownLoadSoundFinish, chatinfo));
			} else {
				//只做提示
			}
		}
	}
	
	/// <summary>
	/// Plays a voice clip only when the download reports 0, WWW has no error and the body is
	/// non-empty. The sender's site is mapped to a seat index to show the voice marker there, then
	/// the body goes through Zip.UnZipDate before SoundHelper plays it.
	/// </summary>
	private void DownLoadSoundFinish(int result, float btime, float etime, float delaytime, WWW www, object callbackArg)
	{
		if (result == 0 && www.error == null && www.bytes.Length > 0) {
			ChatSoundInfo chatinfo = (ChatSoundInfo)callbackArg;

			if (chatinfo != null) {
				uiUserinfo.Self.ShowYuYin(Desk.GetPlayerIndexBySiteId((byte)chatinfo.site));
			}
			Debug.Log("url=" + www.url + "www.bytes=" + www.bytes.Length);
			byte[] data2  = Zip.UnZipDate(www.bytes);
			SoundHelper.Self.PlaySound(data2, false);
		}
	}

	/// <summary>
	/// Re-enters the game after a reconnect; room is null, so LoadGameReconnect skips the camera
	/// animation.
	/// </summary>
	void MessageLogic_event_DecodeMsg_2_99 ()
	{
		LoadGameReconnect(null);
	}

	/// <summary>
	/// Only coin type 5 opens the payment-finished form, but ChargeSuccess is reported for every
	/// coin type.
	/// </summary>
	void MessageLogic_event_InputMoney (int cointype, long coinval, long yuanb)
	{
		Debug.Log("cointype=" + cointype + " coinval=" + coinval);
		if (cointype == 5) {
			this.GetFrm<UIFrmpay_finish>().Show(cointype, coinval, yuanb);
		}
		
		velnetraTalkingData.Self.ChargeSuccess();
	}
	
	
	/// <summary>
	/// Escape opens a confirmation dialog whose answer goes to envet_ExitAPP; other keys are
	/// ignored.
	/// </summary>
	void MessageLogic_event_KeyCode (KeyCode key)
	{
		if (key == KeyCode.Escape) {
			UIFrmGirlTips frm = this.GetFrm<UIFrmGirlTips>();
			frm.OnOperRet += new UIFrmOperRet(this.envet_ExitAPP);
			frm.Show(3, ConstString.Constring.strRestart, 2);
		}
	}

	/// <summary>
	/// Exits only on answer 0, after a close event is recorded for the local player.
	/// </summary>
	private void envet_ExitAPP(int val)
	{
		if (val == 0) {
			
			velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0], null, "CloseApp_ok");
			GameSDK.ExitApp();
		}
	}
	
	
	void MessageLogic_event_DecodeMsg_2_11 (int ret, int opt, CurrRoomInfo roomInfo, string desc)
	{
		if (ret == 1 && opt == 1) {

		} else {
		}
	}
	

	/// <summary>
	/// A failed connection shows strMissNet and quits once that dialog hides. Both GetFrm calls
	/// return the same cached form, so the hide handler belongs to the dialog just shown.
	/// </summary>
	void MessageLogic_event_ConnectResult (bool connected, int type)
	{
		if (!connected) {
			this.GetFrm<UIFrmGirlTips>().Show(3, ConstString.Constring.strMissNet, 1);
			this.GetFrm<UIFrmGirlTips>().eventFrmHide += UnityEngine.Application.Quit;
		}
	}
	
	public void FreshMoney()
	{
		this.GetFrm<UIFrmBank>().FreshMoney();
	}
	
	
	/// <summary>
	/// 登录 - 金额 - 修改密码 - 操作返回
	/// </summary>
	/// <param name="opt">Opt.</param>
	/// <param name="ret">Ret.</param>
	/// <param name="coin1">Coin1.</param>
	/// <param name="coin2">Coin2.</param>
	void MessageLogic_event_DecodeMsg_2_31 (int opt, int ret, long coin1, long coin2)
	{
		// ret 0 means the operation opt succeeded. opt 1 closes the password input, and opt 2
		// closes it and confirms the password change. Other values show a generic OK tip and close
		// the number and password inputs only when they are visible, so forms that were never
		// opened are not loaded.
		if (ret == 0) {

			switch (opt) {
				case 1:
					this.GetFrm<UIFrmInputPwd>().Hide();
					break; 
				case 2:
					this.GetFrm<UIFrmInputPwd>().Hide();
					Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.Passwordamend, 0);
					break;
				default:
					Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.Chaozuook, 0);
					if (this.GetFrmState<UIFrmInputNum>() == 1) {
						this.GetFrm<UIFrmInputNum>().Hide();
					}
					if (this.GetFrmState<UIFrmInputPwd>() == 1) {
						this.GetFrm<UIFrmInputPwd>().Hide();
					}
					break;
			}

			// opt 3 and opt 4 each record their own success event string through SetUserEvent.
			if (opt == 3) {
				velnetraTalkingData.Self.SetUserEvent(UserWant.Yinhang, Desk.Players[0], null, "Yinhang _Cunqian ok");
			} else if (opt == 4) {
				velnetraTalkingData.Self.SetUserEvent(UserWant.Yinhang, Desk.Players[0], null, "Yinhang _Quqian ok");
			}

			// A successful opt 2 marks the bank password as set. The reply's balances then
			// overwrite m_Coin0 and m_Coin2, and the lobby panels are closed before the bank form
			// is shown again with the new figures.
			if (opt == 2) {
				Desk.Players[0].IsBankPwd = true;
			}
			Desk.Players[0].m_Coin0 = coin1;
			Desk.Players[0].m_Coin2 = coin2;
			Self.Sm_Click_cloesAll();
			Self.ShowBank();

		} else {
			// On failure, ret 1 also marks a bank password as present. The bank's password field
			// is cleared, and each ret value gets its own tip. Unknown codes fall back to
			// strSafeBoxTip17 and additionally record a password-failure event.
			if (ret == 1) {
				Desk.Players[0].IsBankPwd = true;
			}
			this.GetFrm<UIFrmBank>().SetPwdClear();
			switch (ret) {
				case 1:
					this.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strSafeBoxTip17, 1);
					break;
				case 2:
					this.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strSafeBoxTip5, 1);
					break;
				case 3:
					this.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strSafeBoxTip7, 1);
					break;
				case 4:
					this.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strSafeBoxTip6, 1);
					break;
				case 5:
					this.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strSafeBoxTip15, 1);
					break;
				default:
					this.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strSafeBoxTip17, 1);
					velnetraTalkingData.Self.SetUserEvent(UserWant.Yinhang, Desk.Players[0], null, "Yinhang _PwdFail");
					break;
			}

			if (opt == 3) {
				velnetraTalkingData.Self.SetUserEvent(UserWant.Yinhang, Desk.Players[0], null, "Yinhang _Cunqian fail");
			} else if (opt == 4) {
				velnetraTalkingData.Self.SetUserEvent(UserWant.Yinhang, Desk.Players[0], null, "Yinhang _Quqian fail");
			}
		}
	}
	
	
	/// <summary>
	/// Handles login replies. 1 and 2 need no UI here. For 3, a set IsKick shows a plain tip, and
	/// otherwise a dialog routes the answer to login_SameGame. 5 and 6 show strLoginTip8 and open
	/// login when it hides. 7 and 100 show the server's text and quit when it hides.
	/// </summary>
	void MessageLogic_event_Login (int ret, Player p, string desc)
	{
		switch (ret) {
			
			case 1:
			case 2:
				break;
				
			case 3:

				if (MessageLogic.IsKick) {
					this.GetFrm<UIFrmTips>().Show(ConstString.Constring.strKickLogin, -1, true);
				} else {
					this.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strLoginTip13, 2);
					this.GetFrm<UIFrmGirlTips>().OnOperRet += this.login_SameGame;
				}
				
				break;
			case 5:
			case 6:
				this.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strLoginTip8, 1);
				this.GetFrm<UIFrmGirlTips>().eventFrmHide += this.e_showLogin;
				break;
				
			case 7:
			case 100:
				this.GetFrm<UIFrmGirlTips>().Show(3, desc, 1);
				this.GetFrm<UIFrmGirlTips>().eventFrmHide += UnityEngine.Application.Quit;
				break;
				
			default:
				break;
		}
	}

	/// <summary>
	/// Answer 0 sets IsKick and re-sends the login after 0.1, so the next ret 3 takes the IsKick
	/// branch instead of asking again. Any other answer clears IsKick, then either quits or returns
	/// to login depending on Test_ShowLogin.
	/// </summary>
	private void login_SameGame(int oper)
	{
		if (oper == 0) {
			MessageLogic.IsKick = true;
			MessageLogic.Start_SendReLogin(0.1f);
		} else {
			MessageLogic.IsKick = false;
			if (!GameConfig.Test_ShowLogin) {
				UnityEngine.Application.Quit();
			} else {
				ShowLogin();
			}
		}
	}

	/// <summary>
	/// Same choice as Is2_2ExitAPP's answer 0: the built-in login form when ThirdAcccount is 0,
	/// otherwise Android event 2.
	/// </summary>
	private void e_showLogin()
	{
		if (GameConfig.ThirdAcccount == 0) {
			this.GetFrm<UIFrmLogin>().Show();
		} else {
			sm_Android_Events(2);
		}
	}


	void MessageLogic_event_LoginGame (int ret, Player p)
	{
		// The pending tip is hidden for any ret, but only ret 1 continues. A TcpSocket is created
		// if missing and connected if it has no connected inner socket, and then the inbox setup
		// starts.
		this.GetFrm<UIFrmTips>().Hide();
		
		if (ret == 1) {	// 成功

			if (MessageLogic.ts == null) {	// 连接另外一个服务器
				MessageLogic.ts = TcpSocket.GetInstance();
			}
			
			if (MessageLogic.ts.ts == null || !MessageLogic.ts.ts.Connected) {
				MessageLogic.ts.Connect("chat-server.example", 8292);
			}

			// StartCoroutine runs Loginsuccessful_TCP up to its first yield at once, so its clears
			// and gift request happen before ChangeAccount_TCP below runs.
			StartCoroutine(this.Loginsuccessful_TCP());
			if (UIFrmSystem.Self != null) {
				Self.ChangeAccount_TCP();
			}
			// In the lobby the background music starts and OnLoginPrizeHide loads the lobby data.
			// In a room the player leaves it unless Desk marks the local player as reconnecting.
			if (currScene == 0) { // 在大厅
				SoundHelper.Self.Init(GameConfig.GameSetConfig);
				SoundHelper.Self.PlayBackSound();
				SoundHelper.Self.SetBackSound(0.8f, 1);
				
				this.GetFrm<UIFrmBG>().Show(false);
				GameVerInterface.GetGameVerInfo();
				
				OnLoginPrizeHide();

			} else {	// 在游戏
				if (!Desk.Players[0].IsReConnect) {	// 如果不是断线重连房间就离开
					LeaveGame();
				}
			}
		}
	}
	
	/// <summary>
	/// Fires the lobby's data requests one after another without waiting on any of them: RandList
	/// for 0, 1 and 2, SigninXml, Gettuijian(-1), AskPrize 3 and 4, PayLoadXML, message 2_91, and
	/// the local player's head image and info. It then shows the room panels and starts both ad
	/// coroutines. The background call only runs while no GameRun exists.
	/// </summary>
	private void OnLoginPrizeHide()
	{

		if (GameRun.Self == null) {
			this.GetFrm<UIFrmBG>().Show(false);
		}
		
		for (int i = 0; i < 3; i++) {
			GameWWW.RandList(i);
		}

		GameWWW.SigninXml();
		OperWWW.Self.Gettuijian(-1);
		GameWWW.Money_new_leka();
		GameWWW.Getlbs_game_1_new(1, string.Empty, 0, 0);
		DayTaskWWW.Self.Init();
		AskPrize(3, 0);
		AskPrize(4, 1);
		PayLoadXML();
		GameWWW.Lucky_card(2, 2, 0);
		MessageLogic.SendMsg_2_91(1);
		GameWWW.GetImgHead(Desk.Players[0], 0, string.Empty);
		GameWWW.GetUesinfo(Desk.Players[0].Uid.ToString());
		ShowRoom();

		Self.ShowLoginAds();
		Self.ShowLoginAdslist();
		GameWWW.DetectionHttpIfPass();
	}



	void MessageLogic_event_BeginLogin ()
	{
		this.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLogining, -1, true);
	}
	
	void MessageLogic_event_FinishCheckconfig (int type, object arg)
	{
		// The config-check tip is hidden here only in Test_ShowLogin mode.
		if (GameConfig.Test_ShowLogin) {
			this.GetFrm<UIFrmTips>().Hide();
		}
	}
	
	void MessageLogic_event_beginCheckconfig (int type, object arg)
	{
		this.GetFrm<UIFrmTips>().Show(ConstString.Constring.strCheckVer, -1, true);
	}
	
	/// <summary>
	/// 离开游戏
	/// </summary>
	public void LeaveGame()
	{
		// Restores the lobby UI before any server message goes out: background shown, game forms
		// hidden, Android event 1 sent, all four seat displays cleared and room panels shown.
		// GameRun.Self is hidden without a null check, so a game scene must exist when this runs.
		this.GetFrm<UIFrmBG>().Show();
		this.GetFrm<UIFrmTips>().Hide();
		this.GetFrm<UIFrmBegin>().Hide();
		this.GetFrm<uiGameMain>().Hide();
		this.GetFrm<UIFrmDayTask>().Hide();
		GameRun.Self.Hide();
		sm_Android_Events(1);
		for (byte i = 0; i < 4; i++) {
			uiUserinfo.Self.HideUser(i);
		}
		ShowRoom();
		
		// These static per-game flags are reset on every leave, even when no server session
		// exists.
		currScene = 0;
		MessageLogic.roomLaba = false;
		MessageLogic.isJixu = false;
		MessageLogic.games = 0;
		MessageLogic.isXuFei = 100;
		
		Desk.Owner = 0;

		// Messages go out in this order: 3_1 with 5 for rooms other than index 3, then
		// OnSuanFenOver, then 3_1 with 2 while the player has a non-null state and a room, and
		// finally 2_11 with 2. A roomIndex below 0 skips the last two.
		if (MessageLogic.m_LoginState == 3) { // 如果是登陆游戏状态才能有离开游戏
			
			//主动退出房间
			if (Room.currRoomInfo.roomIndex != 3) { //参赛了不发
				MessageLogic.SendMsg_3_1((byte)5, 0, 0);
			}
			MessageLogic.OnSuanFenOver();
			if (Desk.Players[0].State != GameState.S_NULL && Room.currRoomInfo.roomIndex > -1) {
				MessageLogic.SendMsg_3_1((byte)2, 0, 0);
			}
			
			if (Room.currRoomInfo.roomIndex > -1) {
				MessageLogic.SendMsg_2_11(2, Room.currRoomInfo.roomIndex, 0, 0, 0, 0);
			}
		}
	}



	/// <summary>
	/// 高包安卓的事件
	/// </summary>
	/// <param name="ev">
	/// 0 金币场开始.
	/// 1 离开房间.
	/// 2 显示登陆.
	/// </param>
	public void sm_Android_Events(int ev)
	{
		// Does nothing in the Windows or macOS editor. On device, the Java class named by
		// HallConfig.packageName receives Events_Game(ev). A zero raw class pointer ends the call,
		// and any exception from the call is discarded, so the caller gets no failure signal.
		if (Application.platform != UnityEngine.RuntimePlatform.WindowsEditor &&
			Application.platform != UnityEngine.RuntimePlatform.OSXEditor) {
			
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass(HallConfig.packageName)) {
				if (cls_UnityPlayer.GetRawClass().ToInt32() == 0) {
					return;
				}
				try {
					cls_UnityPlayer.CallStatic("Events_Game", ev);
				} catch (System.Exception) {
				}
			}
		}
	}

	// 点击了界面先关闭
	public void Sm_Click_cloesAll()
	{
		// Acts only while the game's main form is inactive. GetFrm loads a missing form, so these
		// null tests skip a form only when its load returned null, and the calls can create panels
		// that were never opened.
		if (!this.GetFrm<uiGameMain>().gameObject.activeSelf) {
			if (this.GetFrm<UIFrmBG>() != null) {
				this.GetFrm<UIFrmBG>().SHowBGTop(false);
			}
			if (this.GetFrm<UIFrmLaba>() != null) {
				this.GetFrm<UIFrmLaba>().Hide();
			}
			if (this.GetFrm<UIFrmSystem>() != null) {
				this.GetFrm<UIFrmSystem>().Hide();
			}
			if (this.GetFrm<UIFrmRoom_txt>() != null) {
				this.GetFrm<UIFrmRoom_txt>().Hide();
			}

			if (this.GetFrm<UIFrmRoom>() != null) {
				this.GetFrm<UIFrmRoom>().Hide();
			}
		}
	}
	public void Sm_clicl_ShowAll()
	{
		// Reverse of Sm_Click_cloesAll, except that UIFrmRoom is not shown again and the tips form
		// is hidden.
		if (!Self.GetFrm<uiGameMain>().gameObject.activeSelf) {
			if (Self.GetFrm<UIFrmBG>() != null) {
				Self.GetFrm<UIFrmBG>().SHowBGTop(true);
			}
			if (Self.GetFrm<UIFrmLaba>() != null) {
				Self.GetFrm<UIFrmLaba>().Show();
			}
			if (Self.GetFrm<UIFrmSystem>() != null) {
				Self.GetFrm<UIFrmSystem>().Show();
			}
			if (Self.GetFrm<UIFrmRoom_txt>() != null) {
				Self.GetFrm<UIFrmRoom_txt>().Show();
			}
			Self.GetFrm<UIFrmTips>().Hide();
		}
	}
	


	/// <summary>
	/// 显示商店界面
	/// </summary>
	public void ShowShop()
	{
		this.GetFrm<UIFrmShop>().Show();
	}
	
	
	/// <summary>
	/// 融遇的列表
	/// </summary>
	public void RongYu(Json_Rongyu_type match)
	{
		this.GetFrm<UIFrmRongYuHang>().ShowMatchingRongYu(match);
	}


	public void ShowRoomInfo(int idx)
	{
		this.GetFrm<UIFrmRoomInfo>().Show(idx);
	}
	
	public void ShowTiemGame(int idx)
	{
		this.GetFrm<UIFrmGameInfo>().Show(idx);
	}
	
	public void ShowPlayerInfo(Player info)
	{
		// The top panels are hidden before the profile opens, so they don't overlap it.
		this.GetFrm<UIFrmLaba>().Hide();
		this.GetFrm<UIFrmSystem>().Hide();
		this.GetFrm<UIFrmPlayerinfo>().Show(info);
	}

	
	

	
	public void ShowLbsMap()
	{
		velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0], null, "LBS show");
		
		// Without LeiDaStore.MyLeidaInfo only a 3-unit tip appears. Otherwise the lobby panels are
		// hidden before the map form opens.
		if (LeiDaStore.MyLeidaInfo == null) {
			ShowAllSuccesTips(ConstString.Constring.strMissConnaction, 3);
			return;
		}
		this.GetFrm<UIFrmLaba>().Hide();
		this.GetFrm<UIFrmSystem>().Hide();
		this.GetFrm<UIFrmRoom>().Hide();
		this.GetFrm<UIFrmRoom_txt>().Hide();
		this.GetFrm<UiFrmNewLBS>().Show();
	}
	
	#region
	// 显示界面方法
	public void ShowChongzhi()
	{
		// Android_pay_type "0" uses the in-game pay form. Any other value asks the host to open
		// its own pay screen with the player's Uid, sp and GameCurrSP, and failures are silent as
		// in the other host calls.
		if (MessageLogic.Android_pay_type == "0") {
			this.GetFrm<UiFrmPay>().Show(0);

		} else {
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass(HallConfig.packageName)) {
				if (cls_UnityPlayer.GetRawClass().ToInt32() == 0) {
					return;
				}
			
				try {
					cls_UnityPlayer.CallStatic("Luach_HallPay", "", "", Desk.Players[0].Uid, Desk.Players[0].sp, GameConfig.GameCurrSP);
				} catch (Exception) {
				}
			}
		}
	}



	/// <summary>
	/// 提示窗口
	/// </summary>
	/// <param name="val">提示的内容<see cref="System.String"/>.</param>
	/// <param name="stoptime">窗体显示的时间 【0 表示一直显示】<see cref="System.Int32"/>.</param>
	public void ShowAllSuccesTips(string val, int stoptime)
	{
		this.GetFrm<AllSuccesTips>().Show(val, stoptime);
	}
	public void ShowLogin()
	{
		// The TCP socket is connected before the login UI appears; MessageLogic.ts must already be
		// assigned.
		MessageLogic.ts.Connect("chat-server.example", 8292);
		if (GameConfig.ThirdAcccount == 0) {
			this.GetFrm<UIFrmLogin>().Show();
		} else {
			sm_Android_Events(2);
		}
	}
	
	public void ShowUploadImg()
	{
		this.GetFrm<UIFrmUploadImg>().Show();
	}

	
	/// <summary>
	/// Shows the lobby's top panels and closes the map only if it is visible, so the map form is
	/// not created here.
	/// </summary>
	public void ShowRoom()
	{
		this.GetFrm<UIFrmSystem>().Show();
		this.GetFrm<UIFrmLaba>().Show();
		this.GetFrm<UIFrmRoom_txt>().Show();
		if (this.GetFrmState<UiFrmNewLBS>() == 1) {
			this.GetFrm<UiFrmNewLBS>().Hide();	
		}
	}
	
	public void ShowLoginAds()
	{
		// Both ad coroutines run on this component and stop if it is destroyed or its GameObject
		// is deactivated.
		StartCoroutine(askAdsInfo());
	}
	
	public void ShowLoginAdslist()
	{	
		StartCoroutine(askAdsInfoList());
	}
	
	public void ShowEditNick()
	{
		this.GetFrm<UIFrmEditNick>().Show();
	}
	
	
	public void ShowEditSignTxt()
	{
		this.GetFrm<UIFrmEditSignTxt>().Show(1);
	}
	
	
	public void ShowBank()
	{
		this.GetFrm<UIFrmBank>().Show();
	}
	
	public void ShowCtrlTips()
	{
		this.GetFrm<CtrlTips>().Show();
	}
	
	public void ShowGameSet()
	{
		this.GetFrm<UIFrmSetingSoundMute>().Show();
		velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0], null, "Set show");
	}
	
	public void ShowTask()
	{
		velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0], null, "Chengjiu show");
		this.GetFrm<UIFrmHelp>().Show();
	}
	
	public void ShowPaiHang()
	{
		velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0], null, "PHB show");
		this.GetFrm<UIFrmPaiHang>().Show();
	}
	
	public void ShowCaishen()
	{
		this.GetFrm<UIfrmCaishen>().Show();
	}
	
	public void ShowHongb()
	{
		this.GetFrm<UIFrmHongBao>().Show(0);
	}
	
	public void ShowSendLaba()
	{
		this.GetFrm<UIfrmSendLaba>().Show();
	}
	#endregion



	/// <summary>
	/// 进入游戏的方法，参数为选中的房间号
	/// </summary>
	/// <param name="room">Room.</param>
	public void LoadGame(RoomType room, byte dijingBeiLv, int pwd)
	{
		StartCoroutine(loadGame(room, dijingBeiLv, pwd));
	}

	/// <summary>
	/// Enters a room from the lobby. Without GameRun the Game scene is loaded through LoadGame.
	/// With GameRun present, the lobby forms are swapped for the game UI directly and the room
	/// request is sent here. RoomIndex 3 follows the match flow, and every other room sends 2_11
	/// and shows the matching form. A null room with GameRun present changes nothing.
	/// </summary>
	public void EnterRoom(RoomType room,  byte dijingBeiLv, int pwd)
	{
		// 加载全部的信息**************************************************

		if (GameRun.Self == null) {
			LoadGame(room, dijingBeiLv, pwd);
			SoundHelper.Self.SetBackSound(0.3f, 1);
		} else {
			if (room != null) {
				this.GetFrm<UIFrmSystem>().Hide();
				this.GetFrm<UIFrmRoom>().Hide();
				this.GetFrm<UIFrmBG>().Hide();
				this.GetFrm<UIFrmLaba>().Hide();
				this.GetFrm<uiGameMain>().Show();
				GameRun.Self.Show();
				GameRun.Self.G_Init(true);
				uiMainOper.Self.Hide();
				sm_Android_Events(0);
				
				if (uiBtnFunction.Self != null) {
					uiBtnFunction.Self.Init();
				}

				UIFrmGameMatch.Self.MatchTishiHide();
				SoundHelper.Self.SetBackSound(0.3f, 1);
				currScene = 1;

				if (room.RoomIndex != 3) {
					
					this.GetFrm<UIFrmTips>().Hide();
					UIFrmGameMatch.Self.CharteredHide();
					MessageLogic.SendMsg_2_11(1, room.RoomIndex, room.RoomId, 0, 0, 0, dijingBeiLv, pwd);

					// Both branches hide UIFrmTips. With no dijingBeiLv and no pwd the matching
					// form stays up; otherwise it is shown and hidden again at once. Example: pwd
					// 1234 takes the second branch.
					if (dijingBeiLv <= 0 && pwd <= 0) {
						this.GetFrm<UIFrmTips>().Hide();
						this.GetFrm<UIFrmBegin>().Show(ConstString.Constring.strBIPei, 3, true);
					} else {
						this.GetFrm<UIFrmTips>().Hide();
						this.GetFrm<UIFrmBegin>().Show(ConstString.Constring.strBIPei, 3, true);
						self.GetFrm<UIFrmBegin>().Hide();
					}

				} else {
					this.GetFrm<UIFrmTips>().Hide();
					MessageLogic.SendMsg_2_11_test(1, room.RoomIndex, room.RoomId, 1, 2, 0, dijingBeiLv, pwd);
					// PlayerState 0 shows the match info and the sign-up choice. PlayerState 1
					// joins with 3_1 when ISMacthTime2 is true, and otherwise shows the info. A
					// null match leaves only the test 2_11 request sent above.
					GameMatchInfo gk = GameMatchs.gameMatch();
					
					if (gk != null && gk.PlayerState == 0) {
						this.GetFrm<UIFrmGameInfo>().ShowInfo();
						UIFrmGameMatch.Self.baomingXuanzhe(UIFrmGameInfo.Self.jindoustart);
						UIFrmGameInfo.Self.ISshow(true);
					}
					if (gk != null && gk.PlayerState == 1) {
						if (GameMatchs.ISMacthTime2()) {
							MessageLogic.SendMsg_3_1(1, 0, 0);
							if (UIFrmGameInfo.Self.gameObject.activeSelf) {
								UIFrmGameInfo.Self.ISshow(false);
							}
							Self.GetFrm<UIFrmBegin>().Show(ConstString.Constring.strBIPei, 3, true);
						} else {
							this.GetFrm<UIFrmGameInfo>().ShowInfo();
							UIFrmGameInfo.Self.ISshow(true);
						}
						
					}
				}

				GameRun.Self.G_CameraAni();
				
			}
		}
		// For non-match rooms with roomLaba set, a room suggestion follows 2 seconds later; this
		// also applies on the LoadGame path.
		if (MessageLogic.roomLaba && room != null) {
			if (room.RoomIndex != 3) {
				StartCoroutine(LabaRoomInfo());
			}
		}
		//***************************************
	}
	
	/// <summary>
	/// Picks the last room in RoomList that checkCanEnterRoom2 accepts (result 0), skipping
	/// RoomIndex 3 and 5, and shows a tip with its limit. roomIdx is 1-based so that 0 means none
	/// was found. Example: if only RoomList[1] passes, roomIdx is 2 and RoomList[1]'s limit is
	/// used.
	/// </summary>
	IEnumerator LabaRoomInfo()
	{
		
		yield return new WaitForSeconds(2);
		int  roomIdx = 0;
		for (int i = Room.RoomList.Count - 1; i >= 0; i--) {
			if (Room.RoomList[i].RoomIndex == 3 || Room.RoomList[i].RoomIndex == 5) {
				continue;
			}
			int ret = Room.checkCanEnterRoom2(Desk.Players[0], Room.RoomList[i]);
			if (ret == 0) {
				roomIdx = i + 1;
				break;
			} 
		}

		if (roomIdx == 0) {
			yield break;
		}

		string Money = "0";
		string Money1 = "0";
		// limitMax is shortened to one decimal: 123456789 gives 1.2 plus coinScale[8], 250000
		// gives 25 plus coinScale[4], and 9000 stays "9000".
		if (Room.RoomList[roomIdx - 1].LimitCoin[0].limitMax >= 100000000) {
			Money = Math.Round((float)Room.RoomList[roomIdx - 1].LimitCoin[0].limitMax / 100000000, 1).ToString() + ConstString.coinScale[8];
		} else if (Room.RoomList[roomIdx - 1].LimitCoin[0].limitMax >= 10000) {
			Money = Math.Round((float)Room.RoomList[roomIdx - 1].LimitCoin[0].limitMax / 10000, 1).ToString() + ConstString.coinScale[4];
		} else {
			Money = Room.RoomList[roomIdx - 1].LimitCoin[0].limitMax.ToString();
		}

	
					// roomIdx 1 also formats the next room, RoomList[1], for RoomTips1, so that
					// entry must exist. Cases 2 and 4 use one amount, and cases 3 and 5 show
					// nothing.
					switch (roomIdx) {
							case 1:
							if (Room.RoomList[roomIdx].LimitCoin[0].limitMax >= 100000000) {
									Money1 = Math.Round((float)Room.RoomList[roomIdx ].LimitCoin[0].limitMax / 100000000, 1).ToString() + ConstString.coinScale[8];
							} else if (Room.RoomList[roomIdx].LimitCoin[0].limitMax >= 10000) {
									Money1 = Math.Round((float)Room.RoomList[roomIdx].LimitCoin[0].limitMax / 10000, 1).ToString() + ConstString.coinScale[4];
							} else {
								Money1 = Room.RoomList[roomIdx].LimitCoin[0].limitMax.ToString();
							}
								Self.GetFrm<AllSuccesTips>().Show(string.Format(ConstString.Constring.RoomTips1, Money, Money1), 3);
								break;
							case 2:
								Self.GetFrm<AllSuccesTips>().Show(string.Format(ConstString.Constring.RoomTips2, Money), 3);
								break;
							case 3:
							break;
							case 4:
								Self.GetFrm<AllSuccesTips>().Show(string.Format(ConstString.Constring.RoomTips3, Money), 3);
								break;
							case 5:
							break;
					}
		
	}
	
	/// <summary>
	/// 加载房间
	/// </summary>
	/// <returns>The game.</returns>
	IEnumerator loadGame(RoomType room, byte dijingBeiLv, int pwd)
	{
		
		// The Game scene is loaded only when no GameRun exists. The loading tip stays until the
		// async load finishes and a further 0.5 seconds pass, and then the lobby forms give way to
		// the game form. The rest runs in both cases and mirrors EnterRoom's room request; a null
		// room sends nothing and skips the camera animation.
		if (GameRun.Self == null) {

			this.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadGame, -1, true);
			// Non-additive load, unlike the additive one in LoadGameReconnect.
			AsyncOperation async = Application.LoadLevelAsync("Game");
			
			yield return async;
			
			yield return new WaitForSeconds(0.5f);
			
			this.GetFrm<UIFrmSystem>().Hide();
			this.GetFrm<UIFrmRoom>().Hide();
			this.GetFrm<UIFrmBG>().Hide();
			this.GetFrm<UIFrmLaba>().Hide();
			this.GetFrm<uiGameMain>().Show();
			uiUserinfo.Self.HideVIP();
			sm_Android_Events(0);
			currScene = 1;
		}

		if (uiBtnFunction.Self != null) {
			uiBtnFunction.Self.Init();
		}
		uiMainOper.Self.Hide();
		uiUserinfo.Self.SetUserInfo(0);
		UIFrmGameMatch.Self.MatchTishiHide();
		if (room != null) {
			if (room.RoomIndex != 3) {
				UIFrmGameMatch.Self.CharteredHide();
				this.GetFrm<UIFrmTips>().Hide();
				MessageLogic.SendMsg_2_11(1, room.RoomIndex, room.RoomId, 0, 0, 0, dijingBeiLv, pwd);
				if (dijingBeiLv <= 0 && pwd <= 0) {
					this.GetFrm<UIFrmBegin>().Show(ConstString.Constring.strBIPei, 3, true);
				} else {
					this.GetFrm<UIFrmBegin>().Show(ConstString.Constring.strBIPei, 3, true);
					self.GetFrm<UIFrmBegin>().Hide();
				}
			} else {
				this.GetFrm<UIFrmTips>().Hide();
				MessageLogic.SendMsg_2_11_test(1, room.RoomIndex, room.RoomId, 1, 2, 0, dijingBeiLv, pwd);
				GameMatchInfo gk = GameMatchs.gameMatch();
				if (gk != null && gk.PlayerState == 0) {
					this.GetFrm<UIFrmGameInfo>().ShowInfo();
					UIFrmGameMatch.Self.baomingXuanzhe(UIFrmGameInfo.Self.jindoustart);
					UIFrmGameInfo.Self.ISshow(true);
				}
				if (gk != null && gk.PlayerState == 1) {
					if (GameMatchs.ISMacthTime2()) {
						MessageLogic.SendMsg_3_1(1, 0, 0);
						
						if (UIFrmGameInfo.Self.gameObject.activeSelf) {
							UIFrmGameInfo.Self.ISshow(false);
						}
						Self.GetFrm<UIFrmBegin>().Show(ConstString.Constring.strBIPei, 3, true);
					} else {
						this.GetFrm<UIFrmGameInfo>().ShowInfo();
						UIFrmGameInfo.Self.ISshow(true);
					}
				}
			}
			
			
			GameRun.Self.G_CameraAni();
		}
	}

	// 断线重连进入游戏
	private void LoadGameReconnect(RoomType room)
	{
		// Reconnect path: the Game scene is added with LoadLevelAdditive and the UI is switched in
		// the same call without waiting. An existing GameRun is re-initialised instead. The camera
		// animation only plays for a non-null room, and the only caller here passes null.
		if (GameRun.Self == null) {
			this.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadGame, -1, true);
			Application.LoadLevelAdditive("Game");
			this.GetFrm<UIFrmSystem>().Hide();
			this.GetFrm<UIFrmRoom>().Hide();
			this.GetFrm<UIFrmBG>().Hide();
			this.GetFrm<UIFrmLaba>().Hide();
			this.GetFrm<uiGameMain>().Show();
			sm_Android_Events(0);
			currScene = 1;
		}  else {
			GameRun.Self.G_Init(true);
		}
		
		if (uiBtnFunction.Self != null) {
			uiBtnFunction.Self.Init();
		}
		
		if (room != null) {
			GameRun.Self.G_CameraAni();
		}
	}
	
	private void UIManage_eventFrmHide()
	{
		ShowTask();
	}

	private void DoTaskCallback(int result, string resultdesc, int taskid, int taskstate)
	{
		// A nonzero result shows resultdesc; success needs no UI.
		if (result != 0) {
			this.GetFrm<UIFrmGirlTips>().Show(0, resultdesc, 1);
		} else {
			
		}
	}

	public void ShowInputNum(string title, string val, string des, CheckVal checkIn, CheckRet checkret, InputNumClose callback)
	{
		this.GetFrm<UIFrmInputNum>().Show(title, val, des, checkIn, checkret, callback);
	}
	
	public void ShowInputPwd(string title, string val, string des, CheckVal checkIn, CheckRet checkret, InputNumClose callback)
	{
		this.GetFrm<UIFrmInputPwd>().Show(title, val, des, checkIn, checkret, callback);
	}
	
	//修改个人信息
	public void ChangeUserInfo(int edittype, string editval)
	{
		// The edit request carries the local player's Uid, sp and pwdMd5; cu_callBack handles the
		// tip afterwards.
		this.GetFrm<UIFrmTips>().Show(ConstString.Constring.strEditUser);
		Player pl = Desk.Players[0];
		StartCoroutine(
		Regest.EditUinfo(edittype, pl.Uid, pl.sp, pl.pwdMd5, editval, cu_callBack));
	}
	
	private void cu_callBack (int result, int uid, int edittype, string editval, string resultdesc)
	{
		// On failure resultdesc is shown while the editing tip stays. On success the tip is hidden
		// and the profile is refreshed only if it is visible.
		if (result != 0) {
			this.GetFrm<UIFrmGirlTips>().Show(0, resultdesc, 1);
		} else {
			this.GetFrm<UIFrmTips>().Hide();
			if (this.GetFrmState<UIFrmPlayerinfo>() == 1) {
				this.GetFrm<UIFrmPlayerinfo>().Show(Desk.Players[0]);
			}
		}
	}
	
	/// <summary>
	/// Types 1 and 2 show a waiting tip and report back through ap_callBack, while types 3 and 4
	/// call GetLoginReward with no callback here. Type 4 reads its value with
	/// int.Parse(tag.ToString()), so tag must print as an integer (OnLoginPrizeHide passes 1).
	/// Other types do nothing.
	/// </summary>
	public void AskPrize(int type, object tag)
	{
		Player p = Desk.Players[0];
		
		switch (type) {
		
			case 1:	// vip大礼包
				this.GetFrm<UIFrmTips>().Show(ConstString.Constring.strAskPrize, -1, true);
				// The level sent is the VipLevel of the config entry returned for the player's
				// level.
				Vip vipv = GameConfig.VipConfig.GetVip(p.VipLevel);
				GameWWW.GetPrize(p.Uid, p.pwdMd5, p.sp, type, vipv.VipLevel, tag, ap_callBack);
				break;
			
			case 2: // 免费送金币
				this.GetFrm<UIFrmTips>().Show(ConstString.Constring.strAskPrize, -1, true);
				GameWWW.GetPrize(p.Uid, p.pwdMd5, p.sp, type, p.KingHuKG, tag, ap_callBack);
				break;
			
			case 3:	// 登陆礼品 
				GameWWW.GetLoginReward(GameConfig.login_reward, 0, string.Empty, string.Empty, string.Empty);
				
				break;
			
			case 4: // 签到礼物
				GameWWW.GetLoginReward(GameConfig.signin_reward, int.Parse(tag.ToString()), string.Empty, string.Empty, string.Empty);
				break;
				
		}
	}
	
	
	
	private void ap_callBack (int result, string resultdesc, int prizetype, int daynum)
	{
		// The waiting tip is hidden for any result. Failures show resultdesc except for type 3. On
		// success, type 2 opens the coin form with GetHingHuCoin(KingHuKG) and type 1 is only
		// recorded as an event.
		this.GetFrm<UIFrmTips>().Hide();
		
		
		if (result != 0) {
			// 显示登陆界面的就不显示提示
			if (prizetype != 3) {
				this.GetFrm<UIFrmGirlTips>().Show(0, resultdesc, 1);
			}
			
		} else {
			Player p = Desk.Players[0];
			switch (prizetype) {
			
				case 1:// vip大礼包
					velnetraTalkingData.Self.SetUserEvent(UserWant.Vip, Desk.Players[0], null, "Vip VipPrz");
					break;
			
				case 2: //虎符功能 免费砸金蛋
					this.GetFrm<UIFrmGetCoin>().Show(GameConfig.VipConfig.GetHingHuCoin(p.KingHuKG));
					velnetraTalkingData.Self.SetUserEvent(UserWant.Vip, Desk.Players[0], null, "Vip TigerPrz");
					break;
				
				case 3: // 登陆礼物
				case 4:	// 签到礼品
					break;
					
			}
		}
	}
	
	
	/// <summary>
	/// Setlogins the prize.
	/// </summary>
	/// <param name="Prizeidx">Prizeidx.</param>
	/// <param name="prizename">Prize name.</param>
	/// <param name="val">Prize items.</param>
	public void ShowLoginPrize(int Prizeidx, string prizename, List<LoginPrizeItem> val)
	{
		this.GetFrm<UIFrmLoginPrize>().Show();
		this.GetFrm<UIFrmLoginPrize>().SetPrize(Prizeidx, prizename, val);
	}
	
	
	#region FindDesk 寻找牌局
	public void ShowUIFrmCharteredRoom()
	{
		this.GetFrm<UIFrmLaba>().mylabawindow.Hide();
		
		this.GetFrm<UIFrmCharteredRoom>().Show();
	}
	
	
	public void ShowFrmFindDesk()
	{

		// Reuses the number input form; UIFrmFindDesk's static methods check the entered value and
		// handle the result.
		Self.ShowInputNum(ConstString.Constring.strShuRuBaoFang, string.Empty, string.Empty, null, UIFrmFindDesk.CheckDeskPwdRet, UIFrmFindDesk.InputNumFinish);
	}
	
	
	
	#endregion
	
	/// <summary>
	/// 道具系统
	/// </summary>
	public void ShowMyBag(int statebg)
	{
		this.GetFrm<UIFrmPlayerinfo>().Show(statebg);
	}

	
	/// <summary>
	/// 获取安卓上传头像图片返回
	/// </summary>
	/// <param name="path">Path.</param>
	public void androidCallBack(string path)
	{
		// Receives a picked image path from Android. The 200x200 size only seeds the texture,
		// because LoadImage resizes it to the image. Missing data skips the upload, but the event
		// is still recorded, and any exception is swallowed.
		try {
			byte[] data = FileSDK.GetFileData(path);
			if (data != null) {	// 创建Texture
				Texture2D t2d = new Texture2D(200, 200);
				t2d.LoadImage(data);
				t2d.Apply();
				Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strImgUploading);
				Self.GetFrm<UIFrmImgPhotoupload>().imgtexture(t2d);
			}
			velnetraTalkingData.Self.SetUserEvent(UserWant.PlayerInfo, Desk.Players[0], null, "PlayerInfo _ChangeHead_fold");
		} catch (System.Exception) {
		}
	}
	
	/// <summary>
	/// 上传头像返回结果
	/// </summary>
	/// <param name="result"></param>
	/// <param name="resultdesc"></param>
	/// <param name="filename"></param>
	private void UploadHeadCallback(int result, string resultdesc, string filename)
	{
		// The upload tip is hidden. Success refreshes the profile only if it is visible, and
		// failure shows resultdesc for 3.
		Self.GetFrm<UIFrmTips>().Hide();
		
		if (result == 0) {
			UIFrmPlayerinfo ui = Self.GetFrm<UIFrmPlayerinfo>();
			if (ui.Visible) {
				ui.Show(Desk.Players[0]);
			}
		} else {
			Self.ShowAllSuccesTips(resultdesc, 3);
		}
	}
	
	
	/// <summary>
	/// 切换帐号(安卓调用)
	/// </summary>
	public void ChangeAccountByAndorid(string accountInfo)
	{
		//登录成功记录账号信息
		JsonAccount_Android jas = JsonMapper.ToObject<JsonAccount_Android>(accountInfo);
		
		//切换帐号
		MessageLogic.instance.OnClearGameInfo();
		// accountInfo is JSON parsed into JsonAccount_Android. sp must be a numeric string,
		// because int.Parse runs after the game data has already been cleared.
		MessageLogic.m_LoginState = 0;
		MessageLogic.Login_server_sp(jas.name, jas.pwd, jas.nick, int.Parse(jas.sp));
	}
	
	public void OpenUrl(string url)
	{
		// On device the balances are pushed to the host first and the host's ShowGameAct opens
		// url; in the editors the system browser opens it.
		if (Application.platform != UnityEngine.RuntimePlatform.WindowsEditor
			&& Application.platform != UnityEngine.RuntimePlatform.OSXEditor) {

			SendUserMoney();

			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass(HallConfig.packageName)) {
				if (cls_UnityPlayer.GetRawClass().ToInt32() == 0) {
					return;
				}
				try {
					cls_UnityPlayer.CallStatic("ShowGameAct", url);
				}catch (System.Exception) {
				}
			}
		} else {
			Application.OpenURL(url);
		}
	}
	
	/// <summary>
	/// Requests the home-page ad (_type=0). The query is joined with "&amp;" when the base URL has
	/// "?" after its first character, and with "?" otherwise. arr4 is MessageDate.JalrevexPwdMd5 of
	/// uid, game id, GameCurrSP and server time joined without separators. Example: uid 1001, id 7,
	/// sp 3 and time 500 pass "100173500".
	/// </summary>
	IEnumerator askAdsInfo()
	{	
		int currtime = MessageLogic.Time_Server;
		string flagstr = "?";
		if (GameConfig.Active_adsUrl_new.IndexOf("?") > 0) {
			flagstr = "&";
		}
		
		string mk5key = MessageDate.JalrevexPwdMd5(Desk.Players[0].Uid.ToString() +GameConfig.GameId.ToString() +GameConfig.GameCurrSP.ToString() + currtime.ToString());
		
		string url = GameConfig.Active_adsUrl_new + flagstr + "arr0=" + Desk.Players[0].Uid + "&arr1=" +
			GameConfig.GameId + "&arr2=" + GameConfig.GameCurrSP + "&arr3=" + currtime + "&arr4=" + mk5key + "&_type=0";
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null) {
			if (!www.text.Equals(string.Empty)) {	
				
				try {
					JsonAdsInfo adsInfo = JsonMapper.ToObject<JsonAdsInfo>(www.text);
					if (adsInfo != null) {
						gameAdInfo = adsInfo;
					}
					
					// gameAdInfo is set before status is read; a null parse result makes the
					// status read throw, and the catch then ends the coroutine quietly.
					if (adsInfo.status.Equals("0")) {	//0：有广告数据，1：没有
					
						// The file name is the part after the last '/': "a/b/c.png" gives index 3,
						// len 4 and "c.png". Without a '/', LastIndexOf is -1 and the whole string
						// is kept. The image is cached under ImgDataPath with that name, and
						// ads_downloadOK receives it.
						int len = adsInfo.data.img.LastIndexOf('/') + 1;
						string picname = adsInfo.data.img.Substring(len, (adsInfo.data.img.Length - len));
						
						GameWWW.GetTexture(GameConfig.ImgDataPath + picname, "0",
                                           adsInfo.data.img, adsInfo.data.url, ads_downloadOK);
					}
					
					
				} catch (Exception) {
					yield break;
				}
				
			}
		}
	}
	public void PayLoadXML()
	{
		// Runs on Self's coroutines. PayXmlResult hands a non-empty body to OperWWW.PushXML and
		// drops anything else.
		string url = OperWWW.GetChongzhi_Url();
		self.StartCoroutine(GameWWW.VelnetraWWW(url,
		          null, 10, 10f, 0f, PayXmlResult, null));
	}
	
	private void PayXmlResult(int result, float btime, float etime, float delaytime, WWW www, object arg)
	{
		if (result == 0 && www.error == null && www.text != string.Empty) {
			OperWWW.PushXML(www.text);
		}

	}
	
	/// <summary>
	/// Same signed request as askAdsInfo with _type=1. The parsed list goes to Room.jsonadslist,
	/// and a parse failure leaves the previous list in place.
	/// </summary>
	IEnumerator askAdsInfoList()
	{
		int currtime = MessageLogic.Time_Server;
		string flagstr = "?";
		if (GameConfig.Active_adsUrl_new.IndexOf("?") > 0) {
			flagstr = "&";
		}
		
		string mk5key = MessageDate.JalrevexPwdMd5(Desk.Players[0].Uid.ToString() + GameConfig.GameId.ToString() + GameConfig.GameCurrSP.ToString() + currtime.ToString());
		
		string url = GameConfig.Active_adsUrl_new + flagstr + "arr0=" + Desk.Players[0].Uid + "&arr1=" +
			GameConfig.GameId + "&arr2=" + GameConfig.GameCurrSP + "&arr3=" + currtime + "&arr4=" + mk5key + "&_type=1";//type=0首页  type=1过渡广告
		
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null) {
			if (!www.text.Equals(string.Empty)) {	
				try {
					Room.jsonadslist = JsonMapper.ToObject<JsonAdsInfoLsit>(www.text);
					
				} catch (Exception) {
					yield break;
				}
			}
		}
	}
	
	// 下载了广告的条幅图片的回叫函数
	private void ads_downloadOK(int ret, string num, Texture2D Tex, object arg)
	{
		// On success the banner is always stored, but it is only shown while currScene is 0.
		if (ret == 0) {
			this.GetFrm<UIFrmAds>().SetAds(Tex, arg.ToString());
			if (currScene == 0) {
				this.GetFrm<UIFrmAds>().Show();
			}
		}
	}
	/// <summary>
	/// 把游戏内钱发送给大厅
	/// </summary>
	public void SendUserMoney()
	{
		// Editors skip this. The three balances are sent as decimal strings to the host's
		// changUserMoney, and a missing class or failed call is ignored.
		if (Application.platform != UnityEngine.RuntimePlatform.WindowsEditor &&
			Application.platform != UnityEngine.RuntimePlatform.OSXEditor) {
			
			//银行的钱
			long Bank = Desk.Players[0].m_Coin0;
			//背包的钱
			long Bag = Desk.Players[0].m_Coin1;
			//话费余额
			long hfly = Desk.Players[0].m_Coin5;
			
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass(HallConfig.packageName)) {
				if (cls_UnityPlayer.GetRawClass().ToInt32() == 0) {
					return;
				}
				try {
					Debug.LogError(string.Format("SendUserMoney {0}_{1}_{2}", Bank, Bag, hfly));
					
					//改变钱
					cls_UnityPlayer.CallStatic("changUserMoney", Bank.ToString(), Bag.ToString(), hfly.ToString());
				} catch (System.Exception) {
				}
			}
		}
		
	}


	private void Update()
	{

		#region   tcp消封装
		// Each frame forwards queued TCP notices to TCP_PanelFlashing and removes them from the
		// queue.
		if (tcp_MessageBufferList.Count > 0) {
			for (int i = 0; i < tcp_MessageBufferList.Count; i++) {
				TCP_PanelFlashing(tcp_MessageBufferList[i]);
				tcp_MessageBufferList.Remove(tcp_MessageBufferList[i]);
			}
		}
		#endregion
	}


	/// <summary>
	/// 收到发过来的公共消息列表
	/// </summary>
	/// <param name="go">Go.</param>
	public void TCP_PanelFlashing(TCP_MessageBuffer go)
	{
		switch (go.Panel_Flashing) {
		case PANEL_FLASHING.CHAT_PANEL_FLASHING:
			// For each stored friend block, the first entry whose nick matches the sender triggers
			// friendOper(4, uid, "0", false).
			for (int i = 0; i < dataStore.json.Count; i++) {
				for (int k = 0; k < dataStore.json[i].data.jsonarr.Length; k++) {
					if (dataStore.json[i].data.jsonarr[k].nick == go.Chatdata.data.jesonChatSMS.nick) {
						OperWWW.Self.friendOper(4, dataStore.json[i].data.jsonarr[k].uid, "0", false);
						break;
					}
				}
			}
			// If the chat windows are open on this sender, the message goes to the top of the
			// history. Every unread buffered chat from the same fuid is marked "1",
			// FriendsChat_Num drops once per message, and the history is redrawn; two unread
			// messages lower the count by 2. If the windows are open on another friend nothing
			// else happens, and if they are closed the friends-chat button pulses.
			if (CtrlTips.Self != null && ChatTip.Self != null && CtrlTips.Self.gameObject.activeSelf
				&& ChatTip.Self.gameObject.activeSelf) {///防止第一次进入游戏时无数据。
				if (go.Chatdata.data.jesonChatSMS.nick == CtrlTips.Self.FriendName) {
					smstotime tip = new smstotime();
					tip.msg = go.Chatdata.data.sms;
					tip.stime = go.Chatdata.data.stime;
					ChatTip.Self.SaveInfo.msgs.Insert(0, tip);///插入消息
					foreach (KeyValuePair<PANEL_FLASHING, List<TCP_MessageBuffer>> keyvalue in Self.Dic_TcpMessageBuffer) {
						if (keyvalue.Key == PANEL_FLASHING.CHAT_PANEL_FLASHING) {
							foreach (TCP_MessageBuffer Buffer in keyvalue.Value) {
								if (Buffer.Chatdata.data.fuid == go.Chatdata.data.fuid
									&& Buffer.Chatdata.data.read == "0" ) {
									TCP_SaveGameObject.Self.FriendsChat_Num--;
									Buffer.Chatdata.data.read = "1";
								}
							}
						}
					}
					ChatTip.Self.showChatSms(ChatTip.Self.SaveInfo);
				}
			} else {//打开右则聊天图片
				UIFrmSystem.Self.TCP_ObtainGameObject(
					SAVEGAMEOBJECT_KEYS.SAVEGAMEOBJECT_KEYS_BUTTON_FRIENDSCHAT, 1f, 1f, 0.5f, UITweener.Style.PingPong);
			}
			break;
		// Mail makes the mail button pulse with the same tween values; friend, upgrade and null
		// notices need nothing.
		case PANEL_FLASHING.EMAIL_PANEL_FLASHING:///收到邮件。
			UIFrmSystem.Self.TCP_ObtainGameObject(
				SAVEGAMEOBJECT_KEYS.SAVEGAMEOBJECT_KEYS_BUTTON_EAIL, 1f, 1f, 0.5f, UITweener.Style.PingPong);
			
			break;
		case PANEL_FLASHING.FRIENDS_PANEL_FLASHING:
			break;
		case PANEL_FLASHING.UPGRADE_PANEL_FLASHING:
			break;
		case PANEL_FLASHING.NULL_PANEL_FLASHING:
		default:
			break;
		}
		
	}

	/// <summary>
	/// tcp登陆账号
	/// </summary>
	/// <returns>The successful_ T.</returns>
	public IEnumerator Loginsuccessful_TCP()
	{
		
		// Resets the inbox state, asks for the gift list and then polls once a second. The wait
		// stops after 5 polls or once gifts arrive, but it continues while UIFrmSystem.Self is
		// null, whatever the count.
		GiftList_New.ListgiftinfoNew.Clear();
		dataStore.json.Clear();
		tcp_MessageBufferList.Clear();
		Dic_TcpMessageBuffer.Clear();
		
		
		GameWWW.GiftoperNew();

		byte count = 0;
		while ((GiftList_New.ListgiftinfoNew.Count <= 0 && count < 5) || UIFrmSystem.Self == null) {
			yield return new WaitForSeconds(1);
			count++;
		}
		// Eail_Num counts gifts whose is_read is "0": "0", "1", "0" gives 2. Any count above 0
		// makes the mail button pulse.
		lock (this) {
			TCP_SaveGameObject.Self.Eail_Num = 0;
			for (int i = 0; i < GiftList_New.ListgiftinfoNew.Count; i++) {
				
				if (GiftList_New.ListgiftinfoNew[i].is_read == "0") {
					TCP_SaveGameObject.Self.Eail_Num++;
				}
			}
		}
		
		if (UIFrmSystem.Self != null) {
			if (TCP_SaveGameObject.Self.Eail_Num > 0) {
				UIFrmSystem.Self.TCP_ObtainGameObject(
					SAVEGAMEOBJECT_KEYS.SAVEGAMEOBJECT_KEYS_BUTTON_EAIL, 1f, 1f, 0.5f, UITweener.Style.PingPong);
			}
		}
		// The same wait-and-count is repeated for the data requested by Getlbs_game_1_new, and
		// entries with read "0" give FriendsChat_Num.
		GameWWW.Getlbs_game_1_new(1, string.Empty, 0, 0);

		count = 0;
		while ((dataStore.json.Count <= 0 && count < 5) || UIFrmSystem.Self == null) {
			yield return new WaitForSeconds(1);
			count++;
		}
		lock (this) {
			TCP_SaveGameObject.Self.FriendsChat_Num = 0;
			
			for (int i = 0; i < dataStore.json.Count; i++) {
				for (int j = 0; j < dataStore.json[i].data.jsonarr.Length; j++) {
					if (dataStore.json[i].data.jsonarr[j].read == "0") {
						TCP_SaveGameObject.Self.FriendsChat_Num++;
					}
				}
			}
		}
		if (UIFrmSystem.Self != null) {
			if (TCP_SaveGameObject.Self.FriendsChat_Num > 0) {
				UIFrmSystem.Self.TCP_ObtainGameObject(
					SAVEGAMEOBJECT_KEYS.SAVEGAMEOBJECT_KEYS_BUTTON_FRIENDSCHAT, 1f, 1f, 0.5f, UITweener.Style.PingPong);
			}
		}
		int type = 0;
		type = 11;

		// Finally sends GetMyCheckInfo(0, 11) over the TCP socket as UTF-8 bytes.
		MessageLogic.ts.Send(Encoding.UTF8.GetBytes(MessageLogic.ts.GetMyCheckInfo(0, type)));

	}

	public void ChangeAccount_TCP()
	{
		// Clears the previous account's inbox. The counters are zeroed first, so both <= 0 tests
		// below pass whenever the stored button is non-null, and that button then goes through
		// sm_TCPMsg_Click. UIFrmSystem.Self must exist, and the login caller checks that before
		// calling.
		GiftList_New.ListgiftinfoNew.Clear();
		dataStore.json.Clear();
		tcp_MessageBufferList.Clear();
		Dic_TcpMessageBuffer.Clear();
		
		TCP_SaveGameObject.Self.Eail_Num = 0;
		TCP_SaveGameObject.Self.FriendsChat_Num = 0;
		tcp_MessageBufferList.Clear();
		Dic_TcpMessageBuffer.Clear();
		
		if (TCP_SaveGameObject.Self.Eail_Num <= 0 && 
		    TCP_SaveGameObject.Self.Dic_save_GameObject[SAVEGAMEOBJECT_KEYS.SAVEGAMEOBJECT_KEYS_BUTTON_EAIL]
		    != null) {
			UIFrmSystem.Self.sm_TCPMsg_Click(
				TCP_SaveGameObject.Self.Dic_save_GameObject[SAVEGAMEOBJECT_KEYS.SAVEGAMEOBJECT_KEYS_BUTTON_EAIL]);
			if (Self.Dic_TcpMessageBuffer.Count > 0) {
				foreach (PANEL_FLASHING light in Self.Dic_TcpMessageBuffer.Keys) {
					if (light == PANEL_FLASHING.EMAIL_PANEL_FLASHING) {
						Self.Dic_TcpMessageBuffer[light].Clear();
						break;
					}
				}
			}
		}

		if (TCP_SaveGameObject.Self.FriendsChat_Num <= 0 &&
		    TCP_SaveGameObject.Self.Dic_save_GameObject[SAVEGAMEOBJECT_KEYS.SAVEGAMEOBJECT_KEYS_BUTTON_FRIENDSCHAT]
		    != null) {
			UIFrmSystem.Self.sm_TCPMsg_Click(
				TCP_SaveGameObject.Self.Dic_save_GameObject[SAVEGAMEOBJECT_KEYS.SAVEGAMEOBJECT_KEYS_BUTTON_FRIENDSCHAT]);
			if (Self.Dic_TcpMessageBuffer.Count > 0) {
				foreach (PANEL_FLASHING light in Self.Dic_TcpMessageBuffer.Keys) {
					if (light == PANEL_FLASHING.CHAT_PANEL_FLASHING) {
						Self.Dic_TcpMessageBuffer[light].Clear();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// 更新升级进度
	/// </summary>
	/// <param name="progressNum"></param>
	public void ChangeDownloadProgress(int progressNum)
	{
		// Forwards progress only while the system form exists; otherwise the value is dropped.
		if (UIFrmSystem.Self != null) {
			UIFrmSystem.Self.ProgressNum = progressNum;
		}
	}
}
