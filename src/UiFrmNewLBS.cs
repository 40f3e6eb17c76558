/*
 * Holds the shared state of the nearby-players map screen. That state is a static instance set by
 * the first Awake, a lock flag, the player's coordinates and a zoom multiplier that scales the
 * map's base distance.
 */
using UnityEngine;

/// <summary>
/// 附近的人(LBS地图)界面
/// </summary>
public class UiFrmNewLBS : UIFrmBase
{
    private static UiFrmNewLBS self = null;
    public static UiFrmNewLBS Self { get { return self; } }

    //有请求未返回时锁住界面操作
    public static bool isLock = false;

    //自己的经度、纬度，"0"为未定位
    public static string MyPosx = "0";
    public static string MyPosy = "0";

    //地图缩放倍数，1为最近
    private static float mapBeishu = 1f;

    void Awake()
    {
        if (self == null)
        {
            self = this;
        }
    }

    public static float lbsMapBeishu()
    {
        return mapBeishu;
    }

    //当前缩放下地图能显示的距离
    public static float GetDistanceByzoom()
    {
        // The range grows linearly with the multiplier: at 2 the map covers twice
        // LbsStore.Map_Distance.
        return LbsStore.Map_Distance * mapBeishu;
    }

    //没有定位信息
    public void NoPosInfo()
    {
        UIManage.Self.ShowAllSuccesTips(ConstString.Constring.strLbsGpsTip, 3);
    }

    //关闭地图，回到大厅
    public void Sm_click_Close()
    {
        // Cleared before leaving so the static flag doesn't carry over to the next time the map
        // opens.
        isLock = false;
        UIManage.Self.ShowRoom();
    }
}
