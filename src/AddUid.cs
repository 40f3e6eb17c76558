/*
 * Drives a find-and-add-friend popup. Show resets it, and sm_click_find sends the typed ID through
 * OperWWW.friendOper. setinfo fills in the found player's avatar and nickname, and sm_click_add
 * opens a confirmation for the stored ID and nickname before hiding the popup. The uid field is
 * captured at find time, so setinfo's own uid parameter only feeds the avatar download and never
 * replaces it.
 */
using UnityEngine;
public class AddUid : MonoBehaviour
{
    [SerializeField]
    UITexture headimg;
    [SerializeField]
    UILabel lbnick;
    [SerializeField]
    UIInput input;
    [SerializeField]
    GameObject btnadd;

    string uid = string.Empty;
    string nick = string.Empty;

    public void Show()
    {
        this.gameObject.SetActive(true);
        input.label.text = "ID:";
        input.value = string.Empty;
        headimg.gameObject.SetActive(false);
        lbnick.text = string.Empty;
        btnadd.SetActive(false);
    }

    /// <summary>
    /// An empty head hides the avatar and shows tnick as is, leaving the add button as it was
    /// (hidden after Show). A non-empty head shows the built-in avatar, requests the custom one
    /// unless newhead is empty or "null", stores the nickname and enables adding. int.Parse throws
    /// if uid is not numeric.
    /// </summary>
    public  void setinfo(string head,string newhead, string tnick,string uid)
    {
        if (head == string.Empty)
        {
            headimg.gameObject.SetActive(false);
            lbnick.text = tnick;
        }
        else
        {
            headimg.gameObject.SetActive(true);
            headimg.mainTexture = ResHelper.Self.GetHeadImg(head, Desk.Players[0]);//设置系统头像
          
            if (newhead != string.Empty && newhead != "null")
            {
                GameWWW.GetHeadImg(newhead, "0", int.Parse(uid), cb_loadHead);
            }

            nick = tnick;
            lbnick.text = nick;

            btnadd.SetActive(true);
        }
        
    }

    /// <summary>
    /// Does nothing while UiFrmNewLBS.isLock is set or the input is empty, so uid keeps the last
    /// searched ID.
    /// </summary>
    public void sm_click_find()
    {
        if (!UiFrmNewLBS.isLock)
        {
            if (input.value != string.Empty)
            {
                uid = input.value;
                OperWWW.Self.friendOper(6, uid, string.Empty, false);
            }
        }
    }

    public void sm_click_add()
    {
        if (!UiFrmNewLBS.isLock)
        {
            if (uid != string.Empty)
            {
                CtrlTips.Self.ShowConfirm(uid, nick);
            }
        }
        // Runs whether or not the confirmation opened, so a locked or empty click still dismisses
        // the popup.
        close();
    }

    public void close()
    {
        this.gameObject.SetActive(false);
    }

   
    /// <summary>
    /// Only a zero ret swaps in the downloaded texture; otherwise the built-in avatar from setinfo
    /// stays.
    /// </summary>
    void cb_loadHead(int ret, string num, Texture2D Tex, object uid)
    {
        if (ret == 0)
        {
            headimg.mainTexture = Tex;
        }
    }
}
