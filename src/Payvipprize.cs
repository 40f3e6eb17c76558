/*
 * Fills one VIP tier card with its level label, the per-yuan bonus text built from i, and the
 * threshold from MinVal/100. The card's perk lines are split from Desc on '|', one per label.
 */
using UnityEngine;

public class Payvipprize : MonoBehaviour
{
    [SerializeField]
    private UILabel VipNum;

    [SerializeField]
    private UILabel Chongzlj;

    [SerializeField]
    private UILabel Chongzfk;

    [SerializeField]
    private UILabel[] descstring;

    public void Show(Vip vipdes, int i)
    {
        VipNum.text = "VIP" + i.ToString();
        Chongzfk.text = string.Format("充值每元赠送{0}乐卡", i);

        Chongzlj.text = string.Format(ConstString.Constring.strChonglj, (vipdes.MinVal/100).ToString());


        string[] descl = vipdes.Desc.Split('|');
        for (int ii = 0; ii < descl.Length; ii++)
        {
            descstring[ii].text = descl[ii];
            descstring[ii].gameObject.SetActive(true);
        }

        // Labels past the split count are hidden, so leftovers from an earlier, longer description
        // do not stay visible.
        for (int ii = descl.Length; ii < descstring.Length; ii++)
        {
            descstring[ii].gameObject.SetActive(false);
        }
    }
}
