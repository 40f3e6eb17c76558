/*
 * Drives a red-envelope popup that flies in from the lower left, hides itself after a few seconds
 * and sends the open request. Show closes the first visible frame among three others. Then, only
 * while the popup is not showing and the cooldown allows, it picks the envelope record from
 * Room.Hong or Room.DQHong and tweens the popup in. Update runs the cooldown while in a room and
 * the auto-dismiss: 5 seconds shown, a 0.2-second shrink back, then Hide. sm_chaiJ uses the u_id,
 * H_index and Hongstate saved by Show, so it depends on an earlier Show.
 */
using UnityEngine;
using System;

/// <summary>
/// 抢红包界面
/// </summary>
public class UIFrmCHB : UIFrmBase
{
    [SerializeField]
    private GameObject Chb_bg;
    [SerializeField]
    private GameObject C_fc;

    [SerializeField]
    private UILabel Jinbi;

    [SerializeField]
    private GameObject room;

    [SerializeField]
    private GameObject room1;

    /// <summary>
    /// Length in seconds of both the fly-in and shrink tweens, and the wait after the shrink starts
    /// before the popup closes.
    /// </summary>
    private float ani_time = 0.2f;
    private float tiem;
    private float timestate;
    private int num;
    private float State;
    private int u_id;
    private int H_index;

    /// <summary>
    /// Random cooldown length. timeChbStateNum counts up to it, and until it gets there timeState
    /// stays false, which blocks new popups in Show.
    /// </summary>
    private float TimeCHb;
    private Chai_Hong Hongbao = new Chai_Hong();
    private Fa_Hong Fa = new Fa_Hong();
    /// <summary>
    /// 0 means the record came from Room.Hong and 1 means Room.DQHong. It stays -1 until Show picks
    /// a record, and with -1 sm_chaiJ sends no message.
    /// </summary>
    private int Hongstate = -1;


    private float Gtiem = 5;
    private bool timeState = true;
    /// <summary>
    /// Update resets this to 61 whenever not in a room. Show sets it to 0 to start a new cooldown.
    /// </summary>
    private float timeChbStateNum = 61;

    public void Show(int UID, int Hong_Index, int state = 0)
    {

        //隐藏其他界面的
        if (UIManage.Self != null)
        {
            // Only the first visible frame in this order is closed. UIFrmPayOne2 is closed through
            // sm_close rather than Hide.
            if (UIManage.Self.GetFrm<UIFrmQiangCaiXiangQ>().gameObject.activeSelf || UIManage.Self.GetFrm<UIfrmFHongB>().gameObject.activeSelf || UIManage.Self.GetFrm<UIFrmPayOne2>().gameObject.activeSelf)
            {
                if (UIManage.Self.GetFrm<UIFrmQiangCaiXiangQ>().gameObject.activeSelf)
                {
                    UIManage.Self.GetFrm<UIFrmQiangCaiXiangQ>().Hide();
                }
                else if (UIManage.Self.GetFrm<UIfrmFHongB>().gameObject.activeSelf)
                {
                    UIManage.Self.GetFrm<UIfrmFHongB>().Hide();
                }
                else if (UIManage.Self.GetFrm<UIFrmPayOne2>().gameObject.activeSelf)
                {
                    UIManage.Self.GetFrm<UIFrmPayOne2>().sm_close();
                }
            }
        }


        // Turning the background off while the frame is closed lets the check below pass on a
        // fresh open. A repeat Show while the popup is visible changes nothing.
        if (!this.gameObject.activeSelf)
        {
            Chb_bg.gameObject.SetActive(false);
        }
        base.Show();

        if (!Chb_bg.activeSelf && timeState)
        {
            // The int overload excludes the maximum, so the cooldown is 60 to 119 seconds.
            TimeCHb = UnityEngine.Random.Range(60, 120);
            timeChbStateNum = 0;
            u_id = UID;
            H_index = Hong_Index;
            Hongstate = state;
            if (state == 0)
            {

                // Matches on both the envelope index and the sender UID. If nothing matches, the
                // record from an earlier Show, or the initial empty one, stays in place.
                for (int i = 0; i < Room.Hong.Count; i++)
                {
                    if (Room.Hong[i].Hong_Index == Hong_Index && Room.Hong[i].UID == UID)
                    {
                        Hongbao = Room.Hong[i];
                        break;
                    }
                }
            }
            else if (state == 1)
            {
                for (int i = 0; i < Room.DQHong.Count; i++)
                {
                    if (Room.DQHong[i].Hong_index == Hong_Index && Room.DQHong[i].UID == UID)
                    {
                        Fa = Room.DQHong[i];
                        break;
                    }
                }
            }


            Chb_bg.SetActive(true);
            C_fc.SetActive(false);

            // Starts at zero scale at (-320, -220), so the tweens grow it to full size at the
            // centre.
            Chb_bg.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
            Chb_bg.transform.localPosition = new Vector3(-320, -220, 0);

            TweenScale fromScale = TweenScale.Begin(Chb_bg, ani_time, new Vector3(1.0f, 1.0f, 1.0f));
            TweenPosition toPosition = TweenPosition.Begin(Chb_bg, ani_time, new Vector3(0f, 0f, 0f));
            fromScale.PlayForward();
            toPosition.PlayForward();
        }

    }

    public void sm_chaiJ()
    {
        Chb_bg.SetActive(false);
        // Every DQHong entry with this UID and index is set to state 2, whichever list Show used.
        for (int i = 0; i < Room.DQHong.Count; i++)
        {
            if (Room.DQHong[i].UID == u_id && Room.DQHong[i].Hong_index == H_index)
            {
                Room.DQHong[i].Hong_state = 2;
            }
        }
        if (Hongstate == 0)
        {
            MessageLogic.SendMsg_6_2(u_id, Hongbao.U_index, Hongbao.Socek_index, H_index);
        }
        else if (Hongstate == 1)
        {
            MessageLogic.SendMsg_6_2(u_id, Fa.U_index, Fa.Socek_index, H_index);
        }

        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.HongCZ);


    }

    public void sm_Cfc(long QjinbNum)
    {
        C_fc.SetActive(true);

        Jinbi.text = QjinbNum + "";
    }

    /// <summary>
    /// Declared with new, so a call through a UIFrmBase reference runs the base Hide and skips the
    /// extra steps here.
    /// </summary>
    public new void Hide()
    {
        C_fc.SetActive(false);
        base.Hide();
        if (UIManage.Self.GetFrm<UIFrmHongBao>().active)
        {
            UIManage.Self.GetFrm<UIFrmHongBao>().ShowHongBaoType(1);
        }
    }

	void Update () {

        if (Room.currRoomInfo.roomIndex > 0)
        {
            // While counting, timeState stays false. Once the count reaches TimeCHb, new popups
            // are allowed again.
            if (timeChbStateNum < TimeCHb)
            {
                timeChbStateNum += Time.deltaTime;
                timeState = false;
            }
            else
            {
                timeState = true;
            }
        }
        else
        {
            timeChbStateNum = 61;
            timeState = true;
        }

        if (Chb_bg.activeSelf)
        {
            if (tiem > Gtiem)
            {

                // State makes sure the shrink tween starts only on the first frame past 5 seconds.
                if (State == 0)
                {
                    Chb_bg.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    Chb_bg.transform.localPosition = new Vector3(0f, 0f, 0f);

                    TweenScale fromScale = TweenScale.Begin(Chb_bg, ani_time, new Vector3(0.0f, 0.0f, 0.0f));
                    TweenPosition toPosition = TweenPosition.Begin(Chb_bg, ani_time, new Vector3(-320f, -220f, 0f));
                    fromScale.PlayForward();
                    toPosition.PlayForward();
                    State += 1;
                }

                // timestate is added after this check, so the close comes on the first frame after
                // more than 0.2 seconds of shrinking. All three counters are zeroed for the next
                // popup.
                if (timestate > ani_time)
                {

                    Chb_bg.SetActive(false);
                    C_fc.SetActive(false);
                    tiem = 0;
                    timestate = 0;
                    State = 0;
                    Hide();
                }

                timestate += Time.deltaTime;
            }
            else
            {
                tiem += Time.deltaTime;
            }
        }
        else
        {
            // The counters reset whenever the background is hidden, for example after sm_chaiJ, so
            // a new popup gets the full 5 seconds.
            tiem = 0;
            timestate = 0;
            State = 0;
        }

    }
}
