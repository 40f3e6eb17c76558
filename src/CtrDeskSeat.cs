/*
 * Drives the compass in the middle of the desk. Init clears the tile count and hides every turn
 * and dealer marker, then each Show method updates one part. Turn and dealer markers each light at
 * most one of their four slots.
 */
using UnityEngine;

/// <summary>
/// 桌子中间的方位盘：剩余牌数、当前操作的玩家、庄家
/// </summary>
public class CtrDeskSeat : MonoBehaviour
{
    [SerializeField]
    UILabel txtLeft;                    //剩余牌数
    [SerializeField]
    GameObject[] operArr = new GameObject[4];   //轮到的玩家(按玩家索引)
    [SerializeField]
    GameObject[] zhuangArr = new GameObject[4]; //庄家标记

    public void Init()
    {
        txtLeft.text = string.Empty;
        for (int i = 0; i < 4; i++)
        {
            operArr[i].SetActive(false);
            zhuangArr[i].SetActive(false);
        }
    }

    public void ShowLeft(int num)
    {
        txtLeft.text = num.ToString();
    }

    public void ShowOper(byte playerIndex)
    {
        for (int i = 0; i < 4; i++)
        {
            // An index of 4 or more, such as 255, matches no slot, so all four turn markers are
            // hidden.
            operArr[i].SetActive(i == playerIndex);
        }
    }

    public void ShowZhuang(byte zhuangIdx)
    {
        for (int i = 0; i < 4; i++)
        {
            zhuangArr[i].SetActive(i == zhuangIdx);
        }
    }
}
