/*
 * Static helpers for a Unity client with no fields of their own. IsWebPlayer decides whether
 * exiting, opening links and refreshing go through JavaScript calls to the hosting page or through
 * Application. Login data is written and read through PlayerPrefs under matching per-game keys.
 * Other helpers validate input with regular expressions, turn epoch-second strings into local
 * dates and labels, and map points through GetVIPLevel into level buckets and names.
 */
using UnityEngine;
using System;
using System.Text;
using System.Text.RegularExpressions;

public static class GameSDK
{

	public static void ExitApp()
	{
		// A web player build returns early after asking the hosting page to close, so it never
		// reaches Application.Quit.
		if(IsWebPlayer())
		{
			WebClose();
			
			return;
		}
		
		Application.Quit();
	}
	
	public static string GetInputMoneyKey(string str)
	{
		// The input is concatenated with this fixed suffix before hashing, so the same string
		// always yields the same key.
		string a = "INPUT_MONEY_KEY_PLACEHOLDER";
		
		return GameMath.getMd5Hash(str + a);
	}
	
	private static void WebClose()
	{
		Application.ExternalCall("zx_closewindows");
	}
	
	public static void OpenNewURL(string url)
	{
		if (IsWebPlayer())
		{
			Application.ExternalCall("OpenNewURL", url);
		}
		else
		{
			Application.OpenURL(url);
		}
	
		
	}

	public static void OpenUpdate()
	{

		string url;
		// mid is the numeric value of the RuntimePlatform enum, not its name.
		url = GameConfig.URL_UpdateVer+"?sp="+GameConfig.GameCurrSP+"&mid="+(int)Application.platform
			+"&gameid="+GameConfig.GameId+"&ver="+GameConfig.VersionId;
		OpenNewURL(url);
	}

	public static void RefreshWeb()
	{

		if (IsWebPlayer())
		{
			Application.ExternalCall("RefreshWeb");
		}
	}

	//获取运行平台可以达到的最大的分辨率
	public static Resolution GetMaxResolution(float WAndHRate)
	{
		// The last entry is taken as the largest, which assumes the list is ordered ascending.
		Resolution[] reso = Screen.resolutions;

		Resolution maxReso = new Resolution();
		int i = reso.Length - 1;
		maxReso.width = reso[i].width;
		maxReso.height = reso[i].height;

		float pp = (float)maxReso.width / maxReso.height;
		// One side is shrunk to reach the requested ratio: 1920x1080 with 4/3 keeps the height and
		// sets width to (int)(1080*1.333) = 1440, while a ratio of 2 keeps the width and sets
		// height to 960.
		if (pp != WAndHRate)
		{
			if (pp < WAndHRate)
			{
				maxReso.height = (int)(maxReso.width / WAndHRate);
			}
			else
			{
				maxReso.width = (int)(maxReso.height * WAndHRate);
			}
		}
		
		return maxReso;
	}

	//如果有帐号密码通过命令自动登录
	public static bool GetLauchArg(ref string userid,ref string pwd,ref int sp)
	{
		string[] Arg = System.Environment.GetCommandLineArgs(  );

		// Element 0 is the program path, so three more arguments (user, password, sp) mean four in
		// all.
		if (Arg.Length >= 4)
		{
			userid = Arg[1];
			pwd = Arg[2];
			sp = int.Parse(Arg[3]);
			
			return true;
		}
		
		return false;
	}

	//保存账号，密码，SP
	public static void SavePlayerInfo(int Gameid,string userid, string pwd, int sp)
	{
		PlayerPrefs.SetString("JALREVEX_UID_"+Gameid,userid);
		// A 32-character password is stored unchanged; any other length goes through
		// MessageDate.JalrevexPwdMd5 first. The UID key has an underscore before the id and the
		// PWD and SP keys do not, so GetPlayerInfo must use exactly the same strings.
		PlayerPrefs.SetString("JALREVEX_PWD"+Gameid,pwd.Length == 32 ? pwd : MessageDate.JalrevexPwdMd5(pwd));
		PlayerPrefs.SetInt("JALREVEX_SP"+Gameid,sp);
		PlayerPrefs.Save();
	}

	//读取账号，密码，SP
	public static bool GetPlayerInfo(int Gameid,ref string userid, ref string pwd, ref int sp)
	{
		// A missing key leaves the caller's ref value as it was, so the values passed in act as
		// defaults.
		if (PlayerPrefs.HasKey("JALREVEX_UID_"+Gameid))
		{
			userid = PlayerPrefs.GetString("JALREVEX_UID_"+Gameid);
		}
		if (PlayerPrefs.HasKey("JALREVEX_PWD"+Gameid))
		{
			pwd = PlayerPrefs.GetString("JALREVEX_PWD"+Gameid);
		}
		
		if (PlayerPrefs.HasKey("JALREVEX_SP"+Gameid))
		{
			sp = PlayerPrefs.GetInt("JALREVEX_SP"+Gameid);
		}

		// Success needs both a user id and a password; the sp value plays no part.
		if (userid != string.Empty && pwd != string.Empty)
		{
			return true;
		}
		
		return false;
	}

	public static void GetNickAndChatByChatMsg(string msg,ref string nick,ref string chatmsg)
	{
		// Splits at the first "[-]": "[5aaec9]Tom[-]hello" gives chatmsg "hello" and nick "Tom"
		// once the colour tag is removed.
		int nickpos = msg.IndexOf("[-]");
		
		string chatstr = msg.Substring(nickpos + 3,msg.Length - (nickpos + 3));
		
		chatmsg = msg.Substring(nickpos + 3,msg.Length - (nickpos + 3));
		
		chatstr = msg.Substring(0,nickpos);
		
		nick = chatstr.Replace("[5aaec9]",string.Empty);

	}

	public static bool CheckUserid(string userid)
	{
		string str;
		string match = @"^[_a-zA-Z0-9@.]{3,32}$";

		// The trimmed text is checked, so leading or trailing spaces do not fail; the result
		// allows 3 to 32 letters, digits, underscore, @ and dot.
		str = userid.Trim();
		if (str.Length < 3 || str.Length > 32)
		{
			return false;
		}
		
		Match match1 = Regex.Match(str, match);

		return match1.Success;
	}

	public static bool CheckPwd(string pwd)
	{
		// Only the length is checked, 6 to 30 inclusive; any characters are allowed.
		if (pwd.Length < 6 || pwd.Length > 30)
		{
			return false;
		}
		return true;
	}

	public static string GetUTF8String(string str)
	{
		string Utf8Str = str;

		// Text is cut at the first NUL character, so "ab\0\0" becomes "ab".
		int index = Utf8Str.IndexOf('\0', 0);
		if (index >= 0)
		{
			Utf8Str = Utf8Str.Substring(0, index);
		}
		
		return Utf8Str;
	}

	public static long GetCurrTime()
	{

		// The epoch is moved to local time so the difference from DateTime.Now is a count of
		// seconds; it is rounded half away from zero.
		DateTime date1 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0));
		DateTime date2 = DateTime.Now;
		
		long times = (long)(Math.Round((date2 - date1).TotalSeconds, MidpointRounding.AwayFromZero));
		
		return times;

	}

	public static DateTime GetNoralTime(string now)
	{
		
		string aa = now;
		
		DateTime time2 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		
		// Seven appended zeros turn seconds into 100-nanosecond ticks: "60" becomes 600000000
		// ticks, which is 60 seconds.
		long lTime = long.Parse(aa + "0000000");
		
		TimeSpan toNow = new TimeSpan(lTime);
		
		DateTime aaa = time2.Add(toNow);
		
		return aaa;
	}



	public static string GetDateTimeString(string now,string t)
	{
		string NowDate = string.Empty;



		DateTime NowDate1 = GetNoralTime(now);

		DateTime NowDate2 = GetNoralTime(t);

		// t is labelled today or tomorrow relative to the calendar day of now, otherwise as "M-dd"
		// (March 5 gives "3-05"), and the time follows as " H:mm", e.g. " 9:07".
		if (NowDate1.Year == NowDate2.Year &&
			NowDate1.Month == NowDate2.Month &&
			NowDate1.Day == NowDate2.Day)
		{
			NowDate = ConstString.Constring.strJinTian;
		}
		else
		{
			DateTime NowDate3 = NowDate1.AddDays(1);
			if (NowDate3.Year == NowDate2.Year &&
			    NowDate3.Month == NowDate2.Month &&
			    NowDate3.Day ==NowDate2.Day)
			{
				NowDate = ConstString.Constring.strMingTian;
			}
			else
			{
				NowDate = NowDate2.ToString("M-dd");
			}
		}


		return NowDate + NowDate2.ToString(" H:mm");
	}

	public static bool txtCheckQQ(string str)
	{
		

		// Accepts 5 to 14 digits with no leading zero.
		string reg = @"^[1-9]\d{4,13}$";
		
		Regex reg_QQ = new Regex(reg);
		if (reg_QQ.IsMatch(str))
		{
			return true;
		}
		
		return false;
		
	}
	
	public static bool txtCheckBian(string str)
	{
		// Accepts exactly six digits with no leading zero.
		string reg = @"^[1-9]\d{5}$";
		Regex reg_QQ = new Regex(reg);
		
		if (reg_QQ.IsMatch(str))
		{
			return true;
		}
		
		return false;
		
	}
	
	public static bool txtCheckTel(string str)
	{
		// Accepts 11 digits beginning with 13, 15 or 18.
		string reg = @"^(13([0-9])|15([0-9])|18([0-9]))\d{8}$";
		
		Regex reg_QQ = new Regex(reg);
		
		if (reg_QQ.IsMatch(str))
		{
			return true;
		}
		
		return false;
		
	}


	public static int GetVIPLevel(long cpoint)
	{
		double curr = 400;
		int resultLvl = 0;
		// Each level multiplies the threshold by 1.87: 1000 passes 400 and 748, stops below about
		// 1399, counts 2 and returns 1. Anything up to 748 gives 0.
		while(cpoint > curr)
		{
			curr *= 1.87f;
			resultLvl++;
		}
		
		int resultlevel = resultLvl > 0 ? resultLvl - 1 : 0;
		
		return resultlevel;
	}

	public static int GetVipLevelByCoin6(long Coin6)
	{
		int level = GetVIPLevel(Coin6);

		// Levels are grouped in fives, so 12 gives 2; every level above 29 gives 5.
		return (level > 29) ? 5 : level / 5;
	}

	public static string GetUserCoin6(long Coin6)
	{
		if (Coin6 > 500000)
		{
			return GameString.cnString.DuState10;
		}
		else if (Coin6 > 200000)
		{
			return GameString.cnString.DuState10;
		}
		else if (Coin6 > 100000)
		{
			return GameString.cnString.DuState9;
		}
		else if (Coin6 > 50000)
		{
			return GameString.cnString.DuState8;
		}
		else if (Coin6 > 20000)
		{
			return GameString.cnString.DuState7;
		}
		else if (Coin6 > 10000)
		{
			return GameString.cnString.DuState6;
		}
		else if (Coin6 > 2000)
		{
			return GameString.cnString.DuState5;
		}
		else if (Coin6 > 1000)
		{
			return GameString.cnString.DuState4;
		}
		else if (Coin6 > 100)
		{
			return GameString.cnString.DuState3;
		}
		else if (Coin6 > 20)
		{
			return GameString.cnString.DuState2;
		}
		else
		{
			return GameString.cnString.DuState1;
		}
	}

	public static int GetUserCoin7(long Coin6)
	{
		// The thresholds are strict: 20 gives 1 and 21 gives 2.
		if (Coin6 > 500000)
		{
			return 11;
		}
		else if (Coin6 > 200000)
		{
			return 10;
		}
		else if (Coin6 > 100000)
		{
			return 9;
		}
		else if (Coin6 > 50000)
		{
			return 8;
		}
		else if (Coin6 > 20000)
		{
			return 7;
		}
		else if (Coin6 > 10000)
		{
			return 6;
		}
		else if (Coin6 > 2000)
		{
			return 5;
		}
		else if (Coin6 > 1000)
		{
			return 4;
		}
		else if (Coin6 > 100)
		{
			return 3;
		}
		else if (Coin6 > 20)
		{
			return 2;
		}
		else
		{
			return 1;
		}
	}


	public static string GetLevelNameByLevel(int level)
	{
		// Uses the same five-level grouping as GetVipLevelByCoin6, so the index runs from 0 to 5
		// for non-negative levels.
		int levelIndex = (level > 29) ? 5 : level / 5;
		return ConstString.LevelName[levelIndex];
	}


	public static string GetLevelNameByCoin6(long Coin6)
	{
		int level = GetVIPLevel(Coin6);

		int levelIndex = (level > 29) ? 5 : level / 5;
		
		return ConstString.LevelName[levelIndex];
	}

	public static string GetShortNick(string nick,int len)
	{
		string nickstr = nick;

		// A nickname is cut only when it exceeds len + 2: with len 6, ten characters become six
		// plus "..", while eight are kept whole.
		if (nick.Length > len + 2)
		{
			nickstr = nick.Substring(0, len) + "..";
		}

		return nickstr;
	}

	public static string GetTime(int tim)
	{
		string strTime = string.Empty;

		// 3725 seconds gives 1 hour, 2 minutes and 5 seconds. Zero parts are left out, so 0
		// returns an empty string.
		int hours = tim / 3600;

		tim -= hours * 3600;

		int mins = tim / 60;

		int secends = tim % 60;

		if (hours > 0)
		{
			strTime = strTime + hours + ConstString.Constring.strXiaoShi;
		}
		if (mins > 0)
		{
			strTime = strTime + mins + ConstString.Constring.strFen;
		}
		if (secends > 0)
		{
			strTime = strTime + secends + ConstString.Constring.strMiao;
		}

		return strTime;
	}



    public static string GetTime2(int tim)
    {
        string strTime = string.Empty;

        int hours = tim / 3600;

        tim -= hours * 3600;

        int mins = tim / 60;

        int secends = tim % 60;

        if (hours > 0)
        {
            strTime = strTime + hours + ":";
        }

        // Minutes and seconds are always two digits: 3725 gives "1:02:05" and 125 gives "02:05".
        strTime = strTime + mins.ToString("00") + ":";

        strTime = strTime + secends.ToString("00");

        return strTime;
    }

	public static bool IsWebPlayer()
	{
		if (Application.platform == RuntimePlatform.WindowsWebPlayer ||
			Application.platform == RuntimePlatform.OSXWebPlayer)
		{
			return true;
		}
		return false;
	}

	public static bool IsPad()
	{
		// Both editors count as well, so mobile layouts also show while working in the editor.
		if (Application.platform == RuntimePlatform.Android ||
			Application.platform == RuntimePlatform.IPhonePlayer||
			Application.platform == RuntimePlatform.WindowsEditor||
			Application.platform == RuntimePlatform.OSXEditor)
		{
			return true;
		}
		return false;
	}
}
