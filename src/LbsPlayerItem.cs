/*
 * Map marker for one player. InitItem hides it for a null record; otherwise it places the marker
 * at the record's posV2, gives it the next drawing depth and colours its background by marker
 * type.
 */
using UnityEngine;

public class LbsPlayerItem : MonoBehaviour 
{
    [SerializeField]
    private  UISprite bg;
    
    public int ItemType;

    /// <summary>
    /// Shared by every marker. Each InitItem takes the next depth, and once the value passes 180 it
    /// goes back to 10, so depths cycle through 10–180.
    /// </summary>
    private static int pointdepth = 10;

    /// <summary>
    /// type: 1附近 2近期 3好友
    /// </summary>
    public void InitItem(int type, MyLBSFrind temp)
    {
        if (temp == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        this.gameObject.SetActive(true);
        this.gameObject.transform.localPosition = temp.posV2;       
        ItemType = type;
        if (pointdepth>180)
        {pointdepth = 10;}
        bg.depth = pointdepth++;
        // Type 1 uses Color_Nan when sex is 1 and Color_Nv otherwise. Type 2 uses Color_Nan when
        // QPSVIP is 0 and Color_Nv otherwise. Type 3 uses Color_Nv. Any other type leaves the
        // current colour.
        if (type == 1)
        {
            if (temp.sex == 1)
                bg.color = dataStore.Color_Nan;
            else
                bg.color = dataStore.Color_Nv;
        }
        else if (type == 2)
        {
            if (temp.QPSVIP == 0)
                bg.color = dataStore.Color_Nan;
            else
                bg.color = dataStore.Color_Nv;
        }
        else if(type ==3)
        {
            bg.color = dataStore.Color_Nv;
        }
    }
}
