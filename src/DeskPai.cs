/*
 * Draws the tile wall: Start creates 136 hidden tiles, 34 per side in 17 columns of two layers,
 * plus one separate Laizipi tile. SetSaiziArr fills PaiIndex with every AllPai index in draw
 * order, starting from a break point chosen by the dice. The Fapai overloads, jjianpai and
 * jianpai2 hide tiles and remove their indices from the front, the back or a given position. Tail,
 * UpdateLaiziPos and GetLaiziPos find tiles from the current ends of PaiIndex. While visible is
 * false (set by Hide, reset by Init), the methods that check it return at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class DeskPai : PaiArr
{
    private const int cnRowNum = 17;
    private const int cnLayerNum = 2;

    private Majiang Laizipi;
    /// <summary>
    /// Flat list of all wall tiles, where index = side*34 + column*2 + layer; for example, side 2,
    /// column 4, layer 1 is 77.
    /// </summary>
    private List<Majiang> AllPai = new List<Majiang>();

    private Vector3[] allPaiPos = new Vector3[34];
    /// <summary>
    /// Remaining wall positions as AllPai indices in draw order. The head (entry 0) is drawn from
    /// the front, and the tail from the other end.
    /// </summary>
    private List<int> PaiIndex = new List<int>();
    private List<int> Painum = new List<int>();
    bool visible = true;

    public Majiang LaiziPi
    {
        get
        {
            return Laizipi;
        }
    }
    /// <summary>
    /// Null when no wall positions remain.
    /// </summary>
    public Majiang Head
    {
        get
        {
            if (PaiIndex.Count > 0)
                return AllPai[PaiIndex[0]];
            else
                return null;
        }
    }

    /// <summary>
    /// When the last two entries differ by one (both layers of the tail column remain), the result
    /// is three below the second-last entry; otherwise it is two below the last. A negative result
    /// wraps by adding 136. For example, tail 41,40 or a lone 40 both give AllPai[38], and tail 1,0
    /// gives AllPai[134].
    /// </summary>
    public Majiang Tail
    {
        get
        {
            int count = PaiIndex.Count;
            if (count > 0)
            {
                if ((count - 2) > -1)
                {
                    if ((PaiIndex[count - 2] - PaiIndex[count - 1]) == 1)
                    {
                        if (PaiIndex[count - 2] - 3 >= 0)
                            return AllPai[PaiIndex[count - 2] - 3];
                        else
                            return AllPai[AllPai.Count + (PaiIndex[count - 2] - 3)];
                    }
                    else
                    {
                        if (PaiIndex[count - 1] - 2 >= 0)
                            return AllPai[PaiIndex[count - 1] - 2];
                        else
                            return AllPai[AllPai.Count + (PaiIndex[count - 1] - 2)];
                    }
                }
                else
                {
                    if (PaiIndex[count - 1] - 2 >= 0)
                        return AllPai[PaiIndex[count - 1] - 2];
                    else
                        return AllPai[AllPai.Count + (PaiIndex[count - 1] - 2)];
                }
            }
            else
                return null;
        }
    }
    void Start()
    {
        InitAllPos();
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < cnRowNum; ++j)
            {
                for (int k = 0; k < cnLayerNum; ++k)
                {
                    // Column j, layer k maps to slot j*2+k of allPaiPos, matching InitAllPos.
                    int idx = j * cnLayerNum + k;
                    GameObject go = Instantiate(prefPai) as GameObject;
                    Majiang mjPai = go.GetComponent<Majiang>();
                    mjPai.SetParent(keyPoint[i]);
                    mjPai.LocalPos = allPaiPos[idx];
                    mjPai.Visible = false;
                    AllPai.Add(mjPai);
                }
            }
        }
        // Parented to this object rather than to a side, and placed later by UpdateLaiziPos.
        GameObject child = Instantiate(prefPai) as GameObject;
        Laizipi = child.GetComponent<Majiang>();
        Laizipi.SetParent(this.transform);
        Laizipi.Visible = false;
    }

    /// <summary>
    /// Slot i*2+j lies i xoffset steps along the side and j yoffset steps off it, jittered by at
    /// most 3% of zoffset. For example, slot 11 is column 5, layer 1.
    /// </summary>
    void InitAllPos()
    {
        int cnt = 0;
        for (int i = 0; i < cnRowNum; ++i)
        {
            for (int j = 0; j < cnLayerNum; ++j)
            {
                cnt = i * cnLayerNum + j;
                allPaiPos[cnt] = xoffset * i + yoffset * j;
                allPaiPos[cnt] += zoffset * UnityEngine.Random.Range(-1.0f, 1.0f) * 0.03f;
            }
        }
    }

    public void Init()
    {
        visible = true;
        Laizipi.Visible = false;
        foreach (Majiang pai in AllPai)
        {
            pai.Visible = false;
        }
    }

    /// <summary>
    /// Also clears visible, which blocks Fapai, SetSaiziArr, UpdateLaiziPos, SetLeftPai and
    /// FindPaiChangecol until Init.
    /// </summary>
    public void Hide()
    {
        visible = false;
        Laizipi.Visible = false;
        foreach (Majiang pai in AllPai)
        {
            pai.Visible = false;
        }
    }

    /// <summary>
    /// Shows every wall tile without touching visible or Laizipi.
    /// </summary>
    public void Show()
    {
        foreach (Majiang pai in AllPai)
        {
            pai.Visible = true;
        }
    }
    /// <summary>
    /// Ignores its arguments and only hides the wall, so after this call the wall stays hidden
    /// until Init.
    /// </summary>
    public void ReConncet(byte zhuangIdx, byte[] saizi, int leftpai, int ganpai, byte pizi)
    {
        Hide();
    }

    /// <summary>
    /// Removes num tiles, or none at all if fewer than num remain.
    /// </summary>
    public void Fapai(int num, bool ishead)
    {
        if (!visible) return;
        if (ishead)
        {
            if (PaiIndex.Count >= num)
            {
                for (int i = 0; i < num; i++)
                {
                    AllPai[PaiIndex[0]].Visible = false;
                    PaiIndex.RemoveAt(0);
                }
            }
        }
        else
        {
            if (PaiIndex.Count >= num)
            {
                for (int i = 0; i < num; i++)
                {
                    int nn = PaiIndex.Count;
                    // If the last two entries form a column pair, the higher, odd (layer 1) index
                    // is taken before the layer 0 one. For example, tail 41,40 removes 41 and then
                    // 40.
                    if (nn - 2 > -1 && PaiIndex[nn - 2] - PaiIndex[nn - 1] == 1)
                    {
                        AllPai[PaiIndex[nn - 2]].Visible = false;
                        PaiIndex.RemoveAt(nn - 2);
                    }
                    else
                    {
                        AllPai[PaiIndex[nn - 1]].Visible = false;
                        PaiIndex.RemoveAt(nn - 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Drops leading entries whose tiles are already hidden and stops at the first visible one. It
    /// reads PaiIndex[0] without a count check, so a visible tile must remain.
    /// </summary>
    public void jjianpai()
    {
        if (!AllPai[PaiIndex[0]].Visible)
        {
            PaiIndex.RemoveAt(0);
            jjianpai();
        }
    }
    /// <summary>
    /// Callers pass PaiIndex.Count. Hidden tiles among the last two entries are removed,
    /// second-last checked first, and the check repeats with the new count until both are visible.
    /// </summary>
    public void jianpai2(int count)
    {
        if (!AllPai[PaiIndex[count - 2]].Visible)
        {
            PaiIndex.RemoveAt(count - 2);
            jianpai2(PaiIndex.Count);
        }
        else if (!AllPai[PaiIndex[count - 1]].Visible)
        {
            PaiIndex.RemoveAt(count - 1);
            jianpai2(PaiIndex.Count);
        }
    }
    /// <summary>
    /// An indx at or beyond the remaining count is ignored.
    /// </summary>
    public void Fapai(int indx)
    {
        if (!visible) return;
        if (PaiIndex.Count > indx)
        {
            AllPai[PaiIndex[indx]].Visible = false;
            PaiIndex.RemoveAt(indx);
        }
    }

    /// <summary>
    /// The dice sum picks side (zhuangIdx + sum - 1) mod 4, and the smaller die, capped at 7, picks
    /// column 16 - start. samepai is that column's layer 1 index. The list runs down from samepai
    /// to 0, then wraps from 135 to samepai+1, so all 136 indices appear once. For example,
    /// zhuangIdx 0 with dice 3 and 5 gives sum 8, side 3, column 13 and samepai 129, so the list is
    /// 129..0 and then 135..130.
    /// </summary>
    public void SetSaiziArr(byte zhuangIdx, byte[] saizi)
    {
        if (!visible) return;
        PaiIndex.Clear();

        byte block = 0;
        byte start = 7;

        block = (byte)(saizi[0] + saizi[1]);
        if (start > saizi[0])
            start = saizi[0];
        if (start > saizi[1])
            start = saizi[1];
        int zuojiao = (zhuangIdx + block - 1) % 4;
        int shangjiao = cnRowNum - 1 - start;
        int samepai = zuojiao * cnRowNum * 2 + shangjiao * 2 + 1;
        for (int i = samepai; i > -1; i--)
        {
            PaiIndex.Add(i);
        }
        for (int i = 135; i > samepai; i--)
        {
            PaiIndex.Add(i);
        }
    }

    /// <summary>
    /// Needs at least two entries. With a column pair at the tail, the laizi copies Tail's pose and
    /// Tail plays mjNextAni. Otherwise it copies the tile one index above the last entry, which
    /// must not exceed 135.
    /// </summary>
    public void UpdateLaiziPos(bool playanim)
    {
        if (!visible) return;
        if (PaiIndex.Count > 0)
        {
            int count = PaiIndex.Count;
            if ((count - 2) > -1)
            {
                if ((PaiIndex[count - 2] - PaiIndex[count - 1]) == 1)
                {
                    Transform pT = Tail.transform;
                    Laizipi.transform.position = pT.position;
                    Laizipi.transform.rotation = pT.rotation;
                    if (playanim)
                        Tail.PlayAni(MjAni.mjNextAni, true);
                    else
                        Tail.PlayAni(MjAni.mjNextAni, true);
                }
                else
                {
                    Transform pT = AllPai[PaiIndex[count - 1] + 1].transform;
                    Laizipi.transform.position = pT.position;
                    Laizipi.transform.rotation = pT.rotation;

                }
            }
        }
    }

    public void SetLeftPai(List<byte> DeskPai)
    {
        if (!visible) return;

        StartCoroutine(FenLeftPai(DeskPai));
    }

    /// <summary>
    /// Assigns values in PaiIndex order, one tile per frame. DeskPai must hold at least as many
    /// values as PaiIndex had when the coroutine started.
    /// </summary>
    IEnumerator FenLeftPai(List<byte> DeskPai)
    {
        int leng = PaiIndex.Count;
        for (int m = 0; m < leng; m++)
        {
            AllPai[PaiIndex[m]].PaiVal = DeskPai[m];
            yield return 1;
        }
    }

    public void FindPaiChangecol(byte val)
    {
        if (!visible) return;

        // Only the laizi tile is checked, not the wall tiles.
        if (Laizipi.PaiVal == val)
        {
            PaiArr.ChangeColor(Laizipi, MjColor.select);
        }
    }
    /// <summary>
    /// Counts back two entries per pip of the third and fourth dice from the end of PaiIndex. For
    /// example, 100 entries with dice 2 and 4 gives PaiIndex[88]. saizi must hold at least four
    /// values.
    /// </summary>
    public Majiang GetLaiziPos(byte[] saizi)
    {
        int index = PaiIndex.Count;
        int jianlaizi = saizi[2] + saizi[3];
        return AllPai[PaiIndex[(index - jianlaizi * 2)]];
    }

}
