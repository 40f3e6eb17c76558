/*
 * Fills a tip card for a nearby entry in one of two layouts, chosen by QPSVIP. A value of zero
 * gives a plain layout with nick, phone and message and no head. Any other value gives the VIP
 * layout with activity name, address and message as info, plus a head that starts built-in and may
 * be replaced by a download. A null entry hides the card.
 */
using UnityEngine;

public class QPSTip : MonoBehaviour {

    [SerializeField]
    UILabel lbnick;
    [SerializeField]
    UILabel lbphone;
    [SerializeField]
    UILabel lbdizhi;
    [SerializeField]
    UILabel lbinfo;
    [SerializeField]
    GameObject vip;

    [SerializeField]
    UITexture headimg;
    public void show (MyLBSFrind tempLBS)
    {
        if (tempLBS == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        if (tempLBS.QPSVIP==0)
        {
            vip.SetActive(false);
            lbnick.text = MessageLogic.NameRegex(tempLBS.nick);
            lbphone.text = tempLBS.phone;
            // A phone value of "0" is shown as the no-phone text.
            if(tempLBS.phone=="0")
            {
                lbphone.text = ConstString.Constring.strLbsNoPhone;
            }
            // In the plain layout the message goes into the address label.
            lbdizhi.text = tempLBS.msg;
            lbinfo.text = string.Empty;
            headimg.mainTexture = null;
        }
        else
        {
            vip.SetActive(true);
            lbnick.text = tempLBS.ActName;
            lbphone.text = tempLBS.phone;
            lbdizhi.text = tempLBS.Addr;
            lbinfo.text = tempLBS.msg;
            headimg.mainTexture = ResHelper.Self.GetHeadImg(tempLBS.head, Desk.Players[0]);
            if (tempLBS.newhead != string.Empty)
            {
                // uid must parse as an int; cb_loadHead swaps in the texture only when the result
                // is 0.
                GameWWW.GetHeadImg(tempLBS.newhead, "0", int.Parse(tempLBS.uid), cb_loadHead);
                
            }
            
        }
    }

    void cb_loadHead(int ret, string num, Texture2D Tex, object uid)
    {
        if (ret == 0)
        {
            headimg.mainTexture = Tex;
        }
    }
}
