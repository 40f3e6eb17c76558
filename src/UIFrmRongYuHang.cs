/*
 * Builds a ranking list from a Json_Rongyu_type reply. The entries are copied into the shared
 * static CoinRankList, and each one is drawn into a MyRongYuHang row under ScorTrans. Rows made by
 * earlier calls are reused, and myRongYuHang is cloned for the rest. Pooled rows beyond the new
 * list are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFrmRongYuHang : UIFrmBase
{

    [SerializeField]
    private Transform ScorTrans;
    [SerializeField]
    private UIPanel ScorPanel;

    [SerializeField]
    private MyRongYuHang myRongYuHang;

   

    public static List<Rongyu> CoinRankList = new List<Rongyu>();
    private List<MyRongYuHang> itemList = new List<MyRongYuHang>();

    private static UIFrmRongYuHang self;
    public static UIFrmRongYuHang Self
    {
        get { return self; }
    }

    void Start()
    {
        // The first instance to run Start becomes Self, and later instances leave it unchanged.
        if (self == null)
        {
            self = this;
        }
    }
    void Update()
    {
    }

    public void ShowMatchingRongYu( Json_Rongyu_type match)
    {
        Show();
        int iBegin = 0;

        // The list is cleared before the null check, so a reply without data empties it but leaves
        // the existing rows as they were.
        CoinRankList.Clear();
        if (match.data != null)
        {
            for (int i = 0; i < match.data.Count; i++)
            {
                CoinRankList.Add(match.data[i]);
            }

            if (CoinRankList != null)
            {
                MyRongYuHang item = null;
                for (int i = 0; i < CoinRankList.Count; i++)
                {
                    // Rows are reused while iBegin is below the pool size. Once a row is cloned,
                    // iBegin jumps past the list length, so every later entry is cloned too. With
                    // 3 pooled rows and 5 entries, rows 0-2 are reused, entries 3 and 4 get new
                    // rows, and the pool grows to 5.
                    if (iBegin >= this.itemList.Count)
                    {
                        iBegin = CoinRankList.Count;
                        item = Instantiate(this.myRongYuHang) as MyRongYuHang;
                        itemList.Add(item);
                    }
                    else
                    {
                        item = itemList[i];
                    }
                    item.transform.parent = ScorTrans;
                    // Rows stack downward 40 units apart, so entry 3 sits at y = -120. Scale is
                    // reset because assigning transform.parent keeps the world scale.
                    item.transform.localPosition = new Vector3(0, i * -40, 0);
                    item.transform.localScale = new Vector3(1, 1, 1);
                    item.Show(CoinRankList[i]);
                    item.gameObject.SetActive(true);
                    iBegin++;
                }

                // With 5 pooled rows and 2 entries, iBegin ends at 2 and rows 2-4 are hidden.
                for (int j = iBegin; j < itemList.Count; j++)
                {
                    itemList[j].gameObject.SetActive(false);
                }
            }
        }
    }
    public void heid()
    {
        Hide();
    }




}
