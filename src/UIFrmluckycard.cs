/*
 * Lucky-card draw panel with three card choices and hover effects. Each draw click disables the
 * buttons, shows a lowered waiting tip, sends Lucky_card with the card id and a count of One or
 * Ten, and records typeID and typeCount. A marquee scrolls messages built from
 * Room.cardUersmoreJson, one every 7 seconds, and rebuilds them when the first entry's c_time
 * changes. Update mirrors m_Coin1 in wingNum and repeats the (two, two) request every 60 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIFrmluckycard : UIFrmBase
{
    [SerializeField]
    private UILabel lbMsg;
    private List<string> allMsg = new List<string>();
    [SerializeField]
    private Transform[] keypos;
    [SerializeField]
    TweenTransform twAni;
    [SerializeField]
    private UILabel wingNum;
    [SerializeField]
    private UILabel dayNum;
    private EventDelegate currOver;

    [SerializeField]
    private UITexture[] texturebg;
    [SerializeField]
    private UITexture[] textguangbg;

    bool bAni = false;
    public byte typeID = (byte)CardID.ledouyiH;
    
    public byte typeCount = (byte)CardCount.One;
    [SerializeField]
    private GameObject RoomTransform;

    [SerializeField]
    private BoxCollider[] btnyuan;

    private string allmsgtime = "0";
    private bool statetime = false;

    private GameObject texturegame;

    float passTime;

    private int i;
    private long Moneynum;
    private float datetime = 0.0f;

    void Start()
    {
    }

    /// <summary>
    /// Clearing bAni lets the rebuilt message list start the marquee again. The buttons are
    /// re-enabled through UIManage's instance of this frame, card 0 returns to its place and every
    /// glow is hidden.
    /// </summary>
    public void Show()
    {
        base.Show();
        bAni = false;
        MessageLogic_phpMoreChat();
        UIManage.Self.GetFrm<UIFrmluckycard>().btnyuanEnbledtrue();
        RoomTransform.SetActive(true);
        texturebg[0].gameObject.SetActive(true);
        texturebg[1].gameObject.SetActive(true);
        texturebg[2].gameObject.SetActive(true);
        wingNum.text = Desk.Players[0].m_Coin1.ToString();
        Moneynum = Desk.Players[0].m_Coin1;
        texturebg[0].gameObject.transform.localPosition = new Vector3(-227, 5, 0);
        texturebg[0].gameObject.transform.localRotation = Quaternion.identity;
        for (int i = 0; i < textguangbg.Length; i++)
        {
            textguangbg[i].gameObject.SetActive(false);
        }
        
       
    }

   

    /// <summary>
    /// Also hides the waiting tip that the draw clicks leave open.
    /// </summary>
    public void Hide()
    {
        base.Hide();
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        UIManage.Self.Sm_clicl_ShowAll();
    }
   
    /// <summary>
    /// card_id is 1-based, so "3" selects Katype[2]. The first entry's c_time is saved so onfinish
    /// can tell when the list has changed. An empty list leaves allMsg empty and starts nothing.
    /// </summary>
    void MessageLogic_phpMoreChat()
    {
        allMsg.Clear();
        if (Room.cardUersmoreJson.Count > 0)
        {
            allmsgtime = Room.cardUersmoreJson[0].c_time;
        }
        for (int i = 0; i < Room.cardUersmoreJson.Count; i++)
        {
            string msg = string.Format(ConstString.Constring.luckycardTishi, Room.cardUersmoreJson[i].nick, Room.cardUersmoreJson[i].gailv, ConstString.Constring.Katype[int.Parse(Room.cardUersmoreJson[i].card_id) - 1], Room.cardUersmoreJson[i].jb);
            AddMsg(msg, false);
        }
    }

    /// <summary>
    /// 添加礼炮 头不同
    /// </summary>
    /// <param name="msg">消息.</param>
    public void AddMsg(string msg, bool isHead)
    {
        // A message only restarts playback from index 0 when nothing is playing; otherwise it
        // waits its turn. playAni sets bAni before its first wait, so only the first of a batch of
        // calls restarts playback.
        if (isHead)
        {
            allMsg.Insert(0, msg);
        }
        else
        {
            allMsg.Add(msg);
        }
        if (!bAni)
        {
            ShowMsg(0);
        }
    }

    /// <summary>
    /// The text starts at x 160 and ends at -185 minus its width, so it fully leaves the left edge;
    /// a width of 300 gives -485. Playback runs only while the panel object is active. An
    /// out-of-range index sets bAni, so AddMsg starts nothing until Show clears it.
    /// </summary>
    void ShowMsg(int i)
    {
        if (allMsg.Count > i && allMsg.Count>0)
        {
            lbMsg.text = allMsg[i];
            keypos[0].localPosition = new Vector3(160, 0, 0);
            keypos[1].localPosition = new Vector3(160, 0, 0);
            keypos[2].localPosition = new Vector3(-185-lbMsg.width, 0, 0);
            if (objSelf.activeSelf)
            {
                StartCoroutine(playAni(i));
            }
        }
        else
        {
            bAni = true;
        }
    }

    /// <summary>
    /// Waits the same 7 seconds as the tween's duration instead of using a finish callback.
    /// </summary>
    IEnumerator playAni(int i)
    {
        bAni = true;
        twAni.ResetToBeginning();
        twAni.from = keypos[0];
        twAni.to = keypos[2];
        twAni.duration = 7;
        twAni.PlayForward();
        yield return new WaitForSeconds(7);
        onfinish(i);
    }

    /// <summary>
    /// The index wraps, so with 3 messages the one after index 2 is 0. When the first entry's
    /// c_time differs, the list is rebuilt, and because bAni was just cleared the first AddMsg
    /// restarts at message 0.
    /// </summary>
    void onfinish(int i)
    {
        twAni.RemoveOnFinished(currOver);
        bAni = false;
        i++;
        if (allMsg.Count <= i)
        {
            i = 0;
        }
        if (Room.cardUersmoreJson.Count > 0 && Room.cardUersmoreJson[0].c_time != allmsgtime)
        {
            Debug.LogError(ConstString.Constring.luckycardTishi + Room.cardUersmoreJson.Count);
            allMsg.Clear();
            allmsgtime = Room.cardUersmoreJson[0].c_time;
            for (int s = 0; s < Room.cardUersmoreJson.Count; s++)
            {
                string msg = string.Format(ConstString.Constring.luckycardTishi, Room.cardUersmoreJson[s].nick, Room.cardUersmoreJson[s].gailv, ConstString.Constring.Katype[int.Parse(Room.cardUersmoreJson[s].card_id) - 1], Room.cardUersmoreJson[s].jb); ;
                AddMsg(msg, false);
            }
        }
        else
        {
            ShowMsg(i);
        }
    }

    /// <summary>
    /// With the colliders off, no further draw click registers until this runs again, as Show does.
    /// </summary>
    public void btnyuanEnbledtrue()
    {
        for (int i = 0; i < btnyuan.Length; i++)
        {
            btnyuan[i].enabled = true;
        }
    }

    public void btnyuanEnbledfalse()
    {
        for (int i = 0; i < btnyuan.Length; i++)
        {
            btnyuan[i].enabled = false;
        }
    }

    /// <summary>
    /// The six draw handlers differ only in card id and count. Each shows the tip with no time, so
    /// it stays until Hide.
    /// </summary>
    public void Sm_clike_ledouYiH()
    {
        btnyuanEnbledfalse();
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strKapai, -1, true);
        GameWWW.Lucky_card((int)MarqueInfo.one, (int)CardID.ledouyiH, (int)CardCount.One);
        typeID = (byte)CardID.ledouyiH;
        typeCount = (byte)CardCount.One;
    }

    /// <summary>
    /// Hover raises card 0 to y 35 and shows its glow; hover-out puts it at y 0, while cards 1 and
    /// 2 return to y 5.
    /// </summary>
    public void Sm_HoverOverYiShiH()
    {
        texturebg[0].transform.localPosition = new Vector3(-227, 35, 0);
        textguangbg[0].gameObject.SetActive(true);
    }

    public void Sm_HoverOutYiShiH()
    {
        texturebg[0].transform.localPosition = new Vector3(-227, 0, 0);
        textguangbg[0].gameObject.SetActive(false);
    }

    public void Sm_clike_ledouShiH()
    {
        btnyuanEnbledfalse();
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strKapai, -1, true);
        GameWWW.Lucky_card((int)MarqueInfo.one, (int)CardID.ledouyiH, (int)CardCount.Ten);
        typeID = (byte)CardID.ledouyiH;
        typeCount = (byte)CardCount.Ten;
    }

    public void Sm_clike_ledouyiy()
    {
        btnyuanEnbledfalse();
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strKapai, -1, true);

        GameWWW.Lucky_card((int)MarqueInfo.one, (int)CardID.ledouyiy, (int)CardCount.One);
        typeID = (byte)CardID.ledouyiy;
        typeCount = (byte)CardCount.One;
    }

    public void Sm_HoverOverYiShiy()
    {
        texturebg[1].transform.localPosition = new Vector3(0, 35, 0);
        textguangbg[1].gameObject.SetActive(true);
    }

    public void Sm_HoverOutYiShiy()
    {
        texturebg[1].transform.localPosition = new Vector3(0, 5, 0);
        textguangbg[1].gameObject.SetActive(false);
    }

    public void Sm_clike_ledouShiy()
    {
        btnyuanEnbledfalse();
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strKapai, -1, true);
        GameWWW.Lucky_card((int)MarqueInfo.one, (int)CardID.ledouyiy, (int)CardCount.Ten);
        typeID = (byte)CardID.ledouyiy;
        typeCount = (byte)CardCount.Ten;
    }

    public void Sm_clike_ledouyij()
    {
        btnyuanEnbledfalse();
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strKapai, -1, true);
        GameWWW.Lucky_card((int)MarqueInfo.one, (int)CardID.ledouyij, (int)CardCount.One);
        typeID = (byte)CardID.ledouyij;
        typeCount = (byte)CardCount.One;
    }

    public void Sm_HoverOverYiShij()
    {
        texturebg[2].transform.localPosition = new Vector3(227, 35, 0);
        textguangbg[2].gameObject.SetActive(true);
    }

    public void Sm_HoverOutYiShij()
    {
        texturebg[2].transform.localPosition = new Vector3(227, 5, 0);
        textguangbg[2].gameObject.SetActive(false);
    }

    public void Sm_clike_ledouShij()
    {
        btnyuanEnbledfalse();
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strKapai, -1, true);
        GameWWW.Lucky_card((int)MarqueInfo.one, (int)CardID.ledouyij, (int)CardCount.Ten);
        typeID = (byte)CardID.ledouyij;
        typeCount = (byte)CardCount.Ten;
    }

    public void Sm_clike_chognzhi()
    {
        UIManage.Self.GetFrm<UiFrmPay>().Show(0);
    }

    /// <summary>
    /// After a fixed 2-second wait with a waiting tip, the list frame opens; no reply is checked
    /// first. The record button follows the same pattern with (two, one).
    /// </summary>
    public void Sm_clike_more()
    {
        GameWWW.Lucky_card((int)MarqueInfo.two, (int)MarqueInfo.two, 0);
        StartCoroutine(luckymoreTime());
    }
    IEnumerator luckymoreTime()
    {
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strWait, -1, true);
        yield return new WaitForSeconds(2);
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        UIManage.Self.GetFrm<UIFrmluckymore>().SHow();
    }

    public void Sm_clike_record()
    {
        GameWWW.Lucky_card((int)MarqueInfo.two, (int)MarqueInfo.one, 0);
        StartCoroutine(recordTime());
    }

    IEnumerator recordTime()
    {
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strWait, -1, true);
        yield return new WaitForSeconds(2);
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        UIManage.Self.GetFrm<UIFrmrecord>().SHow();
    }

    /// <summary>
    /// datetime keeps counting while the component updates. Every 60 seconds it sends the same
    /// request as Sm_clike_more and restarts the count from 0.
    /// </summary>
    void Update()
    {
        datetime += Time.deltaTime;
        if (Moneynum != Desk.Players[0].m_Coin1)
        {
            Moneynum = Desk.Players[0].m_Coin1;
            wingNum.text = Moneynum.ToString();
        }
        if (datetime > 60)
        {
            GameWWW.Lucky_card((int)MarqueInfo.two, (int)MarqueInfo.two, 0);
            datetime = 0;
        }
    }
}
