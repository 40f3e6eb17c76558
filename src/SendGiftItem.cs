/*
 * Renders a sent-gift record. toolid is parsed and looked up in GameConfig.SrcItemList for the
 * icon and name, and the recipient and send time fill the other labels.
 */
using UnityEngine;

public class SendGiftItem : MonoBehaviour
{
    [SerializeField]
    Email myemail;
    [SerializeField]
    UITexture Icoimg;

    [SerializeField]
    UILabel lbname;

    [SerializeField]
    UILabel lbmsg;
    [SerializeField]
    UILabel lbtime;

    public void Show(SendListItem val)
    {
        if (val != null)
        {
            this.gameObject.SetActive(true);
            SrcItemConfig tsci = GameConfig.SrcItemList;
            // int.Parse throws on a non-numeric toolid after the row has already been activated.
            ItemSrc its = tsci.GetSrcItemById(int.Parse(val.toolid));
            Icoimg.mainTexture = its.GetItemIco();
            lbname.text = its.SrcName;

            lbmsg.text = ConstString.Constring.strSendTo + val.ToNick;

            lbtime.text = OperWWW.Self.showTimestr(val.sendt, 0);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    //赠送信息
    void OnDrag()
    {
        // Drags are forwarded to the owning Email panel.
        myemail.DragSendGift();
    }
}
