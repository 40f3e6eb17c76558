/*
 * Connects the network layer to the game. It subscribes to MessageLogic and handles messages whose
 * main command is 4, dispatching on the sub-command. Each payload is read field by field in the
 * exact order the server writes it, seat ids are converted to local player indices with
 * Desk.GetPlayerIndexBySiteId, and the results go to GameRun and UI singletons. The SendMsg
 * methods build the matching outgoing messages through MessageManage, most of them carrying the
 * local seat id first. Room auto-closing is split between two methods: DealMsg_4_100 records the
 * close type and resets passTime, and FixedUpdate runs the 20-second wait for close type 1 before
 * showing the end panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameMsg : MonoBehaviour
{
    static GameMsg self = null;
    public  static GameMsg Self
    {
        get { return self; }
    }

    
    int yima;
    int erma;
    public int jilu;
    public bool isbuhuamei;
    float passTime;
    /// <summary>
    /// Seconds FixedUpdate waits after a type 1 close before showing the end panel; passTime counts
    /// toward it.
    /// </summary>
    float expAniTime = 20.0f;
    public bool showJiabei = true;

    void Awake()
    {
        // Only the first GameMsg subscribes; the handler is removed again when it is destroyed.
        if (self == null)
        {
            self = this;
            MessageLogic.event_MessageArrivaled += DealGameMsg;
        }
    }

    void OnDestroy()
    {
        if (self == this)
        {
            // Only the instance registered as Self unsubscribes, matching the single subscription
            // made in Awake.
            MessageLogic.event_MessageArrivaled -= DealGameMsg;
            self = null;
        }
    }

    void DealGameMsg(MessageDate msg)
    {
        // Messages with any other main command, and sub-commands without a case, are ignored; 13
        // and 14 are matched but read nothing.
        if (msg.MessageCmd == 4)
        {
            switch (msg.MessageSCmd)
            {
                case 1:
                    DealMsg_4_1(msg);
                    break;
                case 9:
                    DealMsg_4_9(msg);
                    break;
                case 10:
                    // 发牌和庄牌数据
                    DealMsg_4_10(msg);
                    break;
                case 11:
                    //开始行牌数据提示
                    DealMsg_4_11(msg);
                    break;
                case 12:
                    // 财富
                    DealMsg_4_12(msg);
                    break;
                case 13:
                    //恢复房间蓄力模式?
                    break;
                case 14:
                    //玩家蓄力结束通知?
                    break;
                case 20:
                    // 玩家弃牌提示
                    DealMsg_4_20(msg);
                    break;
                case 21:
                    //玩家进行打牌操作(行牌:吃碰)通知
                    DealMsg_4_21(msg);
                    break;
                case 22:
                    //胡牌询问 玩家通知消息
                    DealMsg_4_22(msg);
                    break;
                case 49:
                    //玩家剩余牌组 消息定义
                    DealMsg_4_49(msg);
                    break;
                case 50:
                    //结算算分
                    DealMsg_4_50(msg);
                    break;
                case 60:
                    //重连数据
                    DealMsg_4_60(msg);
                    break;
                case 90:
                    //房间比赛数据更新
                    DealMsg_4_90(msg);
                    break;
                case 100:
                    //房自动收局
                    DealMsg_4_100(msg);
                    break;
            }
        }

    }

    /// <summary>
    /// 玩家准备 发送
    /// </summary>
    /// <param name="isReady"></param>
    public void SendMsg_4_1(bool isReady)
    {
        MessageDate date = new MessageDate();
        MessageManage.InitMessageHead(date, 4, 1);

        // Readiness travels as a byte: 20 for ready, 10 for not ready, so SendMsg_4_1(false) sends
        // 10.
        byte isSendReady = 10;
        if(isReady)
        {
            isSendReady = 20;
        }

        date.WriteDate((byte)isSendReady);

        MessageManage.SendMessage(date);
    }

    /// <summary>
    /// 发牌确认
    /// </summary>
    public void SendMsg_4_10()
    {
        MessageDate date = new MessageDate();
        MessageManage.InitMessageHead(date, 4, 10);

        // The payload is only the local player's seat id as returned by Desk.GetMySiteID.
        byte sendByte = Desk.GetMySiteID();

        date.WriteDate((byte)sendByte);

        MessageManage.SendMessage(date);
    }


    /// <summary>
    /// 8秒超时准备消息
    /// </summary>
    public void SendMsg_4_11()
    {
        MessageDate date = new MessageDate();
        MessageManage.InitMessageHead(date, 4, 11);

        byte sendByte = Desk.GetMySiteID();

        date.WriteDate((byte)sendByte);

        MessageManage.SendMessage(date);
    }



    /// <summary>
    /// 玩家 操作进行吃碰补等发送
    /// </summary>
    public void SendMsg_4_21( PaiOper oper,byte pai,byte type = 0)
    {
        MessageDate date = new MessageDate();
        MessageManage.InitMessageHead(date, 4, 21);

        byte sendByte = Desk.GetMySiteID();

        // Four bytes in order: seat id, operation, tile, type. Casting oper to byte keeps only its
        // low eight bits.
        date.WriteDate((byte)sendByte);
        date.WriteDate((byte)oper);
        date.WriteDate((byte)pai);
        date.WriteDate((byte)type);

        MessageManage.SendMessage(date);
    }

    /// <summary>
    /// 玩家 可胡牌 询问回复
    /// </summary>
    public void SendMsg_4_22()
    {
        MessageDate date = new MessageDate();
        MessageManage.InitMessageHead(date, 4, 22);

        byte sendByte = Desk.GetMySiteID();

        date.WriteDate((byte)sendByte);
        date.WriteDate((byte)0);

        MessageManage.SendMessage(date);
    }


    /// <summary>
    /// 自动出牌
    /// </summary>
    public void SendMsg_4_90()
    {
        MessageDate date = new MessageDate();
        MessageManage.InitMessageHead(date, 4, 90);

        byte sendByte = Desk.GetMySiteID();
        date.WriteDate((byte)sendByte);
        // Seat id followed by a fixed flag of 1.
        date.WriteDate((byte)1);
        MessageManage.SendMessage(date);
    }

    /// <summary>
    /// 结算领取 时发
    /// </summary>
    public void SendMsg_4_100()
    {
        MessageDate date = new MessageDate();
        MessageManage.InitMessageHead(date, 4, 100);

        date.WriteDate((byte)1);    //操作类型 普通一局结算

        MessageManage.SendMessage(date);
    }

    /// <summary>
    /// 玩家准备 推送
    /// </summary>
    /// <param name="msg"></param>
    void DealMsg_4_1(MessageDate msg)
    {
        byte siteId = msg.ReadByte();
        byte isReady = msg.ReadByte();

        // The server's seat id is converted to a local player index before reaching GameRun, as in
        // the other handlers.
        byte playerIdx = Desk.GetPlayerIndexBySiteId(siteId);

        GameRun.Self.G_PlayerReady(playerIdx, isReady);

    }

    /// <summary>
    /// 开局数据 下发
    /// </summary>
    /// <param name="msg"></param>
    void DealMsg_4_9(MessageDate msg)
    {
        DeskData tempData = new DeskData();
        byte siteNum = msg.ReadByte();
        tempData.dapaidaojishi = msg.ReadByte();
        tempData.chipenggangdaojishi = msg.ReadByte();
        tempData.fenxiangdaojishi = msg.ReadByte();
    }

    /// <summary>
    /// 发牌 和庄家数据
    /// </summary>
    /// <param name="msg"></param>
    void DealMsg_4_10(MessageDate msg)
    {
        byte curSiteId = msg.ReadByte();
        byte zhuangSiteId = msg.ReadByte();
        // This payload carries exactly four hand tiles, then the wall count, then a count-prefixed
        // list of shown tiles; only the banker index, the four tiles and the shown list reach
        // G_Begin.
        byte[] handlePais = new byte[4];
        handlePais[0] = msg.ReadByte();
        handlePais[1] = msg.ReadByte();
        handlePais[2] = msg.ReadByte();
        handlePais[3] = msg.ReadByte();
        byte remainNum = msg.ReadByte();
        byte lightNum = msg.ReadByte();
        List<byte> lightList = new List<byte>();
        for (byte i = 0; i < lightNum; i++)
        {
            lightList.Add(msg.ReadByte());
        }


        // 处理
        byte curPlayerIdx = Desk.GetPlayerIndexBySiteId(curSiteId);
        byte zhuangPlayerIdx = Desk.GetPlayerIndexBySiteId(zhuangSiteId);

        // 发牌界面处理
        GameRun.Self.G_Begin( zhuangPlayerIdx,handlePais,lightList);
    }

    /// <summary>
    /// 开始行牌
    /// </summary>
    /// <param name="msg"></param>
    void DealMsg_4_11(MessageDate msg)
    {
        
        byte curOutSiteId = msg.ReadByte();
        byte zhuangSiteId = msg.ReadByte();
        
        byte showLightNum = msg.ReadByte();                         // 亮牌数量
        List<byte> lightPais = new List<byte>();                    //亮牌
        for (int i = 0; i < showLightNum; i++)
        {
            lightPais.Add(msg.ReadByte());
        }

        byte tipNum = msg.ReadByte();                               // 提示数据数量
        List<byte> tipPais = new List<byte>();                      // 提示数据
        for (int i = 0; i < tipNum; i++)
        {
            tipPais.Add(msg.ReadByte());
        }

        // 各玩家数据
        byte isPlaying = msg.ReadByte();                            // 在线标识
        byte playerNum = msg.ReadByte();                            // 游戏玩家数量
        byte[] siteIds = new byte[playerNum];
        byte[] handlePaisNum = new byte[playerNum];                  // 手中剩余牌数
        byte[] chupaiNum = new byte[playerNum];                      // 出牌数量
        byte[] chiPengGangNum = new byte[playerNum];                 // 吃碰中牌数量
        byte[] baipaiNum = new byte[playerNum];                      // 摆牌数量
        int[] chiPengGangHu = new int[playerNum];                 // 吃碰中牌ID列表
        int[] currHuarr = new int[playerNum];                     // 当前胡牌ID列表
        // The seat byte sent for each player is read and discarded, and the loop counter is used
        // as the seat id instead, so entries are taken to arrive in seat order 0 to playerNum-1.
        // Arrays are indexed by mapped player index, which must therefore stay below playerNum.
        for (byte i = 0; i < playerNum; i++)
        {
            siteIds[i] = i;
            msg.ReadByte();
            byte packIdx = Desk.GetPlayerIndexBySiteId(siteIds[i]);
            handlePaisNum[packIdx] = msg.ReadByte();
            chupaiNum[packIdx] = msg.ReadByte();
            chiPengGangNum[packIdx] = msg.ReadByte();
            baipaiNum[packIdx] = msg.ReadByte();
            chiPengGangHu[packIdx] = msg.ReadInt32();
        }
        // A second pass reads one Int32 per player after all the per-player blocks, again mapped
        // by seat order.
        for (int i = 0; i < playerNum; i++ )
        {
            byte packIdx = Desk.GetPlayerIndexBySiteId(siteIds[i]);
            currHuarr[packIdx] = (int)msg.ReadInt32();
        }

        // 处理逻辑
        List<byte> list1 = new List<byte>();
        // zhuangSiteId is passed as the raw seat id, not a player index, and an empty list fills
        // the slot after lightPais.
        GameRun.Self.G_Fanlaizi(zhuangSiteId, lightPais, list1, tipPais, handlePaisNum, chupaiNum, chiPengGangNum, baipaiNum, chiPengGangHu, currHuarr);

    }

    /// <summary>
    /// 财富 下发
    /// </summary>
    /// <param name="msg"></param>
    void DealMsg_4_12(MessageDate msg)
    {
        // Four Int32 values follow; only the first two are passed on, and the other two are read
        // to advance the stream.
        int jspf = msg.ReadInt32();
        int jspl = msg.ReadInt32();
        msg.ReadInt32();
        msg.ReadInt32();
        GameRun.Self.G_SetCaifu(jspf, jspl);
    }

    /// <summary>
    /// 玩家出牌提示
    /// </summary>
    /// <param name="msg"></param>
    void DealMsg_4_20(MessageDate msg)
    {
        byte siteId = msg.ReadByte();
        // Here the operation and the timer are Int32, while DealMsg_4_21 reads the operation as a
        // single byte; each read width must match the server's layout for that message.
        PaiOper oper = (PaiOper)msg.ReadInt32();
        byte pai = msg.ReadByte();
        int tipTime = msg.ReadInt32();

        // 处理
        byte playerIdx = Desk.GetPlayerIndexBySiteId(siteId);
        GameRun.Self.G_Qipai(playerIdx, oper, pai, tipTime);
    }

    /// <summary>
    /// 行牌操作提示 ( 吃碰补杀听等 )
    /// </summary>
    /// <param name="msg"></param>
    void DealMsg_4_21(MessageDate msg)
    {
        byte siteId = msg.ReadByte();
        PaiOper oper = (PaiOper)msg.ReadByte();
        byte pai1 = msg.ReadByte();
        byte pai2 = msg.ReadByte();

        //处理
        byte palyerIdx = Desk.GetPlayerIndexBySiteId(siteId);
        GameRun.Self.G_Oper(palyerIdx, oper, pai1, pai2);

    }

    /// <summary>
    /// 玩家 弹出胡牌选择界面组
    /// </summary>
    /// <param name="msg"></param>
    void DealMsg_4_22(MessageDate msg)
    {
        byte siteId = msg.ReadByte();
        byte canOnly = msg.ReadByte();          // 是否只能胡标识            
        long limitms = msg.ReadInt64();         // 限制时间(毫秒数)
        long currms = msg.ReadInt64();          // 当前时间(毫米数)
        long selfms = msg.ReadInt64();
        
        byte playerIde = Desk.GetPlayerIndexBySiteId(siteId);
        // Player index 0 is the local player, as elsewhere in this class, so the hu prompt opens
        // only when the question is addressed to this client.
        if(playerIde == 0)
        {
            GameRun.Self.mjHelper.AskHuCallBack(canOnly, limitms, currms, selfms);
        }
    }

    /// <summary>
    /// 玩家剩余牌组 下发
    /// </summary>
    /// <param name="msg"></param>
    void DealMsg_4_49(MessageDate msg)
    {
        //手牌岗牌
        byte roleNum = msg.ReadByte();
        List<byte>[] handlePais = new List<byte>[roleNum];
        byte[] handlePaisNum = new byte[roleNum];

        for (byte i = 0; i < roleNum; i++)
        {
            byte palyerIdx = Desk.GetPlayerIndexBySiteId(msg.ReadByte());
            // Hand lists sit at player index in an array sized roleNum; players absent from the
            // message leave a null entry.
            handlePais[palyerIdx] = new List<byte>();

            // Hand tiles are run-length coded: inum is the tile total, and (value, count) pairs
            // are read until the counts sum to at least inum. For example, inum 5 with pairs (a,3)
            // and (b,2) yields a,a,a,b,b.
            byte inum = msg.ReadByte();
            byte val;
            byte count;
            int mark = 0;
            while (mark < inum)
            {
                val = msg.ReadByte();
                count = msg.ReadByte();
                for (int j = 0; j < count; j++)
                {
                    handlePais[palyerIdx].Add(val);
                }
                mark += count;
            }
        }

        // 摆牌
        byte baipaiNum = msg.ReadByte();
        List<byte> baipaiList = new List<byte>();
        for (int i = 0; i < baipaiNum; i++)
        {
            baipaiList.Add(msg.ReadByte());
        }

        // 吃碰杠手牌
        byte chiPengGangNum = msg.ReadByte();
        // Meld lists are indexed by player index in an array sized by the meld count, so every
        // mapped index must be below chiPengGangNum.
        List<byte> [] chiPengGangPaiList= new List<byte>[chiPengGangNum];
        for (byte i = 0; i < chiPengGangNum; i++)
        {
            byte siteId = msg.ReadByte();
            byte playerIdx = Desk.GetPlayerIndexBySiteId(siteId);
            chiPengGangPaiList[playerIdx] = new List<byte>();
            byte mInum = msg.ReadByte();
            for (byte j = 0; j < mInum; j++)
            {
                chiPengGangPaiList[playerIdx].Add(msg.ReadByte());
            }
        }

        // A second role count precedes the per-seat hand totals; the loop counter serves as the
        // seat id, so totals are read in seat order and stored by player index.
        roleNum = msg.ReadByte();
        for (byte i = 0; i < roleNum; i++)
        {
            byte playerIdx = Desk.GetPlayerIndexBySiteId(i);
            handlePaisNum[playerIdx] = msg.ReadByte();
        }

        GameRun.Self.G_SetLeftPai(handlePais, chiPengGangPaiList, baipaiList, handlePaisNum);
    }

    /// <summary>
    /// 结算算分 下发
    /// </summary>
    /// <param name="msg"></param>
    void DealMsg_4_50(MessageDate msg)
    {
        byte overType = msg.ReadByte();    // 结算类型 (2: 荒庄)
        byte login = msg.ReadByte();
        int beiqiang = msg.ReadInt32();
        int gangfen = msg.ReadInt32();
        int tingfen = msg.ReadInt32();

        byte qhmoshi = msg.ReadByte();
        byte djs = msg.ReadByte();
        byte cpgjs = msg.ReadByte();
        byte zhuangSiteId = msg.ReadByte();    //庄家siteID

        long sgf = msg.ReadInt64();
        long lff = msg.ReadInt64();
        long ljf = msg.ReadInt64();
        //**********提示牌数据**********
        byte tipNum = msg.ReadByte();
        List<byte> lightPais = new List<byte>();
        byte val;
        byte count;
        int mark = 0;
        // Tip tiles use the same run-length coding as DealMsg_4_49: tipNum is the total, and
        // (value, count) pairs are read until the counts reach it.
        while (mark < tipNum)
        {
            val = msg.ReadByte();
            count = msg.ReadByte();
            for (int i = 0; i < count; i++)
            {
                lightPais.Add(val);    //亮牌数据
            }
            mark += count;
        }

        byte curOutSiteId = msg.ReadByte();
        byte baohuSiteId = msg.ReadByte();
        byte fangcongSiteId = msg.ReadByte();

        byte playerNum = msg.ReadByte();    //玩家数量
        byte[] userIds = new byte[playerNum];    //玩家座位号
        byte[] handlePaisNum = new byte[playerNum];    //手中剩余牌数
        byte[] chupaiNum = new byte[playerNum];    //出牌数量
        byte[] chiPengGangNum = new byte[playerNum];    //吃碰中牌数量
        byte[] baipaiNum = new byte[playerNum];    //摆牌数量
        int[] paiVals = new int[playerNum];
        int[] shangjings = new int[playerNum];    //上盅
        int[] xiajings = new int[playerNum];    //下盅
        int[] gangfens = new int[playerNum];    //杠分
        long[] playerScore = new long[playerNum];    // 玩家分数

        SuanfenRet ret = new SuanfenRet();
        ret.SetHutype(zhuangSiteId, sgf, lff, ljf, overType);

        byte[] playerIdxs = new byte[playerNum];             // 座位号对应玩家索引
        int[] tempPaiFansList = new int[playerNum];          // 座位号对应牌组番数

        // For desk type 1, a fresh VIPRoomRet is created so the extra per-player Int64 values read
        // in the loop have somewhere to go.
        if (Desk.DeskType == 1)
        {
            GameRun.Self.currDeskData.ret = new VIPRoomRet();
        }

        for (byte i = 0; i < playerNum; i++)
        {
            // pkgIdx comes from the seat byte in the message, while idx below comes from the loop
            // counter i. The arrays use one or the other, and both name the same player when
            // entries arrive in seat order.
            userIds[i] = msg.ReadByte();    //玩家座位号
            byte pkgIdx = Desk.GetPlayerIndexBySiteId(userIds[i]);

            handlePaisNum[pkgIdx] = msg.ReadByte();
            chupaiNum[pkgIdx] = msg.ReadByte();    //出牌数量
            chiPengGangNum[pkgIdx] = msg.ReadByte();    //吃碰中牌
            baipaiNum[pkgIdx] = msg.ReadByte();    //摆牌数量

            paiVals[pkgIdx] = msg.ReadInt32();
            shangjings[pkgIdx] = msg.ReadInt32();
            xiajings[pkgIdx] = msg.ReadInt32();
            gangfens[pkgIdx] = msg.ReadInt32();

            int tempFans = msg.ReadInt32();                  // 牌组番数
            int tempJishu = msg.ReadInt32();

            playerScore[pkgIdx] = msg.ReadInt64();          // 分值

            int tempHuIndex = msg.ReadInt32();              // 胡牌
            msg.ReadInt64();

            byte huangzhuang = msg.ReadByte();
            byte isDihu = msg.ReadByte();
            byte isdiHuang = msg.ReadByte();
            byte isfangcong = msg.ReadByte();
            byte isZhuang = msg.ReadByte();
            byte tempBeishu = msg.ReadByte();                // 当前倍数

            // Desk type 1 messages carry four more Int64 values per player; on other desk types
            // these are not read, so the record layout depends on Desk.DeskType.
            if (Desk.DeskType == 1)
            {
                GameRun.self.currDeskData.ret.beginJifen[pkgIdx] = msg.ReadInt64();
                GameRun.self.currDeskData.ret.realJifen[pkgIdx] = msg.ReadInt64();
                GameRun.self.currDeskData.ret.allWinJifen[pkgIdx] = msg.ReadInt64();
                GameRun.self.currDeskData.ret.currWinJifen[pkgIdx] = msg.ReadInt64();
                GameRun.self.currDeskData.ret.name[pkgIdx] = Desk.Players[pkgIdx].Nick;
            }

            byte idx = Desk.GetPlayerIndexBySiteId(i);
            playerIdxs[i] = idx;
            tempPaiFansList[i] = tempFans;

            // Caifubeilv is rebuilt from the header gangfen on every iteration and ends with the
            // same text.
            ret.Caifubeilv = GameString.cnString.Sf_djjb + ":" + gangfen.ToString() + GameString.cnString.Sf_bei;
            ret.fengdingLv[idx] = (tempBeishu);
            ret.userNames[idx] = Desk.Players[idx].Nick;

            if (zhuangSiteId == i)
            {
                ret.jishu[idx] = GameString.cnString.Sf_sfjs + ":" + tempJishu.ToString();
                ret.chumen[idx] = tempFans.ToString() + GameString.cnString.Sf_fan + GameString.cnString.Sf_chumen;
                ret.defenlong[pkgIdx] = playerScore[pkgIdx];
                // For the local player in room index 3, MatchFen becomes the current coin plus
                // this round's score; for example, 1000 and -200 give 800.
                if (pkgIdx == 0 && Room.currRoomInfo.roomIndex == 3)
                {
                    Room.MatchFen = Desk.Players[0].m_Coin8 + playerScore[pkgIdx];
                }
            }
            else
            {
                ret.jishu[idx] = GameString.cnString.Sf_sfjs + ":" + tempJishu.ToString();
                ret.defenlong[pkgIdx] = playerScore[pkgIdx];
                if (pkgIdx == 0 && Room.currRoomInfo.roomIndex == 3)
                {
                    Room.MatchFen = Desk.Players[0].m_Coin8 + playerScore[pkgIdx];
                }
            }

            ret.defenlong[pkgIdx] = playerScore[pkgIdx];
            GameRun.self.currDeskData.deFen[pkgIdx] = playerScore[pkgIdx];

            int hutype = ret.GetHuway(sgf, lff, ljf);
            int huangzhuang_isjingdiao = ret.GetJingdiao(sgf, lff, ljf);
            int jinbiaoType = ret.GetDeguo(sgf, lff, ljf);

            byte beiqianggangpai = 5;
            bool isConsume = false;

            // A hutype of 2 sets isConsume, which keeps the non-banker branch from adding the
            // fangcong label.
            if (hutype == 2)
                isConsume = true;

            // The banker row gets one hu-type slot (hutype 3 adds a blank slot, and values outside
            // 0 to 6 add none), then a jingdiao slot, a deguo slot, and five labelled values.
            if (zhuangSiteId == i)
            {
                // 庄家
                switch (hutype)
                {
                    case 0:
                        ret.AddAniString(idx, string.Empty, null, 1);
                        break;
                    case 1:
                        ret.AddAniString(idx, GameString.cnString.Hu_TianHu, null, 1);
                        break;
                    case 2:
                        ret.AddAniString(idx, GameString.cnString.Hu_DiHu, null, 1);
                        break;
                    case 3:
                        ret.AddAniString(idx,null, null, 0);
                        break;
                    case 4:
                        ret.AddAniString(idx, GameString.cnString.Sf_zimo, null, 1);
                        break;
                    case 5:
                        ret.AddAniString(idx, GameString.cnString.Hu_GangKai, null, 1);
                        break;
                    case 6:
                        ret.AddAniString(idx, GameString.cnString.Hu_QiangGang, null, 1);
                        break;
                }

                if (huangzhuang_isjingdiao == 1)
                {
                    ret.AddAniString(idx, GameString.cnString.Sf_jingdiao, null, 1);
                    ret.isjingdiao = true;
                }
                else
                {
                    ret.AddAniString(idx, null, null, 0);
                }

                if (jinbiaoType == 2)
                {
                    ret.AddAniString(idx, GameString.cnString.Sf_dezhongde, null, 1);
                }
                else if(jinbiaoType == 1)
                {
                    ret.AddAniString(idx, GameString.cnString.Sf_deguo, null, 1);
                }
                else
                {
                    ret.AddAniString(idx, null, null, 0);
                }
                ret.AddAniString(idx, GameString.cnString.Sf_hupai, tempHuIndex.ToString(), 2);
                ret.AddAniString(idx, GameString.cnString.Sf_shangjing, shangjings[pkgIdx].ToString(), 2);
                ret.AddAniString(idx, GameString.cnString.Sf_xiajing, xiajings[pkgIdx].ToString(), 2);
                ret.AddAniString(idx, GameString.cnString.Sf_gangfen, gangfens[pkgIdx].ToString(), 2);
                ret.AddAniString(idx, GameString.cnString.Sf_heji, tempFans.ToString(), 2);
            }
            else
            {
                // Non-banker rows fill one label slot plus two blanks where the banker has
                // jingdiao and deguo, so their five value entries follow at the same positions.
                if (fangcongSiteId == i && !isConsume)
                {
                    ret.AddAniString(idx,GameString.cnString.Sf_fangcong, null, 1);
                }
                else if(beiqianggangpai == i)
                {
                    ret.AddAniString(idx,GameString.cnString.Beiqiang_gang,null,1);
                }
                else
                {
                    ret.AddAniString(idx, null, null, 0);
                }

                ret.AddAniString(idx,null, null, 0);
                ret.AddAniString(idx,null, null, 0);

                ret.AddAniString(idx, GameString.cnString.Sf_hupai, tempHuIndex.ToString(), 2);
                ret.AddAniString(idx, GameString.cnString.Sf_shangjing, shangjings[pkgIdx].ToString(), 2);
                ret.AddAniString(idx, GameString.cnString.Sf_xiajing, xiajings[pkgIdx].ToString(), 2);
                ret.AddAniString(idx, GameString.cnString.Sf_gangfen, gangfens[pkgIdx].ToString(), 2);
                ret.AddAniString(idx, GameString.cnString.Sf_heji, tempFans.ToString(), 2);
            }
        }

        UIsuanjingfen.Self.GetData(handlePaisNum, chupaiNum, chiPengGangNum, baipaiNum, paiVals, shangjings);

        // Seat 4 means no baohu player and is stored as 4 directly; any other seat is mapped
        // through playerIdxs, so it must be below playerNum.
        if(baohuSiteId != 4)
        {
            ret.baohuIndex = playerIdxs[baohuSiteId];
        }
        else
        {
            ret.baohuIndex = 4;
        }


        // 个人总牌组番数
        for (byte i = 0; i < playerNum; i++)
        {
            // Each non-banker's total is their own fans plus the banker's, and it overwrites the
            // chumen text set in the loop; for example, 3 and 5 show 8. zhuangSiteId must be below
            // playerNum to index tempPaiFansList.
            if (i != zhuangSiteId)
            {
                ret.chumen[playerIdxs[i]] = GameString.cnString.Sf_heji + ((tempPaiFansList[i]) + (tempPaiFansList[zhuangSiteId])).ToString() + GameString.cnString.Sf_fan;
            }
        }

        // Unless the round is a draw (type 2), the banker's player index is recorded as the
        // winner.
        if(overType != 2)
        {
            ret.WinnerIndex.Add(playerIdxs[zhuangSiteId]);

        }
        else
        {
            ret.isHuangzhuang = true;
        }

        GameRun.Self.G_Suanfen(ret);

    }

    /// <summary>
    /// 重连数据下发
    /// </summary>
    /// <param name="msg"></param>
    void DealMsg_4_60(MessageDate msg)
    {
        byte headFlag = msg.ReadByte();

        // 各座位手牌数量
        byte[] siteHandleNums = new byte[4];
        byte[] handleNums = new byte[4];
        // Hand counts arrive in seat order and are moved into player-index order, so handleNums[0]
        // is the local player's count and bounds the run-length decoding of the own tiles that
        // follow.
        msg.ReadDate(ref siteHandleNums);
        for (byte i = 0; i < 4; i++)
        {
            byte playerIdx = Desk.GetPlayerIndexBySiteId(i);
            handleNums[playerIdx] = siteHandleNums[i];
        }

        // 自己手牌
        List<byte> myHandlePais = new List<byte>();
        int mark = 0;
        while (mark < handleNums[0])
        {
            byte val = msg.ReadByte();
            byte count = msg.ReadByte();
            for (int j = 0; j < count; j++)
            {
                myHandlePais.Add(val);
            }
            mark += count;
        }

        byte[] chupaiNums = new byte[4];
        msg.ReadDate(ref chupaiNums);
        byte remainNum = msg.ReadByte();

        byte lightNum = msg.ReadByte();
        List<byte> lightPais = new List<byte>();
        for (int i = 0; i < lightNum; i++)
        {
            lightPais.Add(msg.ReadByte());
        }

        // The tip flag and tip tiles are read to keep the following fields aligned; an empty list
        // is passed to G_ReConnect in their place.
        byte tipFlag = msg.ReadByte();
        byte tipNum = msg.ReadByte();
        List<byte> tipPais = new List<byte>();
        for (int i = 0; i < tipNum; i++)
        {
            tipPais.Add(msg.ReadByte());
        }

        List<byte> emptyList = new List<byte>();

        byte groupNum = msg.ReadByte();
        List<byte[]> groups = new List<byte[]>();
        for (int i = 0; i < groupNum; i++)
        {
            // Each meld group is read into its own four-byte array.
            byte[] group = new byte[4];
            msg.ReadDate(ref group);
            groups.Add(group);
        }

        byte gameState = msg.ReadByte();
        byte curPai = msg.ReadByte();
        // The current player's seat byte is mapped straight to a player index.
        byte curPlayerIdx = Desk.GetPlayerIndexBySiteId(msg.ReadByte());
        int leftTime = msg.ReadInt32();
        byte operType = msg.ReadByte();
        int operTime = msg.ReadInt32();

        GameRun.Self.G_ReConnect(handleNums, myHandlePais, curPai, curPlayerIdx, chupaiNums, remainNum, lightPais, emptyList, leftTime, groups, gameState, operTime, operType);
    }

    /// <summary>
    /// 比赛场 房间信息
    /// </summary>
    /// <param name="msg"></param>
    void DealMsg_4_90(MessageDate msg)
    {
        VIPRoomRet ret = new VIPRoomRet();
        byte num = msg.ReadByte();

        //处理逻辑
        List<byte> isjoin = new List<byte>();
        byte zPackIdx = 0;
        for (byte i = 0; i < num; i++)
        {
            
            // A result of 255 from GetPlayerIndexBySiteId is treated as an empty seat; isjoin
            // collects the player indices of occupied seats.
            if (Desk.DeskType == 1 && Desk.GetPlayerIndexBySiteId(i) != 255)
            {
                isjoin.Add(Desk.GetPlayerIndexBySiteId(i));
            }
        }
        for (byte i = 0; i < num; i++)
        {
            if (Desk.DeskType == 1)
            {
                if (Desk.GetPlayerIndexBySiteId(i) != 255)
                {
                    zPackIdx = Desk.GetPlayerIndexBySiteId(i);

                    ret.name[zPackIdx] = Desk.Players[zPackIdx].Nick;
                    ret.beginJifen[zPackIdx] = msg.ReadInt64();
                    ret.realJifen[zPackIdx] = msg.ReadInt64();
                    ret.allWinJifen[zPackIdx] = msg.ReadInt64();
                    ret.currWinJifen[zPackIdx] = msg.ReadInt64();

                    UIFrmGameMatch.Self.CharteredRoom(zPackIdx, ret.name[zPackIdx], ret.realJifen[zPackIdx], ret.allWinJifen[zPackIdx]);
                    Desk.Players[zPackIdx].m_Coin8 = ret.realJifen[zPackIdx];
                    uiUserinfo.Self.ShowUserMoney(Desk.GetPlayerIndexBySiteId(i));
                }
                else
                {
                    // For empty seats the four Int64 values are still read so later fields stay
                    // aligned; when DeskType is not 1, none of these values are read at all.
                    msg.ReadInt64();
                    msg.ReadInt64();
                    msg.ReadInt64();
                    msg.ReadInt64();
                }
            }
        }
        for (byte i = 0; i < num; i++)
        {
            // Each number from 0 to num-1 that is not among the collected player indices gets a
            // CharteredRoom call with zero scores.
            if (!isjoin.Contains(i))
            {
                UIFrmGameMatch.Self.CharteredRoom(i, "fuck", 0, 0);
            }
        }
        
        int curGamesNum = msg.ReadInt32();
        if (Desk.DeskType == 1)
        {
            // On desk type 1, the previous game counter is kept in save_games before the new
            // current count replaces it.
            MessageLogic.save_games = MessageLogic.games;
            MessageLogic.games = (int)curGamesNum;
        }


        int totalGamesNum = msg.ReadInt32();

        byte huangpai = msg.ReadByte();

        UIFrmGameMatch.Self.CharteredGameNums(curGamesNum, totalGamesNum);

        // A current game count of 0 on desk type 1 opens the VIP summary with the scores read
        // above.
        if (Desk.DeskType == 1 && curGamesNum == 0)
        {
            UIFrmVIPRoomSF.Self.Show(ret, true);
        }
    }

    /// <summary>
    /// 房间自动收局
    /// </summary>
    /// <param name="msg"></param>
    void DealMsg_4_100(MessageDate msg)
    {
        byte closeType = msg.ReadByte();
       // passTime restarts with every close message, so the type 1 wait in FixedUpdate counts from
       // this arrival.
       passTime = 0.0f;

        // Close types other than 2 are only recorded here; type 1 is completed by FixedUpdate.
        GameRun.Self.currDeskData.rec4_100Cmd = closeType;
        GameRun.Self.currDeskData.rec_state = 2;


        if (closeType == 2)
        {
            // passTime was just set to 0, so OnGameOver is always called for type 2; a nonzero
            // result ends handling without showing a panel.
            if (passTime < expAniTime)
            {
                if (MessageLogic.OnGameOver() != 0)
                {
                    return;
                }
            }


            // The panel depends on the room: an index equal to RoomList.Count gives 6, index 3
            // gives 5, and any other gives 2. FixedUpdate uses the same mapping.
            if (Room.currRoomInfo.roomIndex == Room.RoomList.Count)
            {
                uiMainOper.Self.ShowGameOper(6);
            }
            else if (Room.currRoomInfo.roomIndex == 3)
            {
                uiMainOper.Self.ShowGameOper(5);
            }
            else
            {
                uiMainOper.Self.ShowGameOper(2);
            }
        }
    }

    void FixedUpdate()
    {
        // Runs only while the recorded close type is 1, and the timer pauses while the connection
        // is down.
        if (GameRun.Self.currDeskData.rec4_100Cmd == 1)
        {
            if (!MessageManage.IsConnected)
                return;

            if (passTime < expAniTime)
            {
                 
                // Inside FixedUpdate, Time.deltaTime is the fixed step, so passTime reaches
                // expAniTime after 20 seconds of connected game time.
                passTime = passTime + Time.deltaTime;
            }
            else
            {
                if (Room.currRoomInfo.roomIndex == Room.RoomList.Count)
                {
                    uiMainOper.Self.ShowGameOper(6);
                }
                else if (Room.currRoomInfo.roomIndex == 3)
                {
                    uiMainOper.Self.ShowGameOper(5);
                }
                else
                {
                    uiMainOper.Self.ShowGameOper(2);
                }
            }
        }
    }

}
