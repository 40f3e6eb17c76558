/*
 * Drives the match panel: registration, countdown, details, prizes and the start times of coming
 * matches. Show sends message 2_89, requests the current match with message 2_22 and its
 * description over the web. After one second MatchShow picks a view from the match's PlayerState
 * and timing checks, or lists coming matches when there is no current match. McthTiem, GameDetails
 * and BonusScheme switch the active section and highlight the matching BgLiebiao and Left entries.
 * jindoustart holds the fee currency that ok() checks before entering the match room, and ISshow
 * starts genxin to refresh the countdown and progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class UIFrmGameInfo : UIFrmBase
{
	private static UIFrmGameInfo self;
	[SerializeField]
	private UILabel GameTime;
	[SerializeField]
	private UILabel MatchDesc;

	[SerializeField]
	private UILabel RegistrationName;

	[SerializeField]
	private UISprite Registrationbg;


	[SerializeField]
	private UISlider ProgressBar;
	[SerializeField]
	private UILabel lbTasFinish;

	[SerializeField]
	private UIToggle[] Money;
	[SerializeField]
	private UILabel[] MoneyNum;

	[SerializeField]
	private GameObject BaoMing;
	[SerializeField]
	private GameObject TuiSai;

	[SerializeField]
	private GameObject RoomShow;

	[SerializeField]
	private GameObject TiShiShow;

	[SerializeField]
	private GameObject RoomTop;

	[SerializeField]
	private GameObject RoomZhong;

	[SerializeField]
	private GameObject RoomBtn;
	[SerializeField]
	private UILabel[] ShowTiem;
	[SerializeField]
	private UILabel[] jianglfa;


	[SerializeField]
	private UILabel[] Left;


	[SerializeField]
	private UIFrmGameTiShi[] GameTimeTiShi;

	[SerializeField]
	private GameObject GameTimeTiShiWenzi;


	[SerializeField]
	private UISprite[] BgLiebiao;

	/// <summary>
	/// Fee currency choice: 0 and 1 pick applyMoney[0] or applyMoney[1] in ok(). JinbBi can set -1,
	/// which makes ok() only hide the panel. Start resets it to 0.
	/// </summary>
	public int jindoustart = 1;

	/// <summary>
	/// Set to 1 by ok() when it enters the match room.
	/// </summary>
	public int biState = -1;
	public static UIFrmGameInfo Self
	{
		get
		{
			return self;
		}
	}
	void Start()
	{
		if (self == null)
		{
			self = this;
		}
		jindoustart = 0;
	}

	/// <summary>
	/// Enters match room RoomList[2] when the fee in the chosen currency is no more than the first
	/// player's balance of that coin. With jindoustart 0, applyMoney[0].coinNum is compared with
	/// GetCoin(0); with 1, the second entry is compared with GetCoin(1). Otherwise it shows the tip
	/// for that currency and hides the panel.
	/// </summary>
	public void ok()
	{ 
		GameMatchInfo match = GameMatchs.gameMatch ();
		if (match != null && jindoustart == 0&&match.applyMoney[0].coinNum <= Desk.Players[0].GetCoin(0)) 
		{ 
			Hide ();
			biState = 1;
			Player p = Desk.Players [0];
			RoomType currRoom = Room.RoomList [2];
			UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadingGame);
			UIManage.Self.EnterRoom (currRoom, 0, 0);
			velnetraTalkingData.Self.SetUserEvent(UserWant.InRoom, Desk.Players[0], currRoom, "in room begin");
		} 
		else if (match != null && jindoustart == 1&&match.applyMoney[1].coinNum <= Desk.Players[0].GetCoin(1))
		{
			Hide ();
			biState = 1;
			Player p = Desk.Players [0];
			RoomType currRoom = Room.RoomList [2];
			UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadingGame);
			UIManage.Self.EnterRoom (currRoom, 0, 0);
			velnetraTalkingData.Self.SetUserEvent(UserWant.InRoom, Desk.Players[0], currRoom, "in room begin");
		} 
		else 
		{
			if(jindoustart == 0)
			{
				UIManage.Self.GetFrm<UIFrmGirlTips> ().Show (2,ConstString.Constring.HongJinnum,1);
			}
			else if(jindoustart == 1)
			{
				UIManage.Self.GetFrm<UIFrmGirlTips> ().Show (2,ConstString.Constring.HongLeDnum,1);
			}
			Hide ();
		}
	}
	/// <summary>
	/// With istime true, the countdown layout is shown before the refresh coroutine starts. The
	/// check reads the static self rather than this instance.
	/// </summary>
	public void ISshow(bool istime)
	{
		if (istime)
		{
		    base.gameObject.SetActive(true);
			TuiSai.SetActive(true);
			BaoMing.SetActive(false);
			Registrationbg.gameObject.SetActive(false);
			ProgressBar.gameObject.SetActive(true);
			lbTasFinish.gameObject.SetActive(true);
		}
		base.gameObject.SetActive(true);
		if (self.gameObject.activeSelf) 
		{
			StartCoroutine (genxin (istime));
		}
	}
	/// <summary>
	/// istime is never changed inside, so with true the loop refreshes every second until the
	/// coroutine is stopped. With false it skips the loop, restores the registration layout and
	/// hides at once. Because it never yields in that case, it finishes inside the StartCoroutine
	/// call.
	/// </summary>
	IEnumerator genxin(bool istime)
	{
		while (istime) 
		{
			GameMatchInfo curr = GameMatchs.GetCurrRoomMatch ();
			if (curr != null) 
			{
				// Seconds left until btime by server time. At 60 or less, GetBeginTimeDesc returns
				// strBiSaiTips9, which selects the other format string.
				int t = curr.btime - MessageLogic.Time_Server;
				if (GetBeginTimeDesc(t) != ConstString.Constring.strBiSaiTips9)
				{
					RegistrationName.text = string.Format(ConstString.Constring.BishiTishiTiem, GetBeginTimeDesc(t));
				}
				else
				{
					RegistrationName.text =string.Format(ConstString.Constring.BishiTimeTishi,GetBeginTimeDesc(t));
				}
				// No applicants is shown as one: with match_minnum 8 the label reads 1 of 8 and
				// the bar 0.125. Six of 8 gives 0.75, and any ratio of 1 or more caps the bar at
				// 1.
				if(curr.applyNum == 0)
				{
					lbTasFinish.text = string.Format(ConstString.Constring.BishiBiLi,1,curr.match_minnum);
					if((1/float.Parse(curr.match_minnum.ToString()))<1)
					{
					ProgressBar.value = 1/float.Parse(curr.match_minnum.ToString());
					}
					else
					{
						
						ProgressBar.value = 1;
					}
				}
				else
				{
					lbTasFinish.text = string.Format(ConstString.Constring.BishiBiLi,curr.applyNum,curr.match_minnum);
					if((float.Parse(curr.applyNum.ToString())/float.Parse(curr.match_minnum.ToString()))<1)
					{
					ProgressBar.value = curr.applyNum/float.Parse(curr.match_minnum.ToString());
					}
					else
					{
						
						ProgressBar.value = 1;
					}
				}
			}
			yield return new WaitForSeconds(1f);
		}
		if (!istime)
		{
			TuiSai.SetActive(false);
			BaoMing.SetActive(true);
			RegistrationName.text = ConstString.Constring.BishiBaomingName;
			Registrationbg.gameObject.SetActive(true);
			ProgressBar.gameObject.SetActive(false);
			lbTasFinish.gameObject.SetActive(false);
			Self.Hide();
		}
	}

	public void SHowBaoMing()
	{
		TuiSai.SetActive(false);
		BaoMing.SetActive(true);
		RegistrationName.text = ConstString.Constring.BishiBaomingName;
		Registrationbg.gameObject.SetActive(true);
		ProgressBar.gameObject.SetActive(false);
		lbTasFinish.gameObject.SetActive(false);
		// Calling ISshow(false) ends in genxin hiding the panel immediately, so callers must show
		// it again, as ShowInfo does in MatchShow.
		ISshow(false);
	}
	/// <summary>
	/// Leaves the match: resets to the registration layout, calls ExitMacth, clears IsInGameing and
	/// leaves the game. A player in state 20 first sends message 4_1 with false. Any other nonzero
	/// state is set to 0 first.
	/// </summary>
	public void ExitGame()
	{ 
		TuiSai.SetActive(false);
		BaoMing.SetActive(true);
		RegistrationName.text = ConstString.Constring.BishiBaomingName;
		UIFrmGameMatch.Self.ExitMacth();
		Registrationbg.gameObject.SetActive(true);
		ProgressBar.gameObject.SetActive(false);
		lbTasFinish.gameObject.SetActive(false);

		velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_LeaveGame");
        MessageLogic.IsInGameing = false;

        if (Desk.Players[0].State == 0)
        {
            UIManage.Self.LeaveGame();
        }
        else
        if (Desk.Players[0].State != 20)
        {
            Desk.Players[0].State = 0;
            UIManage.Self.LeaveGame();
        }
        else
        {
            GameMsg.Self.SendMsg_4_1(false);
            UIManage.Self.LeaveGame();
        }


		Hide ();
	}
	/// <summary>
	/// Durations are whole minutes from the match times: an etime minus btime of 5400 gives 90.
	/// </summary>
	public void GameDetails()
	{
		GameMatchInfo match = GameMatchs.gameMatch ();

		ShowTiem[0].text = string.Format (ConstString.Constring.BishiXQName1,((match.etime - match.btime) / 60).ToString());
		ShowTiem[1].text = string.Format (ConstString.Constring.BishiXQName2,((match.btime-match.applyTime)/60).ToString());
		ShowTiem[2].text = string.Format (ConstString.Constring.BishiXQName3);
		RoomTop.SetActive(false);
		RoomZhong.SetActive(true);
		RoomBtn.SetActive(false);
		BgLiebiao[0].gameObject.SetActive(false);
		BgLiebiao[1].gameObject.SetActive(true);
		BgLiebiao[2].gameObject.SetActive(false);
		Left[0].color = new Color32(120,120,120,255);
		Left[1].color = new Color32(255,255,255,255);
		Left[2].color = new Color32(120,120,120,255);
	}
	public void BonusScheme()
	{
		GameMatchInfo match = GameMatchs.gameMatch ();
		if (match != null) 
		{
			// Prize counts for the first three places. The last two rows use fixed texts.
			jianglfa [0].text = string.Format (ConstString.Constring.BishiJPxs, match.GetMatchPrizeNum (0, match));
			jianglfa [1].text = string.Format (ConstString.Constring.BishiJPxs, match.GetMatchPrizeNum (1, match));
			jianglfa [2].text = string.Format (ConstString.Constring.BishiJPxs, match.GetMatchPrizeNum (2, match));
			jianglfa [3].text = string.Format (ConstString.Constring.BishiJPxs1);
			jianglfa [4].text = string.Format (ConstString.Constring.BishiJPxs2);
		}
		RoomTop.SetActive(false);
		RoomZhong.SetActive(false);
		RoomBtn.SetActive(true);
		BgLiebiao[0].gameObject.SetActive(false);
		BgLiebiao[1].gameObject.SetActive(false);
		BgLiebiao[2].gameObject.SetActive(true);
		Left[0].color = new Color32(120,120,120,255);
		Left[1].color = new Color32(120,120,120,255);
		Left[2].color = new Color32(255,255,255,255);
	}
	public void McthTiem()
	{
		RoomTop.SetActive(true);
		RoomZhong.SetActive(false);
		RoomBtn.SetActive(false);
		BgLiebiao[0].gameObject.SetActive(true);
		BgLiebiao[1].gameObject.SetActive(false);
		BgLiebiao[2].gameObject.SetActive(false);
		Left[0].color = new Color32(255,255,255,255);
		Left[1].color = new Color32(120,120,120,255);
		Left[2].color = new Color32(120,120,120,255);
	}

	public void JinbBi()
	{
		if(MoneyNum[0].gameObject.transform.FindChild("bg2").GetComponent<UISprite>().enabled)
		{
			MoneyNum[0].gameObject.transform.FindChild("bg2").GetComponent<UISprite>().enabled = false;
			jindoustart = -1;
		}
		else
		{
			jindoustart =0;
			MoneyNum[0].gameObject.transform.FindChild("bg2").GetComponent<UISprite>().enabled = true;
		}
	}
	public void ledou()
	{
		jindoustart = 1;
	}
	/// <summary>
	/// The loading tip shown here is hidden by MatchShow after its one-second wait. Match data
	/// requests are sent only when a current match exists; the match list update check and
	/// MatchShow run either way.
	/// </summary>
	public void Show(int roomIdex)
	{
		MessageLogic.SendMsg_2_89 ();
		Show ();
		if (GameRun.Self != null) 
		{
			GameRun.Self.G_Init (true);
		}
		RoomShow.SetActive (false);
		TiShiShow.SetActive (false);
		GameMatchInfo match = GameMatchs.gameMatch ();
		UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadingGame);
		if(match!=null)
		{
			MessageLogic.SendMsg_2_22(match.match_type, match.bsIndex);
			ShowMatchInfo(match.matchId);
		}
		GameMatchs.CheckUpdate ();
		StartCoroutine (MatchShow ());
	}
	
	public void ShowMatchInfo(int matchId)
	{
		StartCoroutine(showMatchInfo (matchId));
	}
	/// <summary>
	/// Posts arr0 = 2 and arr7 = matchId to URL_GetMatchdesc. A reply with a status other than "0"
	/// starts a new request for the same match, repeating until the status is "0". A network error
	/// or empty body ends without a retry.
	/// </summary>
	IEnumerator showMatchInfo(int matchId)
	{		
		
		WWWForm form = new WWWForm ();
		
		form.AddField ("arr0", 2);		
		form.AddField ("arr7", matchId);
		
		WWW www = new WWW (GameConfig.URL_GetMatchdesc, form);
		
		yield return www;
		Debug.LogError (www.text);
		Debug.LogError ("matchId = " + matchId);
		if (www.error == null && www.text != string.Empty)
		{
			
			
			MatchDesc des = JsonMapper.ToObject<MatchDesc> (www.text);
			
			
			if (des.status == "0" ) 
			{
				// The this. prefix is needed because the field shares its name with the MatchDesc
				// type used above.
				this.MatchDesc.text = des.data.str ;
			}
			else
			{
				ShowMatchInfo(matchId);
			}
		}
		
		yield return 1;
	}
	/// <summary>
	/// Opens on the time tab, waits one second for the match data requested in Show, then picks the
	/// view. PlayerState 0 shows registration. Inside the allowed window it shows the room view
	/// when IsMacthDtime holds, or when ISMacthTime holds with enough entrants; otherwise a tip
	/// names the next apply time. With no match, coming matches are listed. State 1 enters
	/// RoomList[2] unless ISMacthTime holds with too few entrants, and states 100 and 200 show
	/// fixed tips.
	/// </summary>
	IEnumerator MatchShow()
	{
		McthTiem ();
		yield return new WaitForSeconds (1f);
		
		GameMatchInfo match = GameMatchs.gameMatch ();
		UIManage.Self.GetFrm<UIFrmTips>().Hide();
		
		if (match != null && match.PlayerState == 0)
		{
			SHowBaoMing();
			if(GameMatchs.ISMacthTimeEtime())
			{
				if(GameMatchs.IsMacthDtime())
				{
					RoomShow.SetActive (true);
					TiShiShow.SetActive (false);
					ShowInfo ();
				}
				else if(GameMatchs.ISMacthTime()&&match.MatchAllNum >= match.match_minnum)
				{
					RoomShow.SetActive (true);
					TiShiShow.SetActive (false);
					ShowInfo ();
				}
				else
				{
					string xiati = string.Format(ConstString.Constring.BishiXC,GetNoralTimeShow(GameMatchs.ISMacthXia().applyTime.ToString()));
					UIManage.Self.GetFrm<UIFrmGirlTips> ().Show(2,xiati,1);
					UIManage.Self.GetFrm<UIFrmGirlTips>().ShowState(1);
				}
			}
			else
			{
				
				UIManage.Self.GetFrm<UIFrmGirlTips> ().Show(2,ConstString.Constring.BishiXC1,1);
				UIManage.Self.GetFrm<UIFrmGirlTips>().ShowState(1);
			}
			
		}
		else if(match == null)
		{
			MatchTIme();
		}
		else if(match != null && match.PlayerState == 1)
		{
		    
			if(GameMatchs.ISMacthTime()&&match.MatchAllNum < match.match_minnum)
			{
				string xiati = string.Format(ConstString.Constring.BishiXC,GetNoralTimeShow(GameMatchs.ISMacthXia().applyTime.ToString()));
				UIManage.Self.GetFrm<UIFrmGirlTips> ().Show(2,xiati,1);
				UIManage.Self.GetFrm<UIFrmGirlTips>().ShowState(1);
			}
			else
			{
				
				Sm_close_exit ();
				Player p = Desk.Players [0];
				//暂时锁定比赛场
				RoomType currRoom = Room.RoomList [2];
				UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadingGame);
				UIManage.Self.EnterRoom (currRoom, 0, 0);

				velnetraTalkingData.Self.SetUserEvent(UserWant.InRoom, Desk.Players[0], currRoom, "in room begin");
			}
		}
		else if(match != null && match.PlayerState == 100)
		{
		
			UIManage.Self.GetFrm<UIFrmGirlTips> ().Show(2,ConstString.Constring.BishiXQName4,1);
			UIManage.Self.GetFrm<UIFrmGirlTips>().ShowState(1);
		}
		else if(match != null && match.PlayerState == 200)
		{
			
			UIManage.Self.GetFrm<UIFrmGirlTips> ().Show(2,ConstString.Constring.BishiXQName5,1);
			UIManage.Self.GetFrm<UIFrmGirlTips>().ShowState(1);
		}
		
	}
	/// <summary>
	/// Hides all slots, then fills at most ten from gameMatchTime in order, so GameTimeTiShi needs
	/// as many slots as the entries shown. An empty list shows the GameTimeTiShiWenzi text instead.
	/// </summary>
	public void MatchTIme()
	{
		Show();

		for(int i = 0 ;i<GameTimeTiShi.Length;i++)
		{
			GameTimeTiShi[i].gameObject.SetActive(false);
		}
		GameTimeTiShiWenzi.SetActive(false);
		List<GameMatchInfo> list = GameMatchs.gameMatchTime ();
		for(int i =0;i<list.Count;i++)
		{
			if(i<10)
			{
				GameTimeTiShi[i].Show(list[i]);
				GameTimeTiShi[i].gameObject.SetActive(true);
			}
		}
		RoomShow.SetActive(false);
		TiShiShow.SetActive(true);
		if(list.Count == 0)
		{
			GameTimeTiShiWenzi.SetActive(true);
		}
	}

	public void ShowInfo()
	{
		Show();
	    int t = MessageLogic.Time_Server;
	    GameMatchInfo match = GameMatchs.gameMatch ();
        if (match != null)
        {
			GameTime.text =string.Format(ConstString.Constring.bishiXQtiem,GetNoralTimeShow(match.btime.ToString()), GetNoralTimeShow(match.etime.ToString()));
			// Fee text goes to MoneyNum[0] for coin type 0 and to MoneyNum[1] for type 1. Other
			// types are skipped, and a repeated type keeps the last entry.
			for(int i = 0;i<match.applyMoney.Count;i++)
			{
				if(match.applyMoney[i].coinType == 0)
				{
					MoneyNum[0].text = string.Format(ConstString.Constring.strGetCoin,match.applyMoney[i].coinNum.ToString());
				}
				else if(match.applyMoney[i].coinType == 1)
				{
					MoneyNum[1].text = string.Format(ConstString.Constring.strGetLeDu1,match.applyMoney[i].coinNum.ToString());
				}
			}
		}
	}

	public void HiedName()
	{

		if (uiBtnFunction.Self != null)
		{
			uiBtnFunction.Self.RoomTishiGmaeinfo(true);
		}
		Debug.LogError("HiedName==>Sm_close_exit");
		Sm_close_exit();
	}

	public void Sm_close_exit()
	{
		TiShiShow.SetActive (false);
		RoomShow.SetActive (true);
		Hide ();
	}

	public void init()
	{
	}

	/// <summary>
	/// Returns strBiSaiTips9 for 60 seconds or less. Otherwise it gives hours, then minutes plus
	/// one: 3725 gives 1 hour and 3 minutes, and 90 gives 2 minutes. Exactly 3600 gives only the
	/// hour part, since the minutes are 0.
	/// </summary>
	public static string GetBeginTimeDesc(int tim)
	{
	    string ret = string.Empty;
	    if (tim <= 60)
            return ConstString.Constring.strBiSaiTips9;

		int hour = tim / 3600;
		tim -= hour*3600;
		int min = tim / 60;

		if (hour > 0)
		{			
			ret += hour+ ConstString.Constring.strXiaoShi;
		} 
		if (min > 0)
		{
			ret += min+1 + ConstString.Constring.strFen;
		}


		return ret;
	}


	/// <summary>
	/// Formats the converted time as two-digit HH:mm, so 9:05 becomes 09:05.
	/// </summary>
	public string GetNoralTimeShow(string time)
	{
         System.DateTime dt = GameSDK.GetNoralTime(time);
         string hour = string.Empty;
         string min = string.Empty;
         if (dt.Hour < 10)
         {
             hour = "0" + dt.Hour.ToString();
         }
         else
         {
             hour = dt.Hour.ToString();
         }

         if (dt.Minute < 10)
         {
             min = "0" + dt.Minute.ToString();
         }
         else
         {
             min = dt.Minute.ToString();
         }

         string str0 = hour + ":"+min;
         return  str0;
	}

}
