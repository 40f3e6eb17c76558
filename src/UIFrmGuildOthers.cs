/*
 * Shows a guild's card and runs a join or leave request for it. Show(guild, player) fills the
 * labels and uses PlayerIndex to decide whether the button means leave (0, the local player) or
 * join. sm_oper_click then posts a signed request built the same way as the guild info request. A
 * successful leave clears the player's guild fields and closes the form, which may reopen the
 * player info form with the same player.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using LitJson;
using UnityEngine;

public class UIFrmGuildOthers : UIFrmBase
{
    [SerializeField]
    private UILabel lblName;
    [SerializeField]
    private UILabel lblLevel;
    [SerializeField]
    private UILabel lblNumbers;
    [SerializeField]
    private UILabel lblDesc;
    [SerializeField]
    private UIPlayAnimation btnButton;
    private Player playerRe;
    //1为自己2不是自己
    private int isme;

    /// <summary>
    /// Shows the form without refilling the labels or changing playerRe, so the previous card
    /// stays.
    /// </summary>
    public void Show()
    {
        base.Show();
    }
    public void Close()
    {
        base.Hide();
        if (!UIManage.Self.GetFrm<uiGameMain>().gameObject.activeSelf) 
        UIManage.Self.GetFrm<UIFrmPlayerinfo>().Show(playerRe);
    }
    public void sm_oper_click()
    {
        StartCoroutine(oper());
    }
    private IEnumerator oper()
    {
        Player p = Desk.Players[0];
        WWWForm form = new WWWForm();

        int currtime = MessageLogic.Time_Server;
        int versionState = -1;
        versionState = 11; //Packagetype
        string skey =
            MessageDate.JalrevexPwdMd5(p.Uid.ToString()
            + p.sp.ToString()
            + p.pwdMd5.ToString()
            + versionState.ToString()
            + currtime.ToString()); //*取md5 参数格式： uid+sp+pwdmd5+versionState+当前unixtime

        form.AddField("arr1", p.Uid);
        form.AddField("arr2", p.sp);
        form.AddField("arr3", p.pwdMd5);
        form.AddField("arr4", versionState);
        form.AddField("arr5", currtime);
        form.AddField("arr6", skey);
        // The operation code is 11 for the local player leaving and 7 for a join; only a join
        // sends the target guild id in arr7.
        form.AddField("arr0", playerRe.PlayerIndex == 0 ? 11 : 7);
        if (playerRe.PlayerIndex != 0) {
            form.AddField("arr7", playerRe.guild);
        }

        WWW www = new WWW(GameConfig.URL_GuildInfo, form);
        yield return www;

        // Any exception while parsing or updating is swallowed, so a malformed reply shows
        // nothing.
        if (www != null && www.error == null) {
            try {
                if (www.error == null && www.text != string.Empty) {
                    GuildInfoV2 guild2 = JsonMapper.ToObject<GuildInfoV2>(www.text.Trim());
                    if (guild2.status == "0") {
                        // For a join, success means the request was accepted, and the tip asks the
                        // player to wait for the result.
                        if (playerRe.PlayerIndex != 0) {
                            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.WaitResult, 0);//等待结果哦
                        } else {
                            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.HaveExitGuild, 0);//成功退出公会
                            // A guild of 0 and the NoGuid name mark the player as having no guild.
                            playerRe.guild = 0;
                            playerRe.guildName = ConstString.Constring.NoGuid;
                            Close();
                        }
                    } else {
                        // A non-zero status shows the server's info text unchanged.
                        UIManage.Self.GetFrm<AllSuccesTips>().Show(guild2.info, 0);
                    }
                }
            } catch (Exception) {
            }
        }
    }
    public void Show(GuildInfo guild,Player player)
    {
        try
        {
            playerRe = player;
            if (player.PlayerIndex == 0) {
                isme = 1;
                // The button caption sits on a fixed child path. If that hierarchy changes,
                // FindChild returns null and GetComponent throws.
                btnButton.transform.FindChild("animation/back/Label").GetComponent<UILabel>().text = ConstString.Constring.ExitGuild;
            } else {
                isme = 2;
                btnButton.transform.FindChild("animation/back/Label").GetComponent<UILabel>().text = ConstString.Constring.JoinGuild;
            }
            lblName.text = guild.data.list.g_name;
            lblLevel.text = guild.data.list.Lv + ConstString.Constring.Level;
            lblNumbers.text = guild.data.list.num + ConstString.Constring.People;
            // bi is a fraction string, e.g. "0.1" is shown as 10%.
            lblDesc.text = ConstString.Constring.VipGive+(double.Parse(guild.data.list.bi) * 100)+"%";

        }
        catch (Exception)
        {
            
            throw;
        }
    }
   
}
