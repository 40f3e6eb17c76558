/*
 * Shows the broadcast message history in twelve reusable rows and lets the player send a new
 * broadcast using item 101. The rows show a window of NotiocTiemLaba.NoticeList from curStartid to
 * curEndid. BtnDrag watches the scroll content's y position; past either threshold it shifts the
 * window by one entry, refills the rows and snaps the content back. A popup of stock phrases fills
 * the input through its change event, and sending follows the same rules as UIfrmSendLaba.
 */
using UnityEngine;
using static ConstString;
using System.Collections.Generic;
using LitJson;

public class UiFrmLabawindow : UIFrmBase {

    [SerializeField]
    UIPanel ScorPanel;
    [SerializeField]
    Transform ScorTrans;
    /// <summary>
    /// Twelve rows are expected, since ShowItem and changeShow index slots 0 to 11.
    /// </summary>
    [SerializeField]
    LabaItem[] mylabaitem;//喇叭多行

    //当前头
    int curStartid = 0;
    //当前尾
    int curEndid = 11;

    public static UiFrmLabawindow Self;

    /// <summary>
    /// Registers the input and popup change handlers, then blanks the input label and value.
    /// </summary>
    void Awake()
    {
        Self = this;
		Inputtext.onChange.Add(new EventDelegate (this.sm_input_change));
        txtList.onChange.Add(new EventDelegate(this.sm_list_change));
        Inputtext.transform.FindChild("Label").GetComponent<UILabel>().text = " ";
        Inputtext.value = string.Empty;
    }
	void sm_input_change()
	{
		if(Inputtext.value.Length>0)
		{}
	}
    /// <summary>
    /// The first popup change after Awake only clears the input and sets kong; later changes copy
    /// the chosen phrase into the input.
    /// </summary>
    void sm_list_change()
    {
        if (!kong)
        {
			Inputtext.transform.FindChild("Label").GetComponent<UILabel>().text = " ";
            Inputtext.value = string.Empty;
            kong = true;
        }
        else
        {
	        Inputtext.value = txtList.value;
        }

    }
    //口令
    [SerializeField]
    UILabel uilbaText;
    [SerializeField]
    UIInput Inputtext;
    [SerializeField]
    UIPopupList txtList;
	bool kong ;
    [SerializeField]
    UILabel labanum; //喇叭数量

    [SerializeField]
    GameObject btnArr;
    public override void Show()
    {

        base.Show();
        ShowItem();
        // The window indices are reset to 0..11 to match the scroll reset done in ShowItem.
        curStartid = 0;
        curEndid = 11;
        InitSay();
        Inputtext.transform.FindChild("Label").GetComponent<UILabel>().text = " ";
        Inputtext.value = string.Empty;
    }

    //显示
    public void ShowItem()
    {
        // All rows are first cleared, then the first min(12, count) notices are filled in. For
        // example, 5 notices fill rows 0 to 4 and leave 7 rows blank.
        int count = 12; 
        ScorTrans.localPosition = new Vector3(-55f, -238f, 0);
        ScorPanel.clipOffset = new Vector2(0, 238f);
        for (int i = 0; i < 12; i++)
        {
            mylabaitem[i].Show(null, i);
        }
        if (NotiocTiemLaba.NoticeList.Count < 12)
        {
            count = NotiocTiemLaba.NoticeList.Count;
        }
        for (int i = 0; i < count; i++)
        {

            mylabaitem[i].Show(NotiocTiemLaba.NoticeList[i],-1);
        }

        if (Desk.Players[0].Bag.FindItem(101) != null)
        {
            labanum.text = Desk.Players[0].Bag.FindItem(101).Count.ToString();

        }
        else
        {
            labanum.text = "0";
        }

        ScorPanel.GetComponent<UIScrollView>().UpdatePosition();
    }

    //初始化常用表情
    void InitSay()
    {
        // DuanYuList.duanyu must hold at least ChongYongHua.Changyongduanyu.Count entries, since
        // that count drives the loop.
        if(ConstString.DuanYuList!=null)
        {
            txtList.items.Clear();
            for (int i = 0; i < ConstString.ChongYongHua.Changyongduanyu.Count; i++)
            {
			txtList.items.Add(ConstString.DuanYuList.duanyu[i].duanyu);
            }
        }

    }
    //选择常用表情
    public void Sm_clicke_changyong()
    {
        sm_list_change();
    }

    //拖拽喇叭消息
    public void BtnDrag()
    {
        // Above -203 the content was dragged up, so the window moves forward; below -239 it moves
        // back. Between the two thresholds nothing changes.
        if (ScorTrans.localPosition.y > -203f)
        {
            changeShow(false);
        }
        else if (ScorTrans.localPosition.y < -239f)
        {
            changeShow(true);
        }
    }
    void changeShow(bool down)
    {
        int index = 0;
        if (down)
        {
            // Moving back stops at the start of the list; the content is snapped to y -206 with a
            // clip offset of 205.
            if (curStartid != 0)
            {
                curEndid -= 1;
                curStartid -= 1;
                ScorTrans.localPosition = new Vector3(-55f, -206f, 0);
                ScorPanel.clipOffset = new Vector2(0, 205f);
                // curEndid is held at 11 or more, so the refill loop covers at least slots 0 to
                // 11.
                if (curEndid<11)
                {
                    curEndid = 11;//目前保证最低11行
                }

                for (int i = curStartid; i <= curEndid; i++)
                {
                    mylabaitem[index].Show(NotiocTiemLaba.NoticeList[i], i);
                    index += 1;
                }
            }
        }
        else
        {
            // Moving forward stops once the last notice is in view. For example, with 15 notices
            // the window goes 0-11, 1-12, 2-13, 3-14 and then stays; one drag back returns it to
            // 2-13.
            if (curEndid < NotiocTiemLaba.NoticeList.Count - 1)
            {
                curStartid += 1;
                curEndid += 1;
                ScorTrans.localPosition = new Vector3(-55f, -233f, 0);
                ScorPanel.clipOffset = new Vector2(0, 232);

                for (int i = curStartid; i <= curEndid; i++)
                {
                    if (i > NotiocTiemLaba.NoticeList.Count - 1)
                    {
                        mylabaitem[index].Show(null, -1);
                    }
                    else
                    {
                        mylabaitem[index].Show(NotiocTiemLaba.NoticeList[i], i);

                    }
                    index += 1;
                }
            }
        }
    }



    #region 发送大喇叭
    //发送大喇叭
    public void btnSendLaba()
    {
        ShopType m_ShopType = null;
        for (int i = 0; i < GameConfig.ShopList.List.Count; i++)
        {
            if (GameConfig.ShopList.List[i].ShopID == 2)
            {
                m_ShopType = GameConfig.ShopList.List[i];
                break;
            }
        }

                if (Inputtext.value != string.Empty && Inputtext.value.Trim() != string.Empty)
                {
                    ItemSrc itemsrc = Desk.Players[0].Bag.FindItem(101);
                    if (itemsrc != null && itemsrc.Count > 0)
                    {
                        string text = Inputtext.value.Trim();
                        // As in UIfrmSendLaba, newlines become spaces and the nick gets an NGUI
                        // colour tag before the message is sent with SendMsg_2_74 and the form
                        // hides.
                        text = text.Replace('\n', ' ');
                        string newmsg = "[5aaec9]" + Desk.Players[0].Nick + ":[-]" + text;
                        MessageLogic.SendMsg_2_74(101, 1, 3, 0, 0, newmsg);
                        this.Hide();
                    }
                    else
                    {
                        UIManage.Self.GetFrm<AllSuccesTips>().Show(Constring.propsNum, 0);
                    }
                }
                else
                {
                    Inputtext.value = string.Empty;
                }
    }
    #endregion
}
