/*
 * Lists the entries of Room.cardUersmoreJson as rows 25 units apart under ItemRoot. Item instances
 * are kept between openings and reused, and new ones are made only when the list is longer than
 * before.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFrmluckymore : UIFrmBase
{
    [SerializeField]
    private luckymoreItem PrebItem;
    [SerializeField]
    private Transform ItemRoot;
    [SerializeField]
    private UIScrollView ItewView;
    [SerializeField]
    private UIPanel ItemRootPanel;
    private int countnum = 0;
    List<luckymoreItem> luckymore = new List<luckymoreItem>();
    void Start()
    {
    }
    public void SHow()
    {
        base.Show();
        ItewView.UpdatePosition();
        for (int i = 0; i < Room.cardUersmoreJson.Count; i++)
        {
            luckymoreItem item = null;
            // countnum always equals luckymore.Count. For example, opening with 3 entries creates
            // 3 items, a later opening with 5 creates 2 more, and one with 2 reuses the first two.
            if (i >= countnum)
            {
                item = GameObject.Instantiate(PrebItem) as luckymoreItem;
                countnum++;
                luckymore.Add(item);
            }
            // When the list gets shorter, the extra items from last time are hidden after this
            // loop.
            luckymore[i].transform.parent = ItemRoot;
            // Row i sits at y = -25·i, so the fourth row sits at -75.
            luckymore[i].transform.localPosition = new Vector3(0, i * -25, 0);
            luckymore[i].transform.localScale = new Vector3(1, 1, 1);
            luckymore[i].Show(Room.cardUersmoreJson[i]);
            luckymore[i].gameObject.SetActive(true);
        }
        for (int i = Room.cardUersmoreJson.Count; i < luckymore.Count; i++)
        {
            luckymore[i].gameObject.SetActive(false);
        }
    }
    public void hide()
    {
        base.Hide();
    }
}
