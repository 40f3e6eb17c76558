/*
 * Shows one honor ranking row and opens MatchEndJiang with its rewards when clicked. Show converts
 * the start and end timestamps to local date strings, and stores the rewards and end time in
 * fields that sm_Onclke reads, so Show must run first. The first instance to run Start becomes the
 * static Self.
 */
using UnityEngine;
using System;

public class MyRongYuHang : MonoBehaviour {

    [SerializeField]
    UILabel ShaiDataTime;

    [SerializeField]
    UILabel ShaiJifen;

    [SerializeField]
    UILabel IndexMing;

    string rank_honorHf,rank_honorJq;
    string bs_endt;

    private static MyRongYuHang self;
    public static MyRongYuHang Self
    {
        get
        {
            return self;
        }
    }
    void Start()
    {
        if (self == null)
        {
            self = this;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void Show(Rongyu match)
    {

        ShaiDataTime.text = StampToDateTime(match.bg_time).ToString("yyyy-MM-dd HH:mm:ss"); 
        ShaiJifen.text = match.rank_points;
        IndexMing.text = match.rank_honor;
         
        rank_honorHf = match.rank_reward_hf;
        rank_honorJq = match.rank_reward_jq;
        bs_endt =StampToDateTime(match.bs_endt).ToString("yyyy-MM-dd HH:mm:ss"); ;
    }


    /// <summary>
    /// Appending seven zeros turns seconds into 100-nanosecond ticks, which are added to the epoch
    /// after it passes through TimeZone.CurrentTimeZone.ToLocalTime. For example, "86400" becomes
    /// 864000000000 ticks, one day after that epoch. An empty string parses as 0 and gives the
    /// epoch itself, and non-digit input makes long.Parse throw.
    /// </summary>
    private DateTime StampToDateTime( String  timeStamp)
    {
        DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dateTimeStart.Add(toNow);
    }


    public void sm_Onclke()
    {    
        // The rank label text is passed as the reward argument, and the stored end time as the
        // displayed time.
        UIManage.Self.GetFrm <MatchEndJiang>().Show(IndexMing.text, bs_endt, rank_honorHf, rank_honorJq, UIManage.Self.RongYuName);
    }

}
