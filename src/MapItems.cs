/*
 * Places location entries on a map view as marker widgets and keeps those widgets for reuse.
 * ShowPoint skips entries farther away than the zoom-dependent limit from UiFrmNewLBS. It
 * repositions an entry that already has a marker, and otherwise takes one from that type's pool or
 * instantiates a new one. MapItemsAdd(int) moves the markers of one static MyLBSFrind list back
 * into its type's pool and then clears the list, so later ShowPoint calls reuse them. HidePoint
 * resets every marker ever instantiated, and Show hides the single position marker.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapItems : MonoBehaviour
{
    [SerializeField]
    GameObject posarr;
    [SerializeField]
    Transform PointsTran;
    /// <summary>
    /// Pools of reusable markers, one list for each of the types 1, 2 and 3; MapItemsAdd(int) fills
    /// them and Addpoint takes from the front.
    /// </summary>
    List<LbsPlayerItem> mapitems1 = new List<LbsPlayerItem>();
    List<LbsPlayerItem> mapitems2 = new List<LbsPlayerItem>();
    List<LbsPlayerItem> mapitems3 = new List<LbsPlayerItem>();
    /// <summary>
    /// Every marker instantiated by addpoint, kept here for the life of the component, so HidePoint
    /// reaches pooled and in-use markers alike.
    /// </summary>
    List<LbsPlayerItem> points = new List<LbsPlayerItem>();

    /// <summary>
    /// Set by the first instance to run Awake; a later instance does not replace it.
    /// </summary>
    static MapItems self;
    public static MapItems Self
    {
        get { return MapItems.self; }
    }
    void Awake()
    {
        if (self == null)
        {
            self = this;
        }
    }
    public void Show()
    {
        posarr.SetActive(false);
    }
    public void ShowPos(Vector3 posv3, float dis)
    {
        // Uses the same cut-off as ShowPoint: beyond the zoom-dependent distance the marker is
        // hidden instead of moved.
        if (dis > UiFrmNewLBS.GetDistanceByzoom())
        {
            posarr.SetActive(false);
            return;
        }
        posarr.SetActive(true);
        posarr.transform.localPosition = posv3;
    }

    public void ShowPoint(MyLBSFrind val)
    {
        if (val.distance > UiFrmNewLBS.GetDistanceByzoom())
        {
            return;
        }
        if (val.MapPoint == null)
        {
            Addpoint(val);
        }
        else
        {
            // Recomputes posV2 from the player's own coordinates (stored as strings, so parsed
            // here), the map scale and the reference screen width, since any of these may have
            // changed since the marker was placed.
            val.posV2 = val.jwToxs(float.Parse(UiFrmNewLBS.MyPosx), float.Parse(UiFrmNewLBS.MyPosy), UiFrmNewLBS.lbsMapBeishu(), UIFrmBase.normalScreenWidth);
            val.showpoint();
        }
    }
    void Addpoint(MyLBSFrind val)
    {
        // An entry whose Type is not 1, 2 or 3 gets no marker at all.
        if (val.Type == 1)
        {
            if (mapitems1 != null && mapitems1.Count > 0)
            {
                // Takes the oldest pooled marker. posV2 is not recomputed on this path, unlike the
                // other branch of ShowPoint and addpoint.
                val.MapPoint = mapitems1[0];
                mapitems1.RemoveAt(0);
                val.showpoint();
            }
            else
            {
                addpoint(val);
            }
        }
        else if (val.Type == 2)
        {
            if (mapitems2 != null && mapitems2.Count > 0)
            {
                val.MapPoint = mapitems2[0];
                mapitems2.RemoveAt(0);
                val.showpoint();
            }
            else
            {
                addpoint(val);
            }
        }
        else if (val.Type == 3)
        {
            if (mapitems3 != null && mapitems3.Count > 0)
            {
                val.MapPoint = mapitems3[0];
                mapitems3.RemoveAt(0);
                val.showpoint();
            }
            else
            {
                addpoint(val);
            }
        }
    }
    void addpoint(MyLBSFrind val)
    {
        // Loads the prefab from Resources, parents it under PointsTran and then resets its scale
        // to 1 after the reparenting.
        GameObject temp = (GameObject)GameObject.Instantiate(Resources.Load("UIPrefabs/LbsPlayerItem")) as GameObject;
        temp.transform.parent = PointsTran.transform;
        temp.transform.localScale = new Vector3(1, 1, 1);
        val.posV2 = val.jwToxs(float.Parse(UiFrmNewLBS.MyPosx), float.Parse(UiFrmNewLBS.MyPosy), UiFrmNewLBS.lbsMapBeishu(), UIFrmBase.normalScreenWidth);
        LbsPlayerItem mapitem = temp.GetComponent<LbsPlayerItem>();
        mapitem.InitItem(val.Type, null);
        // Records the new marker in points so HidePoint can reset it later.
        MapItemsAdd(val.Type, mapitem);
        val.MapPoint = mapitem;
        val.showpoint();
    }
    /// <summary>
    /// Passes type 0 to every marker that addpoint has created.
    /// </summary>
    public void HidePoint()
    {
        for (int i = 0; i < points.Count; i++)
        {
            points[i].InitItem(0, null);
        }
    }
    public void MapItemsAdd(int type)
    {
        if (type == 1)
        {
            for (int i = 0; i < MyLBSFrind.MyLBSFrindlist.Count; i++)
            {
                if (MyLBSFrind.MyLBSFrindlist[i].MapPoint != null)
                {
                    mapitems1.Add(MyLBSFrind.MyLBSFrindlist[i].MapPoint);
                }
            }
            // Markers are harvested before the list is cleared, so afterwards they are reachable
            // only through the pool; entries without a marker are simply dropped.
            MyLBSFrind.MyLBSFrindlist.Clear();
        }
        else if (type == 2)
        {
            for (int i = 0; i < MyLBSFrind.MyQPSlist.Count; i++)
            {
                if (MyLBSFrind.MyQPSlist[i].MapPoint != null)
                {
                    mapitems2.Add(MyLBSFrind.MyQPSlist[i].MapPoint);
                }
            }
            MyLBSFrind.MyQPSlist.Clear();
        }
        else if (type == 3)
        {
            for (int i = 0; i < MyLBSFrind.MyHDlist.Count; i++)
            {
                if (MyLBSFrind.MyHDlist[i].MapPoint != null)
                {
                    mapitems3.Add(MyLBSFrind.MyHDlist[i].MapPoint);
                }
            }
            MyLBSFrind.MyHDlist.Clear();
        }
    }
    void MapItemsAdd(int type, LbsPlayerItem val)
    {
        points.Add(val);
    }

}
