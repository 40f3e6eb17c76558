/*
 * Action pop-up for one friend. Show stores the friend and shows the pop-up, or hides it for null.
 * Buttons 1–4 each hide the pop-up, pass the stored friend to CtrlTips.ShowInfo and open a
 * follow-up: a gift request, a message view, the gift picker or a confirmation.
 */
using UnityEngine;
public class FriendBtns : MonoBehaviour 
{
    MyFriendStore tempval;

    public void Show(MyFriendStore val)
    {
        if (val != null)
        {
            this.gameObject.SetActive(true);
            tempval = val;
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public void sm_click_btn0()
    {
    }

    public void sm_click_btn1()
    {
        // Buttons 1, 2 and 4 do nothing while UiFrmNewLBS.isLock is set. Button 1 sets the lock
        // before sending its gift request with operation 2 and the friend's uid.
        if (!UiFrmNewLBS.isLock)
        {
            UiFrmNewLBS.isLock = true;
            CtrlTips.Self.ShowInfo(tempval);
            this.gameObject.SetActive(false);
            // 赠送礼物
            OperWWW.Self.get_send_giftOper(2, null, tempval.uid, string.Empty);
        }
    }

    public void sm_click_btn2()
    {
        if (!UiFrmNewLBS.isLock)
        {
            CtrlTips.Self.ShowInfo(tempval);
            this.gameObject.SetActive(false);
            CtrlTips.Self.ShowMsg(null, "0");
        }
    }

    /// <summary>
    /// Unlike buttons 1, 2 and 4, this button runs whether or not isLock is set.
    /// </summary>
    public void sm_click_btn3()
    {

        CtrlTips.Self.ShowInfo(tempval);
        this.gameObject.SetActive(false);
        CtrlTips.Self.ShowGift();
    }

    public void sm_click_btn4()
    {
        if (!UiFrmNewLBS.isLock)
        {
            CtrlTips.Self.ShowInfo(tempval);
            this.gameObject.SetActive(false);
            CtrlTips.Self.ShowConfirm(0);
        }
    }
}
