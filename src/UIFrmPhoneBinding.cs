/*
 * A registration form: the user enters a phone number, Mima and Mimaok, a code, a nickname and a
 * sex, then submits it. Submitting needs the agreement toggle in Xieyi to be on, because that
 * toggle also enables the OKZC collider. Sm_click_yanz requests a code, and Update then runs a
 * countdown that keeps the code button disabled. Sm_click_ok checks the fields and starts the
 * registration request through GameWWW.VelnetraWWW, whose outcome arrives in ShouWait. Random
 * nicknames are fetched in batches; sm_Rdm_click uses up the cached batch before it requests
 * another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

public class UIFrmPhoneBinding : UIFrmBase
{
    [SerializeField]
    UIInput Phone;
    [SerializeField]
    UIInput Mima;
    [SerializeField]
    UIInput Mimaok;
    [SerializeField]
    UIInput YanzhengMa;
    [SerializeField]
    UIInput Nick;
    [SerializeField]
    GameObject[] lbSex;
    [SerializeField]
    UISprite btnxiy;
    [SerializeField]
    BoxCollider OKZC;
    [SerializeField]
    GameObject btnYanzheng;
    /// <summary>
    /// When true, the agreement is accepted; it gates both Sm_click_ok and the OKZC collider.
    /// </summary>
    bool xieyi = false;
    bool isRandom = false;
    /// <summary>
    /// Nicknames left over from the last random batch; sm_Rdm_click uses these before it makes a
    /// network call.
    /// </summary>
    List<string> nicks = new List<string>();
    /// <summary>
    /// True selects the first sex option; it sets both the sex and head values sent at
    /// registration.
    /// </summary>
    bool Nanv = true;
    public void Show()
    {
        // Clears the inputs and turns the agreement off, which also turns off the OKZC collider.
        // The placeholder labels are then put back and the first sex option is selected.
        base.Show();
        xieyi = false;
        btnxiy.enabled = false;
        OKZC.enabled = false;
        Phone.value = string.Empty;
        Mima.value = string.Empty;
        YanzhengMa.value = string.Empty;
        Nick.value = string.Empty;
        Phone.label.text = ConstString.Constring.inputPhone;
        Mima.label.text = ConstString.Constring.inputName;
        YanzhengMa.label.text = ConstString.Constring.verificationrompt;
        Nick.label.text = ConstString.Constring.NickName;
        Nanv = true;
        lbSex[0].gameObject.SetActive(true);
        lbSex[1].gameObject.SetActive(false);
        // lbSex[0] and lbSex[1] are the selected markers, and lbSex[2] and lbSex[3] carry the
        // option colliders. The chosen option's collider is turned off so it can't be clicked
        // again.
        lbSex[2].GetComponent<BoxCollider>().enabled = false;
        lbSex[3].GetComponent<BoxCollider>().enabled = true;
    }

    public void AgreementSHow()
    {
        // Shows the form again without clearing the inputs, but it does reset the code button and
        // the countdown state that Update reads.
        base.Show();
        btnYanzheng.GetComponent<BoxCollider>().enabled = true;
        btnYanzheng.transform.FindChild("animation/back/Label").GetComponent<UILabel>().text = string.Format(ConstString.Constring.getYanZM );
        yingzhengstate = false;
        firsttiem = 0;
        numtime = 0;
    }
    public void Sm_click_sexNan()
    {
        Nanv = true;
        lbSex[0].gameObject.SetActive(true);
        lbSex[1].gameObject.SetActive(false);
        lbSex[2].GetComponent<BoxCollider>().enabled = false;
        lbSex[3].GetComponent<BoxCollider>().enabled = true;
    }
    public void Sm_click_sexnv()
    {
        Nanv = false;
        lbSex[0].gameObject.SetActive(false);
        lbSex[1].gameObject.SetActive(true);
        lbSex[2].GetComponent<BoxCollider>().enabled = true;
        lbSex[3].GetComponent<BoxCollider>().enabled = false;
    }
    public void Xieyi()
    {
        // Flips the agreement state and sets the check sprite and the OKZC collider to match it.
        if (xieyi)
        {
            xieyi = false;
            btnxiy.enabled = false;
            OKZC.enabled = false;
        }
        else
        {
            xieyi = true;
            btnxiy.enabled = true;
            OKZC.enabled = true;
        }

    }
    public void Sm_click_ok()
    {
        if (xieyi)
        {
            // All five inputs must be non-empty and Mima must equal Mimaok before the request
            // starts. If not, the first empty field among Phone, Mima, YanzhengMa and Nick is
            // prompted, or PassworON is shown on a mismatch.
            if (Nick.value.Length > 0 && Phone.value.Length > 0 && Mima.value.Length > 0 && YanzhengMa.value.Length > 0 && Mimaok.value.Length > 0 && Mima.value == Mimaok.value)
            {
                StartCoroutine(ShouajaxCheckBandTelephone_app());
            }
            else
            {
                if (Phone.value.Length == 0)
                {
                    UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.Phoneprompt, 0);
                }
                else if (Mima.value.Length == 0)
                {
                    UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.Passwordprompt, 0);
                }
                else if (YanzhengMa.value.Length == 0)
                {
                    UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.verificationrompt, 0);
                }
                else if (Nick.value.Length == 0)
                {
                    UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.NickName, 0);
                }
                else if (Mima.value.Length == 0)
                {
                    UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.PassworON, 0);
                }
                else if (Mima.value != Mimaok.value)
                {
                    UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.PassworON, 0);
                }
            }

        }
    }
    public void sm_Rdm_click()
    {
        // Takes the next cached nickname and removes it so it isn't offered again; only an empty
        // cache triggers a fetch.
        if (nicks.Count > 0)
        {
            Nick.value = nicks[0];
            Nick.label.text = nicks[0];
            nicks.Remove(nicks[0]);
        }
        else
        {
            StartCoroutine(GetRandomNick());
        }
    }

    IEnumerator GetRandomNick()
    {
        isRandom = true;
        int currtime = MessageLogic.Time_Server;
        // The skey is built from the same values that arr0 to arr5 send, in the same order: 1,
        // Uid, sp, pwdMd5, platform and the server time, concatenated and then hashed. arr7, the
        // sex, is sent but left out of the skey.
        string skey = 1 + Desk.Players[0].Uid.ToString() + Desk.Players[0].sp.ToString() + Desk.Players[0].pwdMd5 + ((int)Application.platform).ToString() + currtime.ToString();
        skey = MessageDate.JalrevexPwdMd5(skey);
        // The wait tip stays up until getnicks or one of the branches below hides it.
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
        // On a transport error or an empty body, the wait tip is hidden and the cache stays as it
        // was.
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
        // The tip is hidden before parsing, so a JSON parse failure returns quietly and no
        // nickname is set.
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        nickitems nicks1 = null;
        try
        {
            nicks1 = JsonMapper.ToObject<nickitems>(json);
        }
        catch (Exception)
        {
            return;
        }
        // The whole batch is cached, then the first entry is shown and removed, which matches how
        // sm_Rdm_click consumes it.
        for (int i = 0; i < nicks1.ret.Length; i++)
        {
            nicks.Add(nicks1.ret[i]);
        }
        Nick.value = nicks[0];
        Nick.label.text = nicks[0];
        nicks.Remove(nicks[0]);
        velnetraTalkingData.Self.SetUserEvent(UserWant.PlayerInfo, Desk.Players[0], null, "PlayerInfo _ChangeNick_Random");
    }
    private class nickitems
    {
        public string[] ret;
    }
    /// <summary>
    /// yingzhengstate turns on the countdown in Update; firsttiem holds the seconds elapsed and
    /// numtime the whole seconds already shown.
    /// </summary>
    bool yingzhengstate = false;
    float firsttiem = 0;
    int numtime = 0;
    public void Sm_click_yanz()
    {
        // A code is requested only when the phone value is exactly 11 characters long. The button
        // is disabled at once, and Update re-enables it when the countdown ends.
        if (Phone.value.Length == 11)
        {
            StartCoroutine(ShouValiCodeByTel());
            btnYanzheng.GetComponent<BoxCollider>().enabled = false;
            yingzhengstate = true;
        }
        else
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.Phoneprompt, 0);
        }
    }

    void Update()
    {
        // The label updates once for each whole second that passes. Example: on the first frame
        // firsttiem goes from 0 to about 0.02, which is more than numtime 0, so numtime becomes 1
        // and the label shows 59.
        if (yingzhengstate && firsttiem < 61)
        {
            firsttiem += Time.deltaTime;
            if (firsttiem > numtime)
            {
                numtime++;
                btnYanzheng.transform.FindChild("animation/back/Label").GetComponent<UILabel>().text = string.Format(ConstString.Constring.againsend, (60 - numtime));
            }
        }
        else
        {
            btnYanzheng.GetComponent<BoxCollider>().enabled = true;
            btnYanzheng.transform.FindChild("animation/back/Label").GetComponent<UILabel>().text = string.Format(ConstString.Constring.getYanZM);
            yingzhengstate = false;
            firsttiem = 0;
            numtime = 0;
        }
    }
    public IEnumerator ShouajaxCheckBandTelephone_app()
    {
        Player p = Desk.Players[0];
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("uname", Phone.value);
        wwwForm.AddField("nick", Nick.value);
        wwwForm.AddField("sp", GameConfig.GameCurrSP);
        // The form sends Mima hashed, but the skey below is computed from the plain value.
        wwwForm.AddField("pwd", MessageDate.JalrevexPwdMd5(Mima.value));
        string sex = "1";
        string head = "2";
        // The sex and head values go into both the form and the skey. For example, when Nanv is
        // false the form sends sex "2" and head "4".
        if (Nanv)
        {
            sex = "1";
            head = "2";
        }
        else
        {
            sex = "2";
            head = "4";
        }
        // Each concatenated string.Empty adds nothing, so the hash input is phone, SP, Mima, sex
        // and head joined directly.
        string skey = MessageDate.JalrevexPwdMd5(Phone.value + string.Empty + GameConfig.GameCurrSP + string.Empty + Mima.value + string.Empty + sex + string.Empty + head);
        wwwForm.AddField("sex", sex);
        wwwForm.AddField("head", head);
        wwwForm.AddField("code", YanzhengMa.value);
        wwwForm.AddField("skey", skey);
        wwwForm.AddField("imei", "0");
        // The request itself runs in GameWWW.VelnetraWWW and reports back through ShouWait; this
        // coroutine only starts it.
        StartCoroutine(GameWWW.VelnetraWWW(GameConfig.URL_regResult, wwwForm, 10, 5, 0, ShouWait, null));
        yield return 1;
    }
    public IEnumerator ShouValiCodeByTel()
    {


        // The skey is the phone, the current SP and the literal 1 joined and hashed; opt 1 is also
        // sent as a form field.
        string skey = MessageDate.JalrevexPwdMd5(Phone.value + string.Empty + GameConfig.GameCurrSP + 1);
        Player p = Desk.Players[0];
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("tel", Phone.value);
        wwwForm.AddField("sp", GameConfig.GameCurrSP);
        wwwForm.AddField("opt", 1);
        wwwForm.AddField("skey", skey);
        StartCoroutine(GameWWW.VelnetraWWW(GameConfig.URL_regValiCode, wwwForm, 10, 5, 0, ShouZCWait, null));
        yield return 1;
    }

    public void ShouWait(int result, float btime, float etime, float delaytime, WWW www, object arg)
    {
        if (result == 0)
        {
            // The trimmed body is the server's result code. "0" shows RegTip20 and closes the form
            // back to login; "1", "6", "7" and "8" share one message, while "2" to "5" each have
            // their own. Any other code shows nothing.
            if (www.text != string.Empty && www.error == null)
            {
                Debug.LogError(www.text.Trim());
                switch (www.text.Trim())
                {
                    case "0":
                        UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.RegTip20, 0);
                        Sm_cloes();
                        break;
                    case "1":
                        UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.sendZCString, 0);
                        break;
                    case "2":
                        UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.SendNick, 0);
                        break;
                    case "3":
                        UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.senduerNO, 0);
                        break;
                    case "4":
                        UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.senduers, 0);
                        break;
                    case "5":
                        UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.sendNickNO, 0);
                        break;
                    case "6":
                        UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.sendZCString, 0);
                        break;
                    case "7":
                        UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.sendZCString, 0);
                        break;
                    case "8":
                        UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.sendZCString, 0);
                        break;
                }
            }

        }
        else
        {
            // A non-zero result from VelnetraWWW means the request itself did not complete, as
            // opposed to a server-side refusal.
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.sendString, 0);
        }
    }
    public void ShouZCWait(int result, float btime, float etime, float delaytime, WWW www, object arg)
    {
        // A successful code request needs no action here because the button stays locked until the
        // countdown ends; only a failed request shows a message.
        if (result == 0)
        {
            if (www.text != string.Empty && www.error == null)
            {
            }
        }
        else
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.sendZCString, 0);
        }
    }

    public void Sm_cloes()
    {
        // UIManage.Sm_clicl_ShowAll is called only when the system frame exists; in either case
        // this form hides and the login frame is shown.
        if (UIFrmSystem.Self != null)
        {
            UIManage.Self.Sm_clicl_ShowAll();
        }
        base.Hide();
        UIManage.Self.GetFrm<UIFrmLogin>().Show();
    }
    public void YongHxiex()
    {
        // All frames are closed before the agreement frame opens, and that includes this one.
        UIManage.Self.Sm_Click_cloesAll();
        UIManage.Self.GetFrm<UIFrmAgreement>().Show();
    }
}
