/*
 * Renders one mail or gift entry with its read state, selection tick, send time and end time, and
 * handles opening and ticking it. Show looks up the item by toolid and styles the open button by
 * is_read. It restores the tick if the entry's autoid is in the shared selection list
 * GiftList_New.ListgiftinfoNewJIlu. Sm_click marks the entry read in GiftList_New.ListgiftinfoNew,
 * adjusts the unread counter and calls GameWWW.Tool_msgNew. Sm_click_gou toggles selection and
 * adds unread entries to WaitReduce_Num or removes them from it.
 */
using UnityEngine;
using static ConstString;
public class GiftListItem : MonoBehaviour
{
    [SerializeField]
    Email myemail;
    [SerializeField]
    UITexture Icoimg;
    [SerializeField]
    UILabel lbname;
    [SerializeField]
    UILabel lbmsg;
    [SerializeField]
    UILabel lbtime;
    [SerializeField]
    UILabel lbEndtime;
    [SerializeField]
    UISprite goubg;
    giftinfoNew tempval;

    [SerializeField]
    UILabel tishi;

    [SerializeField]
    GameObject OK_clile;
    public void Show(giftinfoNew val)
    {
        if (val != null)
        {
            goubg.gameObject.SetActive(false);
            gameObject.SetActive(true);
            SrcItemConfig myItem = GameConfig.SrcItemList;
            // toolid must be an integer string, or int.Parse throws.
            ItemSrc item= myItem.GetSrcItemById(int.Parse(val.toolid));
            // button_03 marks an unread entry; Sm_click later reads this sprite name to decide
            // whether to decrement the unread count.
            if (val.is_read == "0")
            {
                OK_clile.GetComponent<BoxCollider>().enabled = true;
                OK_clile.transform.FindChild("animation/back/Background").GetComponent<UISprite>().spriteName = "button_03";
            }
            else
            {
                OK_clile.transform.FindChild("animation/back/Background").GetComponent<UISprite>().spriteName = "button_04";
            }
            // Type "1" is an item gift with its name taken from the config; other types show the
            // entry's own text and hide the icon.
            if (val.type == "1")
            {
                lbname.text = item.SrcName;
                Icoimg.enabled = true;
            }
            else
            {
                lbname.text = val.str;
                Icoimg.enabled = false;
            }

            goubg.gameObject.SetActive(false);
            // Selection survives row rebuilds because it is matched by autoid against the static
            // list rather than held in the row.
            for (int i = 0; i < GiftList_New.ListgiftinfoNewJIlu.Count; i++)
            {
                if (GiftList_New.ListgiftinfoNewJIlu[i].autoid == val.autoid)
                {
                    goubg.gameObject.SetActive(true);
                }
            }

            lbtime.text = OperWWW.Self.showTimestr(val.sendt, 0);
            // The end time is the send timestamp plus 1296000, formatted the same way as the send
            // time; sendt must parse as an int.
            lbEndtime.text = OperWWW.Self.showTimestr((int.Parse(val.sendt) + 1296000).ToString(),0);

            tempval = val;
        }
        else
        {
            gameObject.SetActive(false);
            goubg.gameObject.SetActive(false);
        }
    }
    public void Sm_click()
    {
        // Unread state is read from the button sprite, so a second click on the same row, now
        // showing button_04, does not decrement again. Entries of type "2" never change Eail_Num.
        if (OK_clile.transform.FindChild("animation/back/Background").GetComponent<UISprite>().spriteName == "button_03" && tempval.type!="2")
        {
            TCP_SaveGameObject.Self.Eail_Num--;
        }
       for (int i = 0; i < GiftList_New.ListgiftinfoNew.Count; i++)
        {
            if (GiftList_New.ListgiftinfoNew[i].autoid == tempval.autoid)
            {
                GiftList_New.ListgiftinfoNew[i].readstate = "1";
            }
        }
        CtrlTips.Self.ShowGiftTip(tempval);
        OK_clile.transform.FindChild("animation/back/Background").GetComponent<UISprite>().spriteName = "button_04";
        GameWWW.Tool_msgNew("1",tempval.autoid);
    }
    /// <summary>
    /// Adds this entry to the shared selection or removes it. The removal loop steps i back after
    /// RemoveAt, so consecutive copies with the same autoid are all removed.
    /// </summary>
    public void Sm_click_gou()
    {
        if (goubg.gameObject.activeSelf==false)
        {
            GiftList_New.ListgiftinfoNewJIlu.Add(tempval);
            goubg.gameObject.SetActive(true);
            if (tempval.is_read == "0")
            {
                TCP_SaveGameObject.Self.WaitReduce_Num += 1;
            }
        }
        else
        {
            for (int i = 0; i < GiftList_New.ListgiftinfoNewJIlu.Count; i++)
            {
                if (GiftList_New.ListgiftinfoNewJIlu[i].autoid == tempval.autoid)
                {
                    GiftList_New.ListgiftinfoNewJIlu.RemoveAt(i);
                    i--;
                }
            }
            goubg.gameObject.SetActive(false);
            if (tempval.is_read == "0")
            {
                TCP_SaveGameObject.Self.WaitReduce_Num -= 1;
            }
        }
    }
    private void OnDrag()
    {
        myemail.DragGift();
    }



}
