using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIFrmEditNick : UIFrmBase {

    [SerializeField]
    private UIInput txtNick;



    private bool isRandom;

    private List<string> nicks = new List<string>();

    /// <summary>
    /// Uses the next cached server suggestion and removes it; only an empty cache fetches a new
    /// batch.
    /// </summary>
    public void sm_Rdm_click()
    {
        if (nicks.Count > 0)
        {
            txtNick.value = nicks[0];
            txtNick.label.text = nicks[0];
            nicks.Remove(nicks[0]);
        }else{
            StartCoroutine(GetRandomNick());
        }
    }


    public override void Show()
    {
        txtNick.value = string.Empty;
        base.Show();
    }

    public void sm_OK_click()
    {
        // A blank nick is neither sent nor hides the form.
        string nick = txtNick.value.Trim();
        if (!nick.Equals(string.Empty))
        {
            UIManage.Self.ChangeUserInfo(2, nick);
            Hide();
        }
        if (!isRandom)
        {
            velnetraTalkingData.Self.SetUserEvent(UserWant.PlayerInfo, Desk.Players[0], null, "PlayerInfo _ChangeNick");
        }
    }

    public void sm_close_click()
    {
        Hide();
    }

    /// <summary>
    /// Sets isRandom, which stays true from then on, so a later OK no longer logs the manual-change
    /// event. skey is made by joining the same values in the same order as fields arr0 to arr5,
    /// then hashing them, so the order of both must stay the same. The waiting tip is hidden in
    /// getnicks, and also when the request fails or returns an empty reply.
    /// </summary>
    IEnumerator GetRandomNick()
    {
        isRandom = true;
        int currtime = MessageLogic.Time_Server;
        string skey = "" + 1 + Desk.Players[0].Uid + Desk.Players[0].sp +
               Desk.Players[0].pwdMd5 + ((int)(Application.platform)).ToString()
               + currtime;
        skey = MessageDate.JalrevexPwdMd5(skey);
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strWait);
        WWWForm form = new WWWForm();
        form.AddField("arr0", 1);
        form.AddField("arr1", Desk.Players[0].Uid);
        form.AddField("arr2", Desk.Players[0].sp);
        form.AddField("arr3", Desk.Players[0].pwdMd5);
        form.AddField("arr4", (int)Application.platform);
        form.AddField("arr5", currtime);
        form.AddField("arr6", skey);
        form.AddField("arr7", (int)Desk.Players[0].Usex);

        WWW www = new WWW(GameConfig.URL_Randomnick, form);
        yield return www;
        if (www.error == null)
        {
            if (!www.text.Equals(string.Empty))
            {
                getnicks(www.text);
            }
            else
            {
                UIManage.Self.GetFrm<UIFrmTips>().Hide();
            }
        }
        else
        {
            UIManage.Self.GetFrm<UIFrmTips>().Hide();
            Debug.Log(www.error);
        }
    }

    void getnicks(string json)
    {
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        nickitems na = null;
        // JSON that cannot be read is dropped without a message and the nick field stays
        // unchanged.
        try
        {
            na = LitJson.JsonMapper.ToObject<nickitems>(json);
        }
        catch (System.Exception)
        {
            return;
        }

        for (int i = 0; i < na.ret.Length; i++)
        {
            nicks.Add(na.ret[i]);
        }

        // This expects the reply to hold at least one nick in ret.
        txtNick.value = nicks[0];
        txtNick.label.text = nicks[0];
        nicks.Remove(nicks[0]);

        velnetraTalkingData.Self.SetUserEvent(UserWant.PlayerInfo, Desk.Players[0], null, "PlayerInfo _ChangeNick_Random");
    }

    /// <summary>
    /// 昵称类
    /// </summary>
    class nickitems
    {
        /// <summary>
        /// 昵称集合
        /// </summary>
        public string[] ret;
    }

}
