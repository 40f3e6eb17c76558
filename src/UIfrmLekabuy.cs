/*
 * Buys a prize with a card balance. SHow fills the form from a prize entry and the current balance
 * and starts the count at 1, while btnAdd and btnSub keep the count between 1 and 1000 and reprice
 * the total. Buying first asks the server whether the user's details are filled in, then compares
 * price times count with the balance. It then either opens the address form or, for address type
 * "0", posts an exchange request. A successful exchange updates the balance, coin 2 and the cached
 * stock count, then closes the form.
 */
using UnityEngine;
using System.Collections;

public class UIfrmLekabuy : UIFrmBase {
    [SerializeField]
    private UILabel AllPrice;
    [SerializeField]
    private UILabel Price;
    [SerializeField]
    private UILabel MyCount;
    
    [SerializeField]
    private UILabel lbTishi;
    //　购买不足
    [SerializeField]
    private UILabel lbDesc;
    //描述
    [SerializeField]
    private UIInput input;
    [SerializeField]
    private UITexture Texturelb;
    //视图
    [SerializeField]
    private UILabel ibAllnum;
    //　总数量
    [SerializeField]
    private UILabel lbVIp;

    private string coinName = string.Empty;

    private prizeListData prizeItem;

    /// <summary>
    /// Count chosen with btnAdd and btnSub; those methods keep it between 1 and 1000.
    /// </summary>
    private int BuyCount;
    private long lekaPrice;
    private long lekacoun;
    public void SHow(prizeListData data,Texture2D texture2D,long leka)
    {

        
        Show();
        prizeItem = data;
        lbDesc.text = data.str;
        Texturelb.mainTexture = texture2D;
        lbTishi.gameObject.SetActive(false);
        Price.text = data.val;
        AllPrice.text = data.val;
        MyCount.text = leka.ToString();
        // outnum goes through int.Parse, so a value that is not a number throws here.
        ibAllnum.text =int.Parse(data.outnum).ToString();
        // Both the input value and its label are set so that the visible count matches BuyCount.
        input.value = "1";
        input.label.text = "1";
        BuyCount = 1;
        lbVIp.text = data.vip; ;
      

    }
    public void Sm_CLose()
    {
        Hide();
    }

    public void Sm_clikc_buy()
    {
        StartCoroutine(isFillInfo());
    }

    private IEnumerator isFillInfo()
    {
        Player p = Desk.Players[0];
        WWWForm form = new WWWForm();
        form.AddField("uid", p.Uid);
        form.AddField("type", 1);
        WWW www = new WWW(GameConfig.URL_FillInfo, form);
        yield return www;

        // A trimmed reply of 0 means the details exist; any other number closes every form and
        // asks the user to fill the details in.
        if (int.Parse(www.text.Trim()) == 0)
        {
            //资料存在 则 可以购买

            if (int.Parse(Price.text) * BuyCount >int.Parse(MyCount.text))
            {
                lbTishi.gameObject.SetActive(true);
                 
            }
            else
            {

                // Address type "3", and any type other than "0", opens the address form with pid,
                // price and count; type "0" posts the exchange directly.
                if (prizeItem.addrtype == "3")
                {

                    UIManage.Self.GetFrm<UIFrmLekaDizhi>().Show(prizeItem.pid, int.Parse(Price.text), BuyCount);

                }

                else if (prizeItem.addrtype == "0")
                {
                    Money();
                    lekaPrice = long.Parse(Price.text);
                    lekacoun = long.Parse(BuyCount.ToString());

                }
                else
                {
                    UIManage.Self.GetFrm<UIFrmLekaDizhi>().Show(prizeItem.pid, int.Parse(Price.text), BuyCount);
                }
               




                 
            }
        }
        else
        {
            //需要修改用户资料

            Sm_CLose();
            UIManage.Self.Sm_Click_cloesAll();
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.FillInfoTips, 99);
        }

    }

    public void Money()
    {
        StartCoroutine(MoneyIEnumerator());
    }


    private IEnumerator MoneyIEnumerator()
    {

        WWWForm form = new WWWForm();
        form.AddField("uid", Desk.Players[0].m_Uid);
        form.AddField("pwdmd5", Desk.Players[0].pwdMd5);
        form.AddField("pid", prizeItem.pid);
        form.AddField("type",1);
        WWW www = new WWW(GameConfig.URL_ajaxExchangePrize_app, form);
        yield return www;
        if (www != null)
        {

            if (www.error == null)
            {
                try
                {
                    if (www.error == null)
                    {
                        if (www.text != string.Empty)
                        {
                            // The reply is parsed twice: first into a status-only shape, then,
                            // when the status is "0", into the full shape with the prize and
                            // balance data.
                            M0ney_leka1 objjson1 = LitJson.JsonMapper.ToObject<M0ney_leka1>(www.text.Trim());
                            if (objjson1.status == "0")
                            {
                                M0ney_leka objjson = LitJson.JsonMapper.ToObject<M0ney_leka>(www.text.Trim());
                                
                                UIManage.Self.GetFrm<AllSuccesTips>().Show(objjson.data.prizePo.str, 0);
                                // dhk is passed to Lekaupdate on UIFrmHf, and the prize sum is
                                // added to coin 2.
                                UIManage.Self.GetFrm<UIFrmHf>().Lekaupdate(long.Parse(objjson.data.dhk));
                                Desk.Players[0].m_Coin2 = Desk.Players[0].m_Coin2+long.Parse(objjson.data.prizePo.sum);
                                // Adds one to outnum of each cached entry in the first list whose
                                // pid matches, so the list shows the exchange without reloading.
                                for (int i = 0; i < dataStore.lakalist[0].data.data.Count; i++)
                                 {
   
                                    if (dataStore.lakalist[0].data.data[i].pid == prizeItem.pid)
                                    {
                                             
                                         dataStore.lakalist[0].data.data[i].outnum = (int.Parse(dataStore.lakalist[0].data.data[i].outnum) + 1).ToString();
                                    }
                                    
                                }

                                MessageLogic.SendMsg_2_91(1);
                                UIManage.Self.GetFrm<UIfrmLekabuy>().Hide();
                            }
                            else
                            {
                                   UIManage.Self.GetFrm<AllSuccesTips>().Show( objjson1.info, 0);
                            }
                        }
                    }
                }
                catch (System.Exception)
                {
                }
            }
        }




    }

    public void btnAdd()
    {
        lbTishi.gameObject.SetActive(false);
        BuyCount += 1;
        // Capped at 1000; at 1000 another press stays at 1000 and the total stays at price times
        // 1000.
        if (BuyCount > 1000)
        {
            BuyCount = 1000;
        }
        AllPrice.text = (int.Parse(Price.text) * BuyCount).ToString() + coinName;
        input.value = BuyCount.ToString();
        input.label.text = BuyCount.ToString();
    }

    public void btnSub()
    {
        lbTishi.gameObject.SetActive(false);
        BuyCount -= 1;
        // Floored at 1, so the count never reaches zero.
        if (BuyCount <= 0)
        {
            BuyCount = 1;
        }
        AllPrice.text = (int.Parse(Price.text) * BuyCount).ToString() + coinName;
        input.value = BuyCount.ToString();
        input.label.text = BuyCount.ToString();
    }
}
