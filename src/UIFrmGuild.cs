/*
 * Fetches guild benefit levels from the server when shown and fills the level and description
 * label pairs. Show keeps the player so that Close can reopen the player info form. The request
 * itself is signed with the local player at Desk.Players[0].
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LitJson;

/// <summary>
/// 公会
/// </summary>
public class UIFrmGuild : UIFrmBase
{
    [SerializeField]
    private UILabel[] lblLv;
    [SerializeField]
    private UILabel[] lblDesc;
    private Player playerRe;

    public void Show(Player player)
    {
        base.Show();
        playerRe = player;
        StartCoroutine(GuildInfo());
    }
    private IEnumerator GuildInfo()
    {
        WWWForm form = new WWWForm();

        int currtime = MessageLogic.Time_Server;
        int versionState = -1;
        versionState = 11; //Packagetype
        Player p = Desk.Players[0];
        // The signature is the hash of uid, sp, pwdMd5, versionState and the current time,
        // concatenated in that order to match fields arr1 to arr5.
        string skey = 
            MessageDate.JalrevexPwdMd5(p.Uid.ToString()
            +p.sp.ToString() 
            +p.pwdMd5.ToString() 
            +versionState.ToString() 
            +currtime.ToString()); //*取md5 参数格式： uid+sp+pwdmd5+versionState+当前unixtime
        
        form.AddField("arr1", p.Uid);
        form.AddField("arr2", p.sp);
        form.AddField("arr3", p.pwdMd5);
        form.AddField("arr4", versionState);
        form.AddField("arr5", currtime);
        form.AddField("arr6", skey);
        form.AddField("arr0", 4);
        form.AddField("arr7", 0);

        WWW www = new WWW(GameConfig.URL_GuildInfo, form);
        yield return www;
        if (www.error == null && www.text != string.Empty) {
            GuildBenifits guild = JsonMapper.ToObject<GuildBenifits>(www.text);
            if (guild.status == "0") {
                // Fills one label pair per returned entry, so data must not be longer than lblLv
                // or lblDesc. bi is a fraction string, e.g. "0.05" is shown as 5%.
                for (int i = 0; i < guild.data.Length; i++) {
                    lblLv[i].text = guild.data[i].Lv + ConstString.Constring.guildLv;
                    lblDesc[i].text = ConstString.Constring.giveAway + double.Parse(guild.data[i].bi) * 100 +"%";
                }
            }
        }
    }
    public void Close()
    {
        base.Hide();
        // Player info reopens only when the main game screen is inactive.
        if (!UIManage.Self.GetFrm<uiGameMain>().gameObject.activeSelf)
        UIManage.Self.GetFrm<UIFrmPlayerinfo>().Show(playerRe); 
    }
}
