using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// Every entry point returns without doing anything unless GameConfig.TalkingDate is 0.
/// </summary>
public class velnetraTalkingData : MonoBehaviour 
{
    /// <summary>
    /// Start assigns this from the first instance only; later instances do not replace it.
    /// </summary>
    private static velnetraTalkingData self = null;
    public static velnetraTalkingData Self
    {
        get
        {
            return self;
        }
    }

    private string Payinfo = string.Empty;
    public void ChargeRequest(string CurrMoney, string VMoney, string CurrPayType, string desc)
    {
        // Concatenates uid, server time and a random int in 0..49999 with no separator. For
        // example, uid 1001, time 123456 and random 42 give "100112345642".
        string orderID = string.Format("{0}{1}{2}", Desk.Players[0].m_Uid, MessageLogic.Time_Server.ToString(), Random.Range(0, 50000).ToString());
        // Field order after splitting on '|': 0 orderID, 1 desc, 2 CurrMoney, 3 VMoney, 4
        // CurrPayType. A '|' inside any argument adds parts, and the length-5 checks then skip the
        // event.
        Payinfo = string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}", "|", orderID, desc, CurrMoney, VMoney, CurrPayType);

        ChargeRequest();
    }


    void Start()
    {
        if (self == null)
        {
            self = this;
        }

        if (GameConfig.TalkingDate != 0)
            return;
    }

    /// <summary>
    /// Returns "ziji" off Android or when the Java call throws, and an empty string when disabled.
    /// </summary>
    string getChannelID()
    {
        if (GameConfig.TalkingDate != 0)
            return string.Empty;
        string channelName = "ziji";
        if (Application.platform == RuntimePlatform.Android)
        {
            try
            {
                UnityEngine.Debug.Log("in getChannelID HallConfig.packageName = " + HallConfig.packageName);
                using (AndroidJavaClass jo = new AndroidJavaClass(HallConfig.packageName))
                {
                    channelName = jo.CallStatic<string>("getChannelId");
                }
            }
            catch (System.Exception)
            {
            }
        }
        return channelName;
    }

    void OnDestory()
    {
        if (GameConfig.TalkingDate != 0)
            return;
    }

    void ChargeRequest()
    {
        if (GameConfig.TalkingDate != 0)
            return;

        // Before the first ChargeRequest, Payinfo is empty and splits into one part, so nothing is
        // reported.
        string[] str = Payinfo.Split('|');
        if (str.Length == 5)
        {
            // str[2] is CurrMoney.
            SetUserEvent(UserWant.Recharge, Desk.Players[0], null, "Recharge ChargeRequest Val = " + str[2]);
        }
    }

    public void ChargeSuccess()
    {
        if (GameConfig.TalkingDate != 0)
            return;

        string[] str = Payinfo.Split('|');
        if (str.Length == 5)
        {
            // str[1] is desc, not the order ID.
            SetUserEvent(UserWant.Recharge, Desk.Players[0], null, "Recharge ChargeSuccess " + str[1]);
        }
    }

    public void SetUserAccount(string userid, string sp)
    {
        if (GameConfig.TalkingDate != 0)
            return;

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
    }


    /// <summary>
    /// des is always added. A null info adds no balance keys, and a null rinfo adds no room keys.
    /// </summary>
    public void SetUserEvent(UserWant want,Player info,RoomType rinfo,string des)
    {
        if (GameConfig.TalkingDate != 0)
            return;

        Dictionary<string, object> Param = new Dictionary<string, object>();

        Param.Add("des", des);

        if (info != null)
        {
            // Each label's upper bound is inclusive. For example, 500 gives "0-500", 501 gives
            // "500-2000", and exactly 100000000 gives "50000000-100000000". Negative values land
            // in the lowest bucket.
            if (info.m_Coin0 < 501)
            {
                Param.Add("coin", "0-500");
            }
            else if (info.m_Coin0 < 2001)
            {
                Param.Add("coin", "500-2000");
            }
            else if (info.m_Coin0 < 5001)
            {
                Param.Add("coin", "2000-5000");
            }
            else if (info.m_Coin0 < 10001)
            {
                Param.Add("coin", "5000-10000");
            }
            else if (info.m_Coin0 < 20001)
            {
                Param.Add("coin", "10000-20000");
            }
            else if (info.m_Coin0 < 40001)
            {
                Param.Add("coin", "20000-40000");
            }
            else if (info.m_Coin0 < 100001)
            {
                Param.Add("coin", "40000-100000");
            }
            else if (info.m_Coin0 < 300001)
            {
                Param.Add("coin", "100000-300000");
            }
            else if (info.m_Coin0 < 500001)
            {
                Param.Add("coin", "300000-500000");
            }
            else if (info.m_Coin0 < 1000001)
            {
                Param.Add("coin", "500000-1000000");
            }
            else if (info.m_Coin0 < 3000001)
            {
                Param.Add("coin", "1000000-3000000");
            }
            else if (info.m_Coin0 < 5000001)
            {
                Param.Add("coin", "3000000-5000000");
            }
            else if (info.m_Coin0 < 10000001)
            {
                Param.Add("coin", "5000000-10000000");
            }
            else if (info.m_Coin0 < 30000001)
            {
                Param.Add("coin", "10000000-30000000");
            }
            else if (info.m_Coin0 < 50000001)
            {
                Param.Add("coin", "30000000-50000000");
            }
            else if (info.m_Coin0 < 100000001)
            {
                Param.Add("coin", "50000000-100000000");
            }
            else if (info.m_Coin0 > 100000000)
            {
                Param.Add("coin", ">100000000");
            }

            //laidou
            if (info.m_Coin1 < 51)
            {
                Param.Add("laidou", "0-50");
            }
            else if (info.m_Coin1 < 101)
            {
                Param.Add("laidou", "50-100");
            }
            else if (info.m_Coin1 < 201)
            {
                Param.Add("laidou", "100-200");
            }
            else if (info.m_Coin1 < 501)
            {
                Param.Add("laidou", "200-500");
            }
            else if (info.m_Coin1 < 1001)
            {
                Param.Add("laidou", "500-1000");
            }
            else if (info.m_Coin1 < 2001)
            {
                Param.Add("laidou", "1000-2000");
            }
            else if (info.m_Coin1 < 5001)
            {
                Param.Add("laidou", "2000-5000");
            }
            else if (info.m_Coin1 > 5000)
            {
                Param.Add("laidou", ">5000");
            }

            //bank
            if (info.m_Coin2 < 500000)
            {
                Param.Add("bank", "0-500000");
            }
            else if (info.m_Coin2 < 3000001)
            {
                Param.Add("bank", "500000-3000000");
            }
            else if (info.m_Coin2 < 5000001)
            {
                Param.Add("bank", "3000000-5000000");
            }
            else if (info.m_Coin2 < 10000001)
            {
                Param.Add("bank", "5000000-10000000");
            }
            else if (info.m_Coin2 < 30000001)
            {
                Param.Add("bank", "10000000-30000000");
            }
            else if (info.m_Coin2 < 50000001)
            {
                Param.Add("bank", "30000000-50000000");
            }
            else if (info.m_Coin2 < 100000001)
            {
                Param.Add("bank", "50000000-100000000");
            }
            else if (info.m_Coin2 > 100000000)
            {
                Param.Add("bank", ">100000000");
            }

            //charm
            if (info.m_Coin3 < 51)
            {
                Param.Add("charm", "0-50");
            }
            else if (info.m_Coin3 < 101)
            {
                Param.Add("charm", "50-100");
            }
            else if (info.m_Coin3 < 201)
            {
                Param.Add("charm", "100-200");
            }
            else if (info.m_Coin3 < 501)
            {
                Param.Add("charm", "200-500");
            }
            else if (info.m_Coin3 < 1001)
            {
                Param.Add("charm", "500-1000");
            }
            else if (info.m_Coin3 < 2001)
            {
                Param.Add("charm", "1000-2000");
            }
            else if (info.m_Coin3 < 5001)
            {
                Param.Add("charm", "2000-5000");
            }
            else if (info.m_Coin3 > 5000)
            {
                Param.Add("charm", ">5000");
            }

            //key
            if (info.m_Coin4 < 500000)
            {
                Param.Add("key", "0-500000");
            }
            else if (info.m_Coin4 < 2000000)
            {
                Param.Add("key", "500000-2000000");
            }
            else if (info.m_Coin4 < 10000000)
            {
                Param.Add("key", "2000000-10000000");
            }
            else if (info.m_Coin4 >= 10000000)
            {
                Param.Add("key", ">10000000");
            }

            //jiangquan
            if (info.m_Coin5 < 21)
            {
                Param.Add("jiangquan", "0-20");
            }
            else if (info.m_Coin5 < 51)
            {
                Param.Add("jiangquan", "20-50");
            }
            else if (info.m_Coin5 < 101)
            {
                Param.Add("jiangquan", "50-100");
            }
            else if (info.m_Coin5 < 501)
            {
                Param.Add("jiangquan", "100-500");
            }
            else if (info.m_Coin5 < 1001)
            {
                Param.Add("jiangquan", "500-1000");
            }
            else if (info.m_Coin5 < 3001)
            {
                Param.Add("jiangquan", "1000-3000");
            }
            else if (info.m_Coin5 < 7001)
            {
                Param.Add("jiangquan", "3000-7000");
            }
            else if (info.m_Coin5 < 20001)
            {
                Param.Add("jiangquan", "7000-20000");
            }
            else if (info.m_Coin5 < 50001)
            {
                Param.Add("jiangquan", "20000-50000");
            }
            else if (info.m_Coin5 < 100001)
            {
                Param.Add("jiangquan", "50000-100000");
            }
            else if (info.m_Coin5 < 300001)
            {
                Param.Add("jiangquan", "100000-300000");
            }
            else if (info.m_Coin5 < 500001)
            {
                Param.Add("jiangquan", "300000-500000");
            }
            else if (info.m_Coin5 > 500000)
            {
                Param.Add("jiangquan", ">500000");
            }

            //MemLV
            int MemLv = GameSDK.GetVipLevelByCoin6(info.m_Coin6);
            Param.Add("MemLv", MemLv.ToString());
            //VipLv
            if (info.VipInfo != null)
            {
                Param.Add("VipLv", info.VipInfo.VipLevel.ToString());
            }
            else
            {
                Param.Add("VipLv", "0");
            }
            //MotoringID
            Param.Add("MotoringID", info.MotoringID.ToString());
        }

        if (rinfo != null)
        {
            Param.Add("roomIndex", rinfo.RoomIndex.ToString());
            Param.Add("roomDijin", rinfo.DiJin.ToString());
        }
    }
}
