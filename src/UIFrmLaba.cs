/*
 * Runs the scrolling broadcast banner. Chat events from MessageLogic become queued strings in
 * allMsg, with player broadcasts at the back and system notices at the front. ShowMsg takes the
 * head of the queue, splits it on the separator characters, shows it, records it in
 * NotiocTiemLaba.NoticeList and starts playAni. The finish handler of playAni calls ShowMsg again,
 * so messages play one after another while bAni marks a scroll in progress. With an empty queue
 * the idle text is shown.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class UIFrmLaba : UIFrmBase
{
    [SerializeField]
    private UILabel lbMsg;
    [SerializeField]
    private UILabel lbName;
    [SerializeField]
    private UIPanel msgPanel;
    [SerializeField]
    private Transform[] keypos;
    [SerializeField]
    private TweenTransform twAni;
	[SerializeField]
	private GameObject ListWindow;
    [SerializeField]
    public UiFrmLabawindow mylabawindow;
    [SerializeField]
	private Transform wfrmRoot;


    string[] strArr;
    bool bAni = false;
    private bool bScrow = false;
    EventDelegate currOver = null;
    private List<string> allMsg = new List<string>();

    private void ShowMsg()
    {
        if (allMsg.Count > 0)
        {	
			strArr = allMsg[0].Split("υσξ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            string TemqCaChuanwei = allMsg[0];
            //如果大于3则判断为在线玩家消息，否则为系统消息。
            if(strArr.Length>3)
            {
                 AddNotice (allMsg[0]);
            }
            // Removed before display so that onfinish moves on to the next entry.
            allMsg.RemoveAt(0);

            if (strArr.Length > 3)//显示在线玩家大喇叭
            {
                lbName.text = string.Empty;
                // Field 2 is the sender name and field 3 the text, matching the layout built in
                // MessageLogic_event_MoreChat.
                lbMsg.text = string.Format("[00ff00]{0}[-]", strArr[2]) + strArr[3];
                NotiocTiemLaba Notic = new NotiocTiemLaba();
                Notic.name = strArr[2];
                Notic.NeiRou = strArr[3];
                NotiocTiemLaba.NoticeList.Insert(0, Notic);
                keypos[0].localPosition = new Vector3(-140, -35, 0);
                keypos[1].localPosition = new Vector3(-140, 0, 0);
                // The last key point sits the message's full width left of the start, so the text
                // scrolls fully off; a width of 300 gives x = -450.
                keypos[2].localPosition = new Vector3(-150-lbMsg.width, 0, 0);
                float tm = lbName.width * AniTime;
                // The animation starts only while the banner object is active. Otherwise bAni
                // stays false and the next AddMsg calls ShowMsg directly.
                if (objSelf.activeSelf)
                {
                    StartCoroutine(playAni(tm));
                }
            }

            else
            {
                lbName.text = string.Empty;
                lbMsg.text = ConstString.Constring.strChatTip1 + TemqCaChuanwei;
                NotiocTiemLaba Notic = new NotiocTiemLaba();
                Notic.name = ConstString.Constring.strChatTip1;
                Notic.NeiRou = TemqCaChuanwei;
                NotiocTiemLaba.NoticeList.Insert(0, Notic);
                keypos[0].localPosition = new Vector3(-140, -35, 0);
                keypos[1].localPosition = new Vector3(-140, 0, 0);
                keypos[2].localPosition = new Vector3(-150 - lbMsg.width, 0, 0);
                    
                float tm = lbName.width * 0.2f;
                if (objSelf.activeSelf)
                {
                    StartCoroutine(playAni(tm));
                }
            }///显示通知公告等
           
        }
        else
        {
            lbName.text = string.Empty;
            lbMsg.text = GameString.cnString.strLabaIdle;
            msgPanel.clipOffset = Vector2.zero;
            lbMsg.transform.localPosition = new Vector3(-140, 0, 0);
        }
    }

    public override void Show()
    {
        base.Show();
        mylabawindow.Hide();
        ShowMsg();
    }

    protected override void Init()
    {
        base.Init();
		mylabawindow.SetParent(wfrmRoot);
		mylabawindow.transform.localPosition = new Vector3 (55,-210,0);
        // Subscribed at init; the handler feeds AddMsg and the in-game banner.
        MessageLogic.event_MoreChat += new Event_MoreChat(MessageLogic_event_MoreChat);
		ListWindow.SetActive (false);
    }

    void MessageLogic_event_MoreChat(int type, int type2, int siteIndex, int frmId, int uid, int headid, string msg)
    {
        velnetraTalkingData.Self.SetUserEvent(UserWant.OtherBtn, Desk.Players[0], null, "Laba MoreChat");

        // Player chat needs type 3, type2 2 and bit value 2 set in frmId. Any other event with
        // that bit is treated as a system notice.
        if (type == 3 && type2 == 2 && (frmId&2) > 0)
        {
            string nameStr = string.Empty;
            string msg2 = string.Empty;
            GameSDK.GetNickAndChatByChatMsg(msg, ref nameStr, ref msg2);
            // Joins uid, headid, name and text with the separator string. For example, uid 7, head
            // 2, name N and text hi split back into four fields, with the name at index 2.
            string info = string.Format("{1}{0}{2}{0}{3}{0}{4}", "υσξ", uid, headid, nameStr, msg2);
            AddMsg(info, false);

            if (uiGameLaba.Self != null)
            {
                uiGameLaba.Self.AddMessage($"[00ff00]{nameStr}[-]{msg2}");
            }
        }
        else if ((frmId & 2) > 0)
        {
            // System notices go to the front so they show before queued player messages.
            AddMsg(msg, true);
            if (uiGameLaba.Self != null)
            {
                uiGameLaba.Self.AddMessage(ConstString.Constring.strChatTip1 + msg);
            }
        }
    }

    IEnumerator playAni(float tm)
    {
        bAni = true;
        twAni.ResetToBeginning();
        twAni.from = keypos[0];
        twAni.to = keypos[1];
        twAni.duration = 0.5f;
        twAni.PlayForward();
        // Slides in over 0.5 s, holds for 4 s, then scrolls out over tm seconds.
        yield return new WaitForSeconds(4f);
        twAni.ResetToBeginning();
        twAni.from = keypos[1];
        twAni.to = keypos[2];
        twAni.duration = tm;
        twAni.PlayForward();
        // onfinish is attached only to the scroll-out stage, so the queue advances after the whole
        // message has passed.
        currOver = new EventDelegate(onfinish);
        twAni.AddOnFinished(currOver);
    }

    /// <summary>
    /// The next message starts when the scroll finishes (its playAni sets bAni again); the handler is
    /// removed so it does not fire twice on later tweens.
    /// </summary>
    void onfinish()
    {
        bAni = false;
        ShowMsg();
        twAni.RemoveOnFinished(currOver);
    }
    public void TestBtnClick()
    {
        UIManage.Self.ShowSendLaba();
    }

    public void AddMsg(string msg, bool isHead)
    {
        if (isHead)
        {
            allMsg.Insert(0, msg);
        }
        else
        {
            allMsg.Add(msg);
        }
        // While a scroll runs, the message waits in the queue until onfinish calls ShowMsg.
        if (!bAni)
        {
            ShowMsg();
        }
    }

    protected override void hideDone()
    {
        // Stops the tween and drops its finish handlers so a hidden banner does not advance the
        // queue. Resetting bAni lets the next AddMsg start display at once.
        twAni.enabled = false;
        twAni.onFinished.Clear();
        bAni = false;
        base.hideDone();
    }

    public void onSelect()
	{
		// Shows mylabawindow when ListWindow is inactive and hides it otherwise.
		if (ListWindow.activeSelf==false)
        {
			mylabawindow.Show ();
		} else 
        {
            mylabawindow.Hide ();
		}
	}
	public void MylabawindeHide()
    {
		mylabawindow.Hide ();
	}

    /// <summary>
    /// 添加公告数据
    /// </summary>
    public void AddNotice(string addval)
    {
 
        if (addval != string.Empty)
        {
            //保持数据数量 50个，减少内存使用率

            if (NoticeItem.NoticeList.Count > 49)
            {
                // NoticeItem's constructor inserts at index 0, so removing the last entry drops
                // the oldest once the list holds 50 or more.
                NoticeItem.NoticeList.RemoveAt(NoticeItem.NoticeList.Count - 1);
            }
        }

    }

}
