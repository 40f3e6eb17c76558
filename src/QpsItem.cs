/*
 * Shows one QPS list row without an avatar. Distance is formatted from a MyLBSFrind, and the third
 * label marks VIP status. A click highlights the row through the static CurrSelect and opens the
 * panel's QPS buttons.
 */
using System;
using UnityEngine;
public class QpsItem : MonoBehaviour
{

    [SerializeField]
    UILabel lbnick;
    [SerializeField]
    UILabel lbdis;
    [SerializeField]
    UILabel lbsex;
    [SerializeField]
    UISprite bgimg;
    private MyLBSFrind thisval;
    public void Show(MyLBSFrind val)
    {
        if (val == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        this.gameObject.SetActive(true);
        bgimg.spriteName = "guangboi";
        thisval = val;
        // Distances of 10000 or more are divided by 10000 and shown to one decimal, so 25000 gives
        // 2.5 plus the suffixes; smaller values print whole metres.
        Int64 dis = (Int64)thisval.distance;//单位是米
        if (dis >= 10000)//显示万米
        {
            lbdis.text = (System.Math.Round(dis / 10000f, 1)).ToString() + ConstString.coinScale[4] + ConstString.Constring.strMi;
        }
        else//显示米
        {
            lbdis.text = dis + ConstString.Constring.strMi;
        }
        lbnick.text = thisval.nick;
        // Non-VIP rows clear the label but keep its last colour, while VIP rows also replace nick
        // with ActName.
        if (val.QPSVIP == 0)
        {
            lbsex.text = string.Empty;
        }
        else
        {
            lbsex.text = "VIP";
            lbsex.color = dataStore.Color_Nv;
            lbnick.text = thisval.ActName;
        }
        MapItems.Self.ShowPoint(val);
    }

    public void sm_click()
    {
        if (thisval != null)
        {
            // Highlights before opening the buttons, the reverse of the order in sm_click of
            // NearItem and HDItem.
            Show_Select();
            MyFriendPanel.Self.ShowQPSBtns(thisval);
          
        }
    }

    //列表中飘

    void OnDrag()
    {
        MyFriendPanel.Self.DragQPS();
    }
    /// <summary>
    /// One selection shared by all QpsItem instances.
    /// </summary>
    static QpsItem CurrSelect = null;
    void Show_Select()
    {
        bgimg.spriteName = "xiala";
        if (CurrSelect != null && CurrSelect != this)
        {
            CurrSelect.Hide_Select();
        }
        CurrSelect = this;
    }
    void Hide_Select()
    {
        bgimg.spriteName = "guangboi";
    }
}
