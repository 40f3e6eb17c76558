/*
功  能：游戏配置
*/
using UnityEngine;
using System.Collections.Generic;
using LitJson;


//产品提示
public class ConstChinese
{
    /**********************登录相关提示**********************/
    public string strLoginTip1;
    /// <summary>
    /// The login tips are numbered fields, not an array, so adding a tip means adding a field. A
    /// name-based JSON mapper, such as LitJson's JsonMapper, fills each field by its exact name, so
    /// a rename changes the key it reads.
    /// </summary>
    public string strLoginTip2;
    public string strLoginTip3;
    public string strLoginTip4;
    public string strLoginTip5;
    public string strLoginTip6;
    public string strLoginTip7;
    public string strLoginTip8;
    public string strLoginTip9;
    public string strLoginTip10;
    public string strLoginTip11;
    public string strLoginTip12;
    public string strLoginTip13;
    public string strLoginTip14;

    /// <summary>
    /// Every string field here stays null until something assigns it. Passing null as the format to
    /// string.Format throws ArgumentNullException. Joining null with + just drops that text.
    /// </summary>
    public string strHttpError;

    /// <summary>
    /// This group holds five separate strings. strSmoneyval and strSmoneyval2 are two independent
    /// fields, not one indexed value.
    /// </summary>
    public string strSmoneyst;
    public string strSmoneyKefu;
    public string strSmoneyCoindes;
    public string strSmoneyval;
    public string strSmoneyval2;
    /**********************账户中心提示**********************/
    //注册
    public string RegTip1;
    /// <summary>
    /// The registration tips run from RegTip1 to RegTip21 with no gap. A lookup built by name from
    /// a number must stay within that range, or it reaches no field.
    /// </summary>
    public string RegTip2;
    public string RegTip3;
    public string RegTip4;//拉单修改成与数据一样 密码必须字母开头，可以由字母和数字组成，长度为用户名6-14位
    public string RegTip5;
    public string RegTip6;
    public string RegTip7;
    public string RegTip8;
    public string RegTip9;
    public string RegTip10;
    public string RegTip11;
    public string RegTip12;
    public string RegTip13;//新增
    public string RegTip14;//新增
    public string RegTip15;//新增
    public string RegTip16;//新增
    public string RegTip17;//新增
    public string RegTip18;//新增
    public string RegTip19;//身份证_VIP_
    public string RegTip20;//地区输入提示
    public string RegTip21;//手机号提示

    //账户绑定
    public string strBinding0;
    /// <summary>
    /// The binding group starts at strBinding0 and ends at strBinding7, while most other numbered
    /// groups here start at 1. Keep that in mind when building a name from an index.
    /// </summary>
    public string strBinding1;
    public string strBinding2;
    public string strBinding3;
    public string strBinding4;
    public string strBinding5;
    public string strBinding6;
    public string strBinding7;
    public string strDijin;
    public string strRucxZ;
    public string strJin;
    public string strJinRu;
    /**********************房间相关提示**********************/
    //进入房间
    public string strRoomEnter;
    /// <summary>
    /// The room-entry strings come in pairs for the same situation. strRoomBuFengDing and
    /// strRoomFengDing are one pair, and each CreateFalse/EnterFalse field has an InGame twin. Each
    /// member of a pair is a field of its own.
    /// </summary>
    public string strRoomNotEnter;
    public string strRoomBuFengDing;
    public string strRoomFengDing;//封顶
    public string strRoomCreateFalse;
    public string strRoomCreateFalse2;
    public string strRoomEnterFalse;
    public string strRoomInGameCreateFalse;
    public string strRoomInGameEnterFalse;
    /**********************充值、兑换提示**********************/
    public string strPaySuccess;
    /// <summary>
    /// These are plain strings, so any amount or date shown with them has to be joined in by the
    /// caller.
    /// </summary>
    public string strCongzhiOK;
    public string strHuiYuan;
    public string strYiShang;
    public string strJinTian;
    public string strMingTian;
    public string strVip;//Vip
    public string strChonglj;//充值
    public string deductwing;//可兑换    
    /**********************比赛相关**********************/
    public string strYiBaoMing;
    /// <summary>
    /// Match strings are grouped only by their place in the class. Declaration order has no effect
    /// on name-based mapping.
    /// </summary>
    public string strWeiBaoMing;
    public string strJiZhan;
    public string strBiSaiRenShu;
    public string strJinRuBiSai;
    public string strBaoMingBiSai;
    public string strJuLiKaiSai;
    public string strBaoMingChengGong;
    public string strMatchTip1;
    /// <summary>
    /// huode sits between strMatchTip1 and strMatchTip2. The numbering of the strMatchTip fields
    /// stays unbroken regardless of the fields between them.
    /// </summary>
    public string huode;
    public string strMatchTip2;
    public string strMatchTip3;
    public string strMatchTip4;
    public string strMatchTip5;
    public string strMatchTip6;
    public string strMatchTip7;
    public string strMatchTip8;
    public string strMatchTip9;
    public string strMatchTip10;
    public string strMatchTip11;
    public string strMatchTip12;
    public string strMatchTip13;
    public string strMatchTip14;
    public string strMatchTip15;

    /// <summary>
    /// strMatchTip16 is followed by five unnumbered fields before strMatchTip17. A loop that builds
    /// names like strMatchTip + n still reaches both.
    /// </summary>
    public string strMatchTip16;
    public string doulejintsi;
    public string touyou;
    public string eryou;
    public string sanyou;
    public string xiayou;

    public string strMatchTip17;

    public string strQuXiaoBaoMingChengGong;


    /// <summary>
    /// Each of these four fields is independent. Choosing one by position has to be coded
    /// explicitly, because they are not an array.
    /// </summary>
    public string strGuanJun;
    public string strYaJun;
    public string strJiJun;
    public string strMing;
    /*************************聊天相关*************************/
    public string strChatTip1;
    /// <summary>
    /// The chat tips are numbered 1 to 3, with strChatTip1 declared just above this one.
    /// </summary>
    public string strChatTip2;
    public string strChatTip3;

    /************************地保提示**************************/
    public string strXiaoShi;
    /// <summary>
    /// The four time-unit strings are separate fields, so a duration text has to join a number with
    /// each unit itself.
    /// </summary>
    public string strFen;
    public string strMiao;
    public string strTian;
    public string strDiBaoTip1;
    public string strDiBaoTip2;
    public string strDiBaoTip3;
    /*************************其他提示*************************/
    public string strQuanPing;

    public string strChuanKou; //开启通知弹板的类型弹板类型 

    public string strRoonType1;
    public string strRoonType2;

    /// <summary>
    /// coinNameList, LevelNameList and nameList are each a single string despite their names, and
    /// coinScale is a string too. Any list or number held in them must be split or parsed by
    /// whatever reads them. Parsing null throws.
    /// </summary>
    public string coinNameList;
    public string LevelNameList;
    public string coinScale;
    public string nameList;
    public string strIosDesction;

    /// <summary>
    /// Each of these fields is independent of the VIP room fields that follow.
    /// </summary>
    public string Timeraise;//加注时间
    public string RoomWeChat;//VIP房间分享
    public string Roomrecord;//VIP房间记录
    public string Roomleave;//离开房间
    public string ShareVIPRoomNum;
    public string ShouQuanFailed;
    public string WeChatilnvite;
    
    /*************************VIP房间提示*************************/
    public string WaitVIPResult;  //等待下一局开始
    public string AutoExit;		  //系统在XX秒后解散并返还部分钻石。
    public string AgainGame;	  //再来一局
    public string ContinueGame;   //继续游戏
    public string ReleaseRoom;	  //局数已达上限,房间已解散
    public string ExitVIPRoom;    //退出房间

    /*************************领取奖励相关********************/
	public string strAwardType;
    /// <summary>
    /// strAwardTip1 to strAwardTip11 are numbered, with strMianFei declared between tip 10 and tip
    /// 11.
    /// </summary>
    public string strAwardTip1;//未领取
    public string strAwardTip2;//进入游戏，参与豆乐游戏，每天可获免费赠送奖励84元，活动长期有效，多参与多获得，机会难得，赶快行动！
    public string strAwardTip3;//您已领取免费赠送的奖励
    public string strAwardTip4;//您每天可领取一次，请明日再领取哦……
    public string strAwardTip5;//免费赠送的奖励已发送至您的银行卡，请注意查收！
    public string strAwardTip6;//免费赠送的奖励已派送至您的账户，请注意查收！
    public string strAwardTip7;//请填写短信验证码及银行卡密码
    public string strAwardTip8;//银行卡余额查询
    public string strAwardTip9;//银行卡余额
    public string strAwardTip10;//银行卡没有余额
    public string strMianFei;
    public string strAwardTip11;//请选择您要领取的活动

    /// <summary>
    /// These six check and error strings are separate fields with no shared numbering.
    /// </summary>
    public string strCheckErr;
    public string strMoneyErr;
    public string strMoneyTooBig;
    public string strNoId;
    public string strCheckTimeTooShort;
    public string strIdErr;

    /**************************保险柜************************/
    public string strSafeBoxTip1;
    /// <summary>
    /// strSafeBoxNoCunkuan sits between strSafeBoxTip5 and strSafeBoxTip6. The numbered safe-box
    /// tips still run 1 to 18 without a gap.
    /// </summary>
    public string strSafeBoxTip2;
    public string strSafeBoxTip3;
    public string strSafeBoxTip4;
    public string strSafeBoxTip5;
    public string strSafeBoxNoCunkuan;
    public string strSafeBoxTip6;
    public string strSafeBoxTip7;
    public string strSafeBoxTip8;
    public string strSafeBoxTip9;
    public string strSafeBoxTip10;
    public string strSafeBoxTip11;
    public string strSafeBoxTip12;
    public string strSafeBoxTip13;
    public string strSafeBoxTip14;
    public string strSafeBoxTip15;
    public string strSafeBoxTip16;
    public string strSafeBoxTip17;
    public string strSafeBoxTip18;
    /*****************************设置*************************/
    public string strSoundON;
    /// <summary>
    /// Sound and music each have an ON and an OFF string. A toggle picks between the two fields of
    /// a pair.
    /// </summary>
    public string strSoundOFF;
    public string strMusicON;
    public string strMusicOFF;
    /****************************房间*************************/
    public string strRoomTip1;
    /// <summary>
    /// The room tips run from strRoomTip1 to strRoomTip11. strTipExitApp follows them as an
    /// unnumbered field.
    /// </summary>
    public string strRoomTip2;
    public string strRoomTip3;
    public string strRoomTip4;
    public string strRoomTip5;
    public string strRoomTip6;
    public string strRoomTip7;
    public string strRoomTip8;
    public string strRoomTip9;
    public string strRoomTip10;
    public string strRoomTip11;
    public string strTipExitApp;
    public string strYuan;//元
    public string strXing;//星
    public string strJiaSong;//赠+

    public string strXunZhang;//勋章

    //输入提示
    public string strInputDesc1;
    /// <summary>
    /// The input descriptions are numbered 1 to 6.
    /// </summary>
    public string strInputDesc2;
    public string strInputDesc3;
    public string strInputDesc4;
    public string strInputDesc5;
    public string strInputDesc6;

    /// <summary>
    /// These status strings stand alone, and each stays null until assigned.
    /// </summary>
    public string strTrylater;
    public string strCheckVer;
    public string strLoadGame;
    public string strLogining;
    public string strFirstTips;
    public string strEditUser;
    public string strGetCoin;
    public string StrGetCoinMoney;
    public string strKickLogin;
    public string strAskPrize;

    //银行提示
    public string strBankTips;
    /// <summary>
    /// The bank operation strings start at strBankOper0 and end at strBankOper4, while strBankTips
    /// stands apart from that numbering.
    /// </summary>
    public string strBankOper0;
    public string strBankOper1;
    public string strBankOper2;
    public string strBankOper3;
    public string strBankOper4;

    public string strTigerTips;//翻牌老虎机提示

    public string strBaoFangTip1;//通知玩家调动环保修改
    public string strBaoFangTip2;//请国李换保
    public string strBaoFangTip3;//促销玩舟过快,智能散粉扣除环保费
    /// <summary>
    /// The format group starts at strMsgFormat0 and ends at strMsgFormat3. These are plain strings,
    /// so any placeholder inside them is filled only by whoever formats them.
    /// </summary>
    public string strMsgFormat0;
    public string strMsgFormat1;
    public string strMsgFormat2;
    public string strMsgFormat3;
    /// <summary>
    /// These five rank strings are separate fields. strCharmRank and strCharmRank1 are distinct
    /// values.
    /// </summary>
    public string strCoinRank;
    public string strVipRank;
    public string strMenRank;
    public string strCharmRank;
    public string strCharmRank1;
    public string strTips; //贴士
    public string strTips2;/* "    滴现功能需要您坚持每天参与游戏，限于邀请好友功能，每天只能免费获得以下两次补助："*/
	
    public string strLbsActivity;//活动介绍:每个参与玩家可在接下来的一周里免费增送奖励"【赠送内容】"并永久有效，多参与多获得，机会难得，赶快行动！
    public string strLbsPushCost;//开启推送功能，需要消费20钻石和等外消息者交流
    public string strLbsQiPaiShi;//豆乐游戏
    public string strLbsNoPhone;//未获取到设备手机号
    public string strLbsPlayUser;//个人信息  
    public string strMi;
    public string strLbsSendMsg;//现在跟你左边的"【性别】"朋友处于一个位置，您有什么想对他说的不如赶快给他发个消息约他见面聊聊吧！"【护财神PC8】"
    public string strLbsDistance;
    public string strDianhua;
    public string strLbsFaBuShiJian;
    public string strLbsSearch;//搜索
    public string strLbsGpsTip;//定位失败 请保持GPS开启
    public string strLbsDownLoadMap;//百度地图请求参数无效，再次尝试请重启设备或重装应用
    public string strLbsCaiShen;//摇钱树
    public string strCaishenZhufu;//摇出神马打赏我都能接住
    public string strLbsSearchRet;//发布时间：
    public string strSendGiftMsg;//赠送法宝

    public string strPaiYouLieBiao; //排友列表
    public string strLiWuLieBiao;   //礼物列表
    public string strLiuYanLieBiao; //留言列表

    //通用消息
    public string strMissConnaction;
    public string strWait;  //请等待
    public string strKapai;  //拉牌中
    public string strChongzhiChenggong;//充值成功！
    public string strChongzhileka;//充值了
    public string strDuiHuanchenggong;//兑换成功！
    public string strNiYou;//你有1条离线礼物短信
    public string strGPSDingWei;//正在定位

    public string strSearchCost;
    public string strcaoshenCost;
    public string strNoPaiYou;
    public string strNan;
    public string strNv;
    public string strOnGame;
    public string strOverMap;
    
    public string strYiWanCheng;
    public string strRankMingHou;

    public string strShuruHDName;//收货地址
    public string strShuruPhone;
    public string strShuruAddr;
    public string strShuruQPSName;

    public string strBuZu; ////不足50%的奖励积分不予以转换
    public string strYuYinBtn;//语音消息按钮文字(按下)
    public string strYuYinBtn2; //语音消息按钮文字
    public string strChuanSong;
    public string strNetBad;//"当前网络不可用，请连接网络后重试"

    //输入框输入事件提示
    public string strImgUploading;
    public string PCShareTishistring;//复制链接成功
    public string strDelete;
    public string strADD;
    public string strHaoyou;
    public string strShouLiwu;
    public string strRen;
    public string strCi;
    public string strWeiDaDao;//未达到


    public string strLeiDaMax;//已打到最大有利等级
    public string strLeiDaUp;//升级将会获得****京豆奖励
    public string strLeiDaUp2;//太强大了，冲呀！！！
    public string strNoJianJinBi;
    public string strLeiDaUp3;//距离升级还有
    public string strLeiDaUp4;//冲啊！
    public string strBoFangYuYin;//播放语音
    public string strBoFangYuYin1;//未能获得语音权限。无法播放语音。（还需要开启吗--？）请开启当前设备麦克风权限……（还没找到说逗--？）
    public string strNoLeiDa;
    public string strLeiDa;
    public string strJi;
    public string strNoFriendLeida;
    public string strNoNear;
    public string strMissGps;
    public string strGiftFrom;
    public string strYuYin;
    public string strSendTo;
    public string strNoFriend;
    public string strZuoTian;
    public string strQianTian;
    public string strMaxLevel;
    public string strGetCoin1;
    public string strNoDiBao;
    public string strLaidoubugou;
    public string strLaidoutips_3;
    public string strPay1;
    public string strPay2;
    public string strJiangLi;
    public string strRenWuJinDu;
    public string strYouXiaoQi;
    public string strYouXiaoQi1;
    public string strLoginPrz;
    public string strLoginPrz1;
	//******************更新提示语*************//
	public string[] RoomName;
	public string RoomTips1;
	public string RoomTips2;
	public string RoomTips3;
	public string strLoadingGame;
	public string roomindexType;
	public string roomindexTypevip;
	public string strmenkanMong;
	public string strVipRoom;
	public string StrLodHong;
	public string strHuafeiTi;
	public string strBiShiGame;
	public string BaomingShoe;
	public string HongBaoXQRTS;
	public string HongBaoXQRTS1;
    public string BaomingRen;

    /// <summary>
    /// The service strings are independent, and none of them is checked for content here.
    /// </summary>
    public string servicefeedback;
    public string serviceTiShi;
    public string servicephone;
    public string serviceWeChat;
    public string servicetelephone;
    public string serviceteleproduct;
    public string serviceTishinum;
	//比赛场
    public string BiShaiKa;
    /// <summary>
    /// Each match-card field is a separate string with no numbering tying it to the others.
    /// </summary>
    public string Jiabieka;
    public string LbBskBaofei;
    public string RongYuJZ;
    public string RongYuJZ1;

    /// <summary>
    /// BishiXQName1 to BishiXQName5 form a numbered run inside this group.
    /// </summary>
    public string BishaiJl;
    public string BishaiJIYX;
    public string strBishiRenNum;
    public string BishiTishiTiem;
    public string BishiTimeTishi;
    public string BishiBiLi;
    public string BishiBaomingName;
    public string BishiXQName1;
    public string BishiXQName2;
    public string BishiXQName3;
    public string BishiXQName4;
    public string BishiXQName5;
    public string bishiXQtiem;
    public string strGetLeDu1;
    public string strGetHuafei;
    public string strGBT;

    public string BishiHafeiTs;//刷新界面
    public string BishiHafeiTs1;//当前用户花费豆乐卷
    public string BiShiHafeiTs2;
    //红包

    public string HongBaoQTS;//当前用户获得豆乐卷
    public string HongBaoQTS1;//恭喜！成功获得[红包金额]豆乐卷

    public string HongBaoFTS;//低于现金红包30000豆乐卷红包无法获得

    public string Chaozuook;//你确认进行此操作？
    public string shareTitext; //您已经分享....
    public string BishiJPxs;//豆乐券每满[10000个]可兑换海尔冰箱；//弹出
    public string BishiJPxs1;//客户端比赛红包显示
    public string BishiJPxs2;//豆乐卷满20万
    public string BishiXC;//您的比赛中冲排名第一
    public string BishiXC1;//您的比赛中冲进决赛前[12]名
    /// <summary>
    /// 背包相关
    /// </summary>
    public string noMoreItems;

    /// <summary>
    /// 红包相关
    /// </summary>
    public string HongXZMax;//您预输入的金额已超过可输入最大金额XXX元，请重新输入！
    /// <summary>
    /// HongXZMax, HongXZMin and HongXZMun are separate fields, so a limit message is picked by
    /// field, not by a code.
    /// </summary>
    public string HongXZMin;//您预输入的金额小于可输入最小金额[X]豆乐卷，请重新输入！
    public string HongXZMun;//服务器现金红包剩余额度为{X}元，暂无法兑换
    public string dijinInfo;//您的累计邀请人数已达到[X]，可在手机服务器页面下方点击“打开红包”查看您的红包地址铕？
    public string HongJinM;//每满[X]个红包可兑换[X]，
    public string HongXZJinNum;//成功兑换[X]
    public string HongJinnum;//个，
    public string HongLeDnum;//豆乐卷
    public string ShopBuyTishi;//请述择您要购买的法宝     
    public string strfa;////法宝 
    public string HongCZ;//确认兑换
    public string steFaCg;//法宝兑换成功    
    public string HongStrQname;//现金红包兑换区
    public string HongStrYQname;//您已兑换闿    
    public string HongStrYBQname;//您已当领血金红包地址
    public string HongStrGQname;//个豆乐卷红包地址长    
    public string HongStrCHB;//查现金红包
    public string HongStrWYC;//我已兑换
    public string HongStrXQname;//查详情
    public string HongSC;//删除闿    
    public string HongStrPS;//现金红包盲盒
    public string HongStrPSXQ;//现金红包盲盒详情    
    public string HongStrBQW;//豆乐卷百宝箱
    public string HongStrBQWXQ;//百宝箱详情    
    public string HongStrHBGQ;//红包盲盒兑换覿
    public string HongStrQXQ;//兑换详情   
    public string HongName;//购买成功！
    /// <summary>
    /// HongName and HongName1 to HongName7 are separate strings. A message built from several of
    /// them has to join them in order itself.
    /// </summary>
    public string HongName1;//您在
    public string HongName2;//商店中购买
    public string HongName3;//成功，还需用
    public string HongName4;//钻石，
    public string HongName5;//京豆才能购买成功！
    public string HongName6;//        恭喜，本次注册可获取免费的现金红包，请前往手机服务器百宝箱页面下方查看，现金红包可在商店兑换超市充值卡，话费充值卡以及各种超市购物卡哦！
    public string HongName7;//        现金红包已存入您的红包盲盒中，可在手机服务器百宝箱页面下方进入红包盲盒查看！
    public string HuafeiG;//此张话费充值卡现我所持有，
    public string HuafeiD;//若成功获取还需支付全额话费《
    public string HuafeiName;//》
    public string HhuafeiJJ;//此张话符冲值卡现我所持有,若成功获取还需支付全额话符哦！
    public string HongSx;//筛选方式：
    public string HongQPf;//全部
    public string HongFPF;//分配方式
    public string HongFsx;//福袋
    public string Hongxsm;//现金红包盲盒
    public string HongYQG;//已全部兑换完成
    public string HongYXZ;//已兑换完成
    public string HongBishaiTS;//当前非比赛场，手续费暂不减免哦，你可以选择参加下套比赛享受比赛减免活动哦，部分商品也需要参加比赛达到兑换门槛后方可成功领取哦。
    public string BishiTSTQ;//截止至开赛前1天均可报名，可提前报名赛事。
    public string BishiYJS;//比赛尚未开始哦，赶快去报名。
    public string BishiQXTS;//赛事尚未开启，如您已报名，报名费将在比赛开始后直接赠送给您。
    public string BishiWKS;//比赛开始后无法取消，请提前做好准备哦。
    public string strmenkan;//有只隐身party蹲在门口
    public string strNiHaiYou;
    public string strGetDiBao;
    public string strGetDiBao1;
    public string strGetDiBaoOver;
    public string strMissRestart;
    public string strRestart;
    public string strMissNet;
    public string strFenPeiDuiShou;
    public string strFenPeiDuiShou1;//分配对手3秒内有玩家离开，系统随机分配对手
    public string strBIPei;//彼此配对比赛，赢得比赛便可获得丰赛..比赛成功...
    public string strJixutips;//很遗憾你本期未进入决赛，请继续参加下期比赛吧！
    public string strHuanzuotips;//很遗憾，你已被淘汰，请留意下期比赛信息
    public string strRebegintips;//很遗憾你未获得决赛资格，目前后面仍有6人排队，30秒后为你安排一场新的比赛打了。
    public string strTaskSay;//这样好多了，继续加油
    public string strShuRuBaoFang;//输入玫瑰格
    public string strNoLeave;//eave 离开
    public string strNoYuYinSheBei;
    public string strKaiShi;//比赛倒计时结束时间
    public string strwaitque;//等待其他玩家确认
    public string strBiSaiRank;//规则和页面描述
    public string strBiSaiOver;
    public string strDescChaju; //该排局差距2.2分
    /// <summary>
    /// strWinerTitle is an array field. It is null until assigned, and its length is whatever the
    /// assigned array has.
    /// </summary>
    public string[] strWinerTitle;

    //报名缴费活动
    public string strBSKInfo;//百色卡
    /// <summary>
    /// strBaoMingInfo and strBaoMingInfo1 are independent fields.
    /// </summary>
    public string strBaoMingInfo;//【比赛活动】已报名成功赛事将于**月**日**时开始，赶快赢取丰厚奖品吧！要取消报名可点击下面的“取消报名”按钮！押金(百色卡)
    public string strBaoMingInfo1;//取消报名是无法退还奖金的哟，注意！
    public string strCanSai;//您已参加系列赛中的一场比赛，在比赛结束之前不可参加其他比赛哦
    public string strCanSai1;//据查询您当前所在地为非认证省份
    public string strCanSai2;//请确认位置后再试
    public string strCanSai3;//你星银卡不足暂时无法参加
    /// <summary>
    /// strCanSai to strCanSai8 form an unbroken run. strCanSai4 has no inline note beside it.
    /// </summary>
    public string strCanSai4;
    public string strCanSai5;//已达到最大金豆须要签到领取后才可参加赫斯卡
    public string strCanSai6;//您已参加系列赛中的一场比赛，在比赛结束之前不可参加其他的比赛哦 【签到系列賿
    public string strCanSai7;//您已参加系列赛中的一场比赛，在比赛结束之前不可参加其他的比赛哦 【统计赛】
    public string strCanSai8;//你今日卡低不足500万哦~  【卡低小于500万系列枿
    public string strBiSaiTips;//领取成功    [挑战今晚足{球赛}，高额奖金派不停！【系列赛签到-足球系列赛采用组队排名积分制。游戏玩家不仅要保证足球赛胜负预测的准确，还要通过游戏卡低提高自己得分积分，总积分累计进行排名领取奖励。
    public string strBiSaiTips1;//【挑战今晚足{球赛}，高额奖金派不停！【豆乐军扛】系列足球赛以组队冲榜形式参赛，竞猜足球比分，猜中安全区即算中赛，用中赛次数及1北京赛事训彼效应排名后兑换京豆。
    public string strBiSaiTips2;//【应撝？TMX比赛场】TMX比赛场采用两局积分赛制，最高分者晋级至当天比赛决斎中赛个获得30000卡君
    /// <summary>
    /// strBiSaiTips to strBiSaiTips10 run unbroken, starting with the unnumbered strBiSaiTips.
    /// </summary>
    public string strBiSaiTips3;
    public string strBiSaiTips4;
    public string strBiSaiTips5;
    public string strBiSaiTips6;
    public string strBiSaiTips7;//【比赛结束】本场【定巡角】挑战赛已结束，您在本场比赛共获得【排名】名！感谢您的参与
    public string strBiSaiTips8;
    public string strBiSaiTips9;
    public string strBiSaiTips10;//【比赛揭晓】恭喜您闯入决赛！抓紧领取海量话费啦~
    public string strNoPos;//没有获取到地图定位，请再次尝试
    public string strJinYan;//您已被禁言
    public string strNoPlayer;//没有掷到玩军﹐？
    public string strCTip0;//您确定要打开粉包/房包/红包？
    public string strCTip1;//您确定要随机挖矿吗？
    public string strCTip2;//您确定要背着打开玫瑰格？
    public string strBaoFangHao;//当前选中的背包孔
    /// <summary>
    /// strjiabeiTip and strjiabeiTip1 are a pair of separate fields.
    /// </summary>
    public string strjiabeiTip;
    public string strjiabeiTip1;
    public string strVipChat;//VIP专享的趣味玩法
    public string strHaveTips; //用户被禁言后消息，分钟
    public string strshouchong;
    public string strVIPTips;
    public string strNewMsg;//请求下一个有新消息的排友
    public string strcurrDiJin;
    public string strcurrDiJin1;//下一个地她？点击可打开：
    public string gifttips;
    public string strLeiDa_Fail;
    public string strCarTime;
    public string strCarDes;
    public string strCreateDeskTip;
    public string strPayFail;
    public string strBagCarUse;
    public string strNoOpen;
    public string strstep2;
    public string strstep3;
    public string strCaifuIndex;
    public string strCaifuIndex1;//三个1000
    //百宝箱
    public string Newunbounded;//"您已经除将<color =# ff0000>商店特权</color>设置为您喜爱的卡槽主题！产地通知您去除特权后您的卡槽主题恢复为原始卡槽"
    public string NewJiFen;//“恭喜您，现金红包盲盒开出来更多的金额了！”（您的VIP等级为***级，当前福利积分为***）
    /// <summary>
    /// WebPlayer用
    /// </summary>
    public string[] NewstrWinning;//“【会员&KING&***】+提现+***元”
    /// <summary>
    /// shareString and shareString1 are independent strings. The invitation fields that follow form
    /// their own group.
    /// </summary>
    public string shareString;//“分享成功！”
    public string shareString1;//分享获奖说明
    public string shareNum;//分享码
    public string invitationString;//“现金红包100%获赠哦~”
    public string invitationString1;//“如果您的朋友也想想广赚现金红包，请分享您的邀请码，对方成功下载激活游戏后，提交你的邀请码，你们都可获得现金红福遊！”
    public string invitationNum;//“您的邀请码”
    #region www用提示语
    public string operation;//操作
    /// <summary>
    /// These sign-up and nickname prompts are plain strings, and each stays null until assigned.
    /// </summary>
    public string Phoneprompt;//手机号提示
    public string Passwordprompt;//密码提示
    public string PassworON;//确认密码必须与您上面输入密玿樱?/怎么什么都么啥提示语0.0
    public string verificationrompt;//验证码提示
    public string againsend;//重新发送
    public string sendString;//获取验证码
    public string NickName;//亲爱的[%s_游戏玩家],同时也是您的游戏昵称,十一点基金之前的玩家仍保留原有昵称,尾数888888的为VIP玩家,尾数666666的为钻石会员 ， 尾数999999的为金豆会员  对接会员状态生效中[2020-12-12],根木没有这东西
    public string NickTips;//您可于[游戏大厅右侧玩家头像]的[玩家信息]点击修改昵称，进入游戏后点击自己的头像中在玩家信息中点击昵称修改
    public string PasswordNoSame;//为保障您的个人隐私安全，建议您重新设置不少于8位大小写同时含数字、特殊符号的密码
    public string SendNick;//昵称更改
    public string senduerNO;//您无法更改昵称
    public string senduers;//因为您的账号目前还处于[2020-11-14]有效期内的会员身份中，昵称还不能更改，如点击我已知晓则进入游戏
    public string sendNickNO;//您可花费[10,00金豆/钻石]自由更换自己的游戏昵称
    public string getAgain;//一键获赠"重新获取"两个文字变换
    public string getYanZM;//已发验证码
    public string inputName;//请输入您的姓名
    public string inputPhone;//请输入您的手机号
    /// <summary>
    /// 公会
    /// </summary>
    public string guildLv;//亲友团等级
    /// <summary>
    /// The guild strings are independent fields.
    /// </summary>
    public string giveAway;//一键赠送（竞技点）
    public string JoinGuild;//  加入亲友壿
    public string ExitGuild;//退出亲友团
    public string Level;//等级
    public string People;//人数
    public string VipGive;//vip赠送  
    public string WaitResult;//等待领取结果
    public string HaveExitGuild;//您已退出亲友钿?
    public string NoGuid;//抱歉您当前未加入亲友团，不可领取
    public string FillInfoTips;//请先将您的个人信息及收货地址填写在百宝箱的积分兑换处
    public string PlayerExit;//玩家已退出游戏
    /// <summary>
    /// 周长活动
    /// </summary>
    public string sendZCString;//发送至周长兄弟财富soso邮件信箱
    /// <summary>
    /// propsNum holds text only. The count itself has to be appended by the caller.
    /// </summary>
    public string propsNum;//道具数量为
    /// <summary>
    /// 地址
    /// </summary>
    public string nameNull;//请输入姓名
    /// <summary>
    /// The address prompts follow nameNull, one field for each input.
    /// </summary>
    public string PhoneNull;//请输入手机号码
    public string PostcodeNull;//请输入邮政编码
    public string AddressNull;//请输入收货地址
    /// <summary>
    /// 卡种类型
    /// </summary>
    public string[] Katype;//住宅费/房租/物业费/阳台费
    /// <summary>
    /// vip 奖包
    /// </summary>
    public string vipJb;//赠
    /// <summary>
    /// vipJb and vipCW are separate fields.
    /// </summary>
    public string vipCW;//层外金币
    /// <summary>
	/// 乐豆奖金抽奖
	/// </summary>
    public string LedouJJJ;//乐豆奖金
    /// <summary>
    /// 破坏豆乐福
    /// </summary>
    public string currentdefense;//当前的防御系统为
    /// <summary>
    /// damage and bankMoney are unrelated fields that happen to sit next to each other.
    /// </summary>
    public string damage;//开始对敌人的乐豆福造成了损坏，请小心敌人开始进攻了。
    public string bankMoney;//银行进入金额不符合条件
    /// <summary>
    /// Vip1享受的权利
    /// </summary>
    public string Vipexclusive;//Vip1享受的专属特权

    /// <summary>
    /// Vip3享受的特权
    /// </summary>
    public string Vip3exclusive;
    /// <summary>
    /// Vip3exclusive to Vip3exclusive2 are three separate strings.
    /// </summary>
    public string Vip3exclusive1;
    public string Vip3exclusive2;

    /// <summary>
    /// 私人房间
    /// </summary>
    public string PrivateRooms;//私人房间
    /// <summary>
    /// NoPeople and NoPeople1 are distinct fields.
    /// </summary>
    public string NoPeople;
    public string NoPeople1;//好友已离开房间
    /// <summary>
    /// 密贴
    /// </summary>
    public string Passwordamend;//密码修改
    /// <summary>
    /// These are separate password and amount strings, each null until assigned.
    /// </summary>
    public string SavemoneyNum;//存入金额
    public string Drawmoney;//取出金额
    public string Passwordtwo;//确认密码必须与您上面输入密码相同
    /// <summary>
    /// 资金转换
    /// </summary>
    public string fundingString;//输入转入数量
    /// <summary>
    /// fundingString, fundingMoney, FundingOk and MoneyError are the fields for this action.
    /// </summary>
    public string fundingMoney;//转入
    public string FundingOk;//转入成功
    public string MoneyError;//输入金额不正确
    /// <summary>
    /// 刷卡ID教验
    /// </summary>
    public string IDString;//不允许输入的ID中存在敏感字符，请重新输入
    /// <summary>
    /// IDString and IDString1 are separate messages. Which one applies is chosen by whoever reads
    /// them.
    /// </summary>
    public string IDString1;//不允许输入的ID中存在系统占用字符，请重新输入
    /// <summary>
    /// 头像相关
    /// </summary>
    public string headdefault;//个性化头像需要安装在玩家录的头像文件夹内
    /// <summary>
    /// headdefault, headdefault1 and headdefault2 form one numbered run, and the other head fields
    /// stand alone.
    /// </summary>
    public string headdefault1;//如头像设置未成功，请刷新页面重试
    public string headdefault2;//家娓头像不可删除
    public string HeadDelNo;//您所选择的头像不可删除
    public string headupload;
    public string Delhead;
    public string sethead;//设置成功！
    public string ModifyHead;//头像已更改   
    public string Perfectinformation;//您的个人信息已补全，  展示已更改
    public string Perfectinformation1;//个人信息已完善，请检杨鄍??   键盘</title>
    /// <summary>
    /// 踢人可能会用
    /// </summary>
    public string kickingUers;//最近牌桌用户
    /// <summary>
    /// kickingUers and kickingstring are independent fields.
    /// </summary>
    public string kickingstring;//确认把用户名繨正踢出亲友团
    /// <summary>
    /// 幻想
    /// </summary>
    public string FangKui;//防守
    /// <summary>
    /// 转增操作
    /// </summary>
    public string GivingOK;//转赠成功
    /// <summary>
    /// Success and failure come as paired fields (Giving, Toreceive, Del), and the reader picks one
    /// of each pair.
    /// </summary>
    public string GivingNo;//转赠失败
    public string ToreceiveOk;//领取成功
    public string ToreceiveNo;//领取失败兽
    public string DelOk;//删除成功
    public string DelNo;//删除失败
    /// <summary>
    /// 用海比赛场签到领取京豆
    /// </summary>
    public string SigninOk;//签到领取成功
    /// <summary>
    /// 统计赛比赛场说明领取面版
    /// </summary>
    public string UersAgreedto;//用户同意
    /// <summary>
    /// 玩家排行榜
    /// </summary>
    public string LeijimoneyString;//总积分
    /// <summary>
    /// These ranking and record strings end the class. Like the rest, they are null until assigned.
    /// </summary>
    public string luckycardTishi;//每天拥有3次签到领取京豆机会，分别每两个小时恢复一次，签到累积周期为每天的0点00分。
    public string recordJVTishi;
    public string recordJVShiName;
    public string recordJVName;
    public string recordJVYIName;
    public string recordJVYIMoeny;
    #endregion 
}

/// <summary>
/// This class holds one text entry and its sound as two strings. Both are null until set.
/// </summary>
public class phraseXml
{
    /// <summary>
    /// duanyu is the same name as the list field in phraseTips, so in nested data the key is reused
    /// at two levels.
    /// </summary>
    public string duanyu;
    public string duanyuSound;
}
/// <summary>
/// This class has the same shape as phraseXml, with a text field and a sound field.
/// </summary>
public class commonlyXml
{
    public string Changyongduanyu;
    public string ChangyongduanyuSound;
}
/// <summary>
/// phraseTips wraps a list of phraseXml entries. The list is null until assigned, so enumerating it
/// first throws.
/// </summary>
public class phraseTips
{
    public List<phraseXml> duanyu;
}
/// <summary>
/// Commonly wraps a list of commonlyXml entries under the same name as the inner text field.
/// </summary>
public class Commonly
{
    public List<commonlyXml> Changyongduanyu;
}
/// <summary>
/// This class holds three independent rule strings, numbered from 2 to 4.
/// </summary>
public class MatchRuleXml
{
    public string matchType2;
    public string matchType3;
    public string matchType4;
}
/// <summary>
/// RuleText holds a single block of text.
/// </summary>
public class GameRuleXml
{
    public string RuleText;
}

/// <summary>
/// This class pairs an FAQ body with its title.
/// </summary>
public class FAQAndTitle
{
    public string FAQText;
    public string Title;
}

/// <summary>
/// InputInfo holds numbers only, and every field starts at 0.
/// </summary>
public class InputInfo
{
    /// <summary>
    /// money and level are int, capped at 2,147,483,647.
    /// </summary>
    public int money;
    public int level;//红包等级
    public int givetype;//现金红包类型
    /// <summary>
    /// givevalue and coin are long, so they can hold values above the int cap, for example
    /// 3,000,000,000.
    /// </summary>
    public long givevalue;
    public long coin;
    /// <summary>
    /// descindex is an int index. The class does not check it against any range.
    /// </summary>
    public int descindex;
}

//游戏中调试信息打印
public class GameDebug
{
    /// <summary>
    /// BitConverter.ToString writes each byte as two uppercase hex digits joined by hyphens: {0x01,
    /// 0xAB} gives "01-AB", and an empty array gives "". A null array throws.
    /// </summary>
    public static string PrintByte2String(byte[] date)
    {
        return System.BitConverter.ToString(date);
    }

    /// <summary>
    /// This overload converts only the first leng bytes. If leng is negative or larger than the
    /// array, BitConverter throws.
    /// </summary>
    public static string PrintByte2String(byte[] date, int leng)
    {
        return System.BitConverter.ToString(date, 0, leng);
    }
    /// <summary>
    /// Each short is written in lowercase hex with no padding and with a leading space: {10, 255}
    /// gives " a ff". A negative value shows its 16-bit pattern, so -1 gives "ffff".
    /// </summary>
    public static string PrintInt162String(short[] date, int leng)
    {
        string retStr = string.Empty;
        // The loop reads date[0] to date[leng-1]. A leng of 0 or less returns an empty string, and
        // a leng beyond the array length throws IndexOutOfRangeException.
        for (int i = 0; i < leng; i++)
        {
            retStr = retStr + " " + date[i].ToString("x");
        }

        return retStr;
    }
    /// <summary>
    /// This overload formats the whole array the same way. It returns an empty string for an empty
    /// array and throws on null.
    /// </summary>
    public static string PrintInt162String(short[] date)
    {
        string retStr = string.Empty;
        for (int i = 0; i < date.Length; i++)
        {
            retStr = retStr + " " + date[i].ToString("x");
        }

        return retStr;
    }
}
