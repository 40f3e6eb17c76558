/*
 * Runs a paid wish form. The button waits for the animation, checks the local coin balance against
 * the configured cost, then posts a signed money request and turns the JSON reply into a result
 * code. Results are not handled in place: they are raised through the static event_oper with
 * operation 90, which this form subscribes to in Init, and its handler turns them into a reward, a
 * blessing message or an error tip that closes the form. Self points to the first instance
 * initialised.
 */
using UnityEngine;
using System.Collections;

public class UIfrmCaishen : UIFrmBase
{
    /// <summary>
    /// Set only by the first Init, so a later instance never replaces it.
    /// </summary>
    private static UIfrmCaishen self;

    /// <summary>
    /// Static, so every subscribed instance receives results raised by any instance; OnDestroy can
    /// remove the handler with a new delegate because delegates compare by target and method.
    /// </summary>
    public static event EventCaishen event_oper;

    public static UIfrmCaishen Self
    {
        get {
            return self;
        }
    }

    protected override void Init()
    {
        if (self == null)
        {
            self = this;
        }
        base.Init();
        event_oper += new EventCaishen(CaishenOper_event);
    }

    void OnDestroy()
    {
        event_oper -= new EventCaishen(CaishenOper_event);
    }
    

    public void Show()
    {
        base.Show();
    }

    public void btnBai()
    {
        StartCoroutine(bai());
       
    }

    IEnumerator bai()
    {
        yield return new WaitForSeconds(AniTime);
        // LbsCaiShenCost is split on underscores and only the first part is used as the coin cost;
        // for example "500_1" costs 500.
        string[] caishencost = GameConfig.LbsCaiShenCost.Split('_');

        // With too few coins the form shows a tip and closes without sending any request.
        if (Desk.Players[0].m_Coin0 < long.Parse(caishencost[0]))
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.strRoomTip2, 88);
            Close();
            yield break;
        }

        // 进行一系列逻辑
        MoneyOper(3, long.Parse(caishencost[0]));
    }

    public void MoneyOper(int oper,long val)
    {
        StartCoroutine(MoneyFWQ(oper,val));
        
    }
    
    IEnumerator MoneyFWQ(int oper, long val)
    {
        
        Debug.LogError("oper = " + oper + "==> val = " + val);
        int currtime = MessageLogic.Time_Server;

        // The key is built from the same values sent as arr0 to arr5, joined in the same order,
        // and it is sent as arr6.
        string skey = MessageDate.JalrevexPwdMd5(
            6.ToString()
            + Desk.Players[0].Uid.ToString()
            + Desk.Players[0].sp.ToString()
            + Desk.Players[0].pwdMd5
            + ((int)Application.platform).ToString()
            + currtime.ToString()
            );

        WWWForm form = new WWWForm();
        form.AddField("arr0", 6);
        form.AddField("arr1", Desk.Players[0].Uid);
        form.AddField("arr2", Desk.Players[0].sp);
        form.AddField("arr3", Desk.Players[0].pwdMd5);
        form.AddField("arr4", (int)Application.platform);
        form.AddField("arr5", currtime);
        form.AddField("arr6", skey);
        form.AddField("arr7", 1);
        WWW www = new WWW(GameConfig.URL_MoneyCost, form);
        int maxWait = 10;
        // until the download is done wait
        while (maxWait > 0 && www == null)
        {
            yield return new WaitForSeconds(1);
            --maxWait;
        }

        // If maxWait has run out or the request already reports an error, code 3 with the
        // connection message is raised and the coroutine stops.
        if (maxWait < 1 || www.error != null)
        {
            if (event_oper != null)
            {
                event_oper(90, 3, ConstString.Constring.strMissConnaction);
            }
            yield break;
        }

        // An empty body is ignored; an error after the wait logs an event and shows a girl tip
        // instead of raising event_oper.
        yield return www;
        Debug.LogError(www.text);
        if (www.error == null)
        {
            if (!www.text.Equals(string.Empty))
            {
                MoneyFWQResolveJson(www.text, oper);
            }
        }
        else
        {
            velnetraTalkingData.Self.SetUserEvent(UserWant.Lbs, Desk.Players[0], null, "Lbs baicaishen err");
            UIManage.Self.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strMissConnaction, 1);
        }
    }

    /// <summary>
    /// MoneyCost
    /// </summary>
    /// <param name="json"></param>
    void MoneyFWQResolveJson(string json,int oper)
    {
        
        if(oper == 3)
        {
            // A parse failure raises code 4, which CaishenOper_event does not act on beyond hiding
            // the tips form.
            CaishenJsonObj userData= null;
            try
            {
             userData= LitJson.JsonMapper.ToObject<CaishenJsonObj>(json);
            }
            catch (System.Exception)
            {
                if (event_oper != null)
                {
                    event_oper(90, 4, ConstString.Constring.strMissConnaction);
                }
                return;
            }

            Debug.LogError("jd.ret = " + userData.ret);
            // The codes raised are: win gives 1 with "value_type", fail gives 2 with the server
            // message, an unmatched ret of 2 gives 3 with the message, and anything else gives 4.
            switch ((CaishenRet)userData.ret)
            {
                case CaishenRet.win:
                    {
                        velnetraTalkingData.Self.SetUserEvent(UserWant.Lbs, Desk.Players[0], null, "Lbs baicaishen_win");
                        
                        // The reward is packed as value_type; for example value 1000 and type 0
                        // give "1000_0", which BaicaishenRet splits apart again.
                        string str = userData.value + "_" + userData.type;
                        if (event_oper != null)
                        {
                            event_oper(90, 1, str);
                            
                        }
                        break;
                    }
                case CaishenRet.fail:
                    {
                        velnetraTalkingData.Self.SetUserEvent(UserWant.Lbs, Desk.Players[0], null, "Lbs baicaishen_lose");
                        if (event_oper != null)
                        {
                            event_oper(90, 2, userData.msg);
                        }
                        break;
                    }
                default:
                    if (userData.ret == 2)
                     {
                        if (event_oper != null)
                        {
                            event_oper(90, 3, userData.msg);
                        }
                    }else
                    {
                        if (event_oper != null)
                        {
                            event_oper(90, 4, ConstString.Constring.strMissConnaction);
                        }
                    }
                    break;
            }
       
        }
    }



    public void Close()
    {
        Hide();
        UIManage.Self.Sm_clicl_ShowAll();
    }

    void CaishenOper_event(int oper,int ret,string desc)
    {
        // The tips form is hidden for every event, including codes this handler otherwise ignores.
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        // Only operation 90 is handled here; code 3 shows the message, then closes the form and
        // calls Sm_clicl_ShowAll.
        if (oper == 90)
        {
            if (ret == 1)
            {
                BaicaishenRet(true, desc);
            }
            else if (ret == 2)
            {
                BaicaishenRet(false, desc);
            }
            else if (ret == 3)
            {
                Debug.LogError("desc = " + desc);
                UIManage.Self.GetFrm<AllSuccesTips>().Show(desc, 88);
                Close();
            }
        }

    }


    public void BaicaishenRet(bool isBingo,string ret)
    {
        Debug.LogError("isBingo = " + isBingo + " ==>ret = " + ret);
        if (isBingo)
        {
            // Expects "amount_coinId"; for "1000_0", UpdatePlayerCoin gets coin id 0 and amount
            // 1000, and the gain form shows 1000.
            string[] values = ret.Split('_');

            int coinId = int.Parse(values[1]);
                Desk.Players[0].UpdatePlayerCoin(coinId, long.Parse(values[0]), 1);
            UIManage.Self.GetFrm<UIFrmGetCoin>().Show(long.Parse(values[0]));
            
        }
        else
        { 
            // On a loss the server message is shown after the blessing text.
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.strCaishenZhufu + ret, 0);
        }
        

            
        
    }

    
}
