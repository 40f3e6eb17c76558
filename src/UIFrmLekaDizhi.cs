/*
 * Runs a prize-exchange form that collects four text entries and submits them with the current
 * player's credentials. Show records the item id and clears the inputs. Sm_Click_ok checks that
 * all four inputs are filled and then starts the web request. On a success status, the response
 * updates the coin value and the cached exchange list and closes this form and the buy form. Any
 * other status shows the server's info text.
 */
using System.Collections;
using LitJson;
using UnityEngine;

public class UIFrmLekaDizhi : UIFrmBase
{
    /// <summary>
    /// The four inputs are addressed by index 0 to 3, both in the empty checks and in the posted
    /// form fields, so the array needs at least four elements.
    /// </summary>
    [SerializeField]private UIInput[] lbinput;
    int DuiPrice = -1;
    int duicount = -1;
    /// <summary>
    /// Holds the item id passed to Show; it is sent as "pid" and compared with each cached entry's
    /// pid after a successful exchange.
    /// </summary>
    string ues_uid = "0";
    /// <summary>
    /// Clears both the input value and its visible label, so entries from an earlier exchange do
    /// not stay on the reopened form.
    /// </summary>
    public void Show(string uid,int Price,int count)
    {
        DuiPrice = Price;
        duicount = count;
        ues_uid = uid;
        Show();
        for (int i = 0; i < lbinput.Length; i++)
        {
            lbinput[i].value = string.Empty;
            lbinput[i].label.text = string.Empty;
        }
    }

    public void Sm_close()
    {
        Hide();
    }

    public void Sm_Click_ok()
    {
        // If any input is empty, the else-if chain reports only the first empty one in index
        // order; for example, with inputs 1 and 3 empty, only the phone message appears.
        if(lbinput[0].value != string.Empty && lbinput[1].value != string.Empty && lbinput[2].value != string.Empty && lbinput[3].value != string.Empty)
        {
            Exchange();
        }
        else if (lbinput[0].value == string.Empty)
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.nameNull, 0);
        }
        else if (lbinput[1].value == string.Empty)
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.PhoneNull, 0);
        }
        else if (lbinput[2].value == string.Empty)
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.PostcodeNull, 0);
        }
        else if (lbinput[3].value == string.Empty)
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.AddressNull, 0);
        }
    }


    /// <summary>
    /// Each call starts its own request coroutine.
    /// </summary>
    public void Exchange()
    {
        StartCoroutine(MoneyIEnumerator());
    }
    IEnumerator MoneyIEnumerator()
    {
        WWWForm form = new WWWForm();
        form.AddField("uid", Desk.Players[0].m_Uid);
        form.AddField("pwdmd5", Desk.Players[0].pwdMd5);
        form.AddField("pid", ues_uid);
        form.AddField("uname", lbinput[0].value);
        form.AddField("telephone", lbinput[1].value);
        form.AddField("addr", lbinput[2].value);
        form.AddField("code", lbinput[3].value);
        form.AddField("type", 1);
        // The yield suspends the coroutine until the POST finishes.
        WWW www = new WWW(GameConfig.URL_ajaxExchangePrize_app, form);
        yield return www;
        if (www != null)
        {
            // When the request reports an error, nothing is shown to the player.
            if (www.error == null)
            {
                try
                {
                    if (www.error == null && www.text != string.Empty)
                    {
                        Debug.LogError("json==>" + www.text);
                        // The body is parsed twice: first to read status and info, and again into
                        // the success shape only when status is "0".
                        M0ney_leka1 objjson1 = JsonMapper.ToObject<M0ney_leka1>(www.text.Trim());
                        if (objjson1.status == "0")
                        {
                            M0ney_leka objjson = JsonMapper.ToObject<M0ney_leka>(www.text.Trim());
                            UIManage.Self.GetFrm<AllSuccesTips>().Show(objjson.info, 0);
                            UIManage.Self.GetFrm<UIFrmHf>().Lekaupdate(long.Parse(objjson.data.dhk));
                            UIManage.Self.GetFrm<UIfrmLekabuy>().Hide();
                            UIManage.Self.GetFrm<UIFrmLekaDizhi>().Hide();
                            // The prize sum arrives as a string and is added to m_Coin2; a
                            // non-numeric value throws and lands in the catch below.
                            Desk.Players[0].m_Coin2 = Desk.Players[0].m_Coin2 + long.Parse(objjson.data.prizePo.sum);
                            // Every cached entry whose pid equals the exchanged id gets its string
                            // outnum raised by one, for example "4" becomes "5".
                            for (int i = 0; i < dataStore.lakalist[0].data.data.Count; i++)
                            {
                                if (dataStore.lakalist[0].data.data[i].pid == ues_uid)
                                    dataStore.lakalist[0].data.data[i].outnum = (int.Parse(dataStore.lakalist[0].data.data[i].outnum) + 1).ToString();
                            }
                            MessageLogic.SendMsg_2_91(1);
                        }
                        else if (objjson1.info == ConstString.Constring.noMoreItems)
                        {
                            // This is the same tip call as the generic case, but it passes 6666
                            // instead of 0 as the second argument.
                            UIManage.Self.GetFrm<AllSuccesTips>().Show(objjson1.info, 6666);
                        }
                        else
                        {
                            UIManage.Self.GetFrm<AllSuccesTips>().Show(objjson1.info, 0);
                        }
                    }
                }
                catch (System.Exception)
                {
                    Debug.LogError("错误");
                    UIManage.Self.GetFrm<AllSuccesTips>().Show("操作失败！", 0);
                }
            }
        }
    }
}
