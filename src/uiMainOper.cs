/*
 * Drives the post-hand operation panel: ShowGameOper activates the panel, hides the eight buttons
 * in btnArr, and starts SHowOPerSuanfenOver. That coroutine polls until MessageLogic.IsInSuanFen
 * clears, then arranges and positions buttons by a type code (1, 2, 3, 4, 5, 6 or 8) and may start
 * the match or VIP timers. RoomIndexType checks the player's coin against the current room's cap
 * and looks for a higher room in Room.RoomList; its result makes the click handlers call EnterRoom
 * instead of sending desk messages. The click handlers pick server messages from
 * Desk.Players[0].State and Desk.DeskType, and most end in Hide. Awake sets the shared instance,
 * and FixedUpdate runs the countdown label that OperTime starts.
 */
using UnityEngine;
/// <summary>
/// 控制操作按钮的显示
/// </summary>
public class uiMainOper : MonoBehaviour {

    const int cnButtonNum = 4;
    /// <summary>
    /// Awake fills this only when it is still null, so the first instance to wake stays the one
    /// returned by Self.
    /// </summary>
    static uiMainOper self = null;
    public static uiMainOper Self { get { return self; } }

    /// <summary>
    /// ShowGameOper and its coroutine use indexes 0 to 7, so the inspector array needs at least
    /// eight entries or SetActive throws IndexOutOfRangeException.
    /// </summary>
    [SerializeField]
    GameObject[] btnArr;
    /// <summary>
    /// Match panel: UptateTime shows it, and it is hidden again after six seconds by UptateTime or
    /// by FixedUpdate when the countdown ends.
    /// </summary>
    [SerializeField]
    GameObject comeMacth;
    [SerializeField]
    UILabel MacthMyPaiMing;
    [SerializeField]
    UILabel MachmyTime;
    /// <summary>
    /// One label, switched in the type 2 layout between the quit-desk and change-desk strings
    /// according to Desk.DeskType.
    /// </summary>
    [SerializeField]
    UILabel btnTxtArr;
    GameObject objSelf;
    [SerializeField]
    UILabel shijian;
    /// <summary>
    /// Countdown state read by FixedUpdate; OperTime sets it and resets passTime and lastLeftTime
    /// to zero.
    /// </summary>
    bool isAni;
    /// <summary>
    /// Set when the type 6 layout shows the lone button 1. The type 8 layout then shows button 1
    /// instead of button 0. Hide clears it only when uiDaojishi.Self exists.
    /// </summary>
    bool isShowBegin;
    float passTime;
    int lastLeftTime;
    float expAniTime = 1f;

    /// <summary>
    /// RoomIndexType sets this to false only when it offers a free move to a higher room.
    /// SHowOPerSuanfenOver reads false as a signal to leave the desk and start again.
    /// </summary>
    public bool isTanChuang = true;//用来判断当前剩余金额是否满足当前房间，大于该房间上限不提示

    void Awake() {
        if (self == null)
            self = this;
        // Cached so Hide can deactivate the panel; the Hide call below means the panel starts
        // hidden.
        objSelf = gameObject;
        Hide();
    }
    /// <summary>
    /// sm_Ready_Click sets this when no room switch occurs. In the type 1 layout it makes the
    /// coroutine restart matching and leave the desk. GameBegin and the type 2 layout clear it.
    /// </summary>
    bool haveClickJixu = false;//是否点击了继续游戏按钮
    /// <summary>
    /// 游戏开始时调用
    /// </summary>
    public void GameBegin() {
        haveClickJixu = false;
        Hide();
    }
    /// <summary>
    /// 匹配场房间  点击开始游戏 判断房间类型 ，并切换至相应的房间（只针对快速匹配），一般场次由玩家自己控制
    /// </summary>
    /// <returns></returns>
    public int RoomIndexType(int state)
    {
        // The result is a position in Room.RoomList, not a RoomIndex, and -1 means stay. state 1
        // also shows the upgrade prompt; state 0 only computes. Private desks never get a new
        // room. If their coin is over the cap they are sent back to the hall with a tip.
        int roomIndex = -1;
        if (Desk.IsdeskPwd)
        {
            isTanChuang = true;
            if (Room.currRoomInfo.roomIndex < 0)
                return -1;

            // A cap of zero or less means no cap. Only coin type 0 is checked against it.
            long maxFen = Room.GetRoomTypeByRoomIndex(Room.currRoomInfo.roomIndex).LimitCoin[Room.currRoomInfo.coinType].limitMax;
            if (maxFen > 0 && Desk.Players[0].m_Coin0 > maxFen && Room.currRoomInfo.coinType == 0)
            {
                uiBtnFunction.Self.sm_btnBack_click();
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strmenkan, 1);
            } 

        }
        else
        {
            if (Room.currRoomInfo.roomIndex < 0)
                return -1;

            long maxFen = Room.GetRoomTypeByRoomIndex(Room.currRoomInfo.roomIndex).LimitCoin[Room.currRoomInfo.coinType].limitMax;
            if (maxFen > 0 && Desk.Players[0].m_Coin0 > maxFen && Room.currRoomInfo.coinType == 0)
            {
                // Example: the current room is 1 with cap 20000 and the player holds 50000 coins.
                // The loop skips lower rooms, takes the first later entry whose cap is not
                // exceeded, and asks checkCanEnterRoom2. A result of 0 returns that entry's list
                // position.
                for (int i = 0; i < Room.RoomList.Count; i++)
                {
                    // Entries whose RoomIndex is 3 are never candidates, nor are rooms at or below
                    // the current RoomIndex.
                    if (Room.RoomList[i].RoomIndex > Room.currRoomInfo.roomIndex && Room.RoomList[i].RoomIndex != 3)
                    {
                        maxFen = Room.GetRoomTypeByRoomIndex(Room.RoomList[i].RoomIndex).LimitCoin[Room.currRoomInfo.coinType].limitMax;
                        // This room's cap is exceeded as well, so try the next entry.
                        if (maxFen > 0 && Desk.Players[0].m_Coin0 > maxFen && Room.currRoomInfo.coinType == 0)
                        {
                            continue;
                        }
                        else
                        {
                            Player player = Desk.Players[0];
                            int roomType = Room.checkCanEnterRoom2(player, Room.RoomList[i]);
                            if (roomType == 0)//金额可以免费进入高级坊
                            {
                                if (state == 1)
                                {
                                    string roomName = string.Empty;
                                    // RoomIndex 5 takes its display name from GameString rather
                                    // than the RoomName table.
                                    if (Room.RoomList[i].RoomIndex == 5)
                                        roomName = GameString.cnString.DuState8;
                                    else
                                        roomName = ConstString.Constring.RoomName[Room.RoomList[i].RoomIndex];
                                    // The prompt hides this panel and clears isTanChuang, which
                                    // the calling coroutine then treats as a room change.
                                    MessageLogic.roomLaba = true;
                                    Hide();
                                    isTanChuang = false;
                                    UIManage.Self.GetFrm<UIFrmThreshold>().VipShow(string.Format(ConstString.Constring.roomindexType, roomName, ConstString.Constring.RoomName[Room.RoomList[i].RoomIndex], roomName), 6, Room.RoomList[i].RoomIndex);
                                }
                                // Runs for both state values, so even a state 0 call clears the
                                // private-desk flag once a target room is found.
                                Desk.IsdeskPwd = false;
                                roomIndex = i;
                                break;
                            }
                            else if (roomType == 3)//金额超过最高级，返回大厅
                            {
                                // Result 3 sends the player back to the hall with the threshold
                                // tip and returns -1.
                                uiBtnFunction.Self.sm_btnBack_click();
                                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strmenkan, 1);
                                isTanChuang = true;
                                break;
                            }
                            else//金额不够免费进高级房，继续循环
                            {
                                // Only when the last list entry is reached without a match is the
                                // player told which room suits them.
                                if (i == Room.RoomList.Count - 1)
                                {
                                    // Walks backwards to the last listed room with a positive cap
                                    // and names it in the threshold message before going back to
                                    // the hall.
                                    for (int j = Room.RoomList.Count - 1; j >= 0; j--)
                                    {
                                        maxFen = Room.GetRoomTypeByRoomIndex(Room.RoomList[j].RoomIndex).LimitCoin[Room.currRoomInfo.coinType].limitMax;
                                        if (maxFen > 0)
                                        {
                                            UIManage.Self.GetFrm<UIFrmThreshold>().Show(string.Format(ConstString.Constring.strmenkanMong, ConstString.Constring.RoomName[Room.RoomList[j].RoomIndex]), 1);
                                            sm_back_click();
                                            isTanChuang = true;
                                            break;
                                        }
                                    }
                                    // Leaves the outer loop as well, so the result stays -1.
                                    break;
                                }
                            }
                        }
                    }
                    // Runs after every candidate that did not break the loop, so isTanChuang
                    // returns to true unless an upgrade was offered.
                    isTanChuang = true;
                }
            }
        }
        return roomIndex;
    }
    /// <summary>
    /// 显示游戏操作界面
    /// </summary>
    public void ShowGameOper(byte type) {
        // Everything is hidden first so that only the chosen layout shows once the score animation
        // ends.
        objSelf.SetActive(true);
        btnArr[0].SetActive(false);
        btnArr[1].SetActive(false);
        btnArr[2].SetActive(false);
        btnArr[3].SetActive(false);
        btnArr[4].SetActive(false);
        btnArr[5].SetActive(false);
        btnArr[6].SetActive(false);
        btnArr[7].SetActive(false);
        comeMacth.SetActive(false);
        // Refers to the shared instance. The coroutine is not started if that component is
        // inactive or disabled, and the panel then stays visible with no buttons.
        if (Self.isActiveAndEnabled)
            StartCoroutine(SHowOPerSuanfenOver(type));
    }
    /// <summary>
    /// 算分动画播放完后显示
    /// </summary>
    System.Collections.IEnumerator SHowOPerSuanfenOver(byte type)
    {
        // Checks every 3 seconds, so buttons can appear up to 3 seconds after the score animation
        // ends.
        while (MessageLogic.IsInSuanFen)
            yield return new WaitForSeconds(3);

        // In any other login state the panel is simply hidden.
        if (MessageLogic.m_LoginState == 3)
        {
            if (type != 3)
            {
                // For every type except 3, the room check runs with the prompt enabled. A higher
                // result than the current roomIndex, or an offered upgrade, makes the coroutine
                // leave the desk and restart matching.
                int tmp = RoomIndexType(1);
                if ((Room.currRoomInfo.roomIndex < tmp) || (!isTanChuang))//房间人数减一逻辑，金额改变，直接初始化
                {
                    OnLeaveDesk();
                    sm_Begin_Click();
                    // Hides every seat so the table starts empty for the new match.
                    foreach (var item in uiUserinfo.Self.userArr )//房间初始化
                    {
                        item.Hide(false);
                    }
                    yield return 1;
                }
            }

            if (type == 1)
            {
                if (Desk.IsdeskPwd)
                {//私人房间
                    if (GameRun.Self.currDeskData.CurrGameState == 2)
                    {
                        yield return 1;
                    }
                    btnArr[0].SetActive(false);
                    btnArr[5].SetActive(true);
                    btnArr[6].SetActive(false);
                }
                else
                {//开始
                    if (haveClickJixu)
                    {
                        sm_Begin_Click();
                        OnLeaveDesk();
                        yield return 1;
                    }
                    if (GameRun.Self.currDeskData.CurrGameState == 2)
                    {
                        yield return 1;
                    }
                    btnArr[0].SetActive(true);
                    btnArr[5].SetActive(false);
                    btnArr[6].SetActive(true);
                }
                btnArr[1].SetActive(false);
                btnArr[2].SetActive(false);
                btnArr[3].SetActive(false);
                btnArr[4].SetActive(true);
               
                // Type 1 lays buttons on one row at y 130, with x from -150 to 150. Buttons 5 and
                // 0 are never both shown, so they can share the middle slots.
                btnArr[4].transform.localPosition = new Vector3(-150, 130, 0);
                btnArr[5].transform.localPosition = new Vector3(0, 130, 0);
                btnArr[0].transform.localPosition = new Vector3(50, 130, 0);
                btnArr[6].transform.localPosition = new Vector3(-50, 130, 0);
                btnArr[7].transform.localPosition = new Vector3(150, 130, 0);
                btnArr[7].SetActive(true);
            }
            else if (type == 2)
            {
                // DeskType 1 gets the quit-desk caption; every other type gets change-desk.
                if (Desk.DeskType == 1)
                {
                    btnTxtArr.text = GameString.cnString.btn_QuitDesk;
                }
                else
                {
                    btnTxtArr.text = GameString.cnString.btn_ChangeDesk;
                }

                btnArr[0].SetActive(false);
                btnArr[1].SetActive(true);
                if (Desk.DeskType == 1)
                {
                    btnArr[2].SetActive(false);
                    btnArr[5].SetActive(true);
                }
                else
                {
                    btnArr[2].SetActive(true);
                    btnArr[5].SetActive(false);
                }
                btnArr[3].SetActive(false);
                btnArr[7].SetActive(true);

                btnArr[4].SetActive(true);
                btnArr[4].transform.localPosition = new Vector3(-150, 130, 0);
                btnArr[1].transform.localPosition = new Vector3(90, 130, 0);
                btnArr[2].transform.localPosition = new Vector3(-30, 130, 0);
                btnArr[7].transform.localPosition = new Vector3(200, 130, 0);
                btnArr[5].transform.localPosition = new Vector3(-30, 130, 0);
                btnArr[6].SetActive(false);
                btnArr[7].SetActive(true);
                haveClickJixu = false;
                // The 10-second auto countdown runs on DeskType 0 desks, or whenever the local
                // player is not the desk owner.
                if (Desk.DeskType == 0 || Desk.Owner != Desk.Players[0].Uid)
                {
                    uiDaojishi.Self.ShowOper((byte)3, 10f);
                }
            }
            else if (type == 3)
            {
                btnArr[0].SetActive(false);
                btnArr[1].SetActive(false);
                btnArr[2].SetActive(false);
                btnArr[3].SetActive(true);
                btnArr[4].SetActive(false);
                btnArr[5].SetActive(false);
                btnArr[6].SetActive(false);
                btnArr[7].SetActive(true);
                btnArr[3].transform.localPosition = new Vector3(-60, 130, 0);
                // The child path must exist under button 3 or this line throws a
                // NullReferenceException.
                btnArr[3].transform.FindChild("animation/Sprite").transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                btnArr[7].transform.localPosition = new Vector3(150, 130, 0);
            }
            else if (type == 4)//私人场准备
            {
                btnArr[0].SetActive(true);
                btnArr[5].SetActive(false);


                btnArr[6].SetActive(true);

                btnArr[1].SetActive(false);
                btnArr[2].SetActive(false);
                btnArr[3].SetActive(false);
                btnArr[4].SetActive(true);
                btnArr[4].transform.localPosition = new Vector3(-150, 130, 0);
                btnArr[5].transform.localPosition = new Vector3(0, 130, 0);
                btnArr[0].transform.localPosition = new Vector3(50, 130, 0);
                btnArr[6].transform.localPosition = new Vector3(-50, 130, 0);
                btnArr[7].transform.localPosition = new Vector3(150, 130, 0);
                btnArr[7].SetActive(true);
            }
            if (type == 5)//比赛场
            {
                // A negative MatchFen ends the match session: the countdown is hidden, the game is
                // left and a tip is shown.
                if (Room.MatchFen >= 0)
                {
                    btnArr[0].SetActive(false);
                    btnArr[1].SetActive(false);
                    btnArr[2].SetActive(false);
                    btnArr[3].SetActive(false);
                    btnArr[4].SetActive(false);
                    btnArr[5].SetActive(false);
                    btnArr[6].SetActive(false);
                    btnArr[7].SetActive(false);

                    if (uiSuanfen.Self != null)
                    {
                        uiSuanfen.Self.ShowSuanfen(false);
                    }
                    GameMatchInfo _Gmi = GameMatchs.GetCurrRoomMatch();
                    if (_Gmi != null)
                    {
                        // Shows the player's rank over the number of entrants, for example "12 /
                        // 64".
                        MacthMyPaiMing.text = _Gmi.myRanking + " / " + _Gmi.MatchAllNum;
                        // Both timers last six seconds: FixedUpdate counts the label down from 6
                        // to 1 while UptateTime waits and then starts the next match.
                        OperTime(6);
                        StartCoroutine(UptateTime(_Gmi,true));
                    }
                }
                else
                {
                    uiDaojishi.Self.Hide();
                    UIManage.Self.LeaveGame();
                    UIManage.Self.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.BishiXQName5, 1);
                }
            }

            // Only one button is shown here. Button 1 is shown when isShowBegin is set. Otherwise
            // button 0 is shown unless the player's State is 20.
            if (type == 8)//显示倒计时 是否设开始
            {
                btnArr[0].SetActive(false);
                btnArr[1].SetActive(false);
                btnArr[2].SetActive(false);
                btnArr[3].SetActive(false);
                btnArr[4].SetActive(false);
                btnArr[5].SetActive(false);
                btnArr[6].SetActive(false);
                btnArr[7].SetActive(false);
                if (isShowBegin)
                {
                    btnArr[1].SetActive(true);
                    btnArr[1].transform.localPosition = new Vector3(0, 120, 0);
                }
                // isShowBegin was checked above, so buttons 0 and 1 are never both active here.
                if (Desk.Players[0].State != 20 && !isShowBegin)
                {
                    btnArr[0].SetActive(true);
                    btnArr[0].transform.localPosition = new Vector3(0, 120, 0);
                }
            }
            if (type == 6)//VIP Room Continue game                
            {
                btnArr[0].SetActive(false);
                btnArr[1].SetActive(false);
                btnArr[2].SetActive(false);
                btnArr[3].SetActive(false);
                btnArr[4].SetActive(false);
                btnArr[5].SetActive(false);
                btnArr[6].SetActive(false);
                btnArr[7].SetActive(false);
                if (uiSuanfen.Self != null)
                {
                    uiSuanfen.Self.ShowSuanfen(false);
                }
                Debug.Log("isjixu = " + MessageLogic.isJixu + " ,  MessageLogic.games = " + MessageLogic.games);
                if (MessageLogic.isJixu)
                {

                    if (MessageLogic.games == 0)
                    {
                        // The owner is Desk.Owner when positive, otherwise DeskPwd; the VIP panel
                        // receives whether that equals the local player's uid.
                        uiVIPRoomOper.Self.Show((Desk.Owner > 0 ? Desk.Owner : Desk.DeskPwd) == Desk.Players[0].Uid);
                    }
                    else if (Desk.IsdeskPwd && Desk.DeskType == 1)
                    {
                        // The continue button is shown only when the VIP panel is not already on
                        // screen.
                        if (!uiVIPRoomOper.Self.gameObject.activeSelf)
                            btnArr[1].SetActive(true);
                    }
                }
                else
                {
                    if (!uiVIPRoomOper.Self.gameObject.activeSelf)
                    {
                        isShowBegin = true;
                        btnArr[1].SetActive(true);
                        btnArr[1].transform.localPosition = new Vector3(0, 120, 0);
                        // The lone continue button starts a five-minute timer that returns to the
                        // hall if nothing else happens.
                        StartCoroutine(UpdateTime());
                    }
                }
            }
        }
        else
        {
            Hide();
        }
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide() {
        // isShowBegin and the auto state are reset only when the countdown view exists; the panel
        // itself is always deactivated.
        if (uiDaojishi.Self != null)
        {
            isShowBegin = false;
            uiDaojishi.Self.Hide();
            uiDaojishi.Self.IsAutoState = false;
        }
        objSelf.SetActive(false);
    }

    #region fun private
    /// <summary>
    /// Starts a countdown of tm seconds in FixedUpdate; lastLeftTime set to 0 makes the first
    /// whole-second change redraw the label.
    /// </summary>
    void OperTime(float tm) {
        isAni = true;
        expAniTime = tm;
        passTime = 0;
        lastLeftTime = 0;
    }
    System.Collections.IEnumerator UpdateTime()
    {
        // Makes 300 one-second waits, about five minutes, before returning to the hall through
        // sm_back_click.
        float exptime = 300;
        float passtime = 0f;
        while (passtime < exptime)
        {
            passtime++;
            yield return new WaitForSeconds(1f);
        }
        sm_back_click();
    }
    System.Collections.IEnumerator UptateTime(GameMatchInfo match,bool isbool) {
        // Seconds left in the match, measured against the server clock. When none remain, the
        // end-time label is hidden instead of filled in.
        int t = match.etime - MessageLogic.Time_Server;
        if (t > 0)
        {
            string tip = string.Format(ConstString.Constring.strBiSaiOver, GetEndTimeDesc(match.etime - MessageLogic.Time_Server));
            MachmyTime.text = tip;
        }
        else
            MachmyTime.gameObject.SetActive(false);
        comeMacth.SetActive(true);
        // After six seconds the match panel closes and the next match starts as if the start
        // button were pressed, with the matching screen opened.
        yield return new WaitForSeconds(6);
        isbool = false;
        comeMacth.SetActive(false);
        Sm_BiSha_click();
        UIManage.Self.GetFrm<UIFrmBegin>().Show(ConstString.Constring.strBIPei, 3, true);//开启匹配玩家界面
    }
    /// <summary>
    /// 获取比赛结束时间状态
    /// </summary>
    /// <param name="tim">秒时间</param>
    /// <returns></returns>
    public static string GetEndTimeDesc(int tim) {
        // Sixty seconds or less gives a fixed text. Otherwise whole hours and minutes are appended
        // and leftover seconds are dropped. Example: 3725 gives hour 1, then 125 leaves minute 2,
        // so the result is the prefix, then "1" with the hour unit, then "2" with the minute unit.
        // 3600 gives hours only.
        string str = string.Empty;
        if (tim <= 60) {
            return ConstString.Constring.strBiSaiTips7;
        }
        int hour = tim / 3600;
        tim -= hour * 3600;
        int mint = tim / 60;
        if (hour > 0) {
            str += hour + ConstString.Constring.strXiaoShi;
        }
        if (mint > 0) {
            str += mint + ConstString.Constring.strFen;
        }
        str = ConstString.Constring.strBiSaiTips8 + str;
        return str;
    }
    void FixedUpdate() {
        if (isAni) {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so passTime advances by one
            // physics step per call.
            passTime += Time.deltaTime;
            if (passTime < expAniTime) {
                // Example with expAniTime 6: at passTime 0.3, lftTime is 5 and the label shows 6.
                // The label redraws, with a scale and fade tween, only when the whole-second value
                // changes.
                int lftTime = (int)(expAniTime - passTime);
                if (lastLeftTime != lftTime)
                {
                    shijian.text = (lftTime + 1).ToString();
                    shijian.alpha = 1;
                    TweenScale.Begin(shijian.gameObject, 0.5f, new Vector3(1.4f, 1.4f, 1.4f));
                    TweenAlpha.Begin(shijian.gameObject, 0.5f, 0);
                    lastLeftTime = lftTime;
                }

            }
            else {
                // When the time is up, the match panel is hidden and the countdown stops.
                comeMacth.SetActive(false);
                isAni = false;
            }
        }
    }
    #endregion
    #region Send
    /// <summary>
    /// 隐藏自身
    /// </summary>
    public void HideSelf() {
        // Unlike Hide, this leaves the countdown view visible and keeps isShowBegin.
        if (uiDaojishi.Self != null)
            uiDaojishi.Self.IsAutoState = false;
        objSelf.SetActive(false);
    }
    public void sm_share_click()
    {
        // The score panel's extra UI is closed before sharing, and a share event is logged.
        uiSuanfen.Self.suanFenFrm.Suan_hide_qitUI(true,true);
        uiBtnFunction.Self.sm_share_click();
        velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_share");
    }
    /// <summary>
    /// 显示快充界面
    /// </summary>
    public void sm_kuaichong_click()
    {
        uiSuanfen.Self.suanFenFrm.Suan_hide_qitUI(true, true);
        // The quick-pay window receives the local player and the current room's type; 3 is passed
        // as given.
        UIManage.Self.GetFrm<UIFrmPayOne>().Show(Desk.Players[0], 3, Room.GetRoomTypeByRoomIndex(Room.currRoomInfo.roomIndex));
    }
    /// <summary>
    /// 离开桌子
    /// </summary>
    void OnLeaveDesk() {
        // Sends message 3_1 with first argument 1, the same call the click handlers make when the
        // player's State is 0.
        MessageLogic.SendMsg_3_1(1, 0, 0);
    }
    /// <summary>
    /// 比赛场开始按钮响应
    /// </summary>
    public void Sm_BiSha_click() {
        // Resets the game state and, if the player's State is not 0, sends 3_1 with 2 first. It
        // then always sends 3_1 with 1 and 4_1(true), so the order of the messages is fixed.
        velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_Gamestart");
        UIFrmGameMatch.Self.MatchTishiHide();

        if (MessageLogic.m_LoginState == 3) {
            GameRun.Self.G_Init(true);
            if (Desk.Players[0].State != 0) {
                MessageLogic.SendMsg_3_1(2, 0, 0);
            }
            MessageLogic.SendMsg_3_1(1, 0, 0);
            GameMsg.Self.SendMsg_4_1(true);
        }
    }
    /// <summary>
    /// 开始按钮响应
    /// </summary>
    public void sm_Begin_Click() {

        // 比赛场继续游戏，自动对局，开始按钮 
        if (Desk.DeskType == 1)
        {
            // DeskType 1 desks send 4_1(true) and reset the game directly, with no matching screen
            // and no room check.
            GameMsg.Self.SendMsg_4_1(true); ;
            GameRun.self.G_Init(true);
        }
        else
        {
            UIManage.Self.GetFrm<UIFrmBegin>().Show(ConstString.Constring.strBIPei, 3f, true);//开启匹配玩家界面
            velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_Gamestart");
            UIFrmGameMatch.Self.MatchTishiHide();

            if (MessageLogic.m_LoginState == 3)
            {
                GameRun.Self.G_Init(true);
                // A list position from the room check means the coin qualifies for a higher room,
                // so the client enters that room instead of sending desk messages.
                if (RoomIndexType(0) > -1)
                {
                    UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadingGame);

                    UIManage.Self.EnterRoom(Room.RoomList[RoomIndexType(0)], 0, 0);
                }
                else if (Desk.Players[0].State == 0)
                {
                    MessageLogic.SendMsg_3_1(1, 0, 0);
                }
                else if (Desk.Players[0].State != 20)
                {
                    if (Desk.DeskType == 0)
                    {
                        GameMsg.Self.SendMsg_4_1(true);
                    }
                    else
                    {
                        // On non-zero desk types, 3_1 with 2 and then 2_11 for the current room
                        // are sent. The game is left only when MessageLogic.IsInGameing is false;
                        // otherwise a no-leave tip appears.
                        MessageLogic.SendMsg_3_1(2, 0, 0);
                        MessageLogic.SendMsg_2_11(2, Room.currRoomInfo.roomIndex, 0, 0, 0, 0);
                        if (MessageLogic.IsInGameing)
                        {
                            UIManage.Self.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strNoLeave, 1);
                        }
                        else
                        {
                            UIManage.Self.LeaveGame();
                        }
                    }
                }
            }
        }

        // The panel hides whichever branch ran, including DeskType 1.
        Hide();
    }
    /// <summary>
    /// 继续按钮响应
    /// </summary>
    public void sm_Ready_Click() {

        UIFrmGameMatch.Self.MatchTishiHide();
        if (Desk.DeskType == 1)
        {
            // DeskType 1 shows a tip containing the desk password instead of the matching screen.
            UIManage.Self.GetFrm<UIFrmTips>().Show(string.Format(ConstString.Constring.strCreateDeskTip, Desk.DeskPwd));
        }
        else
        {
            UIManage.Self.GetFrm<UIFrmBegin>().Show(ConstString.Constring.strBIPei, 3f, true);
        }

        velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_GoOnGame");
        if (MessageLogic.m_LoginState == 3)
        {
            GameRun.Self.G_Init(true);
            if (RoomIndexType(0) > -1)
            {
                UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadingGame);

                UIManage.Self.EnterRoom(Room.RoomList[RoomIndexType(0)], 0, 0);
            }
            else
            {
                // Remembered so the next type 1 layout restarts matching and leaves the desk.
                haveClickJixu = true;
                if (Room.currRoomInfo.roomIndex == -1)
                {
                    //再次发原来房间进入请求
                    MessageLogic.SendMsg_2_11_test(1, 3, 0, 1, 2, 0, 0, 0);
                }
                // State 0 sends 3_1 with 1, any State except 20 sends 4_1(true), and State 20
                // sends nothing.
                if (Desk.Players[0].State == 0)
                {
                    MessageLogic.SendMsg_3_1(1, 0, 0);
                }
                else if (Desk.Players[0].State != 20) //准备
                {
                    GameMsg.Self.SendMsg_4_1(true);
                }
            }
        }
        Hide();
    }
    /// <summary>
    /// 重新进入桌子
    /// </summary>
    public void sm_Leave_Click() {
        UIFrmGameMatch.Self.MatchTishiHide();
        {
            // Always opens the matching screen and logs a change-desk event before the room check.
            UIManage.Self.GetFrm<UIFrmBegin>().Show(ConstString.Constring.strBIPei, 3f, true);//开启匹配玩家界面
            velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_ChangeDesk");
            if (MessageLogic.m_LoginState == 3)
            {
                GameRun.Self.G_Init(true);
                if (RoomIndexType(0) > -1)
                {
                    UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadingGame);
                    UIManage.Self.EnterRoom(Room.RoomList[RoomIndexType(0)], 0, 0);
                }
                else if (Desk.Players[0].State != 0)
                {
                    // Players whose State is not 0 first send 3_1 with 2. DeskType 0 then sends
                    // 3_1 with 1, and other desk types send 2_11 for the current room.
                    MessageLogic.SendMsg_3_1(2, 0, 0);
                    if (Desk.DeskType == 0)
                    {
                        MessageLogic.SendMsg_3_1(1, 0, 0);
                    }
                    else
                    {
                        MessageLogic.SendMsg_2_11(2, Room.currRoomInfo.roomIndex, 0, 0, 0, 0);
                    }
                }
                else if (Desk.Players[0].State == 0)
                {
                    MessageLogic.SendMsg_3_1(1, 0, 0);
                }

            }
        }
        Hide();

    }
    /// <summary>
    /// 取消自动
    /// </summary>
    public void sm_UnAuto_Click() {
        HideSelf();
    }
    /// <summary>
    /// 返回(离开游戏)
    /// </summary>
    public void sm_back_click()
    {
        StopCoroutine(UpdateTime());
        // The ranking panel is closed first when it exists.
        if (INdexBang.Self != null)
            INdexBang.Self.heid();
        //vip结束吼导回大厅关闭相关UI界面
        UIFrmGameMatch.Self.MatchTishiHide();
        velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_GoBackHall");
        UIManage.Self.GetFrm<UIFrmBegin>().Hide();
        // Every branch leaves the game. Only State 20 sends 4_1(false) before leaving.
        if (Desk.Players[0].State == 0)
        {
            UIManage.Self.LeaveGame();
        }
        else if (Desk.Players[0].State != 20)
        {
            UIManage.Self.LeaveGame();
        }
        else
        {
            GameMsg.Self.SendMsg_4_1(false);
            UIManage.Self.LeaveGame();
        }
        Hide();
    }
    #endregion
}
