/*
 * Builds list rows, a leave-game prompt and an activity bidding form for NGUI-style panels
 * (UILabel, UISprite, UIInput), and declares the plain data classes those panels and their JSON
 * replies use. HongbItem fills one row from a Fa_Hong record in one of three layouts. It keeps
 * that record's ids in fields, so its click handlers work only after Init has run. Several data
 * classes add each new instance to a static list from their constructor, so creating one changes
 * shared global state. Map placement of nearby players goes through MyLBSFrind.jwToxs, which turns
 * coordinates into screen offsets using the LbsStore bounds and the current zoom.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// A row component whose Init chooses the texts, colours, sprites and visible buttons from a state
/// code; sm_qiangHb and sm_xiangq then read the ids that Init stored.
/// </summary>
public class HongbItem : MonoBehaviour
{
	[SerializeField]
	UILabel Lbdesc;
	[SerializeField]
	UILabel item;
	[SerializeField]
	UILabel LbdName;
	[SerializeField]
	GameObject Btnbuy;
	[SerializeField]
	UILabel Butname;
	[SerializeField]
	UISprite ButBg;
	[SerializeField]
	GameObject Btnxiangq;
	[SerializeField]
	UISprite texico;
	[SerializeField]
	UISprite texBiao;
	/// <summary>
	/// UID and Hong_index are set only by the state 1 and state 2 layouts; time, num, WCNum and
	/// RoomType only by state 2. After a state 3 Init they keep earlier values, or zero on a fresh
	/// component.
	/// </summary>
	private int UID;
	int Hong_index;
	int time;
	int num;
	int WCNum;
	int RoomType;
	//1附近红包  2红包详情    3群发详情
	public void Init(Fa_Hong fa_hong, int state)
	{
		// Any state other than 1, 2 or 3 leaves the row untouched. State 1 shows Btnbuy, whose
		// look depends on Hong_state: values 2, 4, 5 and 6 grey it out and all other values leave
		// it clickable.
		if (state == 1)
		{
			LbdName.text = ConstString.Constring.HongStrQname;
			LbdName.color = new Color32(190, 83, 15, 255);
			// The shortened name is assigned back to fa_hong.U_Nike; a six-character nickname
			// becomes its first four characters plus "...". Unlike state 3, there is no null check
			// here.
			if (fa_hong.U_Nike.Length > 4)
			{
				fa_hong.U_Nike = fa_hong.U_Nike.Substring(0, 4) + "...";
			}
			// HongName with type 0 picks the descriptive word from the amount's tier, so the same
			// row text changes at 100000, 1000000 and 10000000.
			Lbdesc.text = string.Format(ConstString.Constring.HongStrXQname, fa_hong.U_Nike, fa_hong.Hong_moneg, HongName(fa_hong.Hong_moneg, 0));
			// Hong_Bitem is passed as text to GetNoralTimeShow, which lets GameSDK.GetNoralTime
			// turn it into a DateTime.
			item.text = GetNoralTimeShow(fa_hong.Hong_Bitem.ToString()) + ConstString.Constring.HongSC;
			texBiao.gameObject.SetActive(false);
			UID = fa_hong.UID;
			Hong_index = fa_hong.Hong_index;
			// States 4 and 5 share the button text HongStrCHB, and states 2 and 6 share
			// HongStrWYC. Only state 2 keeps the orange name colour and the ico60_30 icon; the
			// others turn the name grey and use ico60_31.
			if (fa_hong.Hong_state == 2)
			{
				LbdName.text = ConstString.Constring.HongStrYQname;
				LbdName.color = new Color32(190, 83, 15, 255);
				Butname.text = ConstString.Constring.HongStrWYC;
				Butname.color = new Color32(255, 255, 255, 141);
				ButBg.spriteName = "anniu_03";
				// Turning off the BoxCollider stops the button from receiving touches, while the
				// grey sprite and half-alpha text show it as inactive.
				Btnbuy.GetComponent<BoxCollider>().enabled = false;
				texico.spriteName = "ico60_30";
			}
			else if (fa_hong.Hong_state == 4)
			{
				LbdName.text = ConstString.Constring.HongStrYBQname;
				LbdName.color = new Color32(120, 120, 120, 255);
				Butname.text = ConstString.Constring.HongStrCHB;
				Butname.color = new Color32(255, 255, 255, 141);
				ButBg.spriteName = "anniu_03";
				Btnbuy.GetComponent<BoxCollider>().enabled = false;
				texico.spriteName = "ico60_31";
			}
			else if (fa_hong.Hong_state == 5)
			{
				LbdName.text = ConstString.Constring.HongStrGQname;
				LbdName.color = new Color32(120, 120, 120, 255);
				Butname.text = ConstString.Constring.HongStrCHB;
				Butname.color = new Color32(255, 255, 255, 141);
				ButBg.spriteName = "anniu_03";
				Btnbuy.GetComponent<BoxCollider>().enabled = false;
				texico.spriteName = "ico60_31";
			}
			else if (fa_hong.Hong_state == 6)
			{
				LbdName.text = ConstString.Constring.HongStrGQname;
				LbdName.color = new Color32(120, 120, 120, 255);
				Butname.text = ConstString.Constring.HongStrWYC;
				Butname.color = new Color32(255, 255, 255, 141);
				ButBg.spriteName = "anniu_03";
				Btnbuy.GetComponent<BoxCollider>().enabled = false;
				texico.spriteName = "ico60_31";
			}
			else
			{
				// This branch sets back every button property the grey branches change: full
				// alpha, the active sprite and an enabled collider. A row that was first drawn
				// greyed out is fully restored when Init runs again with an open state.
				Butname.text = ConstString.Constring.HongStrCHB;
				Butname.color = new Color32(255, 255, 255, 255);
				ButBg.spriteName = "LoginPrize_btn_08";
				Btnbuy.GetComponent<BoxCollider>().enabled = true;
				texico.spriteName = "ico60_30";
			}
			Btnbuy.SetActive(true);
			Btnxiangq.SetActive(false);
		}
		else if (state == 2)
		{
			// These values are kept only so that sm_xiangq can pass them on to the detail frame.
			UID = fa_hong.UID;
			Hong_index = fa_hong.Hong_index;
			time = fa_hong.Hong_Bitem;
			num = fa_hong.Hong_F_num;
			WCNum = fa_hong.Hong_WChai_num;
			RoomType = fa_hong.RoomType;
			if (fa_hong.Hong_WChai_num > 0)
			{
				LbdName.text = ConstString.Constring.HongStrPS;
				LbdName.color = new Color32(190, 83, 15, 255);
				// When RoomType is not zero, one is taken off one of the two counts. With
				// Hong_F_num 5 and Hong_WChai_num 2 the text gets 2 and 2, and with 2 and 2 it
				// gets 0 and 1. With RoomType 0 and 5 and 2 it gets 3 and 2.
				if (RoomType != 0)
				{
					if (fa_hong.Hong_F_num - fa_hong.Hong_WChai_num == 0)
					{
						Lbdesc.text = string.Format(ConstString.Constring.HongStrPSXQ, fa_hong.Hong_moneg, HongName(fa_hong.Hong_moneg, 0), fa_hong.Hong_F_num - fa_hong.Hong_WChai_num, fa_hong.Hong_WChai_num - 1);
					}
					else
					{
						Lbdesc.text = string.Format(ConstString.Constring.HongStrPSXQ, fa_hong.Hong_moneg, HongName(fa_hong.Hong_moneg, 0), fa_hong.Hong_F_num - fa_hong.Hong_WChai_num - 1, fa_hong.Hong_WChai_num);
					}
				}
				else
				{
					Lbdesc.text = string.Format(ConstString.Constring.HongStrPSXQ, fa_hong.Hong_moneg, HongName(fa_hong.Hong_moneg, 0), fa_hong.Hong_F_num - fa_hong.Hong_WChai_num, fa_hong.Hong_WChai_num);
				}
				item.text = GetNoralTimeShow(fa_hong.Hong_Bitem.ToString()) + ConstString.Constring.HongSC;
				texBiao.gameObject.SetActive(true);
				texico.spriteName = "ico60_33";
				texBiao.spriteName = "Hong_1_1";
			}
			else
			{
				LbdName.text = ConstString.Constring.HongStrBQW;
				LbdName.color = new Color32(120, 120, 120, 255);
				Lbdesc.text = string.Format(ConstString.Constring.HongStrBQWXQ, fa_hong.Hong_moneg, HongName(fa_hong.Hong_moneg, 0));
				item.text = GetNoralTimeShow(fa_hong.Hong_Bitem.ToString()) + ConstString.Constring.HongSC;
				texBiao.gameObject.SetActive(true);
				texico.spriteName = "ico60_34";
				texBiao.spriteName = "Hong_1_3";
			}
			// A Hong_state of 5 overrides the label and icons chosen above, whatever
			// Hong_WChai_num was.
			if (fa_hong.Hong_state == 5)
			{
				LbdName.text = ConstString.Constring.HongStrHBGQ;
				LbdName.color = new Color32(120, 120, 120, 255);
				texBiao.gameObject.SetActive(true);
				texico.spriteName = "ico60_34";
				texBiao.spriteName = "Hong_1_3";
			}
			Btnbuy.SetActive(false);
			Btnxiangq.SetActive(true);
		}
		else if (state == 3)
		{
			// The name is replaced only when the NameRegex result is longer than four characters,
			// and then by the first four characters of that result; shorter names keep their
			// unprocessed form.
			if (fa_hong.U_Nike != null && MessageLogic.NameRegex(fa_hong.U_Nike).Length > 4)
			{
				fa_hong.U_Nike = MessageLogic.NameRegex(fa_hong.U_Nike).Substring(0, 4) + "...";
			}
			// Type 1 picks the title from the HongName4–HongName7 set, using the same amount tiers
			// as the description.
			LbdName.text = HongName(fa_hong.Hong_moneg, 1);
			LbdName.color = new Color32(190, 83, 15, 255);
			Lbdesc.text = string.Format(ConstString.Constring.HongStrQXQ, fa_hong.U_Nike, fa_hong.Hong_moneg, HongName(fa_hong.Hong_moneg, 0), fa_hong.U_Hong_mong);
			item.text = GetNoralTimeShow(fa_hong.Hong_Bitem.ToString()) + ConstString.Constring.HongSC;
			texBiao.gameObject.SetActive(true);
			texico.spriteName = "ico60_36";
			texBiao.spriteName = "Hong_1_2";
			// This layout shows neither button and stores no ids, so the click handlers would use
			// values from an earlier Init.
			Btnbuy.SetActive(false);
			Btnxiangq.SetActive(false);
		}
	}

	//抢红包
	public void sm_qiangHb()
	{
		// The stored UID and Hong_index are forwarded together with the fixed mode value 1.
		UIManage.Self.GetFrm<UIFrmCHB>().Show(UID, Hong_index, 1);
	}
	//红包详情
	public void sm_xiangq()
	{
		// The detail frame is shown before UIFrmHongBao is hidden. The time is converted again
		// here from the raw value saved by Init.
		UIManage.Self.GetFrm<UIFrmQiangCaiXiangQ>().Show(UID, Hong_index, GetNoralTimeShow(time.ToString()), num, WCNum,RoomType);
		UIManage.Self.GetFrm<UIFrmHongBao>().Hide();
	}
	/// <summary>
	/// 得到本地时间
	/// </summary>
	/// <returns>The noral time show.</returns>
	/// <param name="time">Time.</param>
	public string GetNoralTimeShow(string time)
	{
		// Hours and minutes are padded to two digits, so hour 9 and minute 5 give "09:05". Year,
		// month and day are joined unpadded with "-", so a single-digit month shows one digit.
		DateTime dtime = GameSDK.GetNoralTime(time);
		string h = string.Empty;
		string m = string.Empty;
		if (dtime.Hour < 10)
		{
			h = "0" + dtime.Hour.ToString();
		}
		else
		{
			h = dtime.Hour.ToString();
		}
		if (dtime.Minute < 10)
		{
			m = "0" + dtime.Minute.ToString();
		}
		else
		{
			m = dtime.Minute.ToString();
		}

		string stimeR = dtime.Year + "-" + dtime.Month + "-" + dtime.Day + " " + h + ":" + m;
		return stimeR;
	}

	/// <summary>
	/// Tier boundaries: below 100000 (including negatives), 100000 to 999999, 1000000 to 9999999,
	/// and 10000000 and above. For example, 250000 gives HongName1 with type 0 and HongName5 with
	/// type 1. Any type other than 0 or 1 returns HongName.
	/// </summary>
	public string HongName(long mong, int type)
	{
		string STRH = ConstString.Constring.HongName;
		if (type == 0)
		{
			if (mong < 100000)
			{
				STRH = ConstString.Constring.HongName;
			}
			else if (mong < 1000000 && mong >= 100000)
			{
				STRH = ConstString.Constring.HongName1;
			}
			else if (mong < 10000000 && mong >= 1000000)
			{
				STRH = ConstString.Constring.HongName2;
			}
			else if (mong >= 10000000)
			{
				STRH = ConstString.Constring.HongName3;
			}
		}
		else if (type == 1)
		{
			if (mong < 100000)
			{
				STRH = ConstString.Constring.HongName4;
			}
			else if (mong < 1000000 && mong >= 100000)
			{
				STRH = ConstString.Constring.HongName5;
			}
			else if (mong < 10000000 && mong >= 1000000)
			{
				STRH = ConstString.Constring.HongName6;
			}
			else if (mong >= 10000000)
			{
				STRH = ConstString.Constring.HongName7;
			}
		}
		return STRH;
	}
}
/// <summary>
/// A row that shows one Huafei amount and, when clicked, opens UIFrmHFItem with that amount.
/// </summary>
public class HuafItem : MonoBehaviour
{
	[SerializeField]
	UILabel lbName;
	[SerializeField]
	UILabel lbDesc;
    [SerializeField]
	UILabel lbCoin;

	/// <summary>
	/// Stays empty until Init runs, and Sm_huafeiDH passes whatever value it holds.
	/// </summary>
	string Hufei = string.Empty;

	public void Init(string Huafei, int num)
	{
		lbName.text = string.Format(ConstString.Constring.strGetHuafei, Huafei);
		lbDesc.text = string.Format(ConstString.Constring.strGBT, Huafei, Huafei);
        lbCoin.text = Huafei;
		Hufei = Huafei;
	}

	public void Sm_huafeiDH()
	{
        Debug.LogError("MessageLogic.DHhuafei==>" + MessageLogic.DHhuafei);
		UIManage.Self.GetFrm<UIFrmHFItem>().ShowBuyItem(Hufei, MessageLogic.DHhuafei);
	}
}
/// <summary>
/// A confirmation panel for leaving the game. The static Self is set only by the first instance
/// whose Start runs, and stays null before that.
/// </summary>
public class INdexBang : UIFrmBase
{
	[SerializeField]
	GameObject HallMsgBang;
	[SerializeField]
	UILabel neirong;
	[SerializeField]
	GameObject BtnQue;

	private static INdexBang self;
	public static INdexBang Self
	{
		get
		{
			return self;
		}
	}

	/// <summary>
	/// Both objects start hidden. The panel depth of 430 makes it draw above panels with lower
	/// depth.
	/// </summary>
	void Start()
	{
		HallMsgBang.SetActive(false);
		BtnQue.SetActive(false);
		HallMsgBang.GetComponent<UIPanel>().depth = 430;
		if (self == null)
		{
			self = this;
		}

	}
	/// <summary>
	/// Runs every frame: BtnQue is visible only while the current room index is 3 and
	/// GameMatchs.ISMacthTime2 is true. In that case the label is also rewritten with the current
	/// local time each frame.
	/// </summary>
	void Update()
	{
		if (Room.currRoomInfo.roomIndex == 3 && GameMatchs.ISMacthTime2())
		{
            BtnQue.SetActive(true);
            neirong.text = ConstString.Constring.BishiTSTQ + System.DateTime.Now.ToString("yyyy-MM-dd HH"+"："+"mm");
		}
		else
		{
			BtnQue.SetActive(false);
		}
	}
	public void Show()
	{
		HallMsgBang.SetActive(true);
        // The time is formatted with a full-width colon between hours and minutes, the same as in
        // Update.
        neirong.text = ConstString.Constring.BishiTSTQ + System.DateTime.Now.ToString("yyyy-MM-dd HH"+"："+"mm");
	}
	/// <summary>
	/// The order is: report the click event, clear IsInGameing, notify the current match if there
	/// is one, and then leave the game based on the player's state. Only a playing state sends
	/// SendMsg_4_1 first. Any state other than Free or Playering is forced to Free before leaving.
	/// </summary>
	public void OKTxit()
	{
		velnetraTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_LeaveGame");

		MessageLogic.IsInGameing = false;
		GameMatchInfo match = GameMatchs.GetCurrRoomMatch();
		if (match != null)
		{
			MessageLogic.SendMsg_2_88(match.match_type, match.bsIndex);
		}
		if (Desk.Players[0].State == (int)PlayerState.Free)
		{
			UIManage.Self.LeaveGame();
		}
		else if (Desk.Players[0].State == (int)PlayerState.Playering)
		{
			GameMsg.Self.SendMsg_4_1(false);
			UIManage.Self.LeaveGame();
		}
		else
		{
			Desk.Players[0].State = (int)PlayerState.Free;
			UIManage.Self.LeaveGame();
		}

		// The panel is hidden and the game info frame closed after the leave call, in every
		// branch.
		HallMsgBang.SetActive(false);
		UIFrmGameInfo.Self.Sm_close_exit();

	}
	public void heid()
	{
		HallMsgBang.SetActive(false);
	}
}
//几个附近玩家界面的全局变量
public class LbsStore
{
    /// <summary>
    /// Mutable static settings shared by the nearby-player screens; the const map bounds cannot be
    /// changed at runtime.
    /// </summary>
    public static string SearchTyp = ConstString.Constring.strLbsQiPaiShi;//搜索类型
    public static int SearchCost = 50;//搜索费用
    public static int CaishenCost = 50;//冲榜费用
    public static long FabuCost = 10000;//发布活动
    public static int SearchNum = 5;//搜索条数
    public static int CurAreaNum = 0;//当前区域编号
    public static int MaxLBSFriend = 300;
    public static string NO1 = string.Empty;
    /// <summary>
    /// The four map marks are offsets around the player's own coordinates. jwToxs scales them by
    /// the zoom to find the map edges, and each pair is symmetric about zero.
    /// </summary>
    public const float Map_TopMark = 0.00595675f;  //地图上方标记
    public const float Map_DownMark = -0.00595675f;  //地图下方标记
    public const float Map_LeftMark = -0.01226005f;  //地图左方标记
    public const float Map_RightMark = 0.01226005f;  //地图右方标记
    public const float Map_Distance = 2.6066666f;  //附近玩家搜索范围
    public static string NONick1 = string.Empty;
    public static int MaxPoint = 50;
}
// 附近玩家的实体类
public class NearPlayer
{
    /// <summary>
    /// Every field is a string, including counts, so callers parse them before using them as
    /// numbers.
    /// </summary>
    public string arr0; //系统类型
    public string arr1; //系统指令
    public string result; //成败
    public string msg; //附加消息提示玩家
    public Nearplayerinfo[] userarr;  //数据列表
    public string sum; //列表数量
    public string no1; //财神id
    public string arr7;  //数据签名
}
// 附近玩家实体类
public class Nearplayerinfo
{
    public string id; //玩家ID
    public string sex; //玩家性别
    /// <summary>
    /// Coordinates are kept as text in j and w, like the other reply fields.
    /// </summary>
    public string j; //经度
    public string w; //纬度
    public string t; //时间
}
// 附近促销信息的实体类
public class NearPromotional
{
    /// <summary>
    /// Same reply shape as NearPlayer, but without the no1 field.
    /// </summary>
    public string arr0; //系统类型
    public string arr1; //系统指令
    public string result; //成败
    public string msg; //附加消息提示玩家
    public NearPromotionalinfo[] userarr;  //数据列表
    public string sum; //列表数量
    public string arr7;  //数据签名
}
// 附近促销信息实体类
public class NearPromotionalinfo
{
    public string id; //玩家ID
    public string j; //经度
    public string w; //纬度
    public string s; //说明
    public string ot; //到期时间
    public string t; //时间
}
// 附近场所的实体类
public class NearHouse
{
    /// <summary>
    /// Besides the places, the reply can carry activity entries of the same type as NearHD.acts.
    /// </summary>
    public string arr0; //系统类型
    public string arr1; //系统指令
    public string result; //成败
    public string msg; //附加消息提示玩家
    public NearHouseinfo[] placearr;  //数据列表
    public NearHDItem[] acts;
}
// 附近场所实体类
public class NearHouseinfo
{
    public string name; //名称
    public string address; //地址
    public string telephone; //电话
    public string location; //位置
}
//本地附近玩家
public class MyLBSFrind
{
    /// <summary>
    /// Type is not set by the constructor; it is passed to LbsPlayerItem.InitItem when the point is
    /// drawn.
    /// </summary>
    public int Type; //0为附近玩家  1不为附近玩家
    public string uid = string.Empty;
    public string nick = string.Empty;
    public string head = string.Empty;
    public int sex = 2;
    public string game = "0";
    public string viplv = "0";
    public string msg = string.Empty;
    public string sign = string.Empty;
    public string stime = "0";
    public string charm = string.Empty;
    public string uinfo = string.Empty;
    public int MemLv = 1;
    public string coin = "0";
    public string phone = string.Empty;
    public string ActName = string.Empty;
    public string Addr = string.Empty;
    public string newhead = string.Empty;
	public string Ptime = string.Empty;
    public float distance;
    /// <summary>
    /// These static lists are shared by all instances and are filled only by the constructor,
    /// according to its addtype argument.
    /// </summary>
    public static List<MyLBSFrind> MyLBSFrindlist = new List<MyLBSFrind>();
    public static List<MyLBSFrind> MyQPSlist = new List<MyLBSFrind>();//活动列表
    public static List<MyLBSFrind> MyHDlist = new List<MyLBSFrind>();//活动列表
    public static List<MyLBSFrind> MyCaiShenList = new List<MyLBSFrind>();         //财神榜列表
    public int QPSVIP = 0;
    public float posx;
    public float posy;
    public bool isadd;
    public LbsPlayerItem MapPoint;
    public Vector3 posV2 = Vector3.zero;
    private Vector3 temppos = Vector3.zero;
    private bool haveInit = false;
    /// <summary>
    /// The world position is read from MapPoint once, on the first call after MapPoint is set, and
    /// then cached. Later moves of MapPoint are not reflected. Until MapPoint is set, each call
    /// returns Vector3.zero and tries again next time.
    /// </summary>
    public Vector3 posWorldV3
    {
        get
        {
            if (!haveInit)
            {
                if (MapPoint != null)
                {
                    haveInit = true;
                    temppos = MapPoint.transform.position;
                }
            }
            return temppos;
        }
    }
    /// <summary>
    /// addtype 0 or 1 goes to MyLBSFrindlist, 2 to MyQPSlist, 3 to MyHDlist and 4 to MyCaiShenList.
    /// Any other value adds the instance to no list.
    /// </summary>
    public MyLBSFrind(int addtype)
    {
        if (addtype == 1 || addtype == 0)
        {
            MyLBSFrindlist.Add(this);
        }
        else if (addtype == 2)
        {
            MyQPSlist.Add(this);
        }
        else if (addtype == 3)
        {
            MyHDlist.Add(this);
        }
        else if (addtype == 4)
        {
            MyCaiShenList.Add(this);
        }
    }
    //算屏宽
    public Vector3 jwToxs(float myposx, float myposy, float zoombeishu, int NScreenWidth)
    {

        // 转化公式 = (当前经度 - 开始经度)/(总经度区间宽度) * 总屏百分比 * 屏宽
        Vector3 pos = Vector3.zero;
        // Lerp clamps its factor, so screens 854 wide or wider use the full horizontal range and
        // narrower screens shrink it in proportion. For example, a width of 427 halves it.
        float MapLeftmark = Mathf.Lerp(0, LbsStore.Map_LeftMark * zoombeishu, NScreenWidth / 854f) + myposx;
        float MapRightmark = Mathf.Lerp(0, LbsStore.Map_RightMark * zoombeishu, NScreenWidth / 854f) + myposx;
        // InverseLerp clamps to 0..1, so points beyond an edge sit on that edge. With width 854
        // and zoom 1, posx equal to myposx gives x 0, and myposx + 0.01226005 gives x 427. A zoom
        // of 0 makes both edges equal, InverseLerp returns 0, and x becomes -width/2.
        pos.x = Mathf.Lerp(-NScreenWidth / 2.0f, NScreenWidth / 2.0f, Mathf.InverseLerp(MapLeftmark, MapRightmark, posx));
        // 转化公式 = (当前纬度 - 开始纬度)/(总纬度区间宽度) * 总屏百分比 * 屏宽
        float MapTopmark = LbsStore.Map_TopMark * zoombeishu + myposy;
        float MapDownmark = LbsStore.Map_DownMark * zoombeishu + myposy;
        // The vertical range is fixed at 240 to -240 with no screen scaling, and the top maps to
        // +240. posy equal to myposy gives y 0.
        pos.y = Mathf.Lerp(240f, -240f, Mathf.InverseLerp(MapTopmark, MapDownmark, posy));
        return pos;
    }
    /// <summary>
    /// A point is placed only if it has a map item and lies closer than the zoom-dependent
    /// distance. float.Parse throws on non-numeric position text.
    /// </summary>
    public void showpoint()
    {
        if (MapPoint != null && distance < UiFrmNewLBS.GetDistanceByzoom())
        {
            posV2 = jwToxs(float.Parse(UiFrmNewLBS.MyPosx), float.Parse(UiFrmNewLBS.MyPosy), UiFrmNewLBS.lbsMapBeishu(), UIFrmBase.normalScreenWidth);
            MapPoint.InitItem(Type, this);
        }
    }
    /// <summary>
    /// A linear search of MyLBSFrindlist only; if a uid appears twice, the entry added first is
    /// returned.
    /// </summary>
    public static MyLBSFrind FindItemByUid(string UID)
    {
        //遍历附近玩家列表
        foreach (MyLBSFrind mshv in MyLBSFrindlist)
        {
            //搜索UID是否存在
            if (mshv.uid == UID)
            {
                //存在返回对象
                return mshv;
            }
        }

        //不存在返回空
        return null;
    }
}
// 获取当前玩家的雷达等级的实体类
public class LeiDaStore
{
    public string arr0; //系统类型
    public string arr1; //系统指令
    public string result; //成败
    public string msg; //附加消息
    /// <summary>
    /// level and uplevel are created with the object, so they are never null unless replaced.
    /// </summary>
    public level0 level = new level0();
    public uplevel1 uplevel = new uplevel1();
    /// <summary>
    /// One shared instance that all code reads and writes.
    /// </summary>
    public static LeiDaStore MyLeidaInfo = new LeiDaStore();
}
// 当前玩家
public class level0
{
    public int level; //等级
    public int friends_limit; //好友上限
    public int get_num; //可领取人数
    public int get_coin; //每个可领取对币数
    public int radii; //搜索半径
    public int vip;
    public int jb; //金币加成
    public int ld;
    public int god; //元宝加成
}
// 升级后的等级
public class uplevel1
{
    public int level; //等级
    public int friends_limit; //好友上限
    public int get_num; //可领取人数
    public int get_coin; //每个可领取对币数
    public int radii; //搜索半径
    public int vip;
    public int jb; //金币加成
    public int ld;
    public int god; //元宝加成
}
//发布活动对象  固定加0
public class FBHDItem
{
    public int HDType;
    public string Name;
    public string Phone;
    public string Address;
    public string Detail;
    public int DayNum;
    public string Myjd;
    public string Mywd;
    public int memlv;
}
//NearHD实体类
public class NearHD
{
    public string arr0; //系统类型
    public string arr1; //系统指令
    public string result; //成败
    public string msg; //附加消息提示玩家
    public NearHDItem[] acts;  //数据列表
}
//NearHD列表元素对象
public class NearHDItem
{
    public string uid; //用户id
    public string type; //活动模板种类
    public string actname; //活动名称
    public string tel; //电话
    public string addr; //地址
    public string detail; //活动说明
    public string stime; //开始时间
    public string otime; //结束时间
    public string jingd; //经度
    public string weid; //纬度

}
//竞标组件
public class LbsbtnActivity : MonoBehaviour
{
    [SerializeField]
    UILabel lbTime;
    /// <summary>
    /// Number of days for the bid, kept between 1 and 30 by btnadd and btnreduce. It is reset to 1
    /// whenever page 1 is shown, and it multiplies FabuCost in the coin check.
    /// </summary>
    int ret = 1;
    [SerializeField]
    UIInput inputName;//活动名称
    [SerializeField]
    UIInput inputphone;//手机号
    [SerializeField]
    UIInput inputdizhi;//地址
    [SerializeField]
    UIInput inputSend;//发送的内容
    [SerializeField]
    GameObject[] Ps;
    /// <summary>
    /// Index 3 closes the component instead of showing a page; any other index shows only Ps[idx].
    /// Index 1 also clears the inputs and the day count. An index outside Ps throws.
    /// </summary>
    public void show(int idx)
    {
        if (idx == 3)
        {
            close();
            return;
        }
        gameObject.SetActive(true);
        foreach (GameObject go in Ps)
        {
            go.SetActive(false);
        }
        Ps[idx].SetActive(true);
        if (idx == 1)
        {
            ret = 1;
            inputName.label.text = ConstString.Constring.strShuruHDName;
            inputphone.label.text = ConstString.Constring.strShuruPhone;
            inputdizhi.label.text = ConstString.Constring.strShuruAddr;
            inputSend.label.text = ConstString.Constring.strLbsActivity;
            //竞标内容清空
            inputName.value = string.Empty;
            inputphone.value = string.Empty;
            inputdizhi.value = string.Empty;
            inputSend.value = string.Empty;
            showtime();
        }
    }
    public void close()
    {
        gameObject.SetActive(false);
    }
    public void sm_p0Confirm()
    {
        show(1);
    }
    ///发送竞标
    public void btnsendSms()
    {

        ///1、验证参数
        if (inputName.value == string.Empty)
        {
            UIManage.Self.ShowAllSuccesTips(ConstString.Constring.strShuruHDName, 3);
            inputName.label.text = ConstString.Constring.strShuruHDName;
            return;
        }
        // The phone must have at least 11 characters and parse as a long; otherwise the tip is
        // shown and nothing more is checked.
        if (inputphone.value == string.Empty || inputphone.value.Length < 11)
        {
            UIManage.Self.ShowAllSuccesTips(ConstString.Constring.strShuruPhone, 3);
            inputphone.label.text = ConstString.Constring.strShuruPhone;
            return;
        }
        else
        {
            try
            {
                long.Parse(inputphone.value);
            }
            catch (Exception)
            {
                UIManage.Self.ShowAllSuccesTips(ConstString.Constring.strShuruPhone, 3);
                inputphone.label.text = ConstString.Constring.strShuruPhone;
                return;
            }
        }
        if (inputdizhi.value == string.Empty)
        {
            UIManage.Self.ShowAllSuccesTips(ConstString.Constring.strShuruAddr, 3);
            inputdizhi.label.text = ConstString.Constring.strShuruAddr;
            return;
        }
        if (inputSend.value == string.Empty)
        {
            inputSend.label.text = ConstString.Constring.strLbsActivity;
            UIManage.Self.ShowAllSuccesTips(ConstString.Constring.strLbsActivity, 3);
            return;
        }
        // The coin check uses the day count: 3 days needs 3 × 10000 = 30000 in m_Coin0.
        if (Desk.Players[0].m_Coin0 < (ret * LbsStore.FabuCost))
        {
            UIManage.Self.ShowAllSuccesTips(ConstString.CoinName[0] + ConstString.Constring.strBuZu, 5);
            return;
        }
        FBHDItem newhd = new FBHDItem();
        newhd.HDType = 0;//表示用户选择的竞标活动
        newhd.Name = inputName.value.Trim();
        newhd.Phone = inputphone.value.Trim();
        newhd.Address = inputdizhi.value.Trim();
        Player mp = Desk.Players[0];
        int mylvv = 0;
        if (mp.VipInfo != null)
        {
            mylvv = mp.VipInfo.VipLevel;
        }
        string newhead = mp.Newhead;
        // An empty new-head value is sent as the text "null" so that its field in the joined
        // string is never empty.
        if (newhead == string.Empty)
        {
            newhead = "null";
        }
        // Index 0 of the format is the separator, placed between uid, nick, head image, new head,
        // VIP level and the message. The separator is removed from the user's text so it cannot
        // add extra fields.
        string msgFinal = string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}", dataStore.splitfu, mp.Uid, mp.Nick, mp.HeadImgName, newhead, mylvv, inputSend.value.Replace(dataStore.splitfu, string.Empty));
        newhd.Detail = msgFinal.Trim();
        newhd.DayNum = ret;
        newhd.Myjd = UiFrmNewLBS.MyPosx;
        newhd.Mywd = UiFrmNewLBS.MyPosy;
        // The member level is worked out from m_Coin6, not from VipInfo as mylvv is.
        newhd.memlv = GameSDK.GetVipLevelByCoin6(Desk.Players[0].m_Coin6);
    }
    public void btnadd()
    {
        ret++;
        if (ret > 30)
        {
            ret = 30;
        }
        showtime();
    }
    public void btnreduce()
    {
        ret--;
        if (ret < 1)
        {
            ret = 1;
        }
        showtime();
    }
    public void sm_chongzhi()
    {
        UIManage.Self.ShowChongzhi();
    }
    public void sm_gamezhuanjin()
    {
        UiFrmNewLBS.Self.Sm_click_Close();
    }
    void showtime()
    {
        lbTime.text = ret.ToString();
    }
}
public class BaseJsonObj
{
    public string arr0;
    public string arr1;
    public string result;
    public string msg;
}
//lbs财神json
public class CaishenJsonObj
{
    /// <summary>
    /// Unlike the other replies, this one carries int ret and value fields in place of arr0 and
    /// arr1.
    /// </summary>
    public int ret;
    public int value;
    public string type;
    public string result;
    public string msg;
}
//lbs减少金币json
public class JianJinbiObj
{
   
    public string arr0;
    public string arr1;
    public string result;
    public string msg;
    /// <summary>
    /// get_coin is typed as int, while the other fields are text.
    /// </summary>
    public int get_coin;
}

public class chatJsonObj
{
    public string arr0;
    public string arr1;
    public string result;
    public string msg;
    public string arr7;
    /// <summary>
    /// A nested object holding the reply's stime.
    /// </summary>
    public chatarr8 arr8;
}
public class chatarr8
{
    public string stime;
}
public class dataStore
{
    /// <summary>
    /// The separator used to join fields in LbsbtnActivity.btnsendSms; user text has it stripped
    /// before joining.
    /// </summary>
    public const string splitfu = "υσξ";
    public static int kuaiPay = 1;// 快钱支付的类型 跳转到网银  或者 用户银行卡
    public static int manPay = 2;// 快钱支付的类型 跳转到网银  或者 用户银行卡

    /// <summary>
    /// Fixed colours that callers can pick by sex.
    /// </summary>
    public static Color32 Color_Nan = new Color32(0, 207, 254, 255);
    public static Color32 Color_Nv = new Color32(254, 150, 203, 255);
    // 我的好友列表
    public static List<MyFriendJson_New> json = new List<MyFriendJson_New>();
    // 获取拉卡拉领取金币信息 
    public static List<Money_leka_Json> leka_json = new List<Money_leka_Json>();
    public static List<Rank_New> rank_json = new List<Rank_New>();   // 获取当前排行榜信息
    /// <summary>
    /// Static lists shared by every screen that uses them; they start empty.
    /// </summary>
    public static List<ImgItem> ImgItem = new List<ImgItem>();
    public static List<ImgItem> LoginNumitme = new List<ImgItem>();
    public static List<ImgItem> ImgUesItem = new List<ImgItem>();
    public static List<NewMyFriendStore> NewMyFriendItme = new List<NewMyFriendStore>();   // 获取当前点对点聊天信息
    public static List<prizeList_appJson> lakalist = new List<prizeList_appJson>();
    
}
// 当前数据类
public class rankUrl
{
    /// <summary>
    /// A static array of three label strings, filled once when the class is first used.
    /// </summary>
    public static string[] lbVal = new string[] { ConstString.Constring.strVipRank, ConstString.Constring.strVipRank, ConstString.Constring.strCharmRank };
}
// 获取拉卡拉领取金币信息 json 外层
public class Money_leka_Json
{
    public string status;
    public string info;
    public Money_lekaItem data;
}
public class Money_lekaItem
{
    public string opt; // 错误状态
    public string info; // $uid查询接口
}
// 好友列表 new json 外层
public class MyFriendJson_New
{
    public string status;   // 状态码
    public string info;   // 提示信息
    public MyFrien_data data;   // 数据

}
// 好友列表数据
public class MyFrien_data
{
    public string count;    // 数量
    public MyFriendStoreNew[] jsonarr;   // 数据源
}
public class MyFriendStoreNew
{
    public string uid;	//玩家ID
    public string sex;  //玩家性别
    public string nick; //玩家昵称
    public string head; //玩家头像
    /// <summary>
    /// Defaults to "0" when the reply leaves it out; msg defaults to empty.
    /// </summary>
    public string headindx = "0"; //玩家头像编号
    public string coin1; //玩家金钱
    public string gname; //玩家当前游戏
    public string read; //未读消息条数	
    public string msg = string.Empty; //未读消息内容
}
public class NewMyFriendStore
{
    /// <summary>
    /// Both values default to "0".
    /// </summary>
    public string uid = "0";
    public string read = "0";
}
//好友类
public class MyFriendStore
{
    // 好友ID
    public string uid = string.Empty;
    // 好友昵称
    public string nick = string.Empty;
    // 好友头像
    public string head = string.Empty;
    // 新头像
    public string newhead = string.Empty;
    // 好友当前游戏
    public string game = "0";
    public long charm;    // 魅力值
    public string level = "0";   // 等级
    public string read;   // 未读消息条数
    public string msg = string.Empty;   // 未读取消息
    public string stime = "0";
    public string time = "0";
    public string uinfo = string.Empty;
    /// <summary>
    /// Counts and charm are kept as longs here, while the JSON classes keep them as strings.
    /// </summary>
    public long MemLv = 1;   // 会员等级
    public string sign = string.Empty;   // 签名
    public int isFriend = 0;   // 是否是好友
    public int sex = 2;   // 性别
    public long coin;   // 金币数量    
    public string giftautoid = string.Empty;
    public int giftidx; //礼物编号
    /// <summary>
    /// MsgType defaults to 1 and ismsgread to 0, so a new entry counts as an unread plain message.
    /// </summary>
    public int MsgType = 1;//默认1为普通消息 2为LBS活动 3为离线消息
    public int ismsgread = 0;//是否已读过 默认0未读 1已读

    public static List<MyFriendStore> myfriendlist = new List<MyFriendStore>();
    public static List<MyFriendStore> myMsgList = new List<MyFriendStore>();
    #region //静态方法
    //存储信息对象到静态类
    public MyFriendStore(int idx)
    {
        // idx 0 adds the instance to myfriendlist and 1 to myMsgList; any other value adds it to
        // neither list.
        if (idx == 0)
        {
            myfriendlist.Add(this);
        }
        else if (idx == 1)
        {
            myMsgList.Add(this);
        }
    }
    //根据UID查到某个好友
    public static MyFriendStore FindFriend(string uid)
    {
        // Searches only myfriendlist and returns the first match, or null.
        foreach (MyFriendStore tempfri in myfriendlist)
        {
            if (tempfri.uid == uid)
            {
                return tempfri;
            }
        }
        return null;
    }
    #endregion
}


//////////////////////////////   与礼物相关  ///////////////////
// 礼物列表存储
public class GiftList
{
    public string autoid;
    public string sendt;
    public string toolid;
    public string nick;
    public string Toux;
    public string newhead;
    public string menlv;
    public string t;
    public string msg;
    public string uid;
    public string coin;
    public string charm;
    public int isread;
    //发送的时候用
    public string ToUid;
    public string ToNick;

    public static List<GiftList> giftlist = new List<GiftList>();   // 收到
    public static List<GiftList> sendlist = new List<GiftList>();  // 赠送

    /// <summary>
    /// A value of 1 adds the instance to giftlist. Every other value, including 0, adds it to
    /// sendlist.
    /// </summary>
    public GiftList(int issend)
    {
        if (issend == 1)
        {
            giftlist.Add(this);
        }
        else
        {
            sendlist.Add(this);
        }
    }

}
public class SendList
{
    /// <summary>
    /// Not created by the constructor, so sendlist is null until it is assigned.
    /// </summary>
    public List<SendListItem> sendlist;
}
public class SendListItem
{
    public string sendt;
    public string toolid;
    public string msg;
    //发送的时候用
    public string ToUid;
    public string ToNick;

}
// 单个礼物对象
public class giftstore
{
    /// <summary>
    /// Every construction appends the new instance to this shared list.
    /// </summary>
    public static List<giftstore> mygiftstore = new List<giftstore>();
    public ItemSrc itemsrc;   // 存储当前礼物精灵数据
    public giftstore()
    {
        mygiftstore.Add(this);
    }

}
// 固定礼物信息
public class giftinfo
{
    public string autoid;
    public string senduserid;
    public string toolid;
    public string num;
    public string sendt;
    public string str;
}
// gift接口调用写出对象
public class gift
{
    public string arr0;
    public string arr1;
    public string result;
    public string msg;
    public string arr7;
    /// <summary>
    /// The gift entries of a reply, with every field kept as a string.
    /// </summary>
    public giftinfo[] arr8;
}
// 本地礼品存储  new 
public class GiftList_New
{
    /// <summary>
    /// Static lists shared across screens; they start empty.
    /// </summary>
    public static List<Gift_new> Gift_new = new List<Gift_new>();
    // 获取魅力礼品榜
    public static List<giftinfoNew> ListgiftinfoNew = new List<giftinfoNew>();
    // 获取礼物记录
    public static List<giftinfoNew> ListgiftinfoNewJIlu = new List<giftinfoNew>();
}
public class Lucky_cardUersJson
{

    public string status;
    public string info;
    /// <summary>
    /// Starts as an empty list, so it is not null even if a reply has no data.
    /// </summary>
    public List<cardUers_json> data = new List<cardUers_json>();
}
