/*
 * Keeps a JSON file of saved logins, newest first, and reads login details from outside sources.
 * SaveAccountList moves the current player's entry to the front and rewrites the file,
 * ReadeAccountList parses it back, and GetUserInfoFromPubpath_Local takes the front entry as the
 * login to use. On Android, the host activity's class can supply the login directly.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class AccountInfo//本地账号信息
{
    public string userid = string.Empty;
    public string pwd = string.Empty;
    public string nick = string.Empty;
    public int coin = 0;
    public int sp = 0;
    public int uid = 0;
    public int gameid = 0;
    public string head = string.Empty;
    public int lasttime = 0;
}
public class AccountListInfo
{
    public int AccountVer = 0;
    public List<AccountInfo> AccountList = new List<AccountInfo>();

    /// <summary>
    /// Linear scan that returns the first entry with a matching uid, or null when none matches.
    /// </summary>
    public AccountInfo GetAccountInfoByUid(int uid)
    {
        for (int i = 0; i < AccountList.Count; ++i)
        {
            if (AccountList[i].uid == uid)
            {
                return AccountList[i];
            }
        }
        return null;
    }
}
public class Account
{
    /// <summary>
    /// The do/while(false) runs once and gameid is left as the caller passed it.
    /// </summary>
    public static bool GetUserInfo_FromExternal(ref string userid, ref string pwd, ref string nick, ref int sp, ref int gameid)
    {
        bool ret = false;
        do
        {
            ret = GetUserInfoFrom_AndroidActivity(ref userid, ref pwd, ref nick, ref sp);
        }
        while (false);
        return ret;
    }
    public static bool GetUserInfoFrom_Local(ref string userid, ref string pwd, ref string nick, ref int sp)
    {
        return GameSDK.GetPlayerInfo(GameConfig.GameId, ref userid, ref pwd, ref sp);
    }

    /// <summary>
    /// Success requires a non-empty userid, but pwd, nick and sp may already be overwritten when it
    /// returns false.
    /// </summary>
    static bool GetUserInfoFrom_AndroidActivity(ref string userid, ref string pwd, ref string nick, ref int sp)
    {
        try
        {
            using (AndroidJavaClass jo = new AndroidJavaClass(HallConfig.packageName))
            {
                System.IntPtr p = jo.GetRawClass();
                // A zero raw class pointer means the Java class could not be loaded, so no calls
                // are attempted.
                if (p.ToInt32() == 0)
                {
                    return false;
                }
                userid = jo.CallStatic<string>("GetUserid");
                pwd = jo.CallStatic<string>("GetPwd");
                nick = jo.CallStatic<string>("GetNick");
                sp = jo.CallStatic<int>("GetGameSp_Ex");
                if (userid != null && userid.Length > 0)
                {
                    return true;
                }
            }
        }
        catch (System.Exception)
        {
        }
        return false;
    }
    public static bool GetUserInfoFromPubpath_Local(string PubAccount, ref AccountListInfo accountList, ref string userid, ref string pwd, ref string nick, ref int sp, ref int gameid)
    {
        AccountListInfo list = ReadeAccountList(PubAccount);
        if (list == null)
        {
            return false;
        }
        if (list.AccountList.Count < 1)
        {
            return false;
        }
        // Rejects a front entry whose userid and pwd are both empty; accountList is replaced only
        // on success.
        if (list.AccountList[0].userid == string.Empty && list.AccountList[0].pwd == string.Empty)
        {
            return false;
        }

        accountList = list;
        userid = list.AccountList[0].userid;
        pwd = list.AccountList[0].pwd;
        nick = list.AccountList[0].nick;
        sp = list.AccountList[0].sp;
        gameid = list.AccountList[0].gameid;
        return true;
    }

    public static bool SaveAccountList(string filepath, AccountListInfo list, MyInifo myinfo = null)
    {
        if (myinfo != null)
        {
            // Drops the first entry with the same uid so the re-inserted entry is not duplicated.
            for (int i = 0; i < list.AccountList.Count; ++i)
            {
                if (list.AccountList[i].uid == myinfo.uid)
                {
                    list.AccountList.RemoveAt(i);
                    break;
                }
            }
            AccountInfo info = new AccountInfo();
            info.lasttime = (int)GameSDK.GetCurrTime();
            info.gameid = GameConfig.GameId;
            info.nick = myinfo.nick;
            // A 32-character password is stored unchanged; anything else goes through
            // JalrevexPwdMd5 first.
            info.pwd = myinfo.pwd.Length == 32 ? myinfo.pwd : MessageDate.JalrevexPwdMd5(myinfo.pwd);
            if (dataStore.LoginNumitme.Count > 0)
            {
                // Also writes the head back into myinfo, so the caller's object changes.
                myinfo.head = dataStore.LoginNumitme[0].id;
            }
            info.head = myinfo.head;
            info.uid = myinfo.uid;
            info.sp = myinfo.sp;
            info.userid = myinfo.userid;
            // Inserting at index 0 keeps the most recent login first, which
            // GetUserInfoFromPubpath_Local relies on.
            list.AccountList.Insert(0, info);
        }
        // Without myinfo the list is written back unchanged, and the method returns true whatever
        // the write does.
        string str = LitJson.JsonMapper.ToJson(list);
        FileSDK.WriteFilestr(filepath, str);
        return true;
    }

    public static AccountListInfo ReadeAccountList(string filepath)
    {
        string str = FileSDK.GetFileStr(filepath);
        if (str == null)
        {
            return null;
        }
        AccountListInfo list = null;
        try
        {
            // Malformed JSON is logged and yields null, the same as a missing file.
            list = LitJson.JsonMapper.ToObject<AccountListInfo>(str);
        }
        catch (System.Exception e)
        {
            Debug.Log("err=" + e.Message);
        }
        return list;
    }
}
