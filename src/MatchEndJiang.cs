/*
 * A result form that shows a match reward line and time, and shares a screenshot through an
 * Android Java class. Show picks a four-argument text when hufei is above zero and a
 * three-argument text otherwise. Sm_Fenx starts Screenshot, which captures the screen to a file
 * and waits for the file to appear. It then passes the file path and the player's uid to a static
 * Java method; isOnclick blocks a second capture while one is waiting.
 */
using UnityEngine;
using System.Collections;
using static ConstString;
using System;
using System.IO;

public class MatchEndJiang : UIFrmBase {

    [SerializeField]
    UILabel MathcJiangli;

    [SerializeField]
    UILabel ShowTime;


    [SerializeField]
    GameObject fenx;


    bool haveInitStr = false;//是否下载分享文字
    string shotName = string.Empty;

    bool isOnclick = false;

    public void Show(string jiangli, string Showtime, string hufei, string rank_honorJq, string rongYuPlayerName)
    {
        base.Show();
      
        // hufei must parse as an int; all spaces are removed from jiangli before formatting.
        if (int.Parse(hufei)>0)
        {
            MathcJiangli.text = string.Format(Constring.RongYuJZ, rongYuPlayerName, jiangli.Replace(" ", string.Empty), hufei, rank_honorJq);
        }
        else
        { MathcJiangli.text = string.Format(Constring.RongYuJZ1, rongYuPlayerName, jiangli.Replace(" ", string.Empty), hufei);
        }
        ShowTime.text = Showtime;

        fenx.SetActive(true);

    }
    public void Hide()
    {
        base.Hide();
    }
    public void Sm_Fenx()
    {
        sm_share_click();

    }
    #region 截图
    /// <summary>
    /// 分享
    /// </summary>
    public void sm_share_click()
    {
        StartCoroutine(Screenshot(true));
    }
    string[] getShareString()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
        {
            IntPtr ret = jc.GetRawClass();
            // A zero raw class pointer means the Java class was not found, so null is returned;
            // null is also returned if the call throws.
            if (ret.ToInt32() == 0)
                return null;
            try
            {
                return jc.CallStatic<string>("getShareString").Split('|');
            }
            catch (Exception) { }
        }
        return null;
    }
    IEnumerator Screenshot(bool isshare)
    {
        if (isOnclick)
            yield break;

        // The share text is fetched at most once per form instance, because haveInitStr is set
        // before the attempt.
        if (!haveInitStr)
        {
            haveInitStr = true;
            if (Application.platform == RuntimePlatform.Android)
            {
                string[] ret = getShareString();
                if (ret != null && ret.Length > 1)
                {
                }
            }
        }
        shotName = GameConfig.GameName +  ".png";
        // Any old file is deleted first, so the existence poll below succeeds only once the new
        // capture has been written.
        if (File.Exists(Application.persistentDataPath + "/" + shotName))
            File.Delete(Application.persistentDataPath + "/" + shotName);
        isOnclick = true;

        Application.CaptureScreenshot(shotName);

        yield return new WaitForEndOfFrame();

        // btime truncates Time.time, so the wait is shorter than 2 seconds by the fractional part.
        // For example, if the wait starts at 10.7, btime is 10 and the loop gives up once
        // Time.time passes 12, about 1.3 seconds later.
        int btime = (int)Time.time;
        while (!File.Exists(Application.persistentDataPath + "/" + shotName))
        {
            if (Time.time - btime > 2f)
            {
                isOnclick = false;
                yield break;
            }
            yield return new WaitForSeconds(AniTime);
        }
        // isOnclick is cleared on both the timeout path and the success path, so the next tap can
        // capture again.
        isOnclick = false;

        Player p = Desk.Players[0]; 

        using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
        {
            IntPtr ret = jc.GetRawClass();
            if (ret.ToInt32() == 0)
                yield break;
            try
            {
                // When isshare is true the Java CaptureScreenshot method is called, otherwise
                // printScreen; any exception from the Java side is discarded.
                if (isshare)
                    jc.CallStatic("CaptureScreenshot", Application.persistentDataPath + "/" + shotName, p.Uid);
                else jc.CallStatic("printScreen", Application.persistentDataPath + "/" + shotName, p.Uid);
            }
            catch (Exception) { }
        }
    }
    #endregion
}
