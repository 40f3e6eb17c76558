/*
 * Confirmation panel with two button layouts: type 1 shows only btnQuery, and type 2 shows
 * btnQuery2 and btnCancel. Any other type leaves the buttons as they were.
 */
using UnityEngine;

public class UIFrmTop : UIFrmBase
{
    [SerializeField]
    private UILabel lbDesc;
    [SerializeField]
    private UIPlayAnimation btnQuery;
    [SerializeField]
    private UIPlayAnimation btnQuery2;
    [SerializeField]
    private UIPlayAnimation btnCancel;

    public void Show(int type, string desc)
    {
        base.Show();
        lbDesc.text = desc;
        if (type == 1)
        {
            btnQuery2.gameObject.SetActive(false);
            btnCancel.gameObject.SetActive(false);
            btnQuery.gameObject.SetActive(true);
        }
        else if (type == 2)
        {
            btnQuery2.gameObject.SetActive(true);
            btnCancel.gameObject.SetActive(true);
            btnQuery.gameObject.SetActive(false);
        }
    }

    public event UIFrmOperRet OnOperRet;

    /// <summary>
    /// Calls OnOperRet with 0 and then clears every handler, so handlers added for one prompt never
    /// fire for the next. Close hides without calling it.
    /// </summary>
    public void sm_btnExit_click()
    {
        Hide();
        if (null != OnOperRet)
        {
            OnOperRet(0);
            OnOperRet = null;
        }
    }
    public void sm_btnClose_click()
    {
        Hide();
    }
}
