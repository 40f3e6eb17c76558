/*
 * Shows one match's schedule. Show classifies the match against the server clock with GetTimeState
 * and picks an NGUI colour tag for that state. It prefixes that tag to the state text and to every
 * time label, so the whole row shares one colour. Times are shown as hours and minutes by
 * GetNoralTimeShow, and the duration label is the start-to-end span divided by 60.
 */
using System;

using System.Xml.Serialization;
using UnityEngine;

public class UIFrmGameTiShi : MonoBehaviour
{
    [SerializeField]
    private UILabel appLyTime;
    [SerializeField]
    private UILabel Btime;
    [SerializeField]
    private UILabel Etime;
    [SerializeField]
    private UILabel MacthNum;
    [SerializeField]
    private UILabel State;

    public void Show(GameMatchInfo GameTime)
    {
        string color = string.Empty;
        // The state is computed again for each test in this chain: 0 is finished, 1 is in progress
        // and 2 is not started.
        if (GetTimeState(MessageLogic.Time_Server, GameTime) == 0) {
            color = "[4A4A4A]";
            State.text = color + ConstString.Constring.BishiYJS;//已结束
        } else if (GetTimeState(MessageLogic.Time_Server, GameTime) == 1) {
            color = "[ff0000]";
            State.text = color + ConstString.Constring.BishiQXTS;//正在进行中
        } else if (GetTimeState(MessageLogic.Time_Server, GameTime) == 2) {
            color = "[FFFFFF]";
            State.text = color + ConstString.Constring.BishiWKS;//未开始
        }
        appLyTime.text = color + GetNoralTimeShow(GameTime.applyTime.ToString());
        Btime.text = color + GetNoralTimeShow(GameTime.btime.ToString());
        Etime.text = color + GetNoralTimeShow(GameTime.etime.ToString());
        // Example: btime 3600 and etime 9000 give 5400 / 60 = 90, followed by
        // ConstString.Constring.strFen.
        MacthNum.text = color + ((GameTime.etime - GameTime.btime) / 60).ToString() + ConstString.Constring.strFen;
    }
    public int GetTimeState(int Time,GameMatchInfo GameTime)
    {
        int state = -1;
        // Only MessageLogic.Time_Server, applyTime and etime are compared; btime plays no part. A
        // clock past the end gives 0, one between the apply time and the end gives 1, and one
        // before the apply time gives 2. A clock exactly equal to applyTime is caught by the first
        // two tests before the third.
        if (MessageLogic.Time_Server >= GameTime.applyTime && MessageLogic.Time_Server > GameTime.etime) {
            state = 0;
        } else if (MessageLogic.Time_Server >= GameTime.applyTime && MessageLogic.Time_Server <= GameTime.etime) {
            state = 1;
        } else if (MessageLogic.Time_Server <= GameTime.applyTime) {
            state = 2;
        }
        return state;
    }
    public string GetNoralTimeShow(string time)
    {
        DateTime NoralTime = GameSDK.GetNoralTime(time);
        string HourStr = string.Empty, MiuterStr = string.Empty;
        // Pads each part to two digits, so 9:05 becomes "09:05"; the date part is dropped.
        if (NoralTime.Hour < 10) {
            HourStr = "0" + NoralTime.Hour.ToString();
        } else {
            HourStr = NoralTime.Hour.ToString();
        }
        if (NoralTime.Minute < 10) {
            MiuterStr = "0" + NoralTime.Minute.ToString();
        } else {
            MiuterStr = NoralTime.Minute.ToString();
        }
        string str = HourStr + ":" + MiuterStr;
        return str;
    }
}
