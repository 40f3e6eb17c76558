/*
 * Runs one mahjong hand on the client: MessageLogic events and the public G_ methods hand it
 * dealing, draws, operations, scoring and reconnect data. It keeps the shared DeskData and
 * MJHelper up to date and plays each visual step as a coroutine. The desk wall, hand, discard,
 * meld and flower components on the same GameObject are fetched in Start and driven in a fixed
 * order. When an animation ends at a choice for the local player (seat 0), MJHelper works out the
 * allowed operations and uiGameOper shows them. Outgoing messages go through GameMsg, and the
 * static self field lets other code reach the first instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class GameRun : MonoBehaviour
{
    public int zhangjia = -1;

    /// <summary>
    /// Per-desk state read and written by nearly every handler here: game state, tiles left, laizi
    /// lists, dice, per-seat multipliers and hu flags. It is created with the field, so it is never
    /// null. G_Init(true) resets it through Init.
    /// </summary>
    public DeskData currDeskData = new DeskData();

    [HideInInspector]
    public MJHelper mjHelper = new MJHelper();

    /// <summary>
    /// Filled by GetComponent in Start, so it stays null until Start runs; any G_ method called
    /// earlier throws on it.
    /// </summary>
    private DeskPai playerDeskPai;
    public bool jifen;
    public HandsPai playerHandsPai;
    private DachuPai playerDachupai;
    public byte lsatzuihoupai;
    public int zhengchang = 0;
    public int shangmcsd = 0;
    private CpgPai playerCpgPai;
    private BuhuaPai playerBuhuaPai;

    [SerializeField]
    CtrSaizi ctrSaizi;
    [SerializeField]
    CtrDeskSeat deskSeat;
    [SerializeField]
    CameraAni ctrCamera;

    /// <summary>
    /// Set true only when ActiveOperPai locks the hand for a ting operation. While it is true,
    /// hovering a tile previews that tile's ting waits. A discard click and G_Init clear it.
    /// </summary>
    bool chaTingClick = false;

    [SerializeField]
    Renderer ad_Material;

    /// <summary>
    /// 开局动画效果组件
    /// </summary>
    [SerializeField]
    Animation deskAni;

    /// <summary>
    /// 牌桌碰牌后背景清理
    /// </summary>
    [SerializeField]
    ClearDesk deskClear;

    /// <summary>
    /// Singleton reference. Awake and Start only assign it when it is unset, so the first instance
    /// to run keeps it, and nothing in this class clears it.
    /// </summary>
    public static GameRun self = null;
    public static GameRun Self { get { return self; } }

    // Use this for initialization
    void Awake()
    {
        // The null check keeps a later instance from replacing the one already registered.
        if (self == null)
        {
            self = this;
        }
    }

    void Start()
    {
        if (self == null)
        {
            self = this;
        }

        // All five tile components must sit on this same GameObject; GetComponent returns null
        // otherwise and later calls fail.
        playerDeskPai = GetComponent<DeskPai>();
        playerHandsPai = GetComponent<HandsPai>();
        playerDachupai = GetComponent<DachuPai>();
        playerCpgPai = GetComponent<CpgPai>();
        playerBuhuaPai = GetComponent<BuhuaPai>();

        // From here on, hand clicks and hovers arrive at playerHandsPai_eventsHandsPai, and the
        // four MessageLogic events arrive at the handlers below.
        playerHandsPai.eventsHandsPai += new MjClick(playerHandsPai_eventsHandsPai);
        MessageLogic.event_DecodeMsg_2_11 += MessageLogic_event_DecodeMsg_2_11;
        MessageLogic.event_Desk += MessageLogic_event_Desk;
        MessageLogic.event_DeskPlayerChangeInfo += MessageLogic_event_DeskPlayerChangeInfo;
        MessageLogic.event_DecodeMsg_2_75 += MessageLogic_event_DecodeMsg_2_75;
    }

    /// <summary>
    /// Applies a downloaded texture to the ad renderer and shows it, but only when ret is 0 and arg
    /// is the boxed int 3. Any arg that is not a boxed int makes the cast throw.
    /// </summary>
    void GetimgCallback(int ret, Texture2D Tex, object arg)
    {
        if (ret == 0 && (int)arg == 3)
        {
            ad_Material.material.mainTexture = Tex;
            ad_Material.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Puts the desk back to state 0 and tells MessageLogic that scoring and the game are over.
    /// huanzhaung calls it 2 s after showing the result panel.
    /// </summary>
    public void G_SuanFenOver()
    {
        currDeskData.CurrGameState = 0;
        MessageLogic.OnSuanFenOver();
        MessageLogic.OnGameOver_NoTick();
    }

    /// <summary>
    /// GameStart sets rec4_100Cmd to 2 before it calls this method, so ClearOverGameOper shows
    /// buttons instead of sending 4_100.
    /// </summary>
    public void G_suanfenOper()
    {
        ClearOverGameOper(); 
    }

    public void G_SuanFenG_End()
    {
    }

    /// <summary>
    /// Picks what follows a hand. If rec4_100Cmd is 1, it sends 4_100 and shows nothing. With fewer
    /// than 4 players: a desk without a password outside room 3 shows button 1 only while a game
    /// state is set; a password desk of type 1 shows ChangeDesk; any other desk outside room 3
    /// shows Join. A full desk shows button 1 unless the room index is 3.
    /// </summary>
    public void ClearOverGameOper()
    {
        if (currDeskData.rec4_100Cmd == 1)
        {
            GameMsg.Self.SendMsg_4_100();
        }
        else
        {
            if (Desk.currDeskPlayerNum < 4)
            {
                if (!Desk.IsdeskPwd && Room.currRoomInfo.roomIndex != 3)
                {
                    if (currDeskData.CurrGameState != 0)
                    {
                        // Without an open popup flag, no button is shown for this case.
                        if (!uiMainOper.Self.isTanChuang)
                            return;
                        uiMainOper.Self.ShowGameOper(1);
                    }
                }
                else if (Desk.IsdeskPwd && Desk.DeskType == 1)
                {
                    uiMainOper.Self.ShowGameOper((int)Oper_BTN.ChangeDesk);
                }
                else if (Room.currRoomInfo.roomIndex != 3)
                {
                    uiMainOper.Self.ShowGameOper((int)Oper_BTN.Join);
                }
            }
            else
            {
                if (Room.currRoomInfo.roomIndex != 3)
                {
                    uiMainOper.Self.ShowGameOper(1);
                }
            }
        }
    }

    /// <summary>
    /// Opens the pay frame when the local player's coins of type 0 fall below the room's entry
    /// minimum. The minimum is limitMin for the current room and coin type. For the room whose
    /// index equals RoomList.Count it is multiplied by the desk stake; for example, a limitMin of
    /// 1000 with DeskDijin 5 gives 5000.
    /// </summary>
    public void showPay()
    {
        long limit = Room.GetRoomTypeByRoomIndex(Room.currRoomInfo.roomIndex).LimitCoin[(int)Room.currRoomInfo.coinType].limitMin;

        if (Room.currRoomInfo.roomIndex == Room.RoomList.Count)
        {

            limit = Room.GetRoomTypeByRoomIndex(Room.currRoomInfo.roomIndex).LimitCoin[(int)Room.currRoomInfo.coinType].limitMin * currDeskData.DeskDijin;
        }

        if (Desk.Players[0].m_Coin0 < limit && Room.currRoomInfo.coinType == 0)
        {
            
       
            List<RoomType> repRoomList = Room.RoomList;
            Player pp = Desk.Players[0];
            

            for (int i = 0; i < repRoomList.Count; i++)
            {
                if (repRoomList[i].RoomState < 0)
                {
                    continue;
                }

                if (Room.checkCanEnterRoom(pp, repRoomList[i], true))
                {
                    break;
                }
            }

            // The scoring frame is hidden and the main operation panel backed out before the pay
            // frame is shown.
            uiSuanfen.Self.suanFenFrm.hide();
            uiMainOper.Self.sm_back_click();
           
            UIFrmPayOne2 UIFrmPay = UIManage.Self.GetFrm<UIFrmPayOne2>();
            UIFrmPay.Show(Room.GetRoomTypeByRoomIndex(Room.currRoomInfo.roomIndex));
        }
    }

    /// <summary>
    /// 相机摇晃
    /// </summary>
    public void G_CameraAni()
    { 
        ctrCamera.Begin();
    }

    /// <summary>
    /// 自己效果
    /// </summary>
    void MessageLogic_event_DecodeMsg_2_75(int itemid, int num, int effictid, int use_uid, int usetarget_uid, int cointype, int CharmDefense, int coinval, int len, int DefenseChe, string desc)
    {
        // Handles an item used at the desk. User and target are found by uid; either one can be
        // null, which leaves its seat position at -1, and ShowEff still gets that -1. For coin
        // types 3 and 11 the user's m_Coin3 changes at once. The target's update waits 1.5 s in
        // UpdeMotoringID and is skipped for items 101 and 3.
        Player rec = Desk.GetPlayerByID(use_uid);
        Player target = Desk.GetPlayerByID(usetarget_uid);


        if (rec != null && (cointype == 3 || cointype == 11))
        {
            rec.m_Coin3 = CharmDefense;
        }

        if (target != null && itemid != 101 && itemid != 3)
        {
            StartCoroutine(UpdeMotoringID(target,cointype,CharmDefense));
        }

        int postion = -1;
        int postion2 = -1;
        if (rec != null)
        {
            postion = rec.PlayerIndex;
        }
        if (target != null)
        {
            postion2 = target.PlayerIndex;
        }

        switch (itemid)
        {
            case 1:
                break;
            // 表情
            case (int)StoreCat.Emoticon:
                break;
            //mm-赠送的加倍数
            case (int)StoreCat.Person:
                // Stores num as the multiplier for the user's seat, and only when the user is
                // seated.
                if (postion > -1)
                {
                    currDeskData.JiaBeiVal[postion] = num;
                }

                UnityEngine.Debug.LogError("pindex = " + postion + " val = " + num);

                
                break;
                //夜总会
            case (int)StoreCat.Entertainment:
                // When the local player is the target, NoChat(1, rec) is called before the effect,
                // which gets a value of 0.
                if (usetarget_uid == Desk.Players[0].Uid)
                {
                    UIFrmGameChat.Self.NoChat(1, rec);
                }
                uiEffObj.Self.ShowEff(postion, postion2, itemid, 0, cointype,DefenseChe);
                break;
            case 5:

                // Unlike the branches below, this one passes CharmDefense as the effect value, not
                // coinval.
                uiEffObj.Self.ShowEff(postion, postion2, itemid, CharmDefense, cointype, DefenseChe);
                break;
                //整蛊就去魅力更新和 抵御皮肤
            case (int)StoreCat.GuyuCharm:

                // Shows effect id 104 instead of the item's own id.
                uiEffObj.Self.ShowEff(postion, postion2, 104, CharmDefense, cointype, DefenseChe);
                break;
            case 101:

                break;


            // 赞
            case (int)StoreCat.GoodCollect:
                if (usetarget_uid == Desk.Players[0].Uid)
                {
                    UIFrmGameChat.Self.NoChat(1, rec);
                }
                uiEffObj.Self.ShowEff(postion, postion2, itemid, 0, cointype, DefenseChe);
                break;
            // 鸡
            case (int)StoreCat.Chicken:
                // The remaining gift items all pass coinval as the effect value.
                uiEffObj.Self.ShowEff(postion, postion2, itemid, coinval, cointype, DefenseChe);
                break;

            case 104:
                uiEffObj.Self.ShowEff(postion, postion2, itemid, coinval, cointype, DefenseChe);
                break;
            // 玫瑰花
            case (int)StoreCat.PlayRose:
                uiEffObj.Self.ShowEff(postion, postion2, itemid, coinval, cointype, DefenseChe);
                break;

            // 拖鞋
            case (int)StoreCat.Slipper:
                uiEffObj.Self.ShowEff(postion, postion2, itemid, coinval, cointype, DefenseChe);
                break;

            // 水仙花
            case (int)StoreCat.PlayNarcissus:

                uiEffObj.Self.ShowEff(postion, postion2, itemid, coinval, cointype, DefenseChe);
                break;

            // 胜利羊
            case (int)StoreCat.PlaySheep:
                uiEffObj.Self.ShowEff(postion, postion2, itemid, coinval, cointype, DefenseChe);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Delays the target's profile refresh by 1.5 s after the effect starts in the same handler.
    /// Coin type 11 also sets MotoringID 19, on Desk.Players[0] too when the target is seat 0. The
    /// Player object was captured before the wait.
    /// </summary>
    IEnumerator UpdeMotoringID(Player rec,int cointype,int CharmDefense)
    {
        yield return new WaitForSeconds(1.5f);
        if (cointype == 3 || cointype == 11)
        {
            rec.m_Coin3 = CharmDefense;
        }
        if (cointype == 11)
        {
            rec.MotoringID = 19;

            if (rec.PlayerIndex == 0)
            {
                Desk.Players[0].MotoringID = 19;
            }
        }  
        uiUserinfo.Self.SetUserInfo(rec.PlayerIndex);
    }

    /// <summary>
    /// 自己效果
    /// </summary>
    void Rec_Gift(string desc)
    {
        // Shows desc as a success tip, passing 3 as the second argument.
        UIManage.Self.ShowAllSuccesTips(desc, 3);
    }


    /// <summary>
    /// way 0 is a click, 1 is hover-in and 2 is hover-out. A click discards only while the hand
    /// allows it. The local discard animation starts right away here, which is why G_Oper animates
    /// OPER_CHUPAI only for other seats.
    /// </summary>
    void playerHandsPai_eventsHandsPai(Majiang val, int way)
    {
        switch (way)
        {
            case 0:
                SoundHelper.Self.PlaySound("mouseClick");

                if (playerHandsPai.CanChupai)
                {
                    if (true)
                    {
                        chaTingClick = false;
                        // The discard is sent before the hand changes, and the operation panel and
                        // tile highlights are cleared so no stale option stays clickable.
                        GameMsg.Self.SendMsg_4_21(PaiOper.OPER_CHUPAI, val.PaiVal);
                        uiGameOper.Self.Hide();
                        PaiArr.ReColor();
                        PaiArr.UnLockColor();
                        StartCoroutine(playDapaiAni(0, val.PaiVal));
                    }
                    else
                    {
                        uiGameOper.Self.ShowTipsErr();
                    }
                }
                break;
            case 1:
                val.ISelected = true;
                SoundHelper.Self.PlaySound("mouseIn");
                // Highlights matching tiles among the discards and melds.
                playerDachupai.FindPaiChangecol(val.PaiVal);
                playerCpgPai.FindPaiChangecol(val.PaiVal);
                if (chaTingClick)
                {
                    // Only the first OPER_TING entry is looked at; the loop stops there whether or
                    // not the hovered tile has waits.
                    foreach(PlayerOper tmpOper in mjHelper.CurrOper)
                    {
                        if (tmpOper.Oper == PaiOper.OPER_TING)
                        {
                            if (tmpOper.tingPaiDic.ContainsKey(val.PaiVal))
                            {
                                uiGameOper.Self.showTingArr(tmpOper.tingPaiDic[val.PaiVal]);
                            }
                            break;
                        }
                    }
                }
                break;
            case 2:
                val.ISelected = false;
                // Undoes the hover highlight and closes any ting preview.
                PaiArr.ReColor();
                if (chaTingClick)
                {
                    uiGameOper.Self.HideShowTing();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Result 1 with option 2 closes the lobby, VIP, countdown and tips panels.
    /// </summary>
    void MessageLogic_event_DecodeMsg_2_11(int ret, int opt, CurrRoomInfo roomInfo, string desc)
    {
        
        if (ret == 1 && opt == 2)
        {
            uiMainOper.Self.Hide();
            uiVIPRoomOper.Self.Hide();
            uiDaojishi.Self.Hide();
            UIManage.Self.GetFrm<UIFrmTips>().Hide();       
        }
    }

    /// <summary>
    /// When another player leaves a type-1 desk, shows their exit using the stored nickname for
    /// their seat and hides their seat info. A stored VIP result is shown on every leave event.
    /// When the local player comes in from the side, all four seats refresh their money display.
    /// </summary>
    void MessageLogic_event_DeskPlayerChangeInfo(Player p, int type)
    {
        switch (type)
        {
            case (int)FrameType.LeavingDesk:
                if (Desk.DeskType == 1)
                {
                    if (p.PlayerIndex != 0)
                    {
                        UIManage.Self.GetFrm<UIFrmTips>().Hide();
                        UIManage.Self.GetFrm<AllSuccesTips>().VipShow(string.Format(ConstString.Constring.PlayerExit, currDeskData.nickName[p.PlayerIndex]), 110);                    

                        uiUserinfo.Self.HideUser((byte)p.PlayerIndex, false);
                    }
                }

                if (currDeskData.ret != null)
                {
                    UIFrmVIPRoomSF.Self.Show(currDeskData.ret, true);
                }
                break;
            case (int)FrameType.OnSideIn:
                if (p.PlayerIndex == 0)
                {
                    for (byte i = 0; i < 4; i++)
                    {
                        uiUserinfo.Self.ShowUserMoney(i);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// The begin prompt appears only if IsWaitShow is still true after 0.5 s, so clearing the flag
    /// in that window cancels it. The owner falls back to DeskPwd when Owner is 0 or less. For
    /// example, Owner 0, DeskPwd 123456 and local uid 123456 give flg true.
    /// </summary>
    IEnumerator ShowBeginTime()
    {
        uiVIPRoomOper.Self.IsWaitShow = true;
        yield return new WaitForSeconds(0.5f);

        if (uiVIPRoomOper.Self.IsWaitShow)
        {
            UIManage.Self.GetFrm<UIFrmTips>().Show(string.Format(ConstString.Constring.strCreateDeskTip, Desk.DeskPwd));

            int owner = Desk.Owner>0 ? Desk.Owner : Desk.DeskPwd;
            bool flg = owner == Desk.Players[0].Uid ? true : false;

            uiVIPRoomOper.Self.ShowBegin(flg, 10);
        }
    }

    /// <summary>
    /// Routes desk-level events to the panel for the desk type; room index 3 waits on a timer
    /// instead of showing buttons right away.
    /// </summary>
    void MessageLogic_event_Desk(int type, string desc)
    {
        switch (type)
        {
            case (int)DeskHandle.ShowInVideBegin:
                // With G_SuanFenOverState 8 the 4_1 message goes out before the panels change.
                if (MessageLogic.G_SuanFenOverState == 8)
                { 
                    GameMsg.Self.SendMsg_4_1(true);
                }
              
                if (Desk.DeskType == 0)
                {
                    uiMainOper.Self.Hide();
                }
                else
                {
                    StartCoroutine(ShowBeginTime());
                }
                break;
            case (int)DeskHandle.ShowInCription:

                // A type-1 desk offers ReBegin; any other type sends 4_1 with no prompt.
                if (Desk.DeskType == 1)
                {
                    uiMainOper.Self.ShowGameOper((int)Oper_BTN.ReBegin);
                    uiVIPRoomOper.Self.Hide();
                }
                else
                {
                    GameMsg.Self.SendMsg_4_1(true);
                }
                UIManage.Self.GetFrm<UIFrmTips>().Hide();
                break;
            case (int)DeskHandle.GameStart:
                // Outside room 3, forces rec4_100Cmd to 2 so the button logic runs instead of
                // 4_100.
                if (Room.currRoomInfo.roomIndex != 3)
                {
                    currDeskData.rec4_100Cmd = 2;
                    G_suanfenOper();
                }
                else
                {
                    if (Self.currDeskData.rec_state != (int)D_ResultStart.PlayReadyJLSPlayer || Self.currDeskData.rec_state == (int)D_ResultStart.GameStart)
                    {
                        if (Self != null)
                        {
                            StartCoroutine(dengdai());
                        }
                    }
                }
                break;
            case (int)DeskHandle.JustBegin:
                // During scoring only the flag is set; ClearOverGameOper later shows buttons
                // rather than sending 4_100.
                if (currDeskData.CurrGameState != (int)GameState.Suanfen)
                {
                    if (Room.currRoomInfo.roomIndex != 3)
                    {
                        if (Desk.DeskType == 1)
                        {
                            uiMainOper.Self.ShowGameOper((int)Oper_BTN.Join);
                        }
                    }
                    else
                    {
                        if (Self.currDeskData.rec_state != (int)D_ResultStart.PlayReadyJLSPlayer || Self.currDeskData.rec_state == (int)D_ResultStart.GameStart)
                        {
                            if (Self != null)
                            {
                                StartCoroutine(dengdai());
                            }
                        }
                    }
                }
                else
                {
                    currDeskData.rec4_100Cmd = 2;
                }
                break;
            case (int)DeskHandle.HideOper:
                if (uiMainOper.Self != null)
                {
                    uiMainOper.Self.Hide();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// After 6 s, offers the Cripten button only if no match state has been set by then.
    /// </summary>
    IEnumerator dengdai()
    {
        yield return new WaitForSeconds(6f);
        if (!Desk.macthstat)
        {
            uiMainOper.Self.ShowGameOper((int)Oper_BTN.Cripten);
        }
    }

    public bool CanChupai
    {
        get
        {
            return playerHandsPai.CanChupai;
        }
    }

    /// <summary>
    /// A non-ting operation highlights its tiles. A ting operation locks the hand to the tiles
    /// allowed to discard and turns on the hover preview of waits.
    /// </summary>
    public void ActiveOperPai(PlayerOper oper)
    {
        if (oper.Oper != PaiOper.OPER_TING)
        {
            playerHandsPai.ActiveOperPai(oper.Pai, oper.Oper);
        }
        else
        {
            playerHandsPai.LockOperPai(oper);
            chaTingClick = true;
        }
    }

    public void G_Open3DAni(bool val) { ctrCamera.Open_Acc_Camera(val); }

    public Majiang GetHupaiLookAt(byte playerindex)
    {
        return playerHandsPai.GetHupaiLookAt(playerindex);
    }

    /// <summary>
    /// Countdown timeout: acts as a click on a random hand tile, so it discards only when CanChupai
    /// is true.
    /// </summary>
    public void DaojishiOver()
    {
        this.playerHandsPai_eventsHandsPai(playerHandsPai.GetMyHandRandomPai(), 0);
        PaiArr.ReColor();
    }

    /// <summary>
    /// Resets every tile component and MJHelper. currDeskData is reset only when caifu is true, so
    /// G_Begin, which passes false, keeps desk values. User info is reset only on a type-0 desk
    /// when the local player has no desk id.
    /// </summary>
    public void G_Init(bool caifu)
    {
        playerDeskPai.Init();
        playerHandsPai.Init();
        playerDachupai.Init();
        playerCpgPai.Init();
        playerBuhuaPai.Init();
        mjHelper.Init();
        if (caifu)
        {
            currDeskData.Init();
        }
        deskSeat.Init();
        chaTingClick = false;
        uiGameOper.Self.Hide();
        uiLaizi.Self.Init();
        if (Desk.DeskType ==0 && Desk.Players[0].Deskid <= 0)
        {
            uiUserinfo.Self.Init();
        }
    }

    public void G_PlayerReady(byte playerindex,byte state)
    {
        Desk.Players[playerindex].State = state;
    }

    /// <summary>
    /// Starts a hand. CurrGameState becomes Game before tiles go to MJHelper and the hand, and the
    /// deal animation then lays them out. The dice are copied into currDeskData.saizi after
    /// StartCoroutine. That is safe because playFapaiAni waits 1 s before it reads saizi[0] and
    /// saizi[1]. saizi must hold at least 4 values, since saizi[2] and saizi[3] drive the laizi
    /// roll.
    /// </summary>
    public void G_Begin(byte zhuangIdx, byte[] saizi, List<byte> paiArr)
    {
        if (currDeskData.CurrGameState != (int)GameState.Begin)
        {
            G_Init(false);
        }

        MessageLogic.isJixu = false;
        MessageLogic.IsPlayerLeaving = false;

        GameMsg.Self.SendMsg_4_90();

        uiUserinfo.Self.Init();

        UIFrmGameChat.Self.NoChat(0, null);
        MessageLogic.OnGameStart();
        MessageLogic.IsInGameing = true;
        uiVIPRoomOper.Self.Hide();
        uiMainOper.Self.GameBegin();
        UIManage.Self.GetFrm<UIFrmTips>().Hide();


        if (Room.currRoomInfo.roomIndex != 3)
        {
            UIFrmGameMatch.Self.DayTask_Show();
        }

        // A reconnecting player skips the camera return.
        if (!Desk.Players[0].IsReConnect)
        {
            ctrCamera.LaiziEnd(0.5f);
        }

        MessageLogic.roomLaba = false;
        currDeskData.CurrGameState = (int)GameState.Game;
  
        mjHelper.AddPai(paiArr);
        playerDeskPai.SetSaiziArr(zhuangIdx, saizi);
        playerHandsPai.SetPlayerHandsPai(0, paiArr);
        StartCoroutine(playFapaiAni(zhuangIdx, saizi));
        shangmcsd = 0;
        for (int i = 0; i < 4; i++)
        {
            currDeskData.saizi[i] = saizi[i];
        }

        DayTaskWWW.Self.Begin();
    }

    /// <summary>
    /// Stores the laizi and gang lists in MJHelper, PaiArr and the desk data before the flip
    /// animation. The animation sorts the hand with these lists and ends by sending 4_11.
    /// </summary>
    public void G_Fanlaizi(byte  pizi,List<byte> laiziArr, List<byte> gangArr, List<byte> xiajingArr, byte[] zhengjing1, byte[] fujing1,
       byte[] bawang1, byte[] chongguan1, int[] jibenfen1, int[] zongfen)
    {
        mjHelper.SetLaizi(laiziArr, gangArr);
        PaiArr.SetLaizi(laiziArr, gangArr);
        currDeskData.LaiziArr = laiziArr;
        currDeskData.GangArr = gangArr;
        currDeskData.LaiziPi = pizi;
        uiLaizi.Self.SetLaizi(laiziArr);
        UIsuanjingfen.Self.SetXiajing(xiajingArr);
        StartCoroutine(playFanlaiziAni(pizi, zhengjing1, fujing1, bawang1, chongguan1, jibenfen1, zongfen));
    }

    public void G_SetCaifu(int caifu,int zhuozidijin)
    {
        currDeskData.CaifuPower = caifu;
        // The desk stake is the base times the multiplier; for example, 50 × 3 gives 150, and
        // showPay uses this value for the last room.
        currDeskData.DeskDijin = zhuozidijin * caifu;
        uiBtnFunction.Self.ShowDijin();
    }

    /// <summary>
    /// A draw notice. pai 0 means no tile is shown moving. For seat 0 it enables the hand and
    /// checks a self-drawn win on hand slot 13, the 14th tile the deal gives the dealer, with an 8
    /// s countdown. A real tile plays the draw animation.
    /// </summary>
    public void G_Qipai(byte playerIndex, PaiOper oper, byte pai, int leftnum)
    {
        currDeskData.DeskLeftPai = leftnum;
        currDeskData.CurrPaiVal = 0;
        currDeskData.CurrPlayerIndex = playerIndex;
        deskSeat.ShowLeft(currDeskData.DeskLeftPai);
        deskSeat.ShowOper(playerIndex);

        if (playerIndex == 0 && pai != 0)
        {
            // Only the local player's real draws enter MJHelper's tile list.
            currDeskData.FlgNeedGuoZhuang = false;
            mjHelper.AddPai(oper, pai);
        }

        if (pai == 0)
        {
            playerDeskPai.Hide();
            playerHandsPai.OpenEvents(true);
            if (playerIndex == 0)
            {
                mjHelper.CheckZhuangZimo(playerHandsPai.GetPlayerPai(0)[13], currDeskData.DeskLeftPai);
                uiGameOper.Self.CheckOper(false, pai);
                uiDaojishi.Self.ShowOper(2, 8);
            }
        }
        else
        {
            StartCoroutine(playQipaiAni(playerIndex, oper, pai));
        }
    }

    /// <summary>
    /// Applies any seat's operation. MJHelper is updated first, so every later check sees the new
    /// state. Effect, sound and seat marker follow, then the animation picked by the type of
    /// operation.
    /// </summary>
    public void G_Oper(byte playerIndex, PaiOper oper, byte pai, byte hold)
    {
        uiDaojishi.Self.Hide();
        mjHelper.Oper(playerIndex, oper, pai,hold);
        EffectHelper.Self.ShowOperEffect(playerIndex, oper);
        SoundHelper.Self.PlayOper(playerIndex, oper, pai);
        deskSeat.ShowOper(playerIndex);

        if (playerIndex == 0)
        {
            // Only the local player's operations shake the camera.
            ctrCamera.Shake(oper);
        }

        switch (oper)
        {
            case PaiOper.OPER_CHUPAI:
                // The local player's discard was already animated in the click handler.
                if (playerIndex != 0)
                {
                    StartCoroutine(playDapaiAni(playerIndex, pai));
                }
                break;
            case PaiOper.OPER_CHI_L:
            case PaiOper.OPER_CHI_M:
            case PaiOper.OPER_CHI_R:
            case PaiOper.OPER_PENG:
            case PaiOper.OPER_MGANG:
            case PaiOper.OPER_BGANG:
            case PaiOper.OPER_AGANG:
                // All three gang types add to the gang count, which the desk data keeps for the
                // hand.
                if (oper == PaiOper.OPER_MGANG || oper == PaiOper.OPER_BGANG || oper == PaiOper.OPER_AGANG)
                {
                    currDeskData.currGangNum++;
                }
                StartCoroutine(playOperAni(playerIndex, oper, pai));
                // An added gang records its tile as the current one, so other seats can check for
                // robbing it in playOperAni.
                if (oper == PaiOper.OPER_BGANG)
                {
                    currDeskData.CurrPaiVal = pai;
                }
                break;
            case PaiOper.OPER_PIZI:
            case PaiOper.OPER_LAIZIG:
            case PaiOper.OPER_BUHUA:
                StartCoroutine(playLzgangAni(playerIndex, oper, pai));
                break;
            case PaiOper.OPER_JIABEI:
                //玩家加倍
                break;
            case PaiOper.OPER_HU:
                {
                    // Once seat 0 is marked as having won, playDapaiAni passes automatically on
                    // every later discard.
                    currDeskData.HaveHupai[playerIndex] = true;

                    playerHandsPai.winIndex = playerIndex;
                    playerHandsPai.huPai = pai;
                    playerHandsPai.PlayerHuAni(playerIndex, pai);
                    playerHandsPai.winIndex = playerIndex;
                    playerDachupai.Hide(true);
                    uiGameOper.Self.ShowTingBtn(false);
                }
                break;
            case PaiOper.OPER_ZHAHU:
                PaiArr.ReColor();
                break;
            default:
                break;
        }
    }

    public void jinfen()
    {
        StartCoroutine(JF());
    }

    /// <summary>
    /// Shows the lower-jing panel for 3 s, then hides it and starts the score animation.
    /// </summary>
    public IEnumerator JF()
    {
        UIsuanjingfen.Self.ShowXiajing();
        yield return new WaitForSeconds(3f);
        UIsuanjingfen.Self.Hide();
        StartCoroutine(UIsuanjingfen.Self.playDefenAni());
    }
   
    /// <summary>
    /// Enters scoring. With a winner, the hand, flower and meld tiles of WinnerIndex[0] are copied
    /// into sf, so WinnerIndex must not be empty unless isHuangzhuang is set. A drawn game takes
    /// huanzhaung, which also resets the state at its end. On desks without a password, every
    /// active daily task is cleared locally and reported with operation 2.
    /// </summary>
    public void G_Suanfen(SuanfenRet sf)
    {
        uiGameOper.Self.Hide();
        MessageLogic.OnGameSuanFen();
        currDeskData.CurrGameState = (int)GameState.Suanfen;
        uiMainOper.Self.Hide();

        if (!Desk.IsdeskPwd && Room.currRoomInfo.roomIndex != 3)
        {
            DayTaskWWW.Self.TestTask(sf, Room.currRoomInfo.roomIndex);
        }

        MessageLogic.SendMsg_2_89();
        MessageLogic.SendMsg_2_81(1);
        GameMsg.Self.SendMsg_4_90();
        if (!sf.isHuangzhuang)
        {
            sf.hands = playerHandsPai.GetPlayerPai(sf.WinnerIndex[0]);
            sf.buhua = playerBuhuaPai.GetPlayerPai(sf.WinnerIndex[0]);
            sf.cpg = playerCpgPai.GetPlayerPai(sf.WinnerIndex[0]);
            StartCoroutine(playSuanfenAni(sf));
        }
        else
        {
            StartCoroutine(huanzhaung(sf));
        }

        if (!Desk.IsdeskPwd)
        {
            for (int i = 0; i < DayTaskWWW.CurDayTaskNew.Count; i++)
            {
                if (DayTaskWWW.CurDayTaskNew[i].state)
                {
                    StartCoroutine(DayTaskOperNew(2,DayTaskWWW.CurDayTaskNew[i].id,-1));
                    DayTaskWWW.CurDayTaskNew[i].state = false;
                    DayTaskWWW.CurDayTaskNew[i].progress = 0;
                }
            }
        }
        uiBtnFunction.Self.Init();
    }

    /// <summary>
    /// Posts a daily-task change as a form: uid, sp, pwdMd5, version 11, server time and a
    /// signature over those five values joined in that order, then the operation code and task id.
    /// Changing the order or any field changes skey. The reply is parsed only when there is no
    /// error and the body is not empty.
    /// </summary>
    IEnumerator DayTaskOperNew(int dayTak, string task_id, int roomindex)
    {
        //1取任务 2，修改任务
        Player p = Desk.Players[0];
        WWWForm form = new WWWForm();

        int currtime = MessageLogic.Time_Server;
        int versionState = -1;
        versionState = 11;

        string skey = MessageDate.JalrevexPwdMd5(p.Uid.ToString() + p.sp + p.pwdMd5 + versionState + currtime);

        form.AddField("arr1", p.Uid);

        form.AddField("arr2", p.sp);
        form.AddField("arr3", p.pwdMd5);
        form.AddField("arr4", versionState);
        form.AddField("arr5", currtime);
        form.AddField("arr6", skey);
        form.AddField("arr7", dayTak);
        form.AddField("arr8", task_id);

        WWW www = new WWW(GameConfig.URL_DaytaskNew, form);
        yield return www;

        DayTaskListNew ret = new DayTaskListNew();

        if (www.error == null && www.text != string.Empty)
        {
            string json = www.text.Trim();

            ret = JsonMapper.ToObject<DayTaskListNew>(json);

            if (ret.status == "0")
            {
            }           
        }
    }

    /// <summary>
    /// 断线重连
    /// </summary>
    public void G_ReConnect(byte[] hands, List<byte> mypai, byte leftNum,
        byte zhuangidx, byte[] saizi, byte pizi,
        List<byte> laiziArr, List<byte> gangArr,
        int caifu, List<byte[]> dachuArr, byte waitfor,int dijin,byte lastpai)
    {
        SoundHelper.Self.Init(GameConfig.GameSetConfig);
        SoundHelper.Self.PlayBackSound();

        int leths = dachuArr.Count;
        int gangNum = 0;
        currDeskData.LaiziArr = laiziArr;
        currDeskData.GangArr = gangArr;
        PaiArr.SetLaizi(laiziArr, gangArr);
        playerHandsPai.SetLaiziFlg(0);
        GameMsg.Self.SendMsg_4_90();
        MessageLogic.OnGameStart();
        uiMainOper.Self.Hide();
        uiUserinfo.Self.Reconnect();
        currDeskData.CaifuPower = caifu;
        currDeskData.DeskDijin = dijin * caifu;
        byte[] seatIdx = new byte[4];

        for (byte i = 0; i < 4; i++)
        {
            seatIdx[i] = Desk.GetPlayerIndexBySiteId(i);
            // Each seat's multiplier and mute flag come from the Player objects, not from the
            // records.
            currDeskData.JiaBeiVal[i] = Desk.Players[i].JiabeiNum;
            currDeskData.JinYan[i] = Desk.Players[i].JinYan;
        }

        if (Desk.Players[0].JinYan == 1)
        {
            UIFrmGameChat.Self.NoChat(1, null);
        }

        uiBtnFunction.Self.ReShow();

        G_CameraAni();
        UIManage.Self.GetFrm<UIFrmTips>().Hide();

        deskSeat.ShowZhuang(zhuangidx);

        List<byte>[] dachuArr1 = new List<byte>[4];
        List<byte>[] cpgArr = new List<byte>[4];
        List<byte>[] cpgArr2 = new List<byte>[4];
        List<PaiOper>[] cpgArr3 = new List<PaiOper>[4];

        for (int i = 0; i < 4; i++)
        {
            dachuArr1[i] = new List<byte>();
            cpgArr[i] = new List<byte>();
            cpgArr2[i] = new List<byte>();
            cpgArr3[i] = new List<PaiOper>();
        }

        for (byte i = 0; i < 4; i++)
        {
            seatIdx[i] = Desk.GetPlayerIndexBySiteId(i);
        }

        for (int i = 0; i < leths; i++)
        {
            // Code 0 marks a record already consumed by an earlier meld, or one with no operation.
            if (dachuArr[i][0] > 0)
            {
                PaiOper oper = (PaiOper)dachuArr[i][0];
                //实际默认index
                byte palyerIndex = seatIdx[dachuArr[i][1]];
                byte index_2;
                //value
                byte huizhivalue = dachuArr[i][2];

                switch (oper)
                {
                    case PaiOper.OPER_CHUPAI:
                        dachuArr1[palyerIndex].Add(huizhivalue);
                        //只加牌
                        mjHelper.Re_Oper(palyerIndex, oper, huizhivalue,0);
                        break;
                    case PaiOper.OPER_CHI_L:
                    case PaiOper.OPER_CHI_M:
                    case PaiOper.OPER_CHI_R:
                    case PaiOper.OPER_PENG:
                        // Chi and peng consume the next two records, so both must exist.
                        index_2 = seatIdx[dachuArr[i + 1][1]];
                        byte min = huizhivalue;

                        // For values below 5 the neighbours wrap inside 1..4 and the stored tile
                        // depends on the chi side. For example, value 3 with CHI_R gives pai3 = 5
                        // − 4 = 1; with CHI_M it gives pai4 = 6 − 4 = 2.
                        if (huizhivalue < 5)
                        {
                            byte pai2 = (byte)(huizhivalue + 1);
                            byte pai3 = (byte)(huizhivalue + 2);
                            byte pai4 = (byte)(huizhivalue + 3);

                            if (pai2 > 4)
                            {
                                pai2 = (byte)(pai2 - 4);
                            }
                            if (pai3 > 4)
                            {
                                pai3 = (byte)(pai3 - 4);
                            }
                            if (pai4 > 4)
                            {
                                pai4 = (byte)(pai4 - 4);
                            }

                            if (oper == PaiOper.OPER_CHI_L)
                            {
                                min = huizhivalue;
                            }
                            if (oper == PaiOper.OPER_CHI_R)
                            {
                                min = pai3;
                            }
                            if (oper == PaiOper.OPER_CHI_M)
                            {
                                min = pai4;
                            }
                        }
                        else
                        {
                            // Otherwise the smallest of the three tiles is stored; for example,
                            // 23, 22 and 24 give 22.
                            if (dachuArr[i + 1][2] < min)
                            {
                                min = dachuArr[i + 1][2];
                            }
                            if (dachuArr[i + 2][2] < min)
                            {
                                min = dachuArr[i + 2][2];
                            }
                        }

                        cpgArr2[index_2].Add(min);
                        cpgArr3[index_2].Add(oper);
                        dachuArr[i + 1][0] = 0;
                        dachuArr[i + 2][0] = 0;
                        mjHelper.Re_Oper(index_2, oper, min,0);

                        index_2 = seatIdx[dachuArr[i + 1][1]];
                        break;
                    case PaiOper.OPER_MGANG:

                        // An exposed gang consumes three follow-up records; an added gang below
                        // uses only its own record.
                        index_2 = seatIdx[dachuArr[i + 1][1]];
   
                        cpgArr2[index_2].Add(huizhivalue);
                        cpgArr3[index_2].Add(oper);
                        dachuArr[i + 1][0] = 0;
                        dachuArr[i + 2][0] = 0;
                        dachuArr[i + 3][0] = 0;
                        gangNum++;
                        mjHelper.Re_Oper(index_2, oper, huizhivalue, 0);
                        break;
                    case PaiOper.OPER_BGANG:

                        cpgArr2[palyerIndex].Add(huizhivalue);
                        cpgArr3[palyerIndex].Add(oper);
                        gangNum++;
                        mjHelper.Re_Oper(palyerIndex, oper, huizhivalue,0);
                        break;
                    case PaiOper.OPER_AGANG:
                        cpgArr2[palyerIndex].Add(huizhivalue);
                        cpgArr3[palyerIndex].Add(oper);
                        dachuArr[i + 1][0] = 0;
                        dachuArr[i + 2][0] = 0;
                        dachuArr[i + 3][0] = 0;
                        gangNum++;
                        mjHelper.Re_Oper(palyerIndex, oper, huizhivalue, 0);
                        break;

                    case PaiOper.OPER_PIZI:
                    case PaiOper.OPER_LAIZIG:
                    case PaiOper.OPER_BUHUA:
                        cpgArr[palyerIndex].Add(huizhivalue);
                        gangNum++;
                        mjHelper.Re_Oper(palyerIndex, oper, huizhivalue,0);
                        break;
                    default:
                        break;
                }
            }
        }

        // 100 means no seat owns the current discard. When waitfor is above 1, the last record's
        // seat becomes the owner.
        byte tmp = 100;
        if (waitfor > 1)
        {
            tmp = seatIdx[dachuArr[dachuArr.Count - 1][1]];
        }
        // Both arrays start at zero and are passed to the hand's ReConncet. Arrays are references,
        // so any nonzero value in parr afterwards was written there and marks that seat as having
        // won.
        byte[] parr = new byte[4];
        byte[] parr2 = new byte[4];

        playerDeskPai.ReConncet(zhuangidx, saizi, leftNum, gangNum, pizi);
        playerHandsPai.ReConncet(hands, mypai, parr, parr2);
        playerCpgPai.ReConnect(cpgArr2, cpgArr3);
        playerDachupai.ReConncet(dachuArr1, tmp);

        // MJHelper gets only seat 0's melds, because it tracks the local player's tiles.
        mjHelper.ReConncet(laiziArr, gangArr, mypai, cpgArr2[0], cpgArr3[0]);
        uiLaizi.Self.SetLaizi(laiziArr);
        uiLaizi.Self.ShowLaizi(laiziArr, gangArr);

        for (byte m = 0; m < 4; m++)
        {
            if (parr[m] > 0)
            {
                currDeskData.HaveHupai[m] = true;
            }
        }
        
        // waitfor 1 means the local player acts after a draw, so self-drawn options and the 8 s
        // countdown are shown again. waitfor 2 passes on the pending discard at once.
        if (waitfor == 1)
        {
            currDeskData.DeskLeftPai = leftNum;

            mjHelper.CheckOperZimo(lastpai, leftNum);

            uiGameOper.Self.CheckOper(false, lastpai);
            uiDaojishi.Self.ShowOper(2, 8);
        }
        else if (waitfor == 2)
        {
            GameMsg.Self.SendMsg_4_21(PaiOper.OPER_GUO, 0);
        }
    }


    /// <summary>
    /// Win reveal timeline: 1 s, hands tip over, and the camera closes in when there is exactly one
    /// winner. After 3 s the camera returns and the hands settle. After 1.5 s the upper jing shows
    /// for 3 s. After 1 s the result panel and sound appear, about 9.5 s in all. Unlike the
    /// drawn-game path, it does not call G_SuanFenOver.
    /// </summary>
    IEnumerator playSuanfenAni(SuanfenRet sf)
    {
        uiLaizi.Self.Hide();

        yield return new WaitForSeconds(1f);
        playerHandsPai.PlayDaoPaiAnim(1);

        if (sf.WinnerIndex.Count == 1)
        {
            ctrCamera.LaiziBegin(playerHandsPai.GetLookAtPai().transform, 0.5f);
        }
        

        yield return new WaitForSeconds(3f);
        ctrCamera.LaiziEnd2(0.5f);
        uiUserinfo.Self.HideUser(0, false);
        playerHandsPai.PlayDaoPaiAnim(2);
        yield return new WaitForSeconds(1.5f);
        UIsuanjingfen.Self.SetShangjing(currDeskData.LaiziArr);
        UIsuanjingfen.Self.ShowShangjing();
        yield return new WaitForSeconds(3f);
        UIsuanjingfen.Self.Hide();
        StartCoroutine(UIsuanjingfen.Self.playDefenAni());
        yield return new WaitForSeconds(1f);

        uiSuanfen.Self.ShowSuanfen(sf, true);
        SoundHelper.Self.PlaySound("hupai");
    }

    public void G_SetLeftPai(List<byte>[] PlayerHandpai, List<byte>[] PlayeragangPai, List<byte> DeskPai, byte[] lastpai)
    {
        playerHandsPai.SetLeftPai(PlayerHandpai, lastpai);
        playerCpgPai.SetLeftPai(PlayeragangPai);
    }

    public void G_Huangzhuang(SuanfenRet sf)
    {
        StartCoroutine(huanzhaung(sf));
    }

    /// <summary>
    /// Drawn-game timeline: effect, 1 s, hands tip over, 2 s, upper jing after 1.2 s for 3 s, defen
    /// animation, 1 s, result panel. G_SuanFenOver runs 2 s later and sets the state back to 0.
    /// </summary>
    IEnumerator huanzhaung(SuanfenRet sf)
    {
        uiLaizi.Self.Init();
        EffectHelper.Self.ShowEffect(EffectNameIndex.Huang, gameObject.transform, 4);
        yield return new WaitForSeconds(1f);
        playerHandsPai.PlayDaoPaiAnim(3);
        yield return new WaitForSeconds(2f);

        G_SuanFenG_End();
        UIsuanjingfen.Self.SetShangjing(currDeskData.LaiziArr);
        yield return new WaitForSeconds(1.2f);
        UIsuanjingfen.Self.ShowShangjing();
        yield return new WaitForSeconds(3f);
        UIsuanjingfen.Self.Hide();
        StartCoroutine(UIsuanjingfen.Self.playDefenAni());
        yield return new WaitForSeconds(1f);
        uiUserinfo.Self.HideUser(0, false);
        uiSuanfen.Self.ShowSuanfen(sf, true);
        SoundHelper.Self.PlaySound("hupai");
        yield return new WaitForSeconds(2);
        G_SuanFenOver();
    }

    /// <summary>
    /// 翻癞子动画
    /// </summary>
    IEnumerator playFanlaiziAni(byte pizi, byte[] zhengjing1, byte[] fujing1,
       byte[] bawang1, byte[] chongguan1, int[] jibenfen1, int[] zongfen)
    {
        // Rolls the second dice pair (saizi[2] and saizi[3]) after a 2 s wait. The wall tile those
        // dice pick is hidden, and LaiziPi takes its position and rotation before it flips. The
        // camera focuses for 2 s, the hand re-sorts with the laizi flags and the laizi panel
        // appears. The jing scores then start jinfen, and 4_11 is sent 3 s later, when jinfen
        // hides the lower-jing panel.
        float aniDeltaTime = 0.7f;
        yield return new WaitForSeconds(2f);
        ctrSaizi.Play(currDeskData.saizi[2], currDeskData.saizi[3], 1.5f, true);
        SoundHelper.Self.PlaySound("saizi");
        yield return new WaitForSeconds(2.0f);
        Transform headpos = playerDeskPai.GetLaiziPos(currDeskData.saizi).transform;
        playerDeskPai.GetLaiziPos(currDeskData.saizi).Visible = false;
        playerDeskPai.LaiziPi.PaiVal = pizi;
        playerDeskPai.LaiziPi.transform.position = headpos.position;
        playerDeskPai.LaiziPi.transform.rotation = headpos.rotation;
        playerDeskPai.LaiziPi.Visible = true;
        playerDeskPai.LaiziPi.PlayAni(MjAni.mjTurnOverAni, true);

        yield return new WaitForSeconds(aniDeltaTime);

        playerDeskPai.UpdateLaiziPos(true);
        yield return new WaitForSeconds(0.1f);

        ctrCamera.LaiziBegin(playerDeskPai.LaiziPi.transform, 0.5f);

        yield return new WaitForSeconds(2f);
        ctrCamera.LaiziEnd(0.5f);

        yield return new WaitForSeconds(0.5f);
        playerHandsPai.SetLaiziFlg(0);
        playerHandsPai.SortHandsPai(0, true);
        uiLaizi.Self.ShowLaizi(currDeskData.LaiziArr, currDeskData.GangArr);

        yield return new WaitForSeconds(0.5f);

        UIsuanjingfen.Self.GetData(zhengjing1, fujing1, bawang1,
        chongguan1, jibenfen1, zongfen);
        Self.jinfen();
        yield return new WaitForSeconds(3f);
        GameMsg.Self.SendMsg_4_11();
    }


    /// <summary>
    /// 发牌动画
    /// </summary>
    IEnumerator playFapaiAni(byte zhuangIdx, byte[] saizi)
    {
        // Shows all seat info, then marks the dealer and rolls the first dice pair.
        float aniDeltaTime = 0.1f;
        for (byte i = 0; i < 4; i++)
        {
            uiUserinfo.Self.ShowUserInfo(i);
        }

        yield return new WaitForSeconds(1f);
        deskSeat.ShowZhuang(zhuangIdx);

        UIManage.Self.GetFrm<UIFrmBegin>().Hide();

        SoundHelper.Self.PlaySound("begin");

        yield return new WaitForSeconds(0.5f);
        playerDeskPai.Show();
        ctrSaizi.Play(currDeskData.saizi[0], currDeskData.saizi[1], 1.5f, true);
        SoundHelper.Self.PlaySound("saizi");

        yield return new WaitForSeconds(1.5f);

        // Three rounds of four tiles per seat, starting with the dealer and rotating; for example,
        // dealer 2 deals to 2, 3, 0, 1. Round j fills slots j*4+1 to j*4+4, so 12 deals bring
        // zhuangIdx back to the dealer.
        for (int j = 0; j < 3; j++)
        {
            for (int i = 0; i < 4; i++)
            {
                playerDeskPai.Fapai(4, true);
                playerHandsPai.Fapai(zhuangIdx, j * 4 + 1, 4);
                zhuangIdx = (byte)((zhuangIdx + 1) % 4);
                yield return new WaitForSeconds(aniDeltaTime);
            }
        }

        playerDeskPai.Fapai(0);
        playerDeskPai.Fapai(3);
        // The dealer then gets slots 13 and 0. The next three seats get slot 13 in turn, so the
        // dealer holds 14 tiles and the others 13.
        playerHandsPai.Fapai(zhuangIdx, 13, 1);
        playerHandsPai.Fapai(zhuangIdx, 0, 1);
        zhuangIdx = (byte)((zhuangIdx + 1) % 4);
        yield return new WaitForSeconds(aniDeltaTime);

        for (int i = 0; i < 3; i++)
        {
            playerDeskPai.Fapai(1, true);
            playerHandsPai.Fapai(zhuangIdx, 13, 1);
            zhuangIdx = (byte)((zhuangIdx + 1) % 4);
            yield return new WaitForSeconds(aniDeltaTime);
        }
        // 4_10 goes out once the last tile is dealt; the local hand sorts 1 s later.
        GameMsg.Self.SendMsg_4_10();

        yield return new WaitForSeconds(1);
        playerHandsPai.SortHandsPai(0, false);
    }

    /// <summary>
    /// 翘牌动画
    /// </summary> 
    IEnumerator playQipaiAni(byte palyeridx, PaiOper oper, byte pai)
    {
        // The previous discard marker is cleared, and `yield return 1` waits one frame before the
        // draw is shown.
        playerDachupai.ClearDachu();
        yield return 1;
        if (oper == 0)
        {
            // Operation 0 is a plain draw from the wall. A haidilao draw also disables the local
            // hand, and gang, pizi, laizi-gang and flower replacements draw with false and move
            // the laizi marker.
            playerDeskPai.Fapai(1, true);
            playerHandsPai.Qipai(palyeridx, oper, pai);
        }
        else if (oper == PaiOper.OPER_HAIDILAO)
        {
            playerDeskPai.Fapai(1, true);
            playerHandsPai.Qipai(palyeridx, oper, pai);
            if (palyeridx == 0)
            {
                playerHandsPai.OpenEvents(false);
            }
        }
        else if (oper == PaiOper.OPER_MGANG || oper == PaiOper.OPER_BGANG || oper == PaiOper.OPER_AGANG ||
            oper == PaiOper.OPER_PIZI || oper == PaiOper.OPER_LAIZIG || oper == PaiOper.OPER_BUHUA)
        {
            playerDeskPai.Fapai(1, false);
            playerDeskPai.UpdateLaiziPos(true);
            playerHandsPai.Qipai(palyeridx, oper, pai);
            if (palyeridx == 0)
            {
                playerHandsPai.OpenEvents(false);
                yield return new WaitForSeconds(0.3f);
            }
        }

        //处理摸牌
        if (palyeridx == 0)
        {

            // A local haidilao draw shows only the haidilao check; the hand is not re-enabled
            // here. Any other local draw checks a self-drawn win with an 8 s countdown, then
            // enables the hand 0.2 s later.
            if (oper == PaiOper.OPER_HAIDILAO)
            {
                mjHelper.CheckHaidinao(pai);
                uiGameOper.Self.CheckOper(true, pai);
            }
            else
            {
                const int zimo_skill = 8;
                mjHelper.CheckOperZimo(pai, currDeskData.DeskLeftPai);
                uiGameOper.Self.CheckOper(false, pai);
                uiDaojishi.Self.ShowOper(2, zimo_skill);
                yield return new WaitForSeconds(0.2f);
                playerHandsPai.OpenEvents(true);
            }
           
        }
    }

    /// <summary>
    /// 吃碰杠牌动画
    /// </summary>
    IEnumerator playOperAni(byte playIndex, PaiOper oper, byte pai)
    {
        //隐藏
        playerHandsPai.HideOperPai(playIndex, oper, pai);
        //显示碰 杠牌
        playerCpgPai.ShowOper(playIndex, oper, pai, true);
        //排序
        playerHandsPai.SortHandsPai(playIndex, false);
        // An added gang does not take a tile from the discards, so the discard pile stays visible.
        if (oper != PaiOper.OPER_BGANG)
        {
            playerDachupai.Hide();
        }
        //delay
        yield return 1;
        //处理选项
        if (playIndex == 0 && playerHandsPai.CanChupai)
        {
            const int gang_skill = 8;
            mjHelper.CheckOperNoHu(currDeskData.DeskLeftPai);
            uiGameOper.Self.CheckOper(false, pai);
            uiDaojishi.Self.ShowOper(2, gang_skill);
        }
        else if (playIndex != 0 && oper == PaiOper.OPER_BGANG)
        {
            mjHelper.CheckOperQG(PaiArr.CurrDachuPai);
            uiGameOper.Self.CheckOper(true, pai);
        }
    }

    /// <summary>
    /// 打牌动画
    /// </summary>
    IEnumerator playDapaiAni(byte playIndex, byte val)
    {
        // The current tile is set first, because CheckOper reads PaiArr.CurrDachuPai after the
        // short wait.
        currDeskData.CurrPaiVal = val;
        //打牌
        playerHandsPai.Chupai(playIndex, val);
        //打出的牌
        playerDachupai.Chupai(playIndex, val);
        yield return new WaitForSeconds(0.1f);
        //排序 处理别人打牌的时候的动画
        playerHandsPai.SortHandsPai(playIndex, playIndex == 0 ? false : true);
        //处理吃碰杠
        if (playIndex != 0)
        {
            if (!currDeskData.HaveHupai[0])
            {
                mjHelper.CheckOper(PaiArr.CurrDachuPai, currDeskData.DeskLeftPai);
                uiGameOper.Self.CheckOper(true, val);
            }
            else
            {
                GameMsg.Self.SendMsg_4_21(PaiOper.OPER_GUO, val);
            }
        }
    }

    /// <summary>
    /// 处理癞子杠补花动画
    /// </summary> 
    IEnumerator playLzgangAni(byte playIndex, PaiOper oper, byte pai)
    {
        // Moves a laizi-gang, pizi or flower tile from the hand to the flower area and re-sorts
        // the hand.
        playerHandsPai.HideOperPai(playIndex, oper, pai);
        playerBuhuaPai.ShowOper(playIndex, oper, pai);
        playerHandsPai.SortHandsPai(playIndex, false);
        yield return 1;
    }

    public int GetDeskNoShow(byte val)
    {
        return mjHelper.GetDeskNoShow(val);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
