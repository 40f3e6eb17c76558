/*
 * Base class for UI windows. It gives NGUI panels depths by layer, keeps a static list of every
 * window and shares one full-screen click-blocking mask among them. SetParent attaches a window
 * and calls Init, which sets objSelf, panel and the depths and hides the object; Show and Hide
 * rely on these, so Init must run first. Show hides other windows on the same layer (except Main)
 * and puts the mask just under itself, and Hide hands the mask to the deepest remaining visible
 * window that uses one.
 */
using UnityEngine;
using System;
using static ConstString;
using System.Collections.Generic;

/**
 * UI基类
 * 管理显示层级、自定义显示回调、自动屏蔽点击
 */
public class UIFrmBase : MonoBehaviour
{
    //大厅可视区域
    public static int normalScreenWidth = 854;
    public static int normalScreenHeight = 480;

    protected const float AniTime = 0.1f; //动画时间

    protected UIPanel panel;

    protected GameObject objSelf;  //自身gameobject

    protected Transform tranSelf;  //自身transform

    /// <summary>
    /// Guards against re-entry: Show is skipped while this is 1 and Hide while it is 2; showDone
    /// and hideDone reset it to 0.
    /// </summary>
    private byte anistate;    //动画状态 0无 1显示 2隐藏

    [SerializeField]
    private UILayer uilayer = UILayer.Game;//UI所在层

    public bool haveBackCollider = true; //是否有背景遮罩

    public event UIFrmDone eventFrmShow; //显示完成回调

    public event UIFrmDone eventFrmHide; //隐藏完成回调

    private bool haveInit;

    private static List<UIFrmBase> AllFrmArr = new List<UIFrmBase>();  //所有的UI界面


    private static UIPanel backImg = null; //透明屏蔽遮罩
    private static GameObject backObj = null; //透明屏蔽遮罩挂在的对象

    /// <summary>
    /// Next free depth for each layer, indexed 0 to 6 in the order of the UILayer checks in
    /// setPanelDepth; the values grow as windows initialise.
    /// </summary>
    private static int[] depthArr = { 0, 200, 400, 600, 800, 1000, 2000 };


    /**
     * UI层
     * 只会有一个界面在当前活动层
     * BackGround层是最下层，比如背景图
     * Main主界面层,比如游戏界面
     * Game游戏层，比如游戏界面
     * Oper操作层,点详细规则界面
     * MsgBox信息提示框层
     * OptTop操作提示层，比如支付界面
     * BoxTop信息强提醒层，比如踢人提示框，网络连接提示框
     * 
     */



    public bool Visible
    {
        get
        {
            return objSelf.activeSelf;
        }
    }

    /// <summary>
    /// 设置当前界面的panel的depth属性，防止层级
    /// </summary>
    private void setPanelDepth()
    {
        int uiDepth = 0;
        List<UIPanel> subArr = new List<UIPanel>();
        if (uilayer == UILayer.BackGround)
        {
            uiDepth = 0;
        }
        else if (uilayer == UILayer.Main)
        {
            uiDepth = 1;
        }
        else if (uilayer == UILayer.Game)
        {
            uiDepth = 2;
        }
        else if (uilayer == UILayer.Oper)
        {
            uiDepth = 3;
        }
        else if (uilayer == UILayer.MsgBox)
        {
            uiDepth = 4;
        }
        else if (uilayer == UILayer.OptTop)
        {
            uiDepth = 5;
        }
        else if (uilayer == UILayer.BoxTop)
        {
            uiDepth = 6;
        }

        panel = objSelf.GetComponent<UIPanel>();
        // The window panel takes the layer's next depth and each child panel the following ones,
        // then one extra value is skipped. A Game window with two child panels starting at 400
        // uses 400 to 402 and leaves 404 for the next window, so that window's mask at 404 - 1
        // lands on the unused 403.
        panel.depth = depthArr[uiDepth]++;
        getPanelComp(tranSelf, subArr);
        foreach (UIPanel up in subArr)
        {
            up.depth = depthArr[uiDepth]++;
        }
        depthArr[uiDepth]++;
    }

    //递归收集子对象的panel，跳过挂有UIFrmBase的对象
    private void getPanelComp(Transform t, List<UIPanel> arr)
    {
        // t itself is included when it has a UIPanel but no UIFrmBase, so the window root is
        // skipped. Recursion still enters the children of a nested UIFrmBase object.
        int count = t.childCount;
        Transform tran = null;
        UIPanel p = t.GetComponent<UIPanel>();
        UIFrmBase chg = t.GetComponent<UIFrmBase>();
        if (p != null && chg == null)
        {
            arr.Add(p);
        }
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                tran = t.GetChild(i);
                getPanelComp(tran, arr);
            }
        }
    }

    protected virtual void Init()
    {
        if (!haveInit)
        {
            haveInit = true;
            objSelf = this.gameObject;
            tranSelf = this.transform;
            setPanelDepth();
            if (!AllFrmArr.Contains(this))
            {
                AllFrmArr.Add(this);//如果没有包含在数组中
            }
            objSelf.SetActive(false);
        }
    }

    public virtual void Show()
    {
        if (!Visible && anistate != 1)//如果没有显示并且状态不是正在显示状态
        {
            anistate = 1;//设置当前状态为显示
            if (haveBackCollider) //如果当前界面需要显示屏蔽背景
            {
                // One mask is created and shared by all windows; backObj records which window
                // currently holds it.
                if (backImg == null) //遮罩尚未创建
                {
                    AddBackCollider();//创建一层
                    //清理无用资源
                    Resources.UnloadUnusedAssets();
                }
                //定义背景对象
                backObj = objSelf;
                //激活背景
                backImg.gameObject.SetActive(true);
                //修改深度渲染背景深度为界面深度减一
                backImg.depth = panel.depth - 1;
            }
            // Main-layer windows may stay visible together; on other layers only the newly shown
            // window remains.
            if (uilayer != UILayer.Main)//如果不是主界面层
            {
                //隐藏同一层的其他界面
                for (int i = AllFrmArr.Count - 1; i > -1; i--)
                {
                    UIFrmBase ub = AllFrmArr[i];
                    if (ub != null && ub.uilayer == uilayer && ub != this)
                    {
                        ub.Hide();//设置该层级的UI界面为隐藏
                    }
                }
            }
            objSelf.SetActive(true);//该层界面显示
            showDone();//调用自定义显示

        }
    }

    private void AddBackCollider()
    {
        GameObject backObjTem = Instantiate(Resources.Load("UIPrefabs/backCollider")) as GameObject;
        Transform backTran = backObjTem.transform;
        // The mask sits under UIHall/Camera/root and is sized 5 units beyond the reference screen,
        // 859 by 485, with its collider matched, so it blocks clicks over the whole view.
        backTran.parent = GameObject.Find("UIHall/Camera/root").gameObject.transform;

        backTran.localScale = new Vector3(1, 1, 1);
        backTran.localPosition = Vector3.zero;
        backImg = backObjTem.GetComponent<UIPanel>();
        UISprite spBackSize = backTran.GetChild(0).GetComponent<UISprite>();
        spBackSize.width = normalScreenWidth + 5;
        spBackSize.height = normalScreenHeight + 5;
        BoxCollider col = spBackSize.GetComponent<BoxCollider>(); //取碰撞盒并设置大小
        col.size = new Vector3(spBackSize.width, spBackSize.height, 0);
    }

    public virtual void Hide()
    {
        bool hasSh = false;
        if (Visible && anistate != 2) //如果这一层界面显示，并且不是正在隐藏
        {
            anistate = 2;//设置当前界面正在隐藏
            // Only the window holding the mask moves it. Windows are sorted by panel depth,
            // deepest first, and the first other visible window with a mask takes it at its depth
            // minus one; if there is none, the mask is hidden.
            if (haveBackCollider && backObj == objSelf)  //调整背景遮罩
            {
                //取背景数组中最大的，依次递减
                AllFrmArr.Sort((UIFrmBase a, UIFrmBase b) =>
                {
                    return b.panel.depth - a.panel.depth;
                });
                for (int i = 0; i < AllFrmArr.Count; i++)
                {
                    if (AllFrmArr[i] != null && AllFrmArr[i].Visible && AllFrmArr[i] != this
                        && AllFrmArr[i].haveBackCollider)
                    {
                        backObj = AllFrmArr[i].objSelf;
                        backImg.depth = AllFrmArr[i].panel.depth - 1;
                        backImg.gameObject.SetActive(true);
                        hasSh = true;
                        break;
                    }
                }
                if (!hasSh)
                {
                    backImg.gameObject.SetActive(false);
                }
            }
            hideDone();
        }
    }

    /// <summary>
    /// 用来释放内存
    /// </summary>
    public virtual void DestroySelf()
    {

    }

    protected virtual void hideDone()
    {
        anistate = 0; //设置当前界面隐藏完成
        if (eventFrmHide != null)//如果隐藏事件不为空
        {
            eventFrmHide(); //调用隐藏完成回调
        }
        // Handlers are cleared after they run, so each subscription fires once.
        eventFrmHide = null;
        objSelf.SetActive(false);
    }

    protected virtual void showDone()
    {
        anistate = 0;
        if (eventFrmShow != null) //如果显示事件不为空
        {
            eventFrmShow(); //调用显示完成回调
        }
        eventFrmShow = null;
    }

    public void SetParent(Transform root)
    {
        if (tranSelf == null)
        {
            tranSelf = transform;
        }
        tranSelf.parent = root;//root为挂载节点
        tranSelf.localPosition = Vector3.zero;
        tranSelf.localScale = new Vector3(1, 1, 1);
        Init();
    }
}
