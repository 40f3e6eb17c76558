/*
 * Shows the red-packet list panel with three tabs: packets that can be sent, packets already sent,
 * and packets received. Show or a tab toggle calls ShowHongBaoType, which starts the IEHongbType
 * coroutine. That coroutine reads whichever toggle is on and gathers that tab's data: it prunes
 * expired sendable packets, flags expired sent ones, or fetches received ones over HTTP. It then
 * fills the scroll list one item per frame. Item objects in itemList are pooled across tabs and
 * reused by index, and Update keeps the tab colliders off while isStateloading is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

/// <summary>
/// 类说明：红包列表界面
/// </summary>
public class UIFrmHongBao : UIFrmBase
{
    public bool active { get { return Visible; } }  //界面是否显示
    private const int BeginItemPosY = 75;    //item的起始Pos.y

    [SerializeField]
    private HongbItem PrebHongbaoItem;       //Item预制
    [SerializeField]
    private Transform itemRoot;              //item的listroot    
    [SerializeField]
    private UIPanel itemRootPanel;           //item的panel
    private UIScrollView rootView;           //itemroot的ScrollView，自身脚本获取
    [SerializeField]
    private UIToggle[] UIHongType;          //红包类型按钮
    [SerializeField]
    private UILabel[] UIHongName;           //红包类型名字
    [SerializeField]
    private UILabel Tishi;       //提示文字
   
    //可发，以发，已收红包 列表缓存
    private List<HongbItem> itemList = new List<HongbItem>();
   
    /// <summary>
    /// True while IEHongbType runs; Update reads it every frame to lock the tab toggles.
    /// </summary>
    private bool isStateloading;           
    /// <summary>
    /// Holds the tab actually rendered, which comes from the toggle scan and not necessarily from
    /// the argument.
    /// </summary>
    private int CurrHongbType;             //记录目前的红包界面状态
    private bool IsShowing;                   
    private static string url = "http://static.bonus-site.example/app/bonus/reciveList.html";
    /// <summary>
    /// 关闭
    /// </summary>
    public void btnClose()
    {
        // Hides this panel and the loading tip, then restores the other hall buttons and the room
        // view.
        Hide();
        UIManage.Self.Sm_clicl_ShowAll();
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        UIManage.Self.ShowRoom();
    }
    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="type">0：可发红包  1：已发红包</param>
    public void Show(int type)
    {
        Show();
        // Any type other than 0 selects the sent tab. The toggles are set first because
        // IEHongbType picks the tab from the toggle that is on, not from the argument.
        if (type == 0)
        {
            UIHongType[0].value = true;
            UIHongType[1].value = false;
            UIHongType[2].value = false;
            ShowHongBaoType(1);//显示可发红包
        }
        else
        {
            UIHongType[0].value = false;
            UIHongType[1].value = true;
            UIHongType[2].value = false;
            ShowHongBaoType(2);//显示已发红包
        }
    }
    /// <summary>
    /// 跳转红包发送界面
    /// </summary>
    public void sm_FHong_click()
    {
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        UIManage.Self.GetFrm<UIfrmFHongB>().Show(0, "0");
    }
   /// <summary>
    /// 开始生成红包item协程
   /// </summary>
   /// <param name="HongState">红包类型 1：可拆红包 2：已发红包 3：已收红包</param>
   
    public void  ShowHongBaoType(int HongState)
    {
        // The state passed in matters only when no tab toggle is on; see the scan at the start of
        // IEHongbType.
        StartCoroutine(IEHongbType(HongState));
    } 
    

   //页签切换
    public void OnCheck()
    {
        // Takes the first toggle that is on; toggle index 0..2 maps to tab state 1..3.
        for (int i = 0; i < UIHongType.Length; i++)
        {
            if (UIHongType[i].value)
            {
                ShowHongBaoType(i + 1);
                break;
            }
        }
        
    }
    /// <summary>
    /// 协程处理红点类型
    /// 主要实现： 1：判断有没有过期红包 2：加载对应的梨花类型的item 
    /// </summary>
    /// <param name="HongState"></param>
    /// <returns></returns>
    IEnumerator IEHongbType(int HongState)
    {
        //红包类型1：可拆 2：已发 3：已收  
      
        for (int i = 0; i < 3; i++)
        {
            // The toggle that is on overrides the argument; the argument stands only when none of
            // the three is on.
            if (UIHongType[i].value)
            {
                HongState = i + 1;
                break;
            }
        }
        int HongConut = 0;     //记录对应界面红包总数量
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        //复用红包Item，先置为隐藏状态
        for (int a = 0; a < itemList.Count; a++)
        {
            // Every pooled item is hidden first so leftovers from the previous tab do not show
            // while the new data loads.
            itemList[a].gameObject.SetActive(false);
        }

        if (HongState == 1)  //可发红包
        {
            isStateloading = true;

            yield return new WaitForSeconds(0.5f);
            if (Room.DQHong.Count > 0)
            {
                Tishi.gameObject.SetActive(false);
                HongConut = Room.DQHong.Count;
                for (int i = 0; i < Room.DQHong.Count; i++)
                {
                    //如果红包时间过期，把状态改为已过期
                    if (MessageLogic.Time_Server > Room.DQHong[i].Hong_Gitme)
                    {
                        //如果为高级红包
                        if (Room.DQHong[i].Hong_state == 2)
                        {
                            // State 2 entries are marked 6 and all others 5, then each is dropped
                            // from the sendable list.
                            Room.DQHong[i].Hong_state = 6;
                            Room.DQHong.Remove(Room.DQHong[i]);
                            // Remove shifts later entries down, so -1 plus the loop's i++ restarts
                            // the scan at index 0. For example, with A, B, C and B expired, the
                            // scan resumes at A and checks A and C again, and no entry is skipped.
                            i = -1;
                        }
                        else
                        {
                            Room.DQHong[i].Hong_state = 5;
                            Room.DQHong.Remove(Room.DQHong[i]);
                            i = -1;
                        }
                    }
                }
                // Counted again after pruning, so only unexpired packets get list items.
                HongConut = Room.DQHong.Count;
            }
            else
            {
                Tishi.gameObject.SetActive(true);
                Tishi.text = ConstString.Constring.HongBaoQTS;
            }
           
        }
        else if (HongState == 2)  //已发红包
        {
            isStateloading = true;
            MessageLogic.SendMsg_6_3();      //请求已发红包
            yield return new WaitForSeconds(0.5f);
            if (Room.FaHong.Count > 0)
            {
                Tishi.gameObject.SetActive(false);
                HongConut = Room.FaHong.Count;
                for (int i = 0; i < Room.FaHong.Count; i++)
                {
                    //如果红包时间过期,且红包还有剩余，修改为已过期
                    if (MessageLogic.Time_Server > Room.FaHong[i].Hong_Gitme && Room.FaHong[i].Hong_WChai_num > 0)
                    {
                        Room.FaHong[i].Hong_state = 5;
                    }
                }
            }
            else
            {
                Tishi.gameObject.SetActive(true);
                Tishi.text = ConstString.Constring.HongBaoFTS;
            }
            
          
        }
        else if (HongState == 3)  //已收红包
        {
            isStateloading = true;
            Tishi.gameObject.SetActive(false);
            UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.StrLodHong);
            //---------采用http请求服务器数据------------------
            Room.YiSHong.Clear();
            Player p = Desk.Players[0];
            WWWForm form = new WWWForm();
            form.AddField("uid", p.Uid);
            form.AddField("gameid", GameConfig.GameId);
            // Posts uid and game id as form fields and waits for the response. On a non-null error
            // the parse is skipped and HongConut stays 0.
            WWW www = new WWW(GameConfig.URL_SDHongBao, form);
            yield return www;
            if (www.error == null)
            {
                Json_YSHong_Type ret = LitJson.JsonMapper.ToObject<Json_YSHong_Type>(www.text.Trim());
                if (ret.data != null)
                {
                    for (int i = 0; i < ret.data.Count; i++)
                    {
                        // Entries where the player grabbed nothing are left out, so HongConut
                        // counts only nonzero grabs.
                        if (int.Parse(ret.data[i].grab_coin) != 0)
                        {
                            Fa_Hong YisHong = new Fa_Hong();
                            YisHong.UID = int.Parse(ret.data[i].s_uid);                    //发红包玩家ID
                            YisHong.Hong_moneg = long.Parse(ret.data[i].send_coin);        //发红包金额
                            YisHong.U_Hong_mong = int.Parse(ret.data[i].grab_coin);        //自己领的红包金额
                            YisHong.Hong_Bitem = int.Parse(ret.data[i].s_time);            //领红包时间
                            YisHong.U_Nike = ret.data[i].from_user;                        //发红包玩家昵称
                            Room.YiSHong.Add(YisHong);  
                            HongConut++;
                        }
                    }
                }
                else
                {
                    Tishi.gameObject.SetActive(true);
                    Tishi.text = ConstString.Constring.HongBaoQTS1;
                }
            }
           
          
            UIManage.Self.GetFrm<UIFrmTips>().Hide();
        }

        //获取滚动条Scroll 组件
        if (rootView == null)
        {
            // Fetched once and cached in rootView.
            rootView = itemRoot.GetComponent<UIScrollView>();
        }
        //加载之前先关闭滚动条
        rootView.dragEffect = UIScrollView.DragEffect.None;
        //将ShowING 设置为true，防止 在Itemlist未加载完毕就刷新位置
        IsShowing =true;
        CurrHongbType = HongState;
        //加载之前先置列表与背景条为起始位置。
        itemRoot.localPosition = Vector3.zero;
        // Reset together with the root position so the view starts at the top of the list.
        itemRootPanel.clipOffset = new Vector2(0, -15);
        if (HongConut > 0)//如果符合类型的红包大于0个
        {
            HongbItem item = null;
            int count = 0; //加载地item数量
            int countnum = 0;//加载的红包数量
            for (int i = 0; i < HongConut; i++)
            {
                // count always equals i here. A new item is instantiated only when the pool is
                // exhausted; otherwise pool entry i is reused.
                if (count >= itemList.Count)   //为0加载地item数量大于list中item数量，新生成一个
                {
                    item = Instantiate(PrebHongbaoItem) as HongbItem;
                    itemList.Add(item);
                }
                else
                {
                    item = itemList[i];
                }

                item.transform.parent = itemRoot;
                // Items stack 65 units apart from y = 75: the first sits at 75, the second at 10
                // and the third at -55.
                item.transform.localPosition = new Vector3(0, BeginItemPosY - countnum * 65, 0);
                item.transform.localScale = new Vector3(1, 1, 1);
                if (HongState == 1)  //初始化可发红包
                {
                    // Sendable and received lists are shown last-to-first through HongConut-1-i;
                    // the sent list keeps its own order.
                    item.Init(Room.DQHong[HongConut - 1 - i], HongState);
                }
                else if (HongState == 2)  //初始化已发红包 
                {
                    item.Init(Room.FaHong[i], HongState);
                }
                else if (HongState == 3) //初始化已收红包
                {
                    if (int.Parse(Room.YiSHong[HongConut - 1 - i].U_Hong_mong.ToString())!=0)
                    {
                        item.Init(Room.YiSHong[HongConut - 1 - i], HongState);
                    }
                }

                item.gameObject.SetActive(true);
                countnum++;
                // Yields one frame per item, so long lists are built across frames.
                yield return 0;
                count++;
            }

            // Deactivates pooled items beyond this tab's count; for example, with 8 pooled and 5
            // shown, items 5..7 stay hidden.
            for (int i = count; i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }

        }

        // Scroll position is refreshed and dragging restored only after every item is placed.
        // Clearing isStateloading then lets Update re-enable the tabs.
        rootView.UpdatePosition();
        IsShowing = false;
        rootView.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
        isStateloading = false;


    }

    void Update()
    {
        // Switches the BoxCollider of every tab each frame, so tabs take no clicks while a tab
        // loads.
        if (isStateloading)
        {
            for (int i = 0; i < UIHongType.Length; i++)
            {
                UIHongType[i].gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else
        {
            for (int i = 0; i < UIHongType.Length; i++)
            {
                UIHongType[i].gameObject.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }
}
