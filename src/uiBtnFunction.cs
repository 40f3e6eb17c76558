/*
 * Runs the in-game top bar: one button collapses and expands a panel with tweens, and the other
 * buttons route to pay, settings, bank, shop, score, Hongbao and leave flows held by other frames.
 * Update refreshes the income label, starts a delayed match-tip call whenever no game is running,
 * and drives a match start countdown. That countdown shares static state with GetBeginTimeDesc.
 * Each call to it, made through RoomTishiGmaeinfo every frame, rewrites heartbeatTime and may arm
 * isheartbeat, which Update then counts down. Screenshots are captured to a file, polled for, then
 * passed to an Android Java class.
 */
using UnityEngine;
using System.Collections;

public class uiBtnFunction : MonoBehaviour {


    [SerializeField]
    GameObject icoBtnFun;

    [SerializeField]
    GameObject transOther;
    [SerializeField]
    UILabel[] shareText;
    [SerializeField]
    GameObject ShareIcon;
    [SerializeField]
    GameObject IndexBag;
    /// <summary>
    /// Starts false, so the Hide call in Init runs the collapse tween once. Show and Hide only
    /// tween when this flag flips.
    /// </summary>
    bool isHideState;
    /// <summary>
    /// Set while Screenshot is capturing, so a second click during that window is ignored.
    /// </summary>
    bool isOnclick;
    /// <summary>
    /// sm_3d_click passes the value from before the toggle to G_Open3DAni.
    /// </summary>
    bool flg3dAni;

    [SerializeField]
    GameObject Roomtishi;

    [SerializeField]
    UILabel RoomTishiname;

    [SerializeField]
    GameObject lb3dAni;
    [SerializeField]
    UISprite bg3D;
    [SerializeField]
    UILabel txtCurrShow;

    [SerializeField]
    Transform transEnd;

    [SerializeField]
    UILabel timelb;
    [SerializeField]
    UISprite imgPay;
    [SerializeField]
    GameObject btnWindows;
    [SerializeField]
    GameObject btn3D;
    [SerializeField]
    UILabel Leiji;//用户的总净收入。
    [SerializeField]
    public UILabel FullScreen;

    GameObject faHongBao;

    [SerializeField]
    GameObject bgjifen;

    /// <summary>
    /// Duration in seconds of the slide and rotate tweens in Hide and Show.
    /// </summary>
    float ani_time = 0.2f;

    string shotName = string.Empty;

    /// <summary>
    /// Starts above the 5 s threshold so Update refreshes the income label on the first frame. This
    /// class only ever increases it, so that refresh then repeats every frame.
    /// </summary>
    float timetick = 5;

    private static uiBtnFunction self = null;
    public static uiBtnFunction Self
    {
        get { return uiBtnFunction.self; }
    }

    void Start()
    {
        // Looks up faHongBao by path only when it was not assigned, then runs Init, which
        // collapses the bar, and hides the share icon and the match tip.
        if (self == null)
        {
            self = this;
        }
        if(faHongBao == null)
            faHongBao = transform.Find("root/other/btnHongbao").gameObject;
        Init();
        ShareIcon.SetActive(false);
        Roomtishi.gameObject.SetActive(false);
    }

    public void Init()
    {
        if (Desk.Players[0].VipLevel > 0)
        {
            imgPay.spriteName = "pay_1";
        }
        else { imgPay.spriteName = "pay_1"; }

        // The income label shows only outside password desks and outside room index 3; Update
        // applies the same rule again.
        if (!Desk.IsdeskPwd && Room.currRoomInfo.roomIndex!=3)
        {
            Leiji.gameObject.SetActive(true);
            Leiji.text = string.Format(ConstString.Constring.LeijimoneyString, Desk.Players[0].LeijiMoney);
        }
        else
        {
            Leiji.gameObject.SetActive(false);
        }
        Leiji.transform.localPosition = new Vector3(92,-105,-115);
        bgjifen.transform.localPosition = new Vector3(bgjifen.transform.localPosition.x, 7, bgjifen.transform.localPosition.z);
        if (faHongBao == null)
            faHongBao = transform.Find("root/other/btnHongbao").gameObject;
        btnWindows.SetActive(false);
        btn3D.SetActive(false);

        txtCurrShow.text = string.Empty;
        txtCurrShow.gameObject.SetActive(false);

        // Collapses the bar. Because Hide checks isHideState, repeated Init calls do not restart
        // the tween.
        Hide();
        btnWindows.SetActive(false);
        btn3D.SetActive(true);
    }
    public void ReShow()
    {
        // Re-runs Init, so the bar collapses and the stake label is cleared before this rewrites
        // it and shows it at the fixed position.
        Init();
        int dizhu = GameRun.Self.currDeskData.DeskDijin;

        if (Room.currRoomInfo.roomIndex == 3)
        {
            txtCurrShow.text = GameString.cnString.Sf_dijin + ":" + dizhu;
        
        }
        else
        {
            txtCurrShow.text = GameString.cnString.Sf_dijin + ":"+dizhu.ToString();
        }
        txtCurrShow.gameObject.SetActive(true);
        txtCurrShow.transform.localScale = new Vector3(1, 1, 1);
        txtCurrShow.transform.localPosition = new Vector3(-85, -94, 0);
    }

    public void ShowDijin()
    {
        int dizhu = GameRun.Self.currDeskData.DeskDijin;

        txtCurrShow.text = string.Format(ConstString.Constring.strcurrDiJin, dizhu);
        txtCurrShow.transform.localPosition = new Vector3(-85, -94, 0);
        txtCurrShow.transform.localScale = new Vector3(1, 1, 1);

        if (Room.currRoomInfo.roomIndex == 3)
        {
            txtCurrShow.text = GameString.cnString.Sf_dijin + ":" + dizhu.ToString();
         
        }
        else
        {
            txtCurrShow.text = GameString.cnString.Sf_dijin + ":" + dizhu.ToString();
        }
        txtCurrShow.gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏头部按钮
    /// </summary>
    public void Hide()
    {
        // Moving transOther to y 400 slides it out, and the 270-degree rotation turns the toggle
        // icon. Show reverses both to y 0 and 90 degrees.
        if (!isHideState)
        {
            TweenPosition.Begin(transOther, ani_time, new Vector3(0, 400, 0));
            TweenRotation.Begin(icoBtnFun, ani_time, Quaternion.Euler(0, 0, 270));
            isHideState = true;
        }
        
    }

	/**
	 * 显示头部按钮
	 */
	public void Show()
    {
        if (isHideState)
        {
            TweenPosition.Begin(transOther, ani_time, new Vector3(0, 0, 0));
            TweenRotation.Begin(icoBtnFun, ani_time, Quaternion.Euler(0, 0, 90));
            isHideState = false;
        }
		// The Hongbao button is hidden when the current room index equals RoomList.Count and shown
		// otherwise. activeSelf is checked first so SetActive is only called on a change.
		if(Room.currRoomInfo.roomIndex==Room.RoomList.Count)
		{
        	if(faHongBao.activeSelf)
				faHongBao.SetActive(false);
		}
		else
		{
			if(!faHongBao.activeSelf)
				faHongBao.SetActive(true);
		}
    }

    public void sm_btnFun_click()
    {
        if (isHideState)
            Show();
        else
        {
            Hide();
        }
    }

    public void  RoomTishiGmaeinfo(bool state)
    {
        // Only room index 3 with state true can show the tip. time2 is the number of seconds until
        // the match begins: btime 1000 and server time 955 give 45, which GetBeginTimeDesc turns
        // into the seconds text and an armed countdown. Each of the up to three GetBeginTimeDesc
        // calls repeats that side effect.
        if (Room.currRoomInfo.roomIndex == 3)
        {
            if (state)
            {
                GameMatchInfo matchinfo = GameMatchs.GetCurrRoomMatch();
                if (matchinfo != null)
                {
                    int time2 = matchinfo.btime - MessageLogic.Time_Server;
                    if (ConstString.Constring.strBiSaiTips9 != GetBeginTimeDesc(time2) && ConstString.Constring.strMiao != GetBeginTimeDesc(time2))
                    {
                        Roomtishi.gameObject.SetActive(true);
                        RoomTishiname.text = string.Format(ConstString.Constring.HongBishaiTS, GetBeginTimeDesc(time2));
                    }
                    else if(ConstString.Constring.strMiao == GetBeginTimeDesc(time2))
                    {
                        // In the seconds case the text is left to the countdown in Update, which
                        // writes the remaining seconds.
                        Roomtishi.gameObject.SetActive(true);
                    }
                    else
                        Roomtishi.gameObject.SetActive(false);
                }
                else
                {
                    Roomtishi.gameObject.SetActive(false);
                }
            }
            else
            {
                Roomtishi.gameObject.SetActive(false);
            }
        }
        else
        {
            Roomtishi.gameObject.SetActive(false);
        }
    }

    /**
	 * 返回 大厅
	 */
    public void sm_btnBack_click()
    {
		// In the room whose index equals RoomList.Count, leaving outside a game only shows a tip,
		// and the player stays at the desk.
		if(Room.currRoomInfo.roomIndex==Room.RoomList.Count && !MessageLogic.IsInGameing)
		{
            UIManage.Self.GetFrm<UIFrmTips>().Hide();
			UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.Roomleave,3334);
			return;
		}

        // Room 3 first tears down the score overlays and the game info panel, then falls through
        // to the room-3 branch below.
        if (Room.currRoomInfo.roomIndex == 3 && UIFrmGameInfo.Self != null)
        {
            uiSuanfen.Self.suanFenFrm.Suan_hide_qitUI(true, true);
            UIFrmGameInfo.Self.Sm_close_exit();
            RoomTishiGmaeinfo(false);    
        }

        if (INdexBang.Self != null)
        {
            INdexBang.Self.heid();
        }

        // Other rooms refuse to leave during a game. Otherwise they close the score summary and
        // the begin frame before leaving.
        if (Room.currRoomInfo.roomIndex != 3)
        {
            velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_LeaveGame");

            if (MessageLogic.IsInGameing)//正在游戏的场状态。
            {
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strNoLeave, 1);     //"本局已开始，为了更好的体验，请您等待本局结束再退出。"
                Hide();
            }
            else
            {
                if (uiSuanfen.Self != null)
                {
                    uiSuanfen.Self.ShowSuanfen(false);  //算分总结面板
                }
    
                UIManage.Self.GetFrm<UIFrmBegin>().Hide();      //"退出游戏"
                Hide();

                // Player state 20 also sends the leave-desk message before leaving; state 0 and
                // any other state leave directly.
                if (Desk.Players[0].State == 0)  //不是准备状态的退出
                {
                    UIManage.Self.LeaveGame();
                }
                else if (Desk.Players[0].State == 20)      //准备状态时退出
                {
                    GameMsg.Self.SendMsg_4_1(false);        //请求离开桌子
                    UIManage.Self.LeaveGame();
                }
                else
                {
                    UIManage.Self.LeaveGame();
                }
            }
           
        }
        else
        {
            // During match time, room 3 opens IndexBag instead of leaving.
            if (Room.currRoomInfo.roomIndex == 3 && GameMatchs.ISMacthTime2())
            {
                IndexBag.SetActive(true);
            }
            else
            {
                if (uiSuanfen.Self != null)
                {
                    uiSuanfen.Self.ShowSuanfen(false);  //算分总结面板
                }

                if (UIFrmGameMatch.Self != null)
                {
                    UIFrmGameMatch.Self.MatchEndRoot_Close();
                }

                Hide();

                GameMsg.Self.SendMsg_4_1(false);        //请求离开桌子
                UIManage.Self.LeaveGame();
            }
        }


    }

    float timeheartbeat = 0;


    /// <summary>
    /// Shared by every instance and written by the static GetBeginTimeDesc. Update counts
    /// heartbeatTime down while isheartbeat is true.
    /// </summary>
    static bool isheartbeat = false;
    static int heartbeatTime = 0;
    bool haveInitStr = false;

    void Update()
    {
        timetick += Time.deltaTime;
        if (timetick > 5)
        {
            if (timelb.gameObject.activeSelf)
                timelb.gameObject.SetActive(false);
            if (!Desk.IsdeskPwd && Room.currRoomInfo.roomIndex!=3)
            {
                Leiji.gameObject.SetActive(true);
                Leiji.text = string.Format(ConstString.Constring.LeijimoneyString, Desk.Players[0].LeijiMoney);
            }
            else
            {
                Leiji.gameObject.SetActive(false);
            }
        }
        if (!MessageLogic.IsInGameing)
        {
            // A new coroutine starts on every frame while no game is running, so MatchTiShiShow is
            // called each frame, half a second late.
            StartCoroutine(SuanfenDongHua());
        }
        #region 抢金币初级房 匹配赛的倒计时显示
        // Runs every frame through the static instance. This refreshes the tip and, via
        // GetBeginTimeDesc, resets heartbeatTime to the seconds left.
        uiBtnFunction.Self.RoomTishiGmaeinfo(true);
        if (isheartbeat)
        {
            timeheartbeat += Time.deltaTime;
            if (timeheartbeat >= 1.0f)
            {
                // Each tick removes the whole elapsed seconds plus 10: a heartbeatTime of 45
                // becomes 45 - 1 - 10 = 34 after one second.
                heartbeatTime -= (int)timeheartbeat;
                heartbeatTime -= 10;
                if (heartbeatTime <= 0)
                {
                    // At zero the countdown stops. If the tip was showing, the match frame gets
                    // the starting text before the tip hides.
                    isheartbeat = false;
                    heartbeatTime = 0;
                    if (Roomtishi.gameObject.activeSelf)
                    {
                        GameMatchInfo matchinfo = GameMatchs.GetCurrRoomMatch();
                        string roomtoString = matchinfo.matchName + ConstString.Constring.strBiSaiTips9;                      
                      
                        if (UIFrmGameMatch.Self != null && UIFrmGameMatch.Self.gameObject.activeSelf)  //清理匹配场界面
                        {
                            UIFrmGameMatch.Self.SetLbStart(roomtoString);
                        }
                        Roomtishi.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // Restarting the accumulator keeps ticks about one second apart.
                    timeheartbeat = 0;
                    if (!Roomtishi.gameObject.activeSelf)
                    {

                        RoomTishiname.gameObject.SetActive(true);
                    }

                    string leftstring = heartbeatTime + ConstString.Constring.strMiao;
                    RoomTishiname.text = string.Format(ConstString.Constring.HongBishaiTS, leftstring);
                }
            }

        }
        #endregion
    }

    public void  Sm_bgjifen_Hover_Over()
    {
        bgjifen.SetActive(true);
    }

    public void Sm_bgjifen_Hover_Out()
    {
        bgjifen.SetActive(false);
    }

    IEnumerator SuanfenDongHua()
    {
        // Requires UIFrmGameMatch.Self to exist half a second after the coroutine starts.
        yield return new WaitForSeconds(0.5f);
        UIFrmGameMatch.Self.MatchTiShiShow();
    }
    
    void FixedUpdate()
    {
        // Space opens the chat input only while a chat frame exists and is hidden.
        if (UIFrmGameChat.Self != null && (!UIFrmGameChat.Self.visible))
        {
            if (Input.GetKeyDown(KeyCode.Space))
                UIFrmGameChat.Self.ShowSayPanel();
        }
    }
    #region 充值
    public void sm_kchong_click()
    {
        // Closes the score overlays before opening the pay frame for the local player.
        uiSuanfen.Self.suanFenFrm.Suan_hide_qitUI(true, true);
        UIManage.Self.GetFrm<UIFrmPayOne>().Show(Desk.Players[0], 3, Room.RoomList[0]);

    }
    #endregion

    #region 打开3D效果。
    public void sm_3d_click()
    {
        velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_3D");
        // Passes the state from before the flip. The label turns white when the flag becomes true
        // and light yellow when it becomes false.
        GameRun.Self.G_Open3DAni(flg3dAni);


        flg3dAni = !flg3dAni;
        if (flg3dAni)
        {
            TweenColor.Begin(lb3dAni, 0.1f, new Color32(0xff, 0xff, 0xff, 0xff));
        }
        else
        {
            TweenColor.Begin(lb3dAni, 0.1f, new Color32(0xff, 0xfd, 0x62, 0xff));
        }

    }
    #endregion


    #region 房间设置
    public void sm_set_click()
    {
        uiSuanfen.Self.suanFenFrm.Suan_hide_qitUI(true, true);
        UIManage.Self.ShowGameSet();
    }
   

    #endregion

    #region 房间PIC
    public void sm_pic_click()
    {
        velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_Screenshot");

        StartCoroutine(Screenshot(false));
    }

    public void Sm_Hongbao()
    { 
        // Only DeskType 0 reacts. During a game a tip refuses; otherwise the overlays close and
        // the Hongbao frame opens.
        if (Desk.DeskType==0)
        {
            if (MessageLogic.IsInGameing )
            {
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.HongYXZ, 1);
            }
            else
            {
                uiSuanfen.Self.suanFenFrm.Suan_hide_qitUI(true, true);
                UIManage.Self.GetFrm<UIfrmFHongB>().Show(0, "10");
            }
        }
     
    }

    #endregion


    public void sm_share_click()
    {
        StartCoroutine(Screenshot(true));
    }

    IEnumerator pcScreenshot(bool isshare)
    {
        Application.CaptureScreenshot(System.DateTime.Now.ToString("tmp"));
        yield return new WaitForEndOfFrame();
        Debug.LogError(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures));
    }

    #region 战绩
	public void sm_zhanji_click()
	{
        velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_ZhanJi");
		uiSuanfen.Self.ShowSuanfen(true);
	}
    #endregion

    #region 积分榜
    public void sm_jifenpai_click()
    {
        uiSuanfen.Self.suanFenFrm.Suan_hide_qitUI(true, true);
        UIFrmVIPRoomSF.Self.Show();
    }

	public void sm_duanyu()
	 {

	 }

    #endregion

    #region 截屏（分享与打印）

    string[] getShareString()
    {
        // Returns null when the Java class cannot be resolved or the call throws. A null result
        // from Java also ends here, because Split on null throws and the exception is caught.
        // Otherwise it returns the '|'-separated parts.
        using (AndroidJavaClass JC = new AndroidJavaClass(HallConfig.packageName))
        {
            System.IntPtr raw = JC.GetRawClass();
            if (raw.ToInt32() == 0)
            {
                return null;
            }

            try
            {
                string ret = JC.CallStatic<string>("getShareString");

                return ret.Split('|');
            }
            catch (System.Exception)
            {

            }
        }

        return null;
    }

    IEnumerator Screenshot(bool isshare)
    {
        // Ignored while a capture is in progress.
        if (isOnclick)
            yield break;

        // The share icon is on, and transOther is off, during the frame of the capture.
        ShareIcon.SetActive(true);

        // Share texts are fetched once per instance and only on Android. Both labels need a result
        // with at least two parts.
        if (!haveInitStr)
        {
            haveInitStr = true;
            if (Application.platform == RuntimePlatform.Android)
            {
                string[] ret = getShareString();
                if (ret != null && ret.Length > 1)
                {
                    shareText[0].text = ret[0];
                    shareText[1].text = ret[1];
                }
            }
        }

        bool tmpvis = transOther.activeSelf;
        transOther.SetActive(false);
        isOnclick = true;

        shotName = GameConfig.GameName + ".png";
        // Deleting the old file first makes the poll below wait for the new capture instead of
        // finding the previous one.
        if (System.IO.File.Exists(Application.persistentDataPath + "/" + shotName))
            System.IO.File.Delete(Application.persistentDataPath + "/" + shotName);
        Application.CaptureScreenshot(shotName);
        yield return new WaitForEndOfFrame();

        ShareIcon.SetActive(false);

        // btime is truncated, so the timeout is one to two seconds: started at 10.7, btime is 10
        // and the loop gives up once Time.time passes 12, about 1.3 s later. Both exits restore
        // the bar and clear isOnclick.
        int btime = (int)Time.time;
        while (!System.IO.File.Exists(Application.persistentDataPath + "/" + shotName))
        {
            if ((Time.time - btime) > 2)
            {
                isOnclick = false;
                transOther.SetActive(tmpvis);
                yield break;
            }
            yield return new WaitForSeconds(0.1f);

        }

        isOnclick = false;
        transOther.SetActive(tmpvis);

        Player p = Desk.Players[0];
        using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
        {
            System.IntPtr raw = jc.GetRawClass();

            if (raw.ToInt32() == 0)
            {
                yield break;
            }

            try
            {
                // Share sends the file path and player uid to CaptureScreenshot, and print sends
                // them to printScreen. Java exceptions are swallowed.
                if (isshare)
                {
                    jc.CallStatic("CaptureScreenshot", Application.persistentDataPath + "/" + shotName, p.Uid);
                }
                else
                {
                    jc.CallStatic("printScreen", Application.persistentDataPath + "/" + shotName, p.Uid);
                }
            }
            catch (System.Exception)
            {

            }
        }
    }



    #endregion


    #region 保险柜
    public void sm_bank_click()
    {
        // During a game the bank is refused with a tip, and the bar collapses.
        if (MessageLogic.IsInGameing)
        {

            UIManage.Self.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strSafeBoxTip15, 1);
            Hide();
            return;
        }
        UIManage.Self.ShowBank();
    }
    #endregion

    #region 商城
    public void sm_shop_click()
    {

        UIManage.Self.ShowShop();
    }
    #endregion

    #region 窗体模式切换
    public void sm_window_click()
    {
        SetFull(!Screen.fullScreen);
        if (FullScreen != null)
        {
            if (Screen.fullScreen)
            {
                FullScreen.text = ConstString.Constring.strQuanPing;
            }
            else
            {
                FullScreen.text = ConstString.Constring.strChuanKou;
            }
        }
    }

    public static void SetFull(bool boo)
    {
        // Does nothing when the screen is already in the requested mode. Entering full screen
        // first saves the current size in the statics, and leaving restores it. The statics start
        // with the screen size at class setup, so leaving works even if full screen was never
        // entered here.
        if (Screen.fullScreen == boo)
            return;
        if (boo)
        {
            screenHeight = Screen.height;
            screenWidth = Screen.width;
            Resolution rl = GameSDK.GetMaxResolution(1.6f);
            Screen.SetResolution(rl.width, rl.height, true);
        }
        else
        {
            Screen.SetResolution(screenWidth, screenHeight, false);
        }
    }

    static int screenHeight = Screen.height;

    static int screenWidth = Screen.width;

    #endregion


    #region 赛制序列转字符串
    /// <summary>
    /// 转换成好读的中文
    /// </summary>
    /// <param name="tim"></param>
    /// <returns></returns>
    public static string GetBeginTimeDesc(int tim)
    {
        // Worked cases: tim 3725 gives hour 1, remainder 125 and minute 2, so the text is 1 plus
        // strXiaoShi, then 3 plus strFen, because minutes are rounded up by one. tim 90 gives
        // minute 1 and a remainder of 90, which is above 60, so the result is only 2 plus strFen.
        // tim 45 arms the countdown at 45. tim 8 or any negative value returns strBiSaiTips9.
        string cnString = string.Empty;
        int hour = tim / 3600;
        tim -= hour * 3600;

        int minute = tim / 60;
        int lastSec = tim % 3600 % 60;
        if (hour > 0)
        {
            cnString += hour + ConstString.Constring.strXiaoShi;
        }
        if (minute > 0)
        {
            cnString += (minute+1) + ConstString.Constring.strFen;
        }

        // Here tim is the remainder after hours: with no whole hour left, over 10 s it sets the
        // countdown and returns the seconds text, else the starting text.
        if (hour == 0 && tim <=60)
        {
            heartbeatTime = tim;
            if (tim - 10 > 0)
            {
                isheartbeat = true;
                return ConstString.Constring.strMiao;
            }
            else
            {
                heartbeatTime = 0;
                return ConstString.Constring.strBiSaiTips9;
            }

        }

        return cnString;
    }
    #endregion

}
