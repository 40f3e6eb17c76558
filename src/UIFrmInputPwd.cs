/*
 * Text-entry dialog whose input rules follow UIManage.Self.PasswordStart. Setting a password
 * allows only integers up to 6 characters, and importing allows any text up to 30. OK passes the
 * trimmed text with code 1 without hiding; close passes an empty string with code 0 and hides.
 */
using System;

using UnityEngine;

public class UIFrmInputPwd : UIFrmBase
{
    [SerializeField]
    private UILabel lbTitle;
    [SerializeField]
    private UILabel lbDes;
    [SerializeField]
    private UIInput txtVal;

    private InputNumClose closeCallBack;

    public void Show(string title, string val,string des, CheckVal checkIn,  CheckRet checkret, InputNumClose callback)
    {
        
        switch (UIManage.Self.PasswordStart)
        {
            case PASSWORDSTART.SET_PASSWORDSTART:
                txtVal.validation = UIInput.Validation.Integer;
                txtVal.characterLimit = 6;
                break;
            case  PASSWORDSTART.IMPORT_PASSWORDSTART:
                txtVal.validation = UIInput.Validation.None;
                txtVal.characterLimit = 30;
                break;
            // This state and any unlisted one keep whatever validation and limit the field already
            // had.
            case PASSWORDSTART.NULL_PASSWORDSTART:
                break;
            default:
                break;
		}
		Show();
        lbTitle.text = title;
        txtVal.value = val.ToString();
        lbDes.text = des;
        closeCallBack = callback;
    }

    public void sm_ok_click()
    {
        if (closeCallBack != null)
        {
            closeCallBack(txtVal.value.Trim(), 1);
        }
    }

    protected override void hideDone()
    {
        closeCallBack = null;
        txtVal.value = string.Empty;
        base.hideDone();
    }

    public void sm_close_click()
    {
        if (closeCallBack != null)
        {
            closeCallBack(string.Empty, 0);
        }
        Hide();
    }
}
