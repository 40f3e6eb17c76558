/*
 * Shows exchange entries from Room.jsonadslist.data.list in a fixed set of ConvertItem slots and
 * pages through the list as the panel is dragged. OnFchangSHow clears every slot and draws up to
 * the first six entries. DragConvert reads the scroll position. FchangeShow moves a window of
 * indexes, curFriendStartid to curFriendEndid, by two, redraws from slot 0 and jumps the panel
 * back into range. Self holds the first instance to run Awake.
 */
using UnityEngine;

/// <summary>
/// 兑换界面
/// </summary>
public class UIFrmConvert : UIFrmBase {

    [SerializeField]
    private UIPanel item;
    [SerializeField]
    private ConvertItem[] Convertitme;

    private int curFriendStartid;
    private int curFriendEndid = 6;

    private static UIFrmConvert self = null;
    public static UIFrmConvert Self
    {
        get
        {
            return self;
        }
    }

    void Awake()
    {
        if (self == null)
        {
            self = this;
        }
    }

    public void Show()
    {
        base.Show();
        OnFchangSHow();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Sm_cloes()
    {
        base.Hide();
        UIManage.Self.Sm_clicl_ShowAll();
        UIManage.Self.GetFrm<UIFrmRoom_txt>().Show();
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void OnFchangSHow()
    {
       

        curFriendStartid = 0;
        curFriendEndid = 6;
        for (int i = 0; i < Convertitme.Length; i++)
        {
            Convertitme[i].Show(null,false);
        }

        int count6 = 6;

        // With fewer than six entries, only that many slots are filled. The rest stay empty from
        // the clearing loop above.
        if (Room.jsonadslist.data.list.Length < 6)
        {

            count6 = Room.jsonadslist.data.list.Length;
        }
        for (int i = 0; i < (count6); i++)
        {
            Convertitme[i].Show(Room.jsonadslist.data.list[i],true);
        }
    }

    /// <summary>
    /// 拖动滚轴
    /// </summary>
    public void DragConvert()
    {

        // Scrolling past -1 moves the window back toward the start, and past 502 moves it forward.
        if (item.transform.localPosition.y < -1)
        {

            FchangeShow(true);
        }
        else if (item.transform.localPosition.y > 502)
        {
            FchangeShow(false);
        }

    }


    private void FchangeShow(bool down)
    {
        int j = 0;
        if (down)
        {

            if (curFriendStartid != 0)
            {

                curFriendEndid = curFriendEndid - 2;
                curFriendStartid = curFriendStartid - 2;
                // Jumps the panel to the forward edge and offsets the clip to match, so the
                // content stays in view.
                item.transform.localPosition = new Vector3(0, 503, 0);
                item.clipOffset = new Vector2(0, -503);
                // When stepping back, an end below 11 is kept six past the start, so the window
                // keeps its full width.
                if (curFriendEndid < 11)
                {

                    curFriendEndid = curFriendStartid + 6;

                }
                // The loop is inclusive, so it draws end - start + 1 entries, and Convertitme
                // needs that many slots.
                for (int i = curFriendStartid; i <= curFriendEndid; i++)
                {
                    Convertitme[j].Show(Room.jsonadslist.data.list[i],false);
                    j++;
                }
            }
        }
        else
        {

            // With 10 entries and a window of 0..6, one step gives 2..8 and the next gives 4..10.
            // Index 10 is past the end, so its slot is shown empty.
            if (curFriendEndid < Room.jsonadslist.data.list.Length)
            {
                curFriendStartid = curFriendStartid + 2;
                curFriendEndid = curFriendEndid + 2;


                item.transform.localPosition = new Vector3(0, 0, 0);
                item.clipOffset = new Vector2(0, 0);

                for (int i = curFriendStartid; i <= curFriendEndid; i++)
                {
                    if (i <= Room.jsonadslist.data.list.Length - 1)
                    {
                        Convertitme[j].Show(Room.jsonadslist.data.list[i],false);
                    }
                    else
                    {
                        Convertitme[j].Show(null, false);
                    }
                    j++;
                }
            }
        }

    }
}
