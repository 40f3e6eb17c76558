/*
 * Fills a detail card for an activity entry from a MyLBSFrind record, or hides the card when the
 * record is null. Text fields map directly, and times go through OperWWW.Self.showTimestr. The
 * head starts as a built-in image from ResHelper and is replaced by a downloaded one when newhead
 * names a custom head. The VIP badge is hidden first and shown only for a level other than "0".
 */
using UnityEngine;

public class HDTip : MonoBehaviour {

    [SerializeField]
    UILabel lbname;
    [SerializeField]
    UILabel lbnick;
    [SerializeField]
    UILabel lbphone;
    [SerializeField]
    UILabel lbdizhi;
    [SerializeField]
    UILabel lbmsg;
    [SerializeField]
    UILabel lbtime0;
    [SerializeField]
    UILabel lbtime1;

    [SerializeField]
    UITexture headimg;

    [SerializeField]
    UISprite spvip;

    public void show(MyLBSFrind tempLBS)
    {
        if (tempLBS == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);

        spvip.gameObject.SetActive(false);

        lbname.text = tempLBS.ActName;
        lbnick.text = MessageLogic.NameRegex(tempLBS.nick);

        lbtime0.text = OperWWW.Self.showTimestr(tempLBS.stime, 1);
        lbtime1.text = OperWWW.Self.showTimestr(tempLBS.Ptime, 1);

        lbmsg.text = tempLBS.msg;
        headimg.mainTexture = ResHelper.Self.GetHeadImg(tempLBS.head, Desk.Players[0]);
        // Both an empty string and the literal "null" mean no custom head, which matches how
        // FBQPSVIP writes an empty Newhead; uid must parse as an int.
        if (tempLBS.newhead != string.Empty && tempLBS.newhead != "null")
        {
            GameWWW.GetHeadImg(tempLBS.newhead, "0", int.Parse(tempLBS.uid), cb_loadHead);

        }
        lbphone.text = tempLBS.phone;
        lbdizhi.text = tempLBS.Addr;
        if (tempLBS.viplv!="0")
        {
            spvip.gameObject.SetActive(true);
            // The sprite name is "num" plus the level string, so level 3 uses num3.
            spvip.spriteName = "num" + tempLBS.viplv;
        }

    }
    /// <summary>
    /// A result of 0 means the download succeeded; any other result leaves the built-in head in
    /// place.
    /// </summary>
    void cb_loadHead(int ret, string num, Texture2D Tex, object uid)
    {
        if (ret == 0)
        {
            headimg.mainTexture = Tex;
        }
    }
    //关注
    public void sm_guanzhu()
    {

    }
    public void close()
    {
        gameObject.SetActive(false);
    }
}
