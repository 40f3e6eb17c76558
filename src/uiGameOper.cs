/*
 * Drives the in-game action panel: after GameRun's mjHelper finishes asking about a win, the
 * options in mjHelper.CurrOper become a row of chi, peng, gang, hu, guo and ting buttons. A click
 * sends the chosen option through GameMsg.SendMsg_4_21. When several chi or gang options exist, a
 * click instead opens a tile-selection panel whose tiles carry their CurrOper index as Owner, so
 * OperPai_Click can send the one picked. Hover handlers highlight the affected hand tiles through
 * GameRun.ActiveOperPai, and PaiArr.ReColor restores them. Start must run before any other member,
 * since it fills every array the handlers read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class uiGameOper : MonoBehaviour {

    [SerializeField]
    private GameObject objBtnArr;

    [SerializeField]
    private GameObject objSelectShow;

    [SerializeField]
    private GameObject objTingShow;

    [SerializeField]
    private GameObject objDqueShow;
    [SerializeField]
    private UILabel errTipsTxt;

    /// <summary>
    /// Start fills these slots by child name: 0 chi, 1 peng, 2 gang, 3 hu, 4 guo, 5 ting.
    /// gameBtnArr and ShowOper's bArr use the same order.
    /// </summary>
    private Transform[] operBtnArr = new Transform[6];
    private GameObject[] gameBtnArr = new GameObject[6];
    /// <summary>
    /// Tiles of the selection panel. showOperSelect writes each tile's Owner as an index into
    /// mjHelper.CurrOper, and OperPai_Click reads it back to find the option.
    /// </summary>
    private Majiang[] operPaiArr;
    private UISprite[] operBack = new UISprite[2];

    private Majiang[] tingPaiArr;
    private UISprite[] tingBack = new UISprite[2];
    /// <summary>
    /// Nine count labels, num0 to num8, paired by index with tingPaiArr in showTingArr.
    /// </summary>
    private UILabel[] paiNumArr;

    private Majiang[] dquePaiArr;
    /// <summary>
    /// Written by checkOper and read by sm_guo_click, so a pass message goes out only when the
    /// caller of CheckOper asked for one.
    /// </summary>
    private bool flgNeedSendGuo;

    public int CurrCount;
    /// <summary>
    /// Horizontal step between action buttons. ShowOper multiplies it by the slot number, so slot 2
    /// sits at x = -188.
    /// </summary>
    Vector3 Offset = new Vector3(-94, 0, 0);


    /// <summary>
    /// Only the first instance whose Start runs claims this slot; later instances leave it
    /// unchanged.
    /// </summary>
    private static uiGameOper self = null;
    public static uiGameOper Self
    {
        get
        {
            return self;
        }
    }
	// Use this for initialization
	void Start () {
        if (self == null)
        {
            self = this;
        }
	    // Tile and label references are gathered before Init deactivates the panels, because
	    // GetComponentsInChildren without includeInactive skips inactive children.
	    operPaiArr = objSelectShow.GetComponentsInChildren<Majiang>();
        tingPaiArr = objTingShow.GetComponentsInChildren<Majiang>();
        paiNumArr = new UILabel[9];
        dquePaiArr = objDqueShow.GetComponentsInChildren<Majiang>();
        Transform trans = objTingShow.transform;

        for (int i = 0; i < 9; i++)
        {
            // Children must be named num0 through num8. A missing one makes FindChild return null,
            // and the GetComponent call then throws.
            paiNumArr[i] = trans.FindChild("num" + i.ToString()).GetComponent<UILabel>();
        }

        objBtnArr.transform.localPosition = new Vector3(-160, -80, 0);
        trans = objBtnArr.transform;
        operBtnArr[0] = trans.FindChild("btnChi");
        operBtnArr[1] = trans.FindChild("btnPeng");
        operBtnArr[2] = trans.FindChild("btnGang");
        operBtnArr[3] = trans.FindChild("btnHu");
        operBtnArr[4] = trans.FindChild("btnGuo");
        operBtnArr[5] = trans.FindChild("btnCTing");

        for (int i = 0; i < 6; i++)
        {
            gameBtnArr[i] = operBtnArr[i].gameObject;
        }

        operBack[0] = objSelectShow.transform.FindChild("back1").GetComponent<UISprite>();
        operBack[1] = objSelectShow.transform.FindChild("back2").GetComponent<UISprite>();

        tingBack[0] = objTingShow.transform.FindChild("back1").GetComponent<UISprite>();
        tingBack[1] = objTingShow.transform.FindChild("back2").GetComponent<UISprite>();

        foreach (Majiang mj in operPaiArr)
        {
            // This subscription is the only link from the selection tiles' events to
            // OperPai_Click.
            mj.eventPai += this.OperPai_Click;
            mj.EventsEnable = true;
        }
        Init();
	}
    public void HideShowTing()
    {
        objTingShow.SetActive(false);
    }
    /// <summary>
    /// Handles events from a selection tile. val.Owner indexes CurrOper, as set in showOperSelect.
    /// way 0 commits the option, way 1 highlights the hand tiles it would use, and way 2 restores
    /// the hand colours.
    /// </summary>
    private void OperPai_Click(Majiang val, int way)
    {
        byte extValue = 0;
        DeskData data = GameRun.Self.currDeskData;
        PlayerOper oper = GameRun.Self.mjHelper.CurrOper[val.Owner];
       
        switch (way)
        {
            case 0:
                switch (oper.Oper)
                {
                    // The value rises by 16 per CurrPlayerSeat: 2 for seat 0, 18 for seat 1, 34
                    // for seat 2, 50 for seat 3. Any seat other than 1 to 3 also gives 2.
                    // sm_gang_click uses the same table.
                    case PaiOper.OPER_MGANG:
                        if (data.CurrPlayerSeat == 3)
                        {
                            extValue = 50;
                        }
                        else if (data.CurrPlayerSeat == 2)
                        {
                            extValue = 34;
                        }
                        else if (data.CurrPlayerSeat == 1)
                        {
                            extValue = 18;
                        }
                        else
                        {
                            extValue = 2;
                        }
                        break;
                    case PaiOper.OPER_BGANG:
                        // The value is 64 when the tile is listed in BugangPaiNoFen and 65
                        // otherwise. OPER_AGANG always sends 66, and chi and every other operation
                        // send 0.
                        if (data.BugangPaiNoFen.Contains(val.PaiVal))
                        {
                            extValue = 64;
                        }
                        else
                        {
                            extValue = 65;
                        }
                        break;
                    case PaiOper.OPER_AGANG:
                        extValue = 66;
                        break;
                    default:
                        break;
                }
                Debug.Log("chupai====>OperPai_Click");
                if (oper.Oper == PaiOper.OPER_CHI_L || oper.Oper == PaiOper.OPER_CHI_M || oper.Oper == PaiOper.OPER_CHI_R)
                {
                    GameMsg.Self.SendMsg_4_21(oper.Oper, oper.Pai, extValue);
                }
                else
                {
                    GameMsg.Self.SendMsg_4_21(oper.Oper, oper.Pai, extValue);
                }
                // After sending, hand colours are restored and the whole panel is hidden, so the
                // options are no longer offered.
                PaiArr.ReColor();
                Hide();
                break;
            case 1:
                GameRun.Self.ActiveOperPai(oper);
                break;
            case 2:
                PaiArr.ReColor();
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// Unlike Hide, this also deactivates the button container itself. Hide leaves the container
    /// active and switches off each of the six buttons instead.
    /// </summary>
    public void Init()
    {
        errTipsTxt.enabled = false;
        if (this.objBtnArr.activeSelf)
        {
            this.objBtnArr.SetActive(false);
        }
        if (this.objDqueShow.activeSelf)
        {
            this.objDqueShow.SetActive(false);
        }
        if (this.objSelectShow.activeSelf)
        {
            this.objSelectShow.SetActive(false);
        }
        if (this.objTingShow.activeSelf)
        {
            this.objTingShow.SetActive(false);
        }
    }
    public void Hide()
    {
        errTipsTxt.enabled = false;
        if (this.objDqueShow.activeSelf)
        {
            this.objDqueShow.SetActive(false);
        }
        if (this.objSelectShow.activeSelf)
        {
            this.objSelectShow.SetActive(false);
        }
        if (this.objTingShow.activeSelf)
        {
            this.objTingShow.SetActive(false);
        }
        for (int i = 0; i < 6; i++)
        {
            gameBtnArr[i].SetActive(false);
        }
    }

    /// <summary>
    /// Runs as a coroutine so the wait for the hu query does not block the caller. flgdachu becomes
    /// flgNeedSendGuo.
    /// </summary>
    public void CheckOper(bool flgdachu,byte val)
    {
        StartCoroutine(this.checkOper(flgdachu, val));
    }

    /// <summary>
    /// An expired countdown is handled exactly like pressing guo.
    /// </summary>
    public void DaojishiOver()
    {
        sm_guo_click();
    }

    IEnumerator checkOper(bool needSendguo,byte val)//val没用
    {
        MJHelper mjhelper = GameRun.Self.mjHelper;
        DeskData data = GameRun.Self.currDeskData;
        flgNeedSendGuo = needSendguo;
        // Yields one frame at a time while the helper is still asking about a win, so CurrOper is
        // read only after that settles.
        while (mjhelper.IsAskingHu)
        {
            yield return 1;
        }
        List<PlayerOper> ret = mjhelper.CurrOper;
        if (ret.Count > 0)
        {
            this.ShowOper(ret);
            // The countdown is started as type 1 only when the player cannot discard. sm_guo_click
            // hides the countdown only when its type is 1.
            if (!GameRun.Self.playerHandsPai.CanChupai)
            {
                uiDaojishi.Self.ShowOper(1, 8);
            }
        }
        else
        {
            // With no options and a pass requested, the pass is sent without showing any button.
            if (needSendguo)
            {
                GameMsg.Self.SendMsg_4_21(PaiOper.OPER_GUO, 0, 0);
            }
        }
    }
    public void ShowDingque()
    {
        this.objDqueShow.SetActive(true);
        dquePaiArr[0].PaiVal = 10;
        dquePaiArr[1].PaiVal = 21;
        dquePaiArr[2].PaiVal = 32;
    }

    public void ShowTipsErr()
    {
        errTipsTxt.enabled = true;
        errTipsTxt.alpha = 1.0f;
        // The text appears at full alpha, stays for 2 seconds, then fades to 0 over 1 second.
        TweenAlpha.Begin(errTipsTxt.gameObject, 1.0f, 0.0f).delay = 2.0f;
    }

    public void ShowTingBtn(bool val)
    {
        // Only the ting button is touched, and SetActive is called only when its state actually
        // differs.
        GameObject tingBtn = operBtnArr[5].gameObject;
        if (tingBtn.activeSelf != val)
        {
            tingBtn.SetActive(val);
        }
    }

    private void ShowOper(List<PlayerOper> ret)
    {
        // bArr indexes match operBtnArr. Every option that lights a button also lights guo (slot
        // 4), so the player can always decline.
        bool[] bArr = new bool[6];
        // Sound key: it stays btnChi unless any hu option is present, in which case it becomes
        // btnHu.
        string action_str = "btnChi";
        #region 显示是否能吃、碰、杠、胡
        if (ret.Count > 0)
        {
            foreach (PlayerOper mm in ret)
            {
                switch (mm.Oper)
                {
                    case PaiOper.OPER_CHI_L:
                    case PaiOper.OPER_CHI_M:
                    case PaiOper.OPER_CHI_R:
                        bArr[0] = true;
                        bArr[4] = true;
                        break;
                    case PaiOper.OPER_PENG:
                        bArr[1] = true;
                        bArr[4] = true;
                        break;
                    case PaiOper.OPER_MGANG:
                    case PaiOper.OPER_BGANG:
                    case PaiOper.OPER_AGANG:
                    case PaiOper.OPER_PIZI:
                    case PaiOper.OPER_LAIZIG:
                        bArr[2] = true;
                        bArr[4] = true;
                        break;
                    // BUHUA and JIABEI options light no button at all.
                    case PaiOper.OPER_BUHUA:
                        break;
                    case PaiOper.OPER_JIABEI:
                        break;
                    case PaiOper.OPER_HU:
                        action_str = "btnHu";
                        bArr[3] = true;
                        bArr[4] = true;
                        break;
                    case PaiOper.OPER_TING:
                        bArr[5] = true;
                        bArr[4] = true;
                        break;
                    default:
                        break;
                }
            }
            SoundHelper.Self.PlaySound(action_str);
            // Guo is placed first at x = 0. The other visible buttons follow from ting (5) down to
            // chi (0), each 94 units further left. Example: with peng and hu available, guo sits
            // at 0, hu at -94 and peng at -188.
            int index = 0;
            if (bArr[4])
            {
                operBtnArr[4].localPosition = Offset * (index++);
            }
            gameBtnArr[4].SetActive(bArr[4]);
            for (int i = 5; i > -1; i--)
            {
                if(i!=4)
                {
                    if (bArr[i])
                    {
                        operBtnArr[i].localPosition = Offset * (index++);
                    }
                    // Hidden buttons keep their old positions but are deactivated.
                    gameBtnArr[i].SetActive(bArr[i]);
                }                
            }
            objBtnArr.SetActive(true);
        }
        #endregion
    }
    public void HideOper()
    {
        for (int i = 0; i < gameBtnArr.Length; i++)
        {
            gameBtnArr[i].SetActive(false);
        }
    }
    /// <summary>
    /// Collects every chi option. Several options open the selection panel; exactly one is sent at
    /// once with extra value 0; none does nothing and leaves the panel up.
    /// </summary>
    public void sm_chi_click()
    {
        List<PlayerOper> list = GameRun.Self.mjHelper.CurrOper;
        if (list.Count > 0)
        {
            List<int> idxs = new List<int>();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Oper == PaiOper.OPER_CHI_L || list[i].Oper == PaiOper.OPER_CHI_M || list[i].Oper == PaiOper.OPER_CHI_R)
                {
                    idxs.Add(i);
                }
            }

            if (idxs.Count > 1)
            {
                this.showOperSelect(idxs, true);
            }
            else if (idxs.Count == 1)
            {
                PaiArr.ReColor();
                GameMsg.Self.SendMsg_4_21(list[idxs[0]].Oper, list[idxs[0]].Pai, 0);
                uiDaojishi.Self.Hide();
                this.Hide();
            }
        }
    }
    /// <summary>
    /// Sends the first OPER_PENG found. Hide runs even when none is found.
    /// </summary>
    public void sm_peng_click()
    {
        List<PlayerOper> operList = GameRun.Self.mjHelper.CurrOper;
        if (operList.Count > 0)
        {
            for (int i = 0; i < operList.Count; i++)
            {
                if (operList[i].Oper == PaiOper.OPER_PENG)
                {
                    PaiArr.ReColor();
                    GameMsg.Self.SendMsg_4_21(operList[i].Oper, operList[i].Pai, 0);
                    uiDaojishi.Self.Hide();
                    break;
                }
            }
        }
        this.Hide();
    }
    /// <summary>
    /// Five operations count as gang here, including OPER_PIZI and OPER_LAIZIG. Those two send
    /// extra value 0, as does any operation outside the three gang cases below.
    /// </summary>
    public void sm_gang_click()
    {
        List<PlayerOper> list = GameRun.Self.mjHelper.CurrOper;
        if (list.Count > 0)
        {
            List<int> idxs = new List<int>();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Oper == PaiOper.OPER_LAIZIG || list[i].Oper == PaiOper.OPER_BGANG || list[i].Oper == PaiOper.OPER_AGANG || list[i].Oper == PaiOper.OPER_PIZI || list[i].Oper == PaiOper.OPER_MGANG)
                {
                    idxs.Add(i);
                }
            }

            if (idxs.Count > 1)
            {
                this.showOperSelect(idxs, false);
            }
            else if (idxs.Count == 1)
            {
                byte extValue = 0;
                PaiArr.ReColor();
                DeskData data = GameRun.Self.currDeskData;
                PlayerOper oper = list[idxs[0]];
                switch (oper.Oper)
                {
                    case PaiOper.OPER_MGANG:
                        if (data.CurrPlayerSeat == 3)
                        {
                            extValue = 50;
                        }
                        else if (data.CurrPlayerSeat == 2)
                        {
                            extValue = 34;
                        }
                        else if (data.CurrPlayerSeat == 1)
                        {
                            extValue = 18;
                        }
                        else
                        {
                            extValue = 2;
                        }
                        break;
                    case PaiOper.OPER_BGANG:
                        if (data.BugangPaiNoFen.Contains(oper.Pai))
                        {
                            extValue = 64;
                        }
                        else
                        {
                            extValue = 65;
                        }
                        break;
                    case PaiOper.OPER_AGANG:
                        extValue = 66;
                        break;
                    default:
                        break;
                }
                GameMsg.Self.SendMsg_4_21(oper.Oper, oper.Pai, extValue);
                uiDaojishi.Self.Hide();
                this.Hide();
            }
        }
    }
    public void sm_hu_click()
    {
        List<PlayerOper> list = GameRun.Self.mjHelper.CurrOper;
        DeskData data = GameRun.Self.currDeskData;
        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Oper == PaiOper.OPER_HU)
                {
                    byte ext_op = 0;
                    // When CurrPlayerIndex is nonzero, the current player's seat is sent as the
                    // extra value; otherwise 4 is sent.
                    if (data.CurrPlayerIndex != 0)
                    {
                        ext_op = data.CurrPlayerSeat;
                    }
                    else
                    {
                        ext_op = 4;//表示自摸
                    }
                    GameMsg.Self.SendMsg_4_21(list[i].Oper, list[i].Pai, ext_op);
                    uiDaojishi.Self.Hide();
                    break;
                }
            }
        }

        this.Hide();
    }
    public void sm_guo_click()
    {
        if (GameRun.Self == null)
        {
            return;
        }
        // Acts only while the guo button is shown, so a countdown expiring after the panel is
        // hidden changes nothing.
        if(gameBtnArr[4].activeSelf)
        {
            if(GameRun.Self.currDeskData.tingting)//需求：过 非报听  逻辑：不能报听 
            {
                PaiArr.ReColor();
                PaiArr.UnLockColor();
                GameRun.Self.currDeskData.tingting = false;
            }
           
            if(uiDaojishi.Self.currOperType==1)
            {
                uiDaojishi.Self.Hide();
            } 
            if(flgNeedSendGuo)
            {
                GameMsg.Self.SendMsg_4_21(PaiOper.OPER_GUO, 0, 0);
            }          
            Hide();
        }       
    }
    #region 鼠标相关

    /// <summary>
    /// Highlights only when there is exactly one chi option. With several, highlighting happens per
    /// tile in the selection panel through OperPai_Click way 1.
    /// </summary>
    public void sm_chi_MouseIn()
    {
        if (GameRun.Self == null)
        {
            return;
        }
        List<PlayerOper> list = GameRun.Self.mjHelper.CurrOper;
        if (list.Count > 0)
        {
            List<int> idxs = new List<int>();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Oper == PaiOper.OPER_CHI_L || list[i].Oper == PaiOper.OPER_CHI_M || list[i].Oper == PaiOper.OPER_CHI_R)
                {
                    idxs.Add(i);
                }
            }

            if (idxs.Count == 1)
            {
                GameRun.Self.ActiveOperPai(list[idxs[0]]);
            }
        }
    }
    public void sm_peng_MouseIn()
    {
        if (GameRun.Self == null)
        {
            return;
        }
        List<PlayerOper> operList = GameRun.Self.mjHelper.CurrOper;
        if (operList != null&&operList.Count > 0)
        {
            for (int i = 0; i < operList.Count; i++)
            {
                if (operList[i].Oper == PaiOper.OPER_PENG)
                {
                    GameRun.Self.ActiveOperPai(operList[i]);
                    break;
                }
            }
        }        
    }
    public void sm_gang_MouseIn()
    {
        if (GameRun.Self == null)
        {
            return;
        }
        List<PlayerOper> list = GameRun.Self.mjHelper.CurrOper;
        if (list == null)
        {
            return;
        }
        if (list.Count > 0)
        {
            List<int> idxs = new List<int>();

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Oper == PaiOper.OPER_LAIZIG || list[i].Oper == PaiOper.OPER_BGANG || list[i].Oper == PaiOper.OPER_AGANG || list[i].Oper == PaiOper.OPER_PIZI || list[i].Oper == PaiOper.OPER_MGANG)
                {
                    idxs.Add(i);
                }
            }


            if (idxs.Count == 1)
            {
                GameRun.Self.ActiveOperPai(list[idxs[0]]);
            }
        }
    }
    /// <summary>
    /// Restores hand colours changed by any of the MouseIn handlers.
    /// </summary>
    public void sm_Btn_MouseOut()
    {
        PaiArr.ReColor();
    }
    public void sm_Ting_MouseClick()
    {
        //1 判断可打牌 2 找到报听操作 3 模拟按下操作
        if (GameRun.Self.CanChupai)
        {
            List<PlayerOper> operList = GameRun.Self.mjHelper.CurrOper;
            foreach (PlayerOper oper in operList)
            {
                if (oper.Oper == PaiOper.OPER_TING)
                {
                    GameRun.Self.currDeskData.tingting = true;//说明现在处于报听状态中，报听状态中则手牌不能进行排序等操作
                    yingchangduoyu();//刷新吃碰杠胡过的显示状态

                    GameRun.Self.ActiveOperPai(oper);//将牌变色
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Leaves only guo and ting visible, hiding chi, peng, gang and hu.
    /// </summary>
    public void yingchangduoyu()
    {
        operBtnArr[0].active = false;
        operBtnArr[1].active = false;
        operBtnArr[2].active = false;
        operBtnArr[3].active = false;
        operBtnArr[4].active = true;
        operBtnArr[5].active = true;

    }

    /// <summary>
    /// The winning-tile list is shown on hover only while the player cannot discard.
    /// </summary>
    public void sm_Ting_MouseIn()
    {
        if (!GameRun.Self.CanChupai)
        {
            this.showTingArr(GameRun.Self.mjHelper.CurrCanhuPai);
        }
    }
    public void sm_Ting_MouseOut()
    {
        if (!GameRun.Self.CanChupai && this.objTingShow.activeSelf)
        {
            this.objTingShow.SetActive(false);
        }
    }
    #endregion
    public void HideOperSelect()
    {
        this.objSelectShow.SetActive(false);
    }
    /// <summary>
    /// Lays out one tile per gang option, or three per chi option, and hides chi to hu while
    /// keeping guo. Tiles are positioned from the highest used index downward starting at x = -50
    /// and moving left, so tile 0 ends up leftmost. Tiles are 45 wide with a 15 gap between groups.
    /// </summary>
    void showOperSelect(List<int> idxs, bool operchi)
    {
        int majiang = 45;
        int jiange = 15;
        int width = 0;
        List<PlayerOper> list = GameRun.Self.mjHelper.CurrOper;
        List<byte> arrLaizi = GameRun.Self.currDeskData.LaiziArr;
        List<byte> arrGang = GameRun.Self.currDeskData.GangArr;
        foreach (Majiang mj in operPaiArr)
        {
            mj.gameObject.SetActive(false);
        }
        if (operchi)
        {
            // Example with two chi options: endIndex is 5. Tiles 5, 4, 3 go to x = -50, -95, -140,
            // then the gap brings width to -200. Tiles 2, 1, 0 go to -200, -245, -290, and width
            // ends at -350.
            int endIndex = idxs.Count * 3 - 1;
            width = -50;
            for (int i = 0; i < idxs.Count; i++)
            {
                for (int k = 0; k < 3; k++)
                {
                    operPaiArr[endIndex].transform.localPosition = new Vector3(width, 0, 0);
                    operPaiArr[endIndex--].Visible = true;
                    width -= majiang;
                }
                width -= jiange;
            }

            for (int i=0;i<idxs.Count;i++)
            {
                byte val = list[idxs[i]].Pai;
                // For values below 5, the next two tiles wrap within 1 to 4: val 3 gives 3, 4, 1,
                // and val 4 gives 4, 1, 2. Larger values give val, val+1, val+2.
                if (val < 5)
                {
                    operPaiArr[i * 3].PaiVal = val;
                    operPaiArr[i * 3].Owner = (byte)idxs[i];
                    operPaiArr[i * 3 + 1].PaiVal = (byte)(val%4 + 1);
                    operPaiArr[i * 3 + 1].Owner = (byte)idxs[i];
                    operPaiArr[i * 3 + 2].PaiVal = (byte)((val+1)%4+1);
                    operPaiArr[i * 3 + 2].Owner = (byte)idxs[i];
                }
                else
                {
                    operPaiArr[i * 3].PaiVal = val;
                    operPaiArr[i * 3].Owner = (byte)idxs[i];
                    operPaiArr[i * 3 + 1].PaiVal = (byte)(val + 1);
                    operPaiArr[i * 3 + 1].Owner = (byte)idxs[i];
                    operPaiArr[i * 3 + 2].PaiVal = (byte)(val + 2);
                    operPaiArr[i * 3 + 2].Owner = (byte)idxs[i];
                }
                operPaiArr[i * 3].SetLaizi(arrLaizi, arrGang);
                operPaiArr[i * 3 + 1].SetLaizi(arrLaizi, arrGang);
                operPaiArr[i * 3 + 2].SetLaizi(arrLaizi, arrGang);
            }
        }
        else
        {
            // Gang tiles are spaced 60 apart. With two options, tile 1 sits at -50, tile 0 at
            // -110, and width ends at -170.
            int endIndex = idxs.Count - 1;
            width = -50;
            for (int i = 0; i < idxs.Count; i++)
            {
                operPaiArr[endIndex].transform.localPosition = new Vector3(width, 0, 0);
                operPaiArr[endIndex--].Visible = true;
                width -= majiang + jiange;
            }

            for (int i = 0; i < idxs.Count; i++)
            {
                operPaiArr[i].PaiVal = list[idxs[i]].Pai;
                operPaiArr[i].Owner = (byte)idxs[i];
                operPaiArr[i].SetLaizi(arrLaizi, arrGang);
            }
        }
        this.objSelectShow.SetActive(true);
        this.gameBtnArr[0].SetActive(false);
        this.gameBtnArr[1].SetActive(false);
        this.gameBtnArr[2].SetActive(false);
        this.gameBtnArr[3].SetActive(false);
        this.gameBtnArr[4].SetActive(true);

        // The backgrounds follow the final width. Width -350 gives 340 and 320; width -170 gives
        // 160 and 140.
        this.operBack[0].width = -width - 10;
        this.operBack[1].width = -width - 30;


        // Choosing a tile adds 5 to the running countdown through ShowOperAddTime.
        uiDaojishi.Self.ShowOperAddTime(5);
    }
    /// <summary>
    /// A null list hides the panel. Otherwise one tile and one count label are shown per entry,
    /// centred on x = 0 and 50 apart. The list may hold at most nine entries, the size of
    /// paiNumArr; a tenth would throw IndexOutOfRangeException.
    /// </summary>
    public void showTingArr(List<byte> tArr)
    {
        if (tArr == null)
        {
            this.objTingShow.SetActive(false);
            return;
        }
        this.objTingShow.SetActive(true);
        foreach (Majiang mj in this.tingPaiArr)
        {
            mj.gameObject.SetActive(false);
        }
        foreach (UILabel label in this.paiNumArr)
        {
            label.enabled = false;
        }
        int count = tArr.Count;
        // Integer division decides the start: 3 entries start at -50 (tiles at -50, 0, 50), and 2
        // entries start at -25.
        Vector3 pos = new Vector3((-(count - 1) * 50) / 2, 0, 0);
        int index = 0;
        foreach (byte val in tArr)
        {
            this.tingPaiArr[index].PaiVal = (byte)val;
            this.tingPaiArr[index].gameObject.SetActive(true);

            this.tingPaiArr[index].transform.localPosition = pos;
            this.paiNumArr[index].enabled = true;
            // Each label shows mjHelper.GetDeskNoShow for that tile, placed at the tile's lower
            // right.
            this.paiNumArr[index].text = GameRun.Self.mjHelper.GetDeskNoShow(val) + "";

            this.paiNumArr[index].transform.localPosition = new Vector3(13, -18, -20) + pos;


            pos += new Vector3(50, 0, 0);
            index++;
        }

        // Backgrounds grow 50 per shown tile: 3 tiles give 180 and 170.
        this.tingBack[0].width = index * 50 + 30;
        this.tingBack[1].width = index * 50 + 20;
    }
}
