/*
 * Keeps the nearby-player entry last passed to Show and shows this object only while that entry is
 * non-null.
 */
using UnityEngine;
/// <summary>
/// 附近玩家的操作按钮，Show(null) 隐藏
/// </summary>
public class NearBtns : MonoBehaviour
{
    MyLBSFrind tempval;

    public void Show(MyLBSFrind val)
    {
        tempval = val;
        this.gameObject.SetActive(val != null);
    }
}
