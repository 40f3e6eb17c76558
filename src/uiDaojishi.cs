/*
 * Drives a countdown bar for a player's turn. ShowOper places and starts it, and FixedUpdate then
 * grows the cover sprite and, in the last five seconds, pops up 5-4-3-2-1 with a sound. When time
 * runs out it runs the action for currOperType and hides itself. Two timeouts of an operation type
 * below 3 outside auto state switch the widget to auto state. Self holds the first instance that
 * ran Awake.
 */
using UnityEngine;

public class uiDaojishi : MonoBehaviour {
    static uiDaojishi self = null;

    // 图片
    [SerializeField]
    private UISprite cover;

    // 文字
    [SerializeField]
    private UILabel txtNum;

    // 根位置
    [SerializeField]
    private Transform root;

    // 秒显示对象
    private GameObject objTxt;
    private GameObject objself;

    // 是否托管状态
    private bool isAutoState = false;
    /// <summary>
    /// 设置托管状态
    /// </summary>
    /// <value>true为托管状态</value>
    public bool IsAutoState
    {
        set
        {
            // Changing the auto state also restarts the timeout count, so two new timeouts are
            // needed before auto state is forced again.
            outTimeCount = 0;
            isAutoState = value;
        }
    }
    


    /// <summary>
    /// 获取自身
    /// </summary>
    public static uiDaojishi Self
    {
        get
        {
            return self;
        }
    }


    /// <summary>
    /// Number of expiries of operation types below 3 while not in auto state; the second one turns
    /// auto state on.
    /// </summary>
    private int outTimeCount = 0;

    // 执行动画
    private bool flgAni = false;

    // 动画时长
    private float expAniTime = 1f;

    // 逝去时间
    private float passTime = 0f;

    /// <summary>
    /// Whole seconds left when the last number popped up, so each number shows once; it is reset to
    /// 0 by ShowOper.
    /// </summary>
    private int lastLeftTime = 0;

    // 当前操作
    [HideInInspector]
    public byte currOperType;

    void Awake()
    {
        // Only the first instance becomes Self; later instances leave it unchanged.
        if (self == null)
        {
            self = this;
        }

        objself = gameObject;
        objTxt = txtNum.gameObject;
        // Hide uses objself, so it must come after objself is assigned.
        Hide();
    }
    
    #region 动画相关
    public void ShowOper(byte oper, float tm)
    {
        ShowOper(oper, tm, false);
    }
    /// <summary>
    /// With up set, the bar goes to (-125, 120). Otherwise y is 100, and x is -55 for operation 3
    /// or auto state and -125 for the rest. In auto state the duration is always 1 second, whatever
    /// tm is.
    /// </summary>
    public void ShowOper(byte oper, float tm,bool up)
    {
        float y_pos = 0.0f;
        y_pos = 100f;
        if (up)
        {
            root.localPosition = new Vector3(-125f, 120f,0f);
        }
        else if (oper == 3 || isAutoState)
        {
            root.localPosition = new Vector3(-55f, y_pos, 0);
        }
        else
        {
            root.localPosition = new Vector3(-125f, y_pos, 0);
        }
        this.objself.SetActive(true);
        flgAni = true;
        objTxt.SetActive(false);

        if (!isAutoState)
            expAniTime = tm;
        else
            expAniTime = 1f;
        passTime = 0f;
        // Resetting this lets the countdown numbers appear again. If tm is under 1, leftTime
        // starts at 0, equals this value, and no number is shown.
        lastLeftTime = 0;
        currOperType = oper;
    }
    public void ShowOperAddTime(float tm)
    {
        // Extra time is added only while a countdown is running; calls while idle
        // are ignored.
        if (flgAni)
        {
            expAniTime += tm;
        }
    }

    public void Hide()
    {
        objself.SetActive(false);
        flgAni = false;
    }

    private void FixedUpdate()
    {
        if (flgAni)
        {
            passTime += Time.deltaTime;
           
            if (passTime < expAniTime)
            {
                // The cast truncates. With expAniTime 3.5 and passTime 0.2, leftTime is 3 and the
                // label shows "4".
                int leftTime = (int)(expAniTime - passTime);
        
                // The width goes linearly from 8 at the start to 190 at the end; halfway it is 99.
                cover.width = (int)Mathf.Lerp(8f, 190f, passTime / expAniTime);

                // 最后5秒 冲 5-4-3-2-1
                if (leftTime < 5 && !isAutoState && lastLeftTime != leftTime)
                {
                    txtNum.text = (leftTime + 1).ToString();

                    txtNum.alpha = 1f;
                    objTxt.SetActive(true);

                    TweenScale.Begin(objTxt, 0.5f, new Vector3(2f, 2f, 2f));
                    TweenAlpha.Begin(objTxt, 0.5f, 0f);

                    // 倒计时声音
                    SoundHelper.Self.PlaySound("second");
                    lastLeftTime = leftTime;
                }
            }
            else
            {
                // Time is up: the action taken depends on which operation started the countdown.
                switch (currOperType)
                {
                    case 1: // 新手提示
                        uiGameOper.Self.DaojishiOver();
                        PaiArr.ReColor();
                        break;
                    case 2: // 新手摸牌提示
                        GameRun.Self.DaojishiOver();
                        PaiArr.ReColor();
                        break;
                    case 3: // 游戏中的操作
                        // The 3_1 message is sent only when player 0 is not Ready. On desk type 1
                        // it is also skipped when player 0's Uid matches Owner, or DeskPwd if
                        // Owner is 0 or less.
                        if (Desk.Players[0].State != PlayerState.Ready)
                        {
                            if (Desk.DeskType == 0)
                            {
                                MessageLogic.SendMsg_3_1(2, 0, 0);
                            }
                            else if (Desk.DeskType == 1)
                            {
                                if ((Desk.Owner > 0 ? Desk.Owner : Desk.DeskPwd) != Desk.Players[0].Uid)
                                {
                                    MessageLogic.SendMsg_3_1(2, 0, 0);
                                }
                            }
                        }
                        for (byte i = 1; i < 4; i++)
                        {
                            uiUserinfo.Self.HideUser(i);
                        }
                        Debug.LogError("oper == 11111111111111111111111111111");
                        uiMainOper.Self.ShowGameOper(1);
                        break;
                    case 4://吃
                        break;
                    case 5://碰
                        break;
                    case 6://杠
                        break;
                }

                // Types 4 to 6 do nothing above but are not counted here; only types below 3 count
                // toward auto state.
                if (!isAutoState && currOperType < 3)
                {
                    outTimeCount++;
                    if (outTimeCount > 1)
                    {
                        uiMainOper.Self.ShowGameOper(3);
                        isAutoState = true;
                    }
                }
                // Hide clears flgAni, so this expiry branch runs only once per countdown.
                this.Hide();
            }
        }
    }
    #endregion
}
