/*
 * Asks the player to confirm adding or deleting a friend and sends the matching request. The
 * decision is stored by Show and acted on by sm_click_yes.
 */
using UnityEngine;

public class Confirm : MonoBehaviour
{
    private int Idx;
    [SerializeField]
    private UILabel tip;
    [SerializeField]
    private UILabel lbnick;
    private string UID = string.Empty;


    /// <summary>
    /// Does nothing while UiFrmNewLBS.isLock is set. idx 0 means delete, and any other value means
    /// add.
    /// </summary>
    public void Show(string uid, int idx,string nick)
    {
        if (!UiFrmNewLBS.isLock)
        {
            this.gameObject.SetActive(true);
            Idx = idx;
            UID = uid;
            lbnick.text = nick;
            if (idx == 0)
            {
                tip.text = ConstString.Constring.strDelete+ ConstString.Constring.strHaoyou;
            }
            else
           {
                tip.text = ConstString.Constring.strADD+ ConstString.Constring.strHaoyou;
          }
        }
    }

    /// <summary>
    /// idx 0 sends friendOper 3 (delete), anything else sends 2 (add); the panel closes whether or
    /// not a uid was set.
    /// </summary>
    public void sm_click_yes()
    {
        if (UID != string.Empty)
        {
            if (Idx == 0)
            {
                OperWWW.Self.friendOper(3, UID, string.Empty);
            }
            else
            {
                OperWWW.Self.friendOper(2,UID, string.Empty);
            }
        }
        sm_click_no();
    }


    public void sm_click_no()
    {
        this.gameObject.SetActive(false);
    }
}
