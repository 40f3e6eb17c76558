/*
 * Score panel for four players with its own static Self. Awake hides the panel and subscribes to
 * message 3_70 with an empty handler. The no-argument Show opens the panel only after a Show(ret,
 * true) has marked a record; otherwise it shows the Roomrecord tip with 60.
 */
using UnityEngine;

public class UIFrmVIPRoomSF : MonoBehaviour
{
    private static UIFrmVIPRoomSF self = null;
    public static UIFrmVIPRoomSF Self { get { return self; } }

    GameObject objSelf;

    [SerializeField]
    UILabel[] lblNicks;

    [SerializeField]
    UILabel[] lblRealJF;

    [SerializeField]
    UILabel[] lblCurJF;

    bool haveRecord = false; //是否有游戏记录
    void Awake()
    {
        if (self == null)
        {
            self = this;
        }
        objSelf = this.gameObject;
        Hide();
        MessageLogic.event_DecodeMsg_3_70 += MessageLogic_event_DecodeMsg_3_70;
    }

    void MessageLogic_event_DecodeMsg_3_70(byte type)
    {
    }

    public void Show()
    {
        if (haveRecord == true)
        {
            objSelf.SetActive(true);
        }
        else
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.Roomrecord, 60);
        }  
    }

    /// <summary>
    /// Always fills exactly four rows from the ret arrays. Once set, haveRecord is never cleared,
    /// since isVis false leaves it unchanged.
    /// </summary>
    public void Show(VIPRoomRet ret, bool isVis)
    {
        if (isVis)
        {
            haveRecord = true;
        }
        for (int i = 0; i < 4; i++)
        {
            lblNicks[i].text = ret.name[i];
            lblRealJF[i].text = ret.realJifen[i].ToString();
            lblCurJF[i].text = ret.allWinJifen[i].ToString();
        }
    }

    public void sm_click_close()
    {
        Hide();
    }

    public void Hide()
    {
        objSelf.SetActive(false);
    }
}
