/*
 * Shows one entry of a location-based list. Show binds a MyLBSFrind to nickname, distance and time
 * labels and plots it with MapItems. A click opens the panel's action buttons for it, and a static
 * CurrSelect keeps one highlighted entry across all HDItem instances.
 */
using UnityEngine;

public class HDItem : MonoBehaviour
{
    [SerializeField]
    UILabel lbnick;
    [SerializeField]
    UILabel lbdis;
    [SerializeField]
    UILabel lbtime;
    [SerializeField]
    UISprite bgimg;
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

        // Distances under 9999 show whole metres. Under 99999 they are divided by 10000 and
        // suffixed with coinScale[4], so 23456 gives "2". Larger values keep "0".
        string  str = "0";
        
        if(thisval.distance<9999)
        {
            str = ((int)thisval.distance) + ConstString.Constring.strMi;
        }
        else if (thisval.distance < 99999)
        {
            str = ((int)(thisval.distance * 0.0001)) + ConstString.coinScale[4] + ConstString.Constring.strMi;
        }

        lbdis.text =str;

        lbnick.text = thisval.ActName;
        lbtime.text = OperWWW.Self.showTimestr(val.Ptime, 1);

        MapItems.Self.ShowPoint(val);
    }

    //列表中飘
    void OnDrag()
    {
        MyFriendPanel.Self.DragHD();
    }
    private MyLBSFrind thisval;
    public void sm_click()
    {
        if (thisval != null)
        {
            MyFriendPanel.Self.ShowHDBtns(thisval);
            Show_Select();
        }
    }
    /// <summary>
    /// Shared by every HDItem, so selecting one restores the previous selection's background.
    /// </summary>
    static HDItem CurrSelect = null;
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
