/*
 * Keeps one player's account, seat and game data, including nine coin balances in a private array
 * that GetCoin and the m_Coin0 to m_Coin8 properties read. Most property setters store the new
 * value and then raise the static event_PlayerChange with an integer flag for the field, so one
 * subscriber hears about changes on every Player instance. UpdatePlayerCoin and GivePrize apply
 * increments through those setters, and GivePrize sends item rewards to Bag. The VipLevel setter
 * refreshes VipInfo from GameConfig.VipConfig, and GiveVipPrize pays VipInfo out. Clear puts most
 * fields back to their starting values through the same setters, so events fire during the reset.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// The two long values and the string depend on the flag; most setters fill val and newVal after
/// assigning the field, so both hold the new value.
/// </summary>
public delegate void Event_PlayerChange(Player p,int Flag,long val,long newVal,string str);

public class Player
{
	/// <summary>
	/// Size of m_Coin and the bound that GetCoin checks; the named accessors cover indices 0 to 8.
	/// </summary>
	private const int CoinTypeNum = 9;

	public int Gameid;	//玩家游戏ID
	public int Deskid;	//玩家所在的桌子ID
	public int Token;	//玩家登录的口令
	public int sp;		//玩家登录的SP

	public int LoginState;		//登录状态

	public int m_State;				//玩家当前游戏状态

	public int Ip;				//玩家自己的IP地址

	public int GameIP = 0;	//服务器IP地址
	public int GamePort = 0;	//服务器端口
	public int m_Uid;	//玩家ID

	public bool isDafei;

	public string pwdMd5;		//http登录用密码
	public int LoginDay;	//在线天数

	public int chatLevel;	//聊天等级	
	public int playerType;	//玩家身份

	public long WinNun;     //胜数
	public long LoseNum;    //负数
	public long DiBao;      //低保 

	public int LastLoginIP;	//登录IP

	public int LastLoginTime;	//登录实际

	public int PlatformType;	//平台类型

	public bool Enable;	//是否可以游玩

	public bool IsReConnect;	//是否重新建立连接

	public int RoomIndex = -1;		//玩家进入的房间号,初始值,未在房间中=-1

	public int guild;         //玩家联盟id
	public string guildName = string.Empty;//玩家联盟名字

	public bool IsFull;

	public byte JinYan;
	public int MotoringID;
	public int MotoringTime;

	//增加昵称缩略内容
	public string shortNick;
	
	//===================
	private long VipValue;	//玩家Vip
	public Vip VipInfo;
	public int VipPrizeCount;	//领取vip奖励次数
	public int Dialcount;	//转幸运转盘的次数
	public int Radarcount;	//点击雷达的次数
	public int Kinghucount;	//领取国王奖励次数
	public int KingHuKG;	//开关
	public long LeijiMoney;  //累计API充值

	public bool IsBankPwd;//是否设置银行密码


	public static event Event_PlayerChange event_PlayerChange;

	/// <summary>
	/// Only a real change refreshes VipInfo and raises flag 23; that event carries coin 0 instead
	/// of the level.
	/// </summary>
	public long VipLevel 
	{
		get
		{
			return VipValue;
		}
		set
		{
			if (VipValue != value)
			{
				VipValue = value;

				//更新VIP信息

				VipInfo = GameConfig.VipConfig.GetVip(VipValue);
				if (event_PlayerChange != null)
				{
					event_PlayerChange(this, 23, m_Coin[0], m_Coin[0], string.Empty);
				}

			}
		}
	}


	public List<achieve> achieve = new List<achieve>();
	/// <summary>
	/// Linear search that returns the first entry whose id matches, or null if none does.
	/// </summary>
	public achieve GetAchieveByID(int id)
	{
		for (int i = 0; i < achieve.Count; ++i)
		{
			if (achieve[i].id == id)
			{
				return achieve[i];
			}
		}
		return null;
	}

	//玩家座位方向
	public byte PlayerIndex = 255;

	public string Newhead = string.Empty;
	public string Jf = "0";

	public string Autograph = string.Empty;		//签名档
	//用于登陆
	public string Userid = string.Empty;

	public PlayerBag Bag = new PlayerBag();
	public PlayerHongBXZ Hongbzx = new PlayerHongBXZ();
	public byte JiabeiNum = 1;
	
	//自定义游戏帮助
	public UserDefPlayer UserPlayer = new UserDefPlayer();

	/// <summary>
	/// Coin types 9 and above return 0 instead of indexing past m_Coin.
	/// </summary>
	public long GetCoin(int coinType)
	{
		if (coinType >= CoinTypeNum)
		{
			return 0;
		}

		return m_Coin[coinType];
	}

	private long[] m_Coin = new long[CoinTypeNum];

	//属性值
	public int IsReady
	{
		get
		{
			return State;
		}
	}

	//PLayer的SoundID
	public int SoundID
	{
		// Uses row 0 of GameConfig.PlayerSoundIndex when m_sex is below 2 and row 1 otherwise. The
		// column is m_Uid % 4 at PlayerIndex 0 and Siteid % 4 at other seats, so m_Uid 10 at index
		// 0 gives column 2.
		get
		{
			if (m_sex < 2)
			{
				if (PlayerIndex == 0)
				{
					return GameConfig.PlayerSoundIndex[0, m_Uid % 4];
				}
				else
				{
					return GameConfig.PlayerSoundIndex[0, Siteid % 4];
				}
			}
			else
			{
				if (PlayerIndex == 0)
				{
					return GameConfig.PlayerSoundIndex[1, m_Uid % 4];
				}
				else
				{
					return GameConfig.PlayerSoundIndex[1, Siteid % 4];
				}
			}
		}
	}

	//头像,玩家头像数据吧
	public int TouX
	{
		get
		{
			return m_TouX;
		}
		// Raises no change event, unlike the neighbouring setters.
		set
		{
			m_TouX = value;
		}
	}

	//头像资源ID
	public string HeadImgName
	{
		// The resource name is the decimal text of TouX, so 7 gives "7".
		get
		{
			return m_TouX.ToString();
		}
	}

	public int Uid
	{
		get
		{
			// IDs above 2000000000 are remapped: m_Uid 2000000005 with Desk.Deskid 3 gives 5 +
			// 11110000 + 3 = 11110008. Smaller IDs are returned unchanged.
			if (m_Uid > 2000000000)
			{
				return (m_Uid - 2000000000) + 11110000 + Desk.Deskid;
			}
			else
			{
				return m_Uid;
			}
		}
	}

	public long m_Coin0
	{
		get
		{
			return m_Coin[0];
		}
		set
		{
			// Zero always passes this test, so assigning 0 raises flag 0 even when the balance is
			// already 0; the other coin setters fire only on a change.
			if (value == 0 || m_Coin[0] != value)
			{
				m_Coin[0] = value;
				if (event_PlayerChange != null)
				{
					event_PlayerChange(this, 0, m_Coin[0], m_Coin[0], string.Empty);
				}
			}
		}
	}

	public long m_Coin1
	{
		get
		{
			return m_Coin[1];
		}
		set
		{
			if (m_Coin[1] != value)
			{
				m_Coin[1] = value;
				if (event_PlayerChange != null)
				{
					event_PlayerChange(this, 1, m_Coin[1], m_Coin[1], string.Empty);
				}
			}
		}
	}

	public long m_Coin2
	{
		get
		{
			return m_Coin[2];
		}
		set
		{
			if (m_Coin[2] != value)
			{
				m_Coin[2] = value;
				if (event_PlayerChange != null)
				{
					event_PlayerChange(this, 2, m_Coin[2], m_Coin[2], string.Empty);
				}
			}
		}
	}

	public long m_Coin3
	{
		get
		{
			return m_Coin[3];
		}
		set
		{
			if (m_Coin[3] != value)
			{
				m_Coin[3] = value;
				if (event_PlayerChange != null)
				{
					event_PlayerChange(this, 3, m_Coin[3], m_Coin[3], string.Empty);
				}
			}
		}
	}
	
	/// <summary>
	/// Thresholds on coin 3 are strict: above 2000000 gives 6, above 1000000 gives 5, above 250000
	/// gives 4, above 60000 gives 3, above 10000 gives 2, above 1000 gives 1, and anything else
	/// gives 0. Exactly 250000 gives 3.
	/// </summary>
	public int MeiliLevel
	{
		get
		{
			if(m_Coin[3] > 5000000)
			{
				return 6;
			}
			else if(m_Coin[3] > 5000000)
			{
				return 6;
			}
			else if(m_Coin[3] > 5000000)
			{
				return 6;
			}
			else if(m_Coin[3] > 2000000)
			{
				return 6;
			}
			else if(m_Coin[3] > 1000000)
			{
				return 5;
			}
			else if(m_Coin[3] > 250000)
			{
				return 4;
			}
			else if(m_Coin[3] > 60000)
			{
				return 3;
			}
			else if(m_Coin[3] > 10000)
			{
				return 2;
			}
			else if(m_Coin[3] > 1000)
			{
				return 1;
			}
			else
			{
				return 0;
			}
			
		}
	}
	
	/// <summary>
	/// Uses the same coin 3 thresholds as MeiliLevel and returns a colour-tagged format string
	/// whose {0} takes the text to colour.
	/// </summary>
	public string MeiliCoror
	{
		get
		{
			if(m_Coin[3] > 5000000)
			{
				return "[FF0000]{0}[-]";
			}
			else if(m_Coin[3] > 5000000)
			{
				return "[FF0000]{0}[-]";
			}
			else if(m_Coin[3] > 5000000)
			{
				return "[FF0000]{0}[-]";
			}
			else if(m_Coin[3] > 2000000)
			{
				return "[FF0000]{0}[-]";
			}
			else if(m_Coin[3] > 1000000)
			{
				return "[FF9933]{0}[-]";
			}
			else if(m_Coin[3] > 250000)
			{
				return "[FF66FF]{0}[-]";
			}
			else if(m_Coin[3] > 60000)
			{
				return "[00FFFF]{0}[-]";
			}
			else if(m_Coin[3] > 10000)
			{
				return "[99FF33]{0}[-]";
			}
			else if(m_Coin[3] > 1000)
			{
				return "[FFFF99]{0}[-]";
			}
			else
			{
				return "[FFFFFF]{0}[-]";
			}
		}
	}

	public long m_Coin4
	{
		get
		{
			return m_Coin[4];
		}
		set
		{
			if (m_Coin[4] != value)
			{
				m_Coin[4] = value;
				if (event_PlayerChange != null)
				{
					event_PlayerChange(this, 4, m_Coin[4], m_Coin[4], string.Empty);
				}
			}
		}
	}

	public long m_Coin5
	{
		get
		{
			return m_Coin[5];
		}
		set
		{
			if (m_Coin[5] != value)
			{
				m_Coin[5] = value;
				if (event_PlayerChange != null)
				{
					event_PlayerChange(this, 5, m_Coin[5], m_Coin[5], string.Empty);
				}
			}
		}
	}

	public long m_Coin6
	{
		get
		{
			return m_Coin[6];
		}
		set
		{
			if (m_Coin[6] != value)
			{
				m_Coin[6] = value;
				if (event_PlayerChange != null)
				{
					event_PlayerChange(this, 6, m_Coin[6], m_Coin[6], string.Empty);
				}
			}
		}
	}

	public long m_Coin7
	{
		get
		{
			return m_Coin[7];
		}
		set
		{
			if (m_Coin[7] != value)
			{
				m_Coin[7] = value;
				if (event_PlayerChange != null)
				{
					event_PlayerChange(this, 7, m_Coin[7], m_Coin[7], string.Empty);
				}
			}
		}
	}

	public long m_Coin8
	{
		get
		{
			return m_Coin[8];
		}
		set
		{
			if (m_Coin[8] != value)
			{
				m_Coin[8] = value;
				if (event_PlayerChange != null)
				{
					event_PlayerChange(this, 8, m_Coin[8], m_Coin[8], string.Empty);
				}
			}
		}
	}

	public int State
	{
		get
		{
			return m_State;
		}
		// m_State is assigned before the event is raised, so val and newVal both carry the new
		// state.
		set
		{
			if (m_State != value)
			{
				m_State = value;
				if (event_PlayerChange != null)
				{
					event_PlayerChange(this, 8, (long)m_State, value, string.Empty);
				}
			}
		}
	}

	public byte Siteid
	{
		get
		{
			return m_Siteid;
		}
		set
		{
			if (m_Siteid != value)
			{
				m_Siteid = value;
				if (event_PlayerChange != null)
				{
					event_PlayerChange(this, 9, m_Siteid, value, string.Empty);
				}
			}
		}
	}

	public string Nick
	{
		get
		{
			return m_Nick;
		}
		set
		{
			// The comparison uses the raw value, before truncation at the first '\0', so "Tom\0\0"
			// stores "Tom". shortNick is rebuilt from the stored nick with 5 passed to
			// GameSDK.GetShortNick, and flag 10 sends the stored nick as the string.
			if (m_Nick != value)
			{
				int index = value.IndexOf('\0', 0);
				if(index >= 0)
				{
					m_Nick = value.Substring(0,index);
				}
				else
				{
					m_Nick = value;
				}
				shortNick = GameSDK.GetShortNick(m_Nick,5);

				if (event_PlayerChange != null)
				{
					event_PlayerChange(this, 10, 0, 0, m_Nick);
				}
			}
		}
	}

	public long GameWinNum
	{
		get
		{
			return m_GameWinNum;
		}
		set
		{
			if (m_GameWinNum != value)
			{
				m_GameWinNum = value;
				if (event_PlayerChange != null)
				{
					event_PlayerChange(this, 11, (long)m_GameWinNum, value, string.Empty);
				}
			}
		}
	}

	public long GameLoseNum
	{
		get
		{
			return m_GameLoseNum;
		}
		set
		{
			if (m_GameLoseNum != value)
			{
				m_GameLoseNum = value;
				if (event_PlayerChange != null)
				{
					event_PlayerChange(this, 12, m_GameLoseNum, value, string.Empty);
				}
			}
		}
	}

	public byte Usex
	{
		get
		{
			return m_sex;
		}
		// There is no change check, so every assignment raises flag 13.
		set
		{
			m_sex = value;
			if (event_PlayerChange != null)
			{
				event_PlayerChange(this, 13, m_sex, value, string.Empty);
			}
		}
	}

	public int Title
	{
		get
		{
			return m_Title;
		}
		set
		{
			if (m_Title != value)
			{
				m_Title = value;
				if (event_PlayerChange != null)
				{
					event_PlayerChange(this, 14, m_Title, value, string.Empty);
				}
			}
		}
	}
	
	private int m_TouX;
	
	private byte m_sex;

	private string m_Nick;

	private long m_GameWinNum;
	private long m_GameLoseNum;
	private byte m_Siteid;
	private int m_Title;

	//发送玩家的金钱数据
	public void UpdatePlayerCoin(int cointype, long coinval, int updatatype)
	{
		// Update types 1 and 2 both add coinval through the property setter, which raises the
		// change event. Any other updatatype, or a cointype outside 0 to 8, leaves the balances
		// alone; a negative coinval lowers the balance.
		switch (cointype)
		{
		case 0:
			if (updatatype == 1)
			{
				m_Coin0 += coinval;
			}
			else if(updatatype == 2)
			{
				m_Coin0 += coinval;
				
			}
			break;
			
		case 1:
			if (updatatype == 1)
			{
				m_Coin1 += coinval;
			}
			else if(updatatype == 2)
			{
				m_Coin1 += coinval;
			}
			break;
		case 2:
			if (updatatype == 1)
			{
				m_Coin2 += coinval;
			}
			else if(updatatype == 2)
			{
				m_Coin2 += coinval;
			}
			break;
		case 3:
			if (updatatype == 1)
			{
				m_Coin3 += coinval;
			}
			else if(updatatype == 2)
			{
				m_Coin3 += coinval;
			}
			break;
		case 4:
			if (updatatype == 1)
			{
				m_Coin4 += coinval;
			}
			else if(updatatype == 2)
			{
				m_Coin4 += coinval;
			}
			break;
		case 5:
			if (updatatype == 1)
			{
				m_Coin5 += coinval;
			}
			else if(updatatype == 2)
			{
				m_Coin5 += coinval;
			}
			break;
		case 6:
			if (updatatype == 1)
			{
				m_Coin6 += coinval;
			}
			else if(updatatype == 2)
			{
				m_Coin6 += coinval;
			}
			break;
		case 7:
			if (updatatype == 1)
			{
				m_Coin7 += coinval;
			}
			else if(updatatype == 2)
			{
				m_Coin7 += coinval;
			}
			break;
		case 8:
			if (updatatype == 1)
			{
				m_Coin8 += coinval;
			}
			else if(updatatype == 2)
			{
				m_Coin8 += coinval;
			}
			break;
			
		default:
			break;
		}
	}

	//领取VIP奖励

	public void GiveVipPrize()
	{
		// Nothing is paid while VipInfo is null; the VipLevel setter fills it from the VIP config.
		if (VipInfo != null)
		{
			GivePrize(VipInfo.Prize);
		}
	}

	public void GiveKingHuPrive(int kg)
	{
	}

	public void GivePrize(List<PrizeItem> prize)
	{
		for (int i = 0; i < prize.Count; i++)
		{
			// Prize types from 10000 up are coins, so type 10003 with PrizeVal 50 adds 50 to coin
			// 3. Lower types are item IDs, and they go to Bag with the value cast to int.
			if (prize[i].PrizeType >= 10000)
			{
				UpdatePlayerCoin(prize[i].PrizeType - 10000, prize[i].PrizeVal, 1);
			}
			else
			{
				Bag.AddItem(prize[i].PrizeType, (int)prize[i].PrizeVal);
			}
		}
	}

	/// <summary>
	/// Most fields below are reset through their setters, so listeners get change events during
	/// Clear. m_State is zeroed directly first, so the later State = 0 raises no event.
	/// </summary>
	public void Clear()
	{
		Gameid = 0;
		Deskid = 0;
		Token = 0;
		sp = 0;

		LoginState = 0;

		m_State = 0;

		Ip = 0;

		GameIP = 0;	//服务器IP地址
		GamePort = 0;	//服务器端口
		m_Uid = 0;

		chatLevel = 0;
		playerType = 0;

		WinNun = 0;
		LoseNum = 0;
		DiBao = 0;

		Enable = false;

		IsReConnect = false;

		RoomIndex = -1;		//玩家进入的房间号,初始值,未在房间中=-1


		UserPlayer.Clear();

		m_Coin0 = 0;
		m_Coin1 = 0;
		m_Coin2 = 0;
		m_Coin3 = 0;
		m_Coin4 = 0;
		m_Coin5 = 0;
		m_Coin6 = 0;
		m_Coin7 = 0;

		State = 0;
		Siteid = 0;
		// m_Nick starts as null, so on a new player this assignment still counts as a change and
		// raises flag 10.
		Nick = string.Empty;
		GameWinNum = 0;
		GameLoseNum = 0;
		Usex = 0;
		Title = 0;
	}
}
