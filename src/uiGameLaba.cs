/*
 * Scrolls queued broadcast messages across a panel one at a time. AddMessage queues a message and
 * tries to start it. The label's TweenPosition finish callback, onfinish, starts the next queued
 * message or clears the display when the queue is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class uiGameLaba : MonoBehaviour {


    [SerializeField]
    private UILabel txtmsg;
    [SerializeField]
    private UISprite backimg;
    [SerializeField]
    private UIPanel Msg;
    /// <summary>
    /// 0 idle with the background off, 1 ready to scroll, 2 scrolling.
    /// </summary>
    private int state;
    private List<string> allmsg = new List<string>();
    /// <summary>
    /// 获取自身
    /// </summary>
    public static uiGameLaba Self
    {
        get
        {
            return self;
        }
    }
    static uiGameLaba self = null;


	void Start () {
        if (self==null)
        {
            self = this;
        }
        txtmsg.text=string.Empty;
        backimg.enabled = false;
        state = 0;
        TweenPosition ts = txtmsg.GetComponent<TweenPosition>();
        // ShowMessage only starts a message; this callback is what moves the queue forward after
        // each scroll.
        ts.onFinished.Add(new EventDelegate(onfinish));
        Msg.depth = 5555;
	}
    public void ShowMessage()
    {
        // From idle, the background turns on and the code falls through into the state 1 block in
        // the same call. While state is 2, a new message just waits in the queue.
        if (state==0)
        {
            state = 1;
            backimg.enabled = true;

        }
        if (state==1)
        {
            state = 2;
            string msg = allmsg[0];
            allmsg.RemoveAt(0);
            txtmsg.text = msg;
            
            txtmsg.transform.localPosition = new Vector3(240f, 0, 0);

            // The text moves from x 240 to -240 minus its width, so the distance is width + 480 at
            // 50 units per second. A width of 200 gives 680 units in 13.6 s.
            int len = txtmsg.width + 480;
            float animTime = len * 0.02f;
            TweenPosition.Begin(txtmsg.gameObject, animTime, new Vector3(-240- txtmsg.width , 0, 0));

        }
    }
    void onfinish()
    {
        if (state == 2)
        {
            if (allmsg.Count > 0)
            {
                state = 1;
                ShowMessage();
            }
            else 
            {
                backimg.enabled = false;
                txtmsg.text = string.Empty;
                state = 0;
            }

        }
    }
    public void AddMessage(string msg)
    {
        allmsg.Add(msg);
        ShowMessage();
    }
}
