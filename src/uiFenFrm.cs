/*
 * Shows the end-of-hand score frame. Awake collects the tile views and starts hidden. Show hides
 * other panels, fills each player's score row and slides the frame in with its TweenTransform.
 * When a result is given, playAni reveals the winner's tiles and each player's score lines with
 * short pauses, then hands control back to GameRun. Hide plays the tween backwards and deactivates
 * the frame when it ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class uiFenFrm : MonoBehaviour {
    private GameObject objSelf;
    /// <summary>
    /// 动画
    /// </summary>
    private TweenTransform twAni;
    /// <summary>
    /// 底注
    /// </summary>
    [SerializeField]
    private UILabel txtDijin;
    /// <summary>
    /// 胡牌名
    /// </summary>
    [SerializeField]
    private UILabel txtHuName;
    /// <summary>
    /// 4支码显示
    /// </summary>
    [SerializeField]
    private UILabel txtMa;
    /// <summary>
    /// 每个玩家的分数显示组
    /// </summary>
    [SerializeField]
    private uiSfItem[] itemArr;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    [SerializeField]
    private GameObject btnClose;
    /// <summary>
    /// 分享按钮
    /// </summary>
    [SerializeField]
    private GameObject btnShared;

    /// <summary>
    /// 吃碰杠牌的容器
    /// </summary>
    [SerializeField]
    private Transform transChipg;
    /// <summary>
    /// 补花的容器
    /// </summary>
    [SerializeField]
    private Transform transBuhua;
    /// <summary>
    /// 手牌的容器
    /// </summary>
    [SerializeField]
    private Transform transHands;

    /// <summary>
    /// 手牌显示
    /// </summary>
    private List<Majiang> handspai = new List<Majiang>();
    /// <summary>
    /// 吃碰杠显示
    /// </summary>
    private List<Majiang> chipgpai = new List<Majiang>();
    /// <summary>
    /// 补花显示
    /// </summary>
    private List<Majiang> buhpai = new List<Majiang>();
    void Awake()
    {
        objSelf = gameObject;
        twAni = GetComponent<TweenTransform>();
        twAni.enabled = false;
        // Children are looked up by the names "0" to count-1, so the list order follows those
        // names, not sibling order.
        int count = transBuhua.childCount;
        for (int i = 0; i < count; i++)
        {
            buhpai.Add(transBuhua.FindChild((i).ToString()).GetComponent<Majiang>());
        }
        count = transChipg.childCount;
        for (int i = 0; i < count; i++)
        {
            chipgpai.Add(transChipg.FindChild((i).ToString()).GetComponent<Majiang>());
        }
        count = transHands.childCount;
        for (int i = 0; i < count; i++)
        {
            handspai.Add(transHands.FindChild((i).ToString()).GetComponent<Majiang>());
        }
        // The frame is deactivated only after the three lists are filled, so they are ready for
        // the first Show.
        objSelf.SetActive(false);
    }
    public void Hide()
    {
        // Clearing onFinished first keeps older callbacks from firing; hide deactivates the frame
        // once the reverse play ends.
        twAni.PlayReverse();
        twAni.onFinished.Clear();
        twAni.onFinished.Add(new EventDelegate(hide));
    }
    public void hide()
    {

        objSelf.SetActive(false);
    }
    public void Show(SuanfenRet ret)
    {
        // Other panels are hidden, but this frame is not.
        Suan_hide_qitUI(true, false);
        objSelf.SetActive(true);
        if (ret != null)
        {
            if (Room.currRoomInfo.roomIndex != 3)
            {
                txtDijin.gameObject.SetActive(true);
                txtDijin.text = GameRun.Self.currDeskData.DeskDijin.ToString();
                
            }
            else
            {
                txtDijin.gameObject.SetActive(true);
                txtDijin.text = GameRun.Self.currDeskData.DeskDijin.ToString();
            }
            for (int i = 0; i < itemArr.Length; i++)
            {
               
                    itemArr[i].Init(ret, i);
              
            }
        }
        else
        {
            // With no result, only seats whose deFen is nonzero get a score text; the other rows
            // keep what they showed before.
            for (int i = 0; i < 4; i++)
            {
                if (GameRun.self.currDeskData.deFen[i] != 0)
                {
                    itemArr[i].ShowDefen(GameRun.self.currDeskData.deFen[i].ToString());
                }
            }
        }
        // Resetting before PlayForward restarts the slide-in on every Show. Clearing onFinished
        // keeps a pending hide from firing at the end of the forward play.
        twAni.ResetToBeginning();
        twAni.enabled = true;
        twAni.onFinished.Clear();
        twAni.PlayForward();
        if (ret != null)
        {
            btnClose.SetActive(false);
            btnShared.SetActive(false);
            // The coroutine runs on UIManage, so it keeps going if this frame is deactivated.
            // Close and share stay hidden until it shows the close button.
            UIManage.Self.StartCoroutine(playAni(ret));
        }
        else
        {
            btnShared.SetActive(true);
        }
        
    }
    /// <summary>
    /// 开始播动画
    /// </summary>
    /// <param name="ret"></param>
    /// <returns></returns>
    IEnumerator playAni(SuanfenRet ret)
    {
        List<byte> laizi = GameRun.Self.currDeskData.LaiziArr;
        List<byte> gang = GameRun.Self.currDeskData.GangArr;
        // With exactly one winner, slot i shows ret.hands[i] and ret.cpg[i], so both arrays need
        // at least as many entries as there are slots. A value of 0 or less hides the slot, and a
        // cpg value of 100 shows the tile turned over.
        if (ret.WinnerIndex.Count == 1)
        {
            txtHuName.text = ret.HuName;
            for (int i = 0; i < handspai.Count; i++)
            {
                if (ret.hands[i] > 0)
                {
                    handspai[i].gameObject.SetActive(true);
                    handspai[i].PaiVal = ret.hands[i];
                    handspai[i].SetLaizi(laizi, gang);
                }
                else
                {
                    handspai[i].gameObject.SetActive(false);
                }
            }

            for (int i = 0; i < chipgpai.Count; i++)
            {

                if (ret.cpg[i] > 0)
                {
                    if (ret.cpg[i] == 100)
                    {
                        chipgpai[i].gameObject.SetActive(true);
                        chipgpai[i].TurnRound = true;
                    }
                    else
                    {
                        chipgpai[i].gameObject.SetActive(true);
                        chipgpai[i].PaiVal = ret.cpg[i];
                        chipgpai[i].TurnRound = false;
                        chipgpai[i].SetLaizi(laizi, gang);
                    }
                }
                else
                {
                    chipgpai[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // With no winner or several winners, the title is one of two shared strings and all
            // tiles, flower tiles included, are hidden.
            if (ret.WinnerIndex.Count == 0)
            {
                txtHuName.text = GameString.cnString.huangzhuang;
            }
            else if (ret.WinnerIndex.Count > 1)
            {
                txtHuName.text = GameString.cnString.Hu_DuoXiang;
            }
            for (int i = 0; i < handspai.Count; i++)
            {
                handspai[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < chipgpai.Count; i++)
            {
                chipgpai[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < buhpai.Count; i++)
            {
                buhpai[i].gameObject.SetActive(false);
            }
        }

        // Each winner's score lines appear one by one, 0.15 s apart, so a winner with 3 lines
        // takes 0.45 s. Each non-winner shows all its lines at once, then waits 0.15 s.
        float anitime = 0.15f;
        for (int i = 0; i < 4; i++)
        {
            if (ret.WinnerIndex.Contains((byte)i))
            {
                int winIdx = i;
                itemArr[i].ShowPaixinfen(ret.jishu[i]);
                for (int j = 0; j < ret.ani0[winIdx].Count; j++)
                {
                    itemArr[winIdx].ShowItem(ret.ani0[winIdx][j], ret.ani1[i][j], j, true);
                    yield return new WaitForSeconds(anitime);
                }
                if (GameRun.Self.currDeskData.JiaBeiVal[winIdx] > 1)
                {
                    itemArr[i].ShowJiabei(GameRun.Self.currDeskData.JiaBeiVal[i]);
                }
            }
        }
        for (int i = 0; i < 4; i++)
        {
            if (!ret.WinnerIndex.Contains((byte)i))
            {
                itemArr[i].ShowPaixinfen(ret.jishu[i]);
                for (int j = 0; j < ret.ani0[i].Count; j++)
                {
                    itemArr[i].ShowItem(ret.ani0[i][j], ret.ani1[i][j], j, false);
                }
                yield return new WaitForSeconds(anitime);
            }
        }
        for (int i = 0; i < 4; i++)
        {
            if (ret.WinnerIndex.Contains((byte)i) && GameRun.Self.currDeskData.JiaBeiVal[i] > 1)
            {
                itemArr[i].ShowJiabei(GameRun.Self.currDeskData.JiaBeiVal[i]);
            }
        }
        for (int i = 0; i < 4; i++)
        {
            // Only the seat matching baohuIndex gets the mark, with one pause.
            if (ret.baohuIndex == i)
            {
                itemArr[i].ShowBaohu();
                yield return new WaitForSeconds(anitime);
            }
        }
        for (int i = 0; i < 4; i++)
        {
            // The cap level shows for seats with a positive level, except the seat at
            // hujiabianhao.
            if (ret.fengdingLv[i] > 0 && ret.hujiabianhao != i)
            {
                itemArr[i].ShowFengding(ret.fengdingLv[i]);
                yield return new WaitForSeconds(anitime);
            }
        }
        for (int i = 0; i < 4; i++)
        {
            if (ret.fengdingLv[i] > 0 && ret.hujiabianhao != i)
            {
                itemArr[i].ShowFengding(ret.fengdingLv[i]);
                yield return new WaitForSeconds(anitime);
            }
        }
        // Final scores are shown for all four seats without pauses.
        for (int i = 0; i < 4; i++)
        {
            itemArr[i].ShowDefen(ret.defenlong[i]);
        }
        for (int i = 0; i < 4; i++)
        {
            if (Desk.Players[i].isDafei)
            {
                itemArr[i].ShowDafei();
            }
        }
        //播放结束动画的时候 先隐藏，播动画，因为下面判断是否游戏结束播放表情了。需要表情在最前面，所以先运行个效果
        GameRun.self.jifen = true;
        GameRun.Self.G_Init(true);
        GameRun.self.jifen = false;
        // One second after the scores, the close button appears.
        yield return new WaitForSeconds(1f);
        btnClose.SetActive(true);
        // SuanfenDongHua and Sm_clile_suanHide run on this frame, so they are only started while
        // it is still active.
        if (objSelf.activeSelf)
        {
            StartCoroutine(SuanfenDongHua());
        }
        //先下面部分隐藏掉，只显示计分狂
        if(objSelf.activeSelf){
            sm_close_click();
        }
      
        // After one more second, GameRun is told scoring is over, and then it decides which lower
        // parts stay hidden.
        yield return new WaitForSeconds(1f);
        GameRun.Self.G_SuanFenOver();
        //算分完成过后，决定下面部分是否隐藏
        GameRun.Self.G_suanfenOper();

        
    }
    IEnumerator SuanfenDongHua()
    {
        // One second later the score summary is told to hide, and the match hint is shown.
        yield return new WaitForSeconds(1f);
        uiSuanfen.Self.ShowSuanfen(false);
        UIFrmGameMatch.Self.MatchTiShiShow();
    }

    /// <summary>
    /// 关掉计分框
    /// </summary>
    public void sm_close_click()
    {
        // The pay panel opens for a roomIndex above 0, except 3.
        if (Room.currRoomInfo.roomIndex > 0 && Room.currRoomInfo.roomIndex != 3)
        {
            //房卡的时候关计分
            GameRun.Self.showPay();
        }
     
        if (objSelf.activeSelf)
        {
            StartCoroutine(Sm_clile_suanHide());
        }

    }
    private IEnumerator Sm_clile_suanHide()
    {
        // The frame stays visible for 2 seconds before the reverse slide starts.
        yield return new WaitForSeconds(2f);
        Hide();
    }

    /// <summary>
    /// 分享按钮
    /// </summary>
    public void sm_share_click()
    {
        uiBtnFunction.Self.sm_share_click();
    }

    /// <summary>
    /// 其他面板的展现在计分的时候都需要消失
    /// </summary>
    public void Suan_hide_qitUI(bool hideAllPanel, bool hideSuanfenPanel)
    {
        // Each panel is hidden only if it exists, and most only when they are active, so missing
        // panels are skipped.
        if (hideAllPanel)
        {
            if (UIFrmPayOne.Self != null && UIFrmPayOne.Self.gameObject.activeSelf)
            {
                UIFrmPayOne.Self.Hide();

            }
            if (UiFrmPay.Self != null && UiFrmPay.Self.gameObject.activeSelf)
            {
                UiFrmPay.Self.Hide();

            }
            if (UIManage.Self.GetFrm<UIFrmSetingSoundMute>() != null && UIManage.Self.GetFrm<UIFrmSetingSoundMute>().gameObject.activeSelf)
            {
                UIManage.Self.GetFrm<UIFrmSetingSoundMute>().Hide();
            }
            if (UIFrmGameChat.Self != null)
            {
                UIFrmGameChat.Self.HiddenChatPanel();
            }
            if (UIManage.Self.GetFrm<UIfrmFHongB>() != null && UIManage.Self.GetFrm<UIfrmFHongB>().gameObject.activeSelf)
            {
                UIManage.Self.GetFrm<UIfrmFHongB>().Hide();

            }
            if (UIManage.Self.GetFrm<UIFrmPlayerinfo>() != null && UIManage.Self.GetFrm<UIFrmPlayerinfo>().gameObject.activeSelf)
            {
                UIManage.Self.GetFrm<UIFrmPlayerinfo>().Hide();

            }
            if (MatchingRootToNoe.Self != null)
            {
                MatchingRootToNoe.Self.Sm_heid();
            }
            if (UIFrmVIPRoomSF.Self != null && UIFrmVIPRoomSF.Self.gameObject.activeSelf)
            {
                UIFrmVIPRoomSF.Self.Hide();
            }
        }

        // This path deactivates the frame at once, with no reverse slide.
        if (hideSuanfenPanel)
        {
            if (objSelf.activeSelf)
            {
                objSelf.SetActive(false);
            }
        }
    }
}
