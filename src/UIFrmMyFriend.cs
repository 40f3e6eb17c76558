/*
 * Shows the friend list in twelve item slots, filled from the cached dataStore.json[0] reply and
 * paged by six when a drag ends past a threshold. Show clears the ID search field, requests the
 * list and fills the slots. Closing restores the room text, the other forms and the UIFrmSystem
 * panel state. Searching by ID opens the giving form and runs friend operation 6 with that ID.
 */
using UnityEngine;

public class UIFrmMyFriend : UIFrmBase 
{
    [SerializeField]
    private UIPanel Myfriend;
    //查看我的好友界面
    [SerializeField]
    private UIInput Id;
    [SerializeField]
    private MyFriendItem[] MyFriendItems;
    private static UIFrmMyFriend self;
    public static UIFrmMyFriend Self
    {
        get { return  self;}
    }
    void Awake()
    {
        // Only the first instance is kept as Self.
        if (self == null)
            self = this;
    }
    /// <summary>
    /// Slots show the inclusive index range start..end of jsonarr, which is twelve entries wide,
    /// starting at 0..11.
    /// </summary>
    int curFriendStartid = 0 ;//当前滚动条不为最大时，显示的好友id为单数时，中间变量
    int curFriendEndid = 11;
    public void Show()
    {
        base.Show();
        Id.value = string.Empty;      
        Id.label.text = "ID:";
        // The slots are filled right away from whatever dataStore.json currently holds.
        GameWWW.Getlbs_game_1_new(1, string.Empty, 0, 0);
        ShowFriendList();
        UIFrmSystem.Self.BtnreginUIpanelState(false);
        
    }

    public void Sm_close()
    {
        UIManage.Self.GetFrm<UIFrmRoom_txt>().Show();
        Hide();
        UIManage.Self.Sm_clicl_ShowAll();
        UIFrmSystem.Self.BtnreginUIpanelState(true);
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
    }

    public void Sm_Clicke_sousuo()
    {
        // An empty ID does nothing.
        if (Id.value != string.Empty)
        {
            UIManage.Self.GetFrm<UIFrmShowGiving>().Show(0,0,0,2,Id.value);
            OperWWW.Self.friendOper(6, Id.value);
        }
    }
    /// <summary>
    /// 显示好友列表
    /// </summary>
    public void ShowFriendList()
    {
        // Resets the window to 0..11 and clears every slot with the parameterless Show. It then
        // fills the smaller of count and 12; for example, a count of 7 fills slots 0–6. A parse or
        // index exception is ignored, and the slots not filled stay cleared.
        curFriendStartid = 0;
        curFriendEndid = 11;
        
        foreach (MyFriendItem item in MyFriendItems)
        {
            item.Show();
        }
        int len = 12;
        try
        {
            if (int.Parse(dataStore.json[0].data.count) < 12)
            {
                len = int.Parse(dataStore.json[0].data.count);
            }
            for (int i = 0; i < len; i++)
            {
                MyFriendItems[i].Show(dataStore.json[0].data.jsonarr[i]);
            }
        }
        catch (System.Exception ex)
        {
            
        }
    }

    public void showLiuYan()
    {
        // Only active slots get their message tip refreshed.
        for (int i = 0; i < MyFriendItems.Length; i++)
        {
            if (MyFriendItems[i].gameObject.activeSelf)
            {
                MyFriendItems[i].showtip();
            }
        }
    }
    /// <summary>
    /// 拖动结束时触发（调用）
    /// </summary>
    public void DragFriend()
    {
        //拉下
        if (Myfriend.transform.localPosition.y < 8f)
        {
            //拉下
            FchangeShow(true);
        }//上拉
        else if (Myfriend.transform.localPosition.y > 625.0f)//要根据原窗体大小类调整  
        {
            // Dragging past y=625 pages forward; below y=8 pages back. Other positions leave the
            // window unchanged.
            FchangeShow(false);
        }
    }
    private void FchangeShow(bool down)
    {
        // j is the slot index and advances once per data index in the window.
        int j = 0;

        if (down)//下拉
        {
            // Back-paging happens only when start is not 0: both bounds move down six, and end is
            // kept at least 11; for example, 6..17 becomes 0..11. The panel jumps to y=627 with
            // the matching negative clip offset.
            if (curFriendStartid != 0)
            {
                curFriendEndid = curFriendEndid - 6;
                curFriendStartid = curFriendStartid - 6;
                Myfriend.transform.localPosition = new Vector3(0f, 627f, 0f);
                Myfriend.clipOffset = new Vector2(0f, -627f);
                if (curFriendEndid < 11)
                {
                    curFriendEndid = 11;
                }
                for (int i = curFriendStartid; i <= curFriendEndid; i++)
                {
                    MyFriendItems[j].Show(dataStore.json[0].data.jsonarr[i]);
                    j++;
                }
            }
        }
        else//上拉
        {
            // Forward-paging happens only while end is below count-1. For example, with a count of
            // 15, 0..11 becomes 6..17. Indexes 15 to 17 lie past the data, so their slots are
            // cleared. The panel jumps to y=7.
            if (curFriendEndid < int.Parse(dataStore.json[0].data.count) - 1)
            {
                curFriendStartid = curFriendStartid + 6;
                curFriendEndid = curFriendEndid + 6;

                Myfriend.transform.localPosition = new Vector3(0f, 7f, 0f);
                Myfriend.clipOffset = new Vector2(0f, -7f);
                for (int i = curFriendStartid; i <= curFriendEndid; i++)
                {
                    if (i > int.Parse(dataStore.json[0].data.count) - 1)
                    {
                        MyFriendItems[j].Show();
                    }
                    else
                    {
                        MyFriendItems[j].Show(dataStore.json[0].data.jsonarr[i]);
                    }
                    j++;
                }
            }
        }
    }
}
