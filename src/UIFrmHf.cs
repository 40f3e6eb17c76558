/*
 * An exchange form with two panels: a prize list paid with the m_Coin5 balance, and a phone credit
 * list. The prize list is downloaded once into dataStore.lakalist. ToggleTypeOnClick rebuilds it
 * from pooled LekaItem objects, filtered by the selected toggle. istogglevalue remembers which
 * toggle the grid was last built for, so repeated clicks skip the rebuild. The credit list is
 * fetched by UriHuaftiem and built only the first time. Show must run first, because it caches the
 * credit balance that the credit panel passes to each item.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LitJson;
/// <summary>
/// 话费
/// </summary>
public class UIFrmHf : UIFrmBase
{
    private const int BeginItemPosY = 127;
    private const int lekatiemPosx=-100;
    private const int lekatiemPosy=0;
    [SerializeField]
    private HuafItem PrebHuafItem;
    [SerializeField]
    private LekaItem PrebLekaItem;
    [SerializeField]
    private GameObject[] Duihuan;
   
    [SerializeField]
    private UIToggle[] toggle;
    [SerializeField]
    private Transform itemRoot;
    [SerializeField]
    private UIPanel itemRootPanel;
    [SerializeField]
    private Transform itemLeka;
    [SerializeField]
    private UIPanel itemlekaPanel;
    [SerializeField]
    private UIScrollView[] view;
    [SerializeField]
    private UILabel Leka;
    /// <summary>
    /// The number of LekaItem objects created so far, which is the pool size ToggleTypeOnClick
    /// checks.
    /// </summary>
    private int countnum;
    static string Huafrul = "http://hall.example/game/hf/gethfinfo.php";


    private List<HuafItem> itemList = new List<HuafItem>();
    private List<LekaItem> lekalist = new List<LekaItem>();
    private List<LekaItem> lekalisttongji = new List<LekaItem>();
    private int huafeinum=-1;
    /// <summary>
    /// -1 means no grid has been built yet, which forces a rebuild.
    /// </summary>
    private int istogglevalue = -1;

    public void Show()
    {
        base.Show();
        huafeinum = MessageLogic.DHhuafei;
        Sm_click_leka();
    }
    public void btnCloseOnClick()
    {
        Hide();
        UIManage.Self.Sm_clicl_ShowAll();
    }

    public void Sm_click_leka()
    {
       
        toggle[0].value = true;
        Duihuan[0].SetActive(true);
        Duihuan[1].SetActive(false);
        Player player = Desk.Players[0];
        VipConfig vipConfig =GameConfig.VipConfig;
        Leka.text = player.m_Coin5.ToString();
        view[1].UpdatePosition();

        // Only an empty cache triggers a download; otherwise the cached list is reused.
        if (dataStore.lakalist.Count == 0)
        {
            WWWForm form = new WWWForm();
            form.AddField("uid", Desk.Players[0].m_Uid);
            form.AddField("pwdmd5", Desk.Players[0].pwdMd5);
            form.AddField("sp", Desk.Players[0].sp);
            UIManage.Self.StartCoroutine(GameWWW.VelnetraWWW(GameConfig.URL_prizeList_app, form, 5, 5f, 0f, DownLeka, null));
        }

        // Builds at once from the cache. On first open the cache is empty, so the grid stays empty
        // until DownLeka rebuilds it.
        ToggleTypeOnClick();
        
    }

    public void Lekaupdate(long lekamoney)
    {
        Desk.Players[0].m_Coin5 = lekamoney;
        Leka.text = lekamoney.ToString();
    }

    private void DownLeka(int result, float btime, float etime, float delaytime, WWW www,object arg)
    {
        if (www != null && www.error == null)
        {
            prizeList_appJson pricejson = JsonMapper.ToObject<prizeList_appJson>(www.text.Trim());

            if (pricejson.status == "0")
            {
                // Only the first successful reply is kept, so index 0 is the list that
                // ToggleTypeOnClick reads.
                if (dataStore.lakalist.Count == 0)
                    dataStore.lakalist.Add(pricejson);
                // Resetting to -1 forces a rebuild even though the selected toggle has not
                // changed.
                istogglevalue = -1;
                ToggleTypeOnClick();
             }
        }

    }


    public void Sm_clikc_hufei()
    {
        toggle[0].value = false;
        toggle[1].value = true;
        Duihuan[0].SetActive(false);
        Duihuan[1].SetActive(true);

        StartCoroutine(UriHuaftiem(huafeinum));
        
    }

    private IEnumerator UriHuaftiem(int num)
    {
        WWW www = new WWW(Huafrul);
        yield return www;

        JsonData str = JsonMapper.ToObject(www.text.Trim());
        HuafItem item = null;
        // This local counter is separate from the countnum field that sizes the prize pool.
        int countnum = 0;
        // Items are created only when the list is empty, so later opens keep the items and the
        // balance they were given the first time.
        if (itemList.Count == 0)
            for (int i = 0; i < str.Count; i++)
            {
                item = Instantiate(PrebHuafItem) as HuafItem;
                itemList.Add(item);
                item.transform.parent = itemRoot;
                // Rows are 76 units apart, starting at y 127: row 0 at 127, row 1 at 51, row 2 at
                // -25.
                item.transform.localPosition = new Vector3(0, BeginItemPosY - countnum * 76, 0);
                item.transform.localScale = new Vector3(1, 1, 1);
                item.Init(str[i].ToString(), num);
                item.gameObject.SetActive(true);
                countnum++;

                // Yields one frame per item, which spreads instantiation over frames.
                yield return 0;
            }
      
        view[0].UpdatePosition();
        

    }
    public void ToggleTypeOnClick()
    {

        for (int i = 0; i < toggle.LongLength; i++)
        {
            if (toggle[i].value)
            {
               
                // Rebuilds only when the selected toggle differs from the one last built.
                if (istogglevalue != i)
                {
                      islekalist=true;
                  
                        for (int a = 0; a < lekalist.Count; a++)
                        {

                            // All pooled items are hidden first; the ones that match the filter
                            // are shown again below.
                            lekalist[a].gameObject.SetActive(false);
                        
                        }
                  
                    
                        lekalisttongji.Clear();
                        int numberlist=0;
                        if (lekalisttongji.Count == 0 && dataStore.lakalist.Count>0)
                        {
                            for (int j = 0; j < dataStore.lakalist[0].data.data.Count;j++ )
                            {

                                // tag holds comma-separated toggle numbers counted from 1, so
                                // toggle 0 selects prizes whose tag contains "1".
                                string[] tile = dataStore.lakalist[0].data.data[j].tag.Split(',');

                                for (int tileint = 0; tileint < tile.Length; tileint++)
                                {
                                    if (tile[tileint] == (i + 1).ToString())
                                    {
                                        LekaItem itemleka = null;
                                        // Pool items are reused by position; a new one is created
                                        // only when the number needed passes the pool size.
                                        if (numberlist >= countnum)
                                        {
                                            itemleka = Instantiate(PrebLekaItem) as LekaItem;
                                            lekalist.Add(itemleka);
                                            lekalisttongji.Add(itemleka);
                                            countnum++;
                                        }
                                        lekalist[numberlist].transform.parent = itemLeka;
                                        // Four items per row, 165 apart across and 200 down: item
                                        // 5 sits at x = -100 + 1 * 165 = 65, y = -200.
                                        lekalist[numberlist].transform.localPosition = new Vector3(lekatiemPosx + (numberlist % 4) * 165, 0 + (numberlist / 4) * -200, 0);
                                        lekalist[numberlist].transform.localScale = new Vector3(1, 1, 1);
                                        // Each item gets the prize data and the current balance.
                                        lekalist[numberlist].Show(dataStore.lakalist[0].data.data[j], Desk.Players[0].m_Coin5);
                                        lekalist[numberlist].gameObject.SetActive(true);
                                        
                                        numberlist++;
                                    }
                                }
                            }
                           
                        }
                    islekalist =false;
                    istogglevalue = i;
                    
                }
               
               

            }
        }
        view[1].UpdatePosition();
    }
    private bool islekalist;
    private bool isstate;
    private void Update()
    {
        // While islekalist is set, unselected toggles lose their colliders and do not receive
        // clicks.
        if (islekalist) {
            for (int i = 0; i < toggle.LongLength; i++) {
                if (!toggle[i].value) {
                    toggle[i].transform.GetComponent<BoxCollider>().enabled = false;
                }
            }
            isstate = true;
        } else if (islekalist) {
            for (int i = 0; i < toggle.LongLength; i++) {
                if (!toggle[i].value) {
                    toggle[i].transform.GetComponent<BoxCollider>().enabled = true;
                }
            }
            isstate = false;
        }
    }
}
