/*
 * Numeric keypad dialog. Digit, delete and paste buttons edit an input field's text, and each edit
 * passes through an optional checkval delegate that may rewrite the new string before it is shown.
 * OK hands the value to the close callback with code 1 once checkRet accepts it; close passes an
 * empty string with code 0 and hides. A static paste string, set through SetPasteStr and cleared
 * when hiding finishes, decides whether the paste button appears.
 */
using System;

using UnityEngine;

public class UIFrmInputNum : UIFrmBase
{

    [SerializeField]
    private UILabel lbTitle;
    [SerializeField]
    private UILabel lbVal;
    [SerializeField]
    private UIInput lbinput;
    [SerializeField]
    private UILabel lbDes;
    [SerializeField]
    private GameObject btnPaste;

    private CheckVal checkval;
    private CheckRet checkRet;
    private InputNumClose closeCallBack;

    /// <summary>
    /// Static, so its value is shared by every instance and lasts until hideDone clears it.
    /// </summary>
    private static string pasteStr = string.Empty;
    private string inputStr = string.Empty;

    #region static
    public static void SetPasteStr(string str)
    {
        pasteStr = str;
    }
    #endregion

    public void Show(string title, string val,string des, CheckVal checkIn,  CheckRet checkret, InputNumClose callback)
    {
        Show();
        lbTitle.text = title;
        lbVal.text = val.ToString();
        lbDes.text = des;
        checkval = checkIn;
        checkRet = checkret;
        closeCallBack = callback;
        inputStr = string.Empty;
        // Paste is offered only when SetPasteStr has stored a non-empty string since the last
        // hide.
        if (!pasteStr.Equals(string.Empty))
        {
            btnPaste.SetActive(true);
        }
        else
        {
            btnPaste.SetActive(false);
        }
    }

    private void ChangeLB(int val)
    {
        inputStr = lbinput.value;
        // Appends the pressed digit to the field's current text; for example, "12" and 3 give
        // "123". checkval may then rewrite that before both the field and the label show it.
        string newVal = inputStr + val.ToString();
        if (checkval != null)
        {
            inputStr = checkval(newVal);
        }
        else
        {
            inputStr = newVal;
        }

        lbinput.value = inputStr;
        lbVal.text = inputStr;
    }

    public void sm_0_click()
    {
        ChangeLB(0);
    }
    public void sm_1_click()
    {
        ChangeLB(1);
    }
    public void sm_2_click()
    {
        ChangeLB(2);
    }
    public void sm_3_click()
    {
        ChangeLB(3);
    }
    public void sm_4_click()
    {
        ChangeLB(4);
    }
    public void sm_5_click()
    {
        ChangeLB(5);
    }
    public void sm_6_click()
    {
        ChangeLB(6);
    }
    public void sm_7_click()
    {
        ChangeLB(7);
    }
    public void sm_8_click()
    {
        ChangeLB(8);
    }
    public void sm_9_click()
    {
        ChangeLB(9);
    }
    public void sm_del_click()
    {
        inputStr = lbinput.value;
        // Nothing happens on an empty field. Otherwise the last character is dropped and the
        // result goes through checkval like a key press.
        if (inputStr.Length > 0)
        {
            string newVal = inputStr.Substring(0, inputStr.Length - 1);
            if (checkval != null)
            {
                inputStr = checkval(newVal);
            }
            else
            {
                inputStr = newVal;
            }

            lbinput.value = inputStr;
            lbVal.text = inputStr;
        }
    }

    public void sm_ok_click()
    {
        inputStr = lbinput.value;
        // checkRet must be set. A rejected value leaves the dialog open with no callback, and an
        // accepted one does not hide it here.
        if (checkRet(inputStr))
        {
            if (closeCallBack != null)
            {
                closeCallBack(inputStr, 1);
            }
        }
    }

    protected override void hideDone()
    {
        checkval = null;
        checkval = null;
        closeCallBack = null;
        inputStr = string.Empty;
        pasteStr = string.Empty;
        lbVal.text = string.Empty;
        lbinput.value = string.Empty;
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

    public void sm_paste_click()
    {
        inputStr = lbinput.value;
        // The whole paste string is appended at once and the button is then hidden, so pasting
        // works once per Show.
        string newVal = inputStr + pasteStr;
        if (checkval != null)
        {
            inputStr = checkval(newVal);
        }
        else
        {
            inputStr = newVal;
        }

        lbinput.value = inputStr;
        lbVal.text = inputStr;
        btnPaste.SetActive(false);
    }
}
