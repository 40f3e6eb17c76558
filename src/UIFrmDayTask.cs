/*
 * Prize popup frame for daily tasks. GetPrzie_New opens the frame and queues a prize text;
 * lbPrizeDescDOTweem, started by DayTaskWWW after each update, shows every queued text in turn as
 * a label that rises and fades over 3.5 seconds, then clears the queue and hides the frame.
 * GetPrzie sets the label and icon for a TaskItem prize.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
public class UIFrmDayTask : UIFrmBase
{

    [SerializeField]
    DayTaskItem[] myDayTaskItem;
    [SerializeField]
    Transform DayTaskItemT;
    [SerializeField]
    UIPanel DayTaskItemP;
    [SerializeField]
    GameObject PrizeItem;
    [SerializeField]
    UITexture txPrizeIco;
    [SerializeField]
    UISprite txPrizebg;
    [SerializeField]
    UILabel lbPrizeDesc;
    [SerializeField]
    GameObject PrizeListObj;
    TweenScale PrizeItemAni;
    [SerializeField]
    GameObject TaskCom;
    [SerializeField]
    UIScrollView ScrollView;
    int[] ico = new int[] { (int)GameConfig.CoinIco.Sliver, 3, -1, (int)GameConfig.CoinIco.Gold, -1, 1, 2, 3, 4, 
                             -1, 5, 6 };
    
    private static UIFrmDayTask self = null;

    /// <summary>
    /// Prizes waiting to be shown; filled by GetPrzie_New and emptied only at the end of
    /// lbPrizeDescDOTweem.
    /// </summary>
    List<GetPrzieMoney> moneyClass = new List<GetPrzieMoney>();
    public static UIFrmDayTask Self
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

    void Self_event_BeginDayTask(int oper)
    {
   
       
    }



    public void GetPrzie_New(string moneysum, string type)
    {
        Show();
        PrizeItem.SetActive(true);
        PrizeListObj.SetActive(false);

        GetPrzieMoney mm = new GetPrzieMoney();
        mm.money = moneysum;
        mm.type = type;
        moneyClass.Add(mm);
    }

    public IEnumerator lbPrizeDescDOTweem()
    {
        // Count is read on every pass, so prizes queued while the animation runs are shown before
        // the clear.
        for (int i = 0; i < moneyClass.Count; i++)
        {
            lbPrizeDesc.text = "+" + moneyClass[i].money;
            lbPrizeDesc.gameObject.SetActive(true);
            TweenAlpha.Begin(lbPrizeDesc.gameObject, 3.5f, 0);
            TweenPosition.Begin(lbPrizeDesc.gameObject, 3.5f, new Vector3(-3, 100, 0));
            yield return new WaitForSeconds(3.5f);
            lbPrizeDesc.gameObject.SetActive(false);
            // Position and alpha are restored so the next tween starts from the same place at full
            // opacity.
            lbPrizeDesc.transform.localPosition = new Vector3(-3, -177, 0);
            lbPrizeDesc.alpha = 1;
        }
        moneyClass.Clear();
        Hide();
    }
   public void GetPrzie_list()
    {
       
        Debug.LogError("■■GetPrzie_list");
        Show();
        PrizeItem.SetActive(true);
        PrizeListObj.SetActive(false);

        // Shows the latest queued prize; throws if the queue is empty.
        lbPrizeDesc.text = moneyClass[moneyClass.Count - 1].money;
       
        
    }



    public override void Show()
    {
        base.Show();
        // Position and scale are reset each time the frame opens.
        gameObject.transform.localPosition = new Vector3(0, 0, 0);
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        ScrollView.UpdatePosition();
    }
    
    public void sm_click_close()
    {
        Hide();
    }

    public void GetPrzie(TaskItem val)
    {
        UnityEngine.Debug.LogError("GetPrzie" + string.Format(val.prize, val.prize_num));
        lbPrizeDesc.text = string.Format(val.prize, val.prize_num);
        // prize_type indexes ico: below 5 the entry is a coin icon id, otherwise an item id looked
        // up in the item config, so type 5 uses ico[5], which is 1. Types above 11 fall outside
        // ico.
        if (int.Parse(val.prize_type) < 5)
        {
            txPrizeIco.mainTexture = GameWWW.GetCoinTexture(ico[int.Parse(val.prize_type)]);
        }
        else
        {
            SrcItemConfig itemCfg = GameConfig.SrcItemList;
            ItemSrc itemSrc = itemCfg.GetSrcItemById(ico[int.Parse(val.prize_type)]);
            txPrizeIco.mainTexture = itemSrc.GetItemIco();

        }
        velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0], null, "DayTask GetPrz");
    }

    void ScaleDone()
    {

    }


    public void DragFriend()
    {

    }
}

public class GetPrzieMoney
{
    public string money;
    public string type;
}
