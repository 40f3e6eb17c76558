/*
 * Drives the seat panels of the four players. userArr and yuyinArr are indexed by seat, with index
 * 0 for the local player. The first instance to wake becomes Self. Init shows only seat 0 and
 * hides the others without animation, Reconnect shows every seat, and a voice flag stays on for
 * RecordSound.maxTime seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 游戏中四个座位的玩家信息
/// </summary>
public class uiUserinfo : MonoBehaviour
{
    static uiUserinfo self = null;
    public static uiUserinfo Self { get { return self; } }

    //四个座位的玩家信息，下标为玩家位置(0为自己)
    public uiUserItem[] userArr;
    //玩家信息隐藏时移动到的位置
    public Transform[] transAniRoot;
    //正在播放语音的标志
    public GameObject[] yuyinArr;

    void Awake()
    {
        if (self == null)
            self = this;
    }

    //新的一局：只显示自己
    public void Init()
    {
        userArr[0].ShowUser(0);
        for (byte i = 1; i < userArr.Length; i++)
        {
            // Passing false skips the hide animation when a hand starts.
            HideUser(i, false);
        }
    }

    //断线重连：显示所有玩家
    public void Reconnect()
    {
        for (int i = 0; i < userArr.Length; i++)
        {
            ShowUserInfo(i);
        }
    }

    public void ShowUserInfo(int playerIndex)
    {
        userArr[playerIndex].ShowUser(playerIndex);
    }

    //玩家信息改变(魅力、座驾等)
    public void SetUserInfo(int playerIndex)
    {
        userArr[playerIndex].SetUser(playerIndex);
    }

    public void ShowUserMoney(int playerIndex)
    {
        userArr[playerIndex].ShowMoney(playerIndex);
    }

    public void HideUser(byte playerIndex, bool ani = true)
    {
        userArr[playerIndex].Hide(ani);
        // Hiding a seat also turns off its voice flag, so the flag never shows over an empty seat.
        yuyinArr[playerIndex].SetActive(false);
    }

    public void HideVIP()
    {
        foreach (uiUserItem item in userArr)
        {
            item.Vipclear();
        }
    }

    //点击玩家头像，显示玩家详细信息
    public void ShowUserFrm(int playerIndex)
    {
        uiUserfrm.Self.ShowPlayer(playerIndex);
    }

    //玩家语音播放中，最长录音时间后隐藏
    public void ShowYuYin(int playerIndex)
    {
        StartCoroutine(showYuYin(yuyinArr[playerIndex]));
    }

    IEnumerator showYuYin(GameObject obj)
    {
        obj.SetActive(true);
        yield return new WaitForSeconds(RecordSound.maxTime);
        obj.SetActive(false);
    }
}
