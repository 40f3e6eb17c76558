/*
 * Base for tile rows with per-seat anchor points and layout offsets. It also holds static
 * table-wide state shared by every row: the current discard, the wildcard lists and two colour
 * lists. ChangeColor records each recoloured tile. ReColor restores temporary colours but leaves
 * locked tiles grey, and UnLockColor returns locked tiles to normal and re-enables their events.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 一排排麻将的基类(HandsPai/DeskPai/DachuPai/CpgPai/BuhuaPai)：每个座位一个挂点 keyPoint，牌按 x/y/z 偏移摆放。
/// 静态部分是全桌共用的：当前打出的牌、癞子/痞子，以及临时变色(ChangeColor → ReColor)和锁定变灰的牌(→ UnLockColor)。
/// </summary>
public class PaiArr : MonoBehaviour
{
    public GameObject prefPai;          //麻将预设
    public Transform[] keyPoint;        //四个座位的挂点
    public Vector3 xoffset;
    public Vector3 yoffset;
    public Vector3 zoffset;

    public static Majiang CurrDachuPai = null;                      //当前打出的牌
    public static List<byte> LaiziArr = new List<byte>();           //癞子
    public static List<byte> GangArr = new List<byte>();            //痞子(打出即杠)

    static List<Majiang> colorPai = new List<Majiang>();            //临时变色的牌
    static List<Majiang> lockPai = new List<Majiang>();             //锁定的牌(变灰，不能点)

    public static void SetLaizi(List<byte> laizi, List<byte> gang)
    {
        // Copies the lists, so later changes to the caller's lists do not reach these.
        LaiziArr = new List<byte>(laizi);
        GangArr = new List<byte>(gang);
    }

    /// <summary>
    /// unclick 是锁定：变灰并且不能点，ReColor 不恢复，UnLockColor 才恢复；其他颜色 ReColor 时恢复
    /// </summary>
    public static void ChangeColor(Majiang pai, MjColor col)
    {
        pai.SetColor(col);
        if (col == MjColor.unclick)
        {
            pai.EventsEnable = false;
            if (!lockPai.Contains(pai))
            {
                lockPai.Add(pai);
            }
        }
        else if (!colorPai.Contains(pai))
        {
            colorPai.Add(pai);
        }
    }

    public static void ReColor()
    {
        foreach (Majiang pai in colorPai)
        {
            pai.SetColor(lockPai.Contains(pai) ? MjColor.unclick : MjColor.normal);
        }
        colorPai.Clear();
    }

    public static void UnLockColor()
    {
        foreach (Majiang pai in lockPai)
        {
            pai.SetColor(MjColor.normal);
            pai.EventsEnable = true;
        }
        lockPai.Clear();
    }
}
