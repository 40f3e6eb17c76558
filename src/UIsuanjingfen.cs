/*
 * Shows a four-seat scoring panel with per-seat multiplier counts, two tiles per seat and a
 * floating total that animates upward. GetData stores the arrays, and UpdateData, run by Start and
 * by every Show variant, looks up each seat's children under "jingfen0" to "jingfen3" and writes
 * their labels. UpdateData also fills the tile references, so SetXiajing and SetShangjing work
 * only after Start has run. playDefenAni is a coroutine the caller must start: it reveals the
 * totals, moves them for 0.7 s, waits 1 s and hides them again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class UIsuanjingfen : MonoBehaviour {

    public UITexture shangjingtip; 

    public UITexture xiajingtip;

    private byte[] zhengjing = new byte[4];  //记录正金

    private UILabel[] lbzhengjing = new UILabel[4];  //记录正金标签

    private byte[] fujing = new byte[4];    //记录副金

    private UILabel[] lbfujing = new UILabel[4];  //记录副金标签

    private byte[] bawang = new byte[4];  //记录霸王

    private UILabel[] lbbawang = new UILabel[4];   //记录霸王标签

    private byte[] chongguan=new byte[4];      //记录冲关

    private UILabel[] lbchongguan = new UILabel[4]; //记录冲关标签

    private int[] jingfen=new int[4];   //记录金分

    private UILabel[] lbjingfen = new UILabel[4];  //记录金分标签

    /// <summary>
    /// UpdateData and playDefenAni index this up to lbtotal.Length, so it needs at least as many
    /// entries as lbtotal.
    /// </summary>
    private int[] total = new int[4];  //记录表格数字

    public UILabel[] lbtotal = new UILabel[4];  //统计结果标签

    private Majiang[] mj1 = new Majiang[4];  //四张牌

    private Majiang[] mj2 = new Majiang[4];  //四张牌

    /// <summary>
    /// The first instance to run Start becomes the shared instance, and later instances leave it
    /// unchanged.
    /// </summary>
    private static UIsuanjingfen self = null;
    public static UIsuanjingfen Self
    {
        get { return UIsuanjingfen.self; }
    }

    void Start () {
        if (self == null)
        {
            self = this;
        }

        // Builds the labels once so the tile and label references exist, then hides the panel and
        // each total label until a Show call or the animation reveals them. Every lbtotal entry
        // must be assigned for this loop to run.
        UpdateData();
        gameObject.SetActive(false);
        for (int i = 0; i < lbtotal.Length;i++ )
        {
            lbtotal[i].gameObject.SetActive(false);
        }
	}

    // Update is called once per frame
 

    void Update () {
	
	}


    //赋值
    public void SetXiajing(List<byte> val)
    {
        // Writes the same two tile values into all four seats. val needs at least two items, and
        // mj1 and mj2 are filled only once UpdateData has run.
        for (int i = 0; i < 4;i++ )
        {
            mj1[i].PaiVal = val[0];
            mj2[i].PaiVal = val[1];
        }
    }

    public void SetShangjing(List<byte> val)
    {
        // Has the same effect as SetXiajing. Which caption appears is decided by ShowXiajing or
        // ShowShangjing, not here.
        for (int i = 0; i < 4; i++)
        {
            mj1[i].PaiVal = val[0];
            mj2[i].PaiVal = val[1];
        }
    }



    public void Show()  //显示
    {
        UpdateData();
        gameObject.SetActive(true);
    }

    public void ShowXiajing()
    {
        UpdateData();
        xiajingtip.gameObject.SetActive(true);
        shangjingtip.gameObject.SetActive(false);
        gameObject.SetActive(true);
        
    }

    public void ShowShangjing()
    {
        // Unlike ShowXiajing, this first calls GameRun's end step, then refreshes and shows the
        // upper caption.
        GameRun.Self.G_SuanFenG_End();
        UpdateData();
        xiajingtip.gameObject.SetActive(false);
        shangjingtip.gameObject.SetActive(true);
        gameObject.SetActive(true);
    }


    public void Hide()  //不显示
    { 
        gameObject.SetActive(false);
    }

    public void GetData(byte[] zj,byte[] fj, byte[] bw, byte[] cg, int[] jbf,int[] zf)  //传入数据
    { 
        // Keeps references to the caller's arrays rather than copies, so later changes the caller
        // makes show up on the next UpdateData. Nothing is redrawn until a Show call.
        zhengjing = zj;
        fujing = fj;
        bawang = bw;
        chongguan = cg;
        jingfen = jbf;
        total = zf;
    }

    private void UpdateData()
    { 
        // Each call looks the children up again by path, so a renamed child breaks every Show
        // call. The arrays are read at indices 0 to 3, so each array passed to GetData needs four
        // entries.
        for(int i=0;i<4;i++)
    {
        mj1[i] = transform.FindChild("jingfen" + i.ToString() + "/mjXiajing1").GetComponent<Majiang>();
        mj2[i] = transform.FindChild("jingfen" + i.ToString() + "/mjXiajing2").GetComponent<Majiang>();
        lbzhengjing[i] = transform.FindChild("jingfen" + i.ToString() + "/Label1").GetComponent<UILabel>();
        lbzhengjing[i].text = "X "+zhengjing[i].ToString();
        lbfujing[i] = transform.FindChild("jingfen" + i.ToString() + "/Label2").GetComponent<UILabel>();
        lbfujing[i].text ="X "+ fujing[i].ToString();
        lbchongguan[i] = transform.FindChild("jingfen" + i.ToString() + "/Label3").GetComponent<UILabel>();
        // When chongguan[i] is 1, the count is jingfen minus 3, so a jingfen of 5 shows "X 2".
        // Otherwise the caption and the count are both blanked.
        if (chongguan[i]==1)
        {
            transform.FindChild("jingfen" + i.ToString() + "/Label5").GetComponent<UILabel>().text = GameString.cnString.Tp_chongguan;
            lbchongguan[i].text = "X " + (jingfen[i]-3).ToString();
        }else
        {
            transform.FindChild("jingfen" + i.ToString() + "/Label5").GetComponent<UILabel>().text = string.Empty;
            lbchongguan[i].text =string.Empty;
        }
        lbbawang[i] = transform.FindChild("jingfen" + i.ToString() + "/Label4").GetComponent<UILabel>();
        // A bawang[i] of 1 always shows a fixed "X 2"; any other value blanks both labels.
        if (bawang[i]==1)
        {
            transform.FindChild("jingfen" + i.ToString() + "/Label6").GetComponent<UILabel>().text =GameString.cnString.Tp_bawang;
            lbbawang[i].text =  "X 2";
        }else
        {
            transform.FindChild("jingfen" + i.ToString() + "/Label6").GetComponent<UILabel>().text = string.Empty;
            lbbawang[i].text =string.Empty;
        }
    }
   for (int i=0;i<lbtotal.Length;i++)
    {
        // Positive totals get an explicit plus: 12 shows "+12", while 0 and -4 show "0" and "-4".
        if (total[i] > 0)
        {
            lbtotal[i].text = "+" + total[i].ToString();
        }else
        {
            lbtotal[i].text = total[i].ToString();
        }
    }
    }
 

    public IEnumerator playDefenAni()
    {
        for (int i = 0; i < lbtotal.Length; i++)
        {
            lbtotal[i].gameObject.SetActive(true);
        }
        float passTime = 0;
        float beginTime = Time.time;
        float exptime = 0.7f;
        Vector3 begpos = new Vector3(0,0,0);
        Vector3 endpos = new Vector3(0,50,0);

        Color bcol = new Color32(0xff,0xED,0x00,0xff);
        Color ecol = new Color32(0xff, 0xED, 0x00, 0);

        Color bcol2 = new Color32(0xff, 0x3b, 0x00, 0xff);
        Color ecol2 = new Color32(0xff, 0x3b, 0x00, 0);

        Color bcol3 = new Color32(0x00, 0xff, 0xed, 0xff);
        Color ecol3 = new Color32(0x00, 0xff, 0xed, 0);

        Color bcol4 = new Color32(0x00, 0x3b, 0xff, 0xff);
        Color ecol4 = new Color32(0x00, 0x3b, 0xff, 0);
        while (passTime < exptime)
        {
            passTime = Time.time - beginTime;
            // tmpval runs from 0 toward 1 over 0.7 s. At 0.35 s it is 0.5 and each label sits at
            // local y 25. Vector3.Lerp clamps t, so the last frame, where passTime overshoots 0.7,
            // still lands exactly at y 50.
            float tmpval = passTime / exptime;

            for (int i = 0; i < lbtotal.Length; i++)
            {
                lbtotal[i].transform.localPosition = Vector3.Lerp(begpos, endpos, tmpval);
                // Zero counts as a gain here and takes the yellow-to-orange gradient; only
                // negatives get cyan-to-blue.
                if (total[i]>=0)
                {
                    lbtotal[i].gradientTop = bcol;
                    lbtotal[i].gradientBottom = bcol2;
                }else
                {
                    lbtotal[i].gradientTop = bcol3;
                    lbtotal[i].gradientBottom = bcol4;
                }
            }
            // Yielding a plain value resumes the coroutine on the next frame, so positions update
            // once per frame.
            yield return 3; 
        }

        // Holds the labels at the top for a second before hiding them.
        yield return new WaitForSeconds(1);

        for (int i = 0; i < lbtotal.Length; i++)
        {
            lbtotal[i].gameObject.SetActive(false);
        }
    }
}
