/*
 * Renders one message row from a MyFriendStore and remembers it, so a click can open CtrlTips'
 * message tip; drags are passed to the owning Email list.
 */
using UnityEngine;

public class MsgItem : MonoBehaviour
{
    [SerializeField]
    Email myemail;
    [SerializeField]
    UITexture headimg;

    [SerializeField]
    UILabel lbnick;
    [SerializeField]
    UILabel lbmsg;
    [SerializeField]
    UILabel lbtime;
    public void Show(MyFriendStore val)
    {
        if (val != null)
        {
          
            this.gameObject.SetActive(true);
            headimg.mainTexture = ResHelper.Self.GetHeadImg(val.head, Desk.Players[0]);

            // Only the literal "null" skips the download, so an empty newhead still reaches
            // GameWWW.GetHeadImg, and a non-numeric uid makes int.Parse throw.
            if (val.newhead != "null")
            {
                GameWWW.GetHeadImg(val.newhead, "0", int.Parse(val.uid), cb_loadHead);
            }

            lbnick.text = MessageLogic.NameRegex(val.nick);
            lbmsg.text = val.msg;
            lbtime.text = val.time;
            tempval = val;

            // Type 2 overwrites the text just set with the voice placeholder.
            if (val.MsgType == 2)//语音
            {
                lbmsg.text = ConstString.Constring.strYuYin;
            }


        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    private void cb_loadHead(int ret, string num, Texture2D Tex, object uid)
    {
        if (ret == 0)
        {
            headimg.mainTexture = Tex;
        }
    }
    //消息
    MyFriendStore tempval;
    /// <summary>
    /// tempval stays null until Show has been given a value, and the tip receives it as is.
    /// </summary>
    void OnClick()
    {
        CtrlTips.Self.ShowMsgTip(tempval);
    }

    void OnDrag()
    {
        myemail.DragMsg();
    }
}
