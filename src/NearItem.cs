/*
 * Shows one nearby player in a list. Show binds a MyLBSFrind to avatar, nickname, distance and sex
 * labels and plots it with MapItems. A click opens the panel's near-player buttons, and the static
 * CurrSelect keeps a single highlighted NearItem.
 */
using System;
using UnityEngine;
public class NearItem : MonoBehaviour
{
    [SerializeField]
    UITexture txhead;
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
        // The cast drops the fraction, so 12345.9 becomes 12345.
        Int64 dis = (Int64)thisval.distance;//单位是米
        if (dis >= 10000)//显示万米
        {
            // 12345 is divided into 1.2345, rounded to one decimal as 1.2 and suffixed with
            // coinScale[4] and the metre string; 9999 stays in plain metres.
            lbdis.text = (System.Math.Round(dis / 10000f, 1)).ToString() + ConstString.coinScale[4] + ConstString.Constring.strMi;
        }
        else//显示米
        {
            lbdis.text = dis + ConstString.Constring.strMi;
        }

        txhead.mainTexture = ResHelper.Self.GetHeadImg(val.head, Desk.Players[0]);
        // Here only an empty newhead skips the download, and int.Parse throws on a non-numeric
        // uid.
        if (val.newhead != string.Empty)
        {
            GameWWW.GetHeadImg(val.newhead, "0", int.Parse(val.uid), cb_loadHead);
        }

        lbnick.text = MessageLogic.NameRegex(thisval.nick);

        // Any sex value other than 1 takes the second label and colour.
        if (val.sex == 1)
        {
            lbsex.text =  ConstString.Constring.strNan;//男
            lbsex.color = dataStore.Color_Nan;
        }
        else
        {
            lbsex.text =  ConstString.Constring.strNv;//女
            lbsex.color = dataStore.Color_Nv;
        }
        MapItems.Self.ShowPoint(val);

    }

    void cb_loadHead(int ret, string num, Texture2D Tex, object uid)
    {
        if (ret == 0)
        {
            txhead.mainTexture = Tex;
        }
    }
    public void sm_click()
    {
        if (thisval != null)
        {
          
            MyFriendPanel.Self.ShowNearBtns(thisval);
            Show_Select();
        }
    }

    //列表中飘

    void OnDrag()
    {
        MyFriendPanel.Self.DragNear();
    }
    /// <summary>
    /// Holds the last clicked NearItem across all instances until another is clicked.
    /// </summary>
    static NearItem CurrSelect = null;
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
