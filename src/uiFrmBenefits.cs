/*
 * Shows a tip text under one of two titles chosen by state, and hides the form when OK is pressed.
 */
using UnityEngine;


public class uiFrmBenefits : UIFrmBase {
    [SerializeField]
    private UILabel lbtip;
    [SerializeField]
    private UILabel lbTitle;
    private int num =0;
    public void SHow(string val,byte state)
    {
        Show();
          
        lbtip.text = val;
        // A state of 2 or more uses strTips; a state of 0 or 1 uses strTips2.
        if (state>1)
        {
            lbTitle.text = ConstString.Constring.strTips;
        }
        else
        {
            lbTitle.text = ConstString.Constring.strTips2;
        }
    }

	public void Sm_clike_ok()
    {
        Hide();
    }

}
