/*
 * A form for sending a broadcast message that uses up item 101 from the player's bag. Show
 * displays how many of the item the player holds and clears the input. It subscribes to the 2_74
 * decode event when the item is present, and that handler hides the form for item id 1.
 * btnSendLaba checks the text and the item count, then sends the message through
 * MessageLogic.SendMsg_2_74 and hides the form.
 */
using UnityEngine;
using static ConstString;

public class UIfrmSendLaba : UIFrmBase
{

    [SerializeField]
    UIInput inputLaba;
    [SerializeField]
    UILabel lblabaNum;

    public override void Show()
    {
        base.Show();
        if (Desk.Players[0].Bag.FindItem(101) != null)
        {
            lblabaNum.text = string.Format(Constring.strNiYou, Desk.Players[0].Bag.FindItem(101).Count.ToString());
            //事件
            MessageLogic.event_DecodeMsg_2_74 += new Event_DecodeMsg_2_74(MessageLogic_event_DecodeMsg_2_74);
        }
        else
        {
            lblabaNum.text = string.Format(Constring.strNiYou, "0");
        }
        inputLaba.value = string.Empty;
        inputLaba.label.text = Constring.strLbsActivity;
    }

    void MessageLogic_event_DecodeMsg_2_74(int ret, int itemid, int num, int usetype, int usetarget, string desc)
    {
        if (itemid != 1)
            return;
        this.Hide();
    }

    public void btnSendLaba()
    {
        // Input that is only whitespace is treated as empty and just clears the field.
        if (inputLaba.value != string.Empty && inputLaba.value.Trim() != string.Empty)
        {
            ItemSrc itemsrc = Desk.Players[0].Bag.FindItem(101);
            if (itemsrc != null && itemsrc.Count > 0)
            {
                string text = inputLaba.value.Trim();
                // Newlines become spaces so the message is sent as a single line. The sender's
                // nick is wrapped in an NGUI colour tag that [-] closes.
                text = text.Replace('\n', ' ');
                string newmsg = "[5aaec9]" + Desk.Players[0].Nick + ":[-]" + text;
                MessageLogic.SendMsg_2_74(101, 1, 3, 0, 0, newmsg);
                this.Hide();
            }
            else
            {
                // With no item 101 left, the propsNum tip is shown and the form stays open.
                UIManage.Self.GetFrm<AllSuccesTips>().Show(Constring.propsNum, 0); 
            }
        }
        else
        {
            inputLaba.value = string.Empty;
        }
    }
}
