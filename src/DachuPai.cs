/*
 * Keeps the discard piles of four seats: Start builds 24 hidden tiles per seat on a 4-row by
 * 6-column grid, and DachuIndex[seat] counts how many of that seat's slots are filled. Chupai
 * fills the next slot, makes it the shared static PaiArr.CurrDachuPai and shows it at the seat's
 * DachuPoint. ClearDachu later sends that tile back to its grid slot, while the Hide overloads
 * take it back off the pile by hiding it and stepping the counter back. ReConncet rebuilds the
 * piles from per-seat value lists, and GetPlayerPai and FindPaiChangecol read them back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DachuPai : PaiArr
{
    /// <summary>
    /// One list per seat, filled in Start with 24 tiles in slot order, so AllPai[seat][n] is the
    /// n-th discard position of that seat.
    /// </summary>
    private List<Majiang>[] AllPai = new List<Majiang>[4];

    private Vector3[] allPaiPos = new Vector3[24];

    private const int cnRowNum = 6;
    private const int cnLineNum = 4;

    /// <summary>
    /// Next free slot per seat. Chupai writes at this index and then increments it, so a seat can
    /// show at most 24 discards before indexing past its list.
    /// </summary>
    private byte[] DachuIndex = new byte[4];
    /// <summary>
    /// Indexed by seat in Chupai. The newly discarded tile is moved to this point before ClearDachu
    /// returns it to its grid slot.
    /// </summary>
    [SerializeField]
    private Transform[] DachuPoint;

    void Start()
    {
        for (int i = 0; i < 4; ++i)
        {
            AllPai[i] = new List<Majiang>();
            DachuIndex[i] = 0;
        }

        // Positions must exist before the loop below copies allPaiPos into each tile's LocalPos.
        InitAllPos();
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                for (int k = 0; k < 6; ++k)
                {
                    // Same row*6+column layout as InitAllPos; for example, row 2, column 3 gives
                    // slot 15.
                    int idx = (int)j * cnRowNum + k;
                    GameObject go = Instantiate(prefPai) as GameObject;
                    Majiang mjPai = go.GetComponent<Majiang>();
                    mjPai.SetParent(keyPoint[i]);
                    mjPai.LocalPos = allPaiPos[idx];
                    mjPai.Visible = false;
                    AllPai[i].Add(mjPai);
                }
            }
        }
    }

    /// <summary>
    /// Slot i*6+j lies j xoffset steps along the row and i zoffset steps across, plus a random
    /// jitter of at most 1% of zoffset. For example, slot 15 is 3*xoffset + 2*zoffset before
    /// jitter.
    /// </summary>
    void InitAllPos()
    {
        int cnt = 0;
        for (int i = 0; i < 4; ++i)
        {
            for (int j = 0; j < 6; ++j)
            {
                cnt = i * 6 + j;
                allPaiPos[cnt] = xoffset * j + zoffset * i;
                allPaiPos[cnt] += zoffset * UnityEngine.Random.Range(-1.0f, 1.0f) * 0.01f;
            }
        }
    }

    public void Init()
    {
        for (int i = 0; i < 4; ++i)
        {
            DachuIndex[i] = 0;
        }
        // Clearing the shared current discard means a following ClearDachu or Hide does nothing to
        // a tile from the previous hand.
        PaiArr.CurrDachuPai = null;
        for (int i = 0; i < 4; i++)
        {
            foreach (Majiang pai in AllPai[i])
            {
                pai.Visible = false;
            }
        }
    }
    /// <summary>
    /// For the seat passed as player, the last value in its list is not shown and its counter
    /// becomes Count-1, so that seat's next Chupai reuses the slot of that last value. Every other
    /// seat shows its whole list. Each list must hold at most 24 values.
    /// </summary>
    public void ReConncet(List<byte>[] DacPai, byte player)
    {
        for (int i = 0; i < 4; i++)
        {
            if (player == i)
            {
                DachuIndex[i] = (byte)(DacPai[i].Count - 1);
                for (int j = 0; j < DacPai[i].Count - 1; j++)
                {
                    AllPai[i][j].Visible = true;
                    AllPai[i][j].PaiVal = DacPai[i][j];
                    AllPai[i][j].SetLaizi(LaiziArr, GangArr);

                }
            }
            else
            {
                DachuIndex[i] = (byte)(DacPai[i].Count);
                for (int j = 0; j < DacPai[i].Count; j++)
                {
                    AllPai[i][j].Visible = true;
                    AllPai[i][j].PaiVal = DacPai[i][j];
                    AllPai[i][j].SetLaizi(LaiziArr, GangArr);
                }
            }

        }
    }

    /// <summary>
    /// Precondition: playerIndex has fewer than 24 discards shown. Owner is recorded so Hide can
    /// find which seat's counter to step back.
    /// </summary>
    public void Chupai(byte playerIndex, byte val)
    {
        AllPai[playerIndex][DachuIndex[playerIndex]].Visible = true;
        AllPai[playerIndex][DachuIndex[playerIndex]].PaiVal = val;
        PaiArr.CurrDachuPai = AllPai[playerIndex][DachuIndex[playerIndex]];
        PaiArr.CurrDachuPai.Owner = playerIndex;
        PaiArr.CurrDachuPai.MoveTo(null, DachuPoint[playerIndex], -1);
        EffectHelper.Self.ShowCurrDachu(PaiArr.CurrDachuPai.transform);
        PaiArr.CurrDachuPai.SetLaizi(LaiziArr, GangArr);
        // Incremented last because every step above addresses the slot the counter pointed to on
        // entry.
        DachuIndex[playerIndex]++;
    }

    /// <summary>
    /// Only a visible current tile is sent back. The sound waits 0.2 seconds, the same 0.2 passed
    /// to MoveTo. The effect is hidden and the shared reference cleared either way, so a second
    /// call only hides the effect again.
    /// </summary>
    public void ClearDachu()
    {
        if (PaiArr.CurrDachuPai != null)
        {
            if (PaiArr.CurrDachuPai.Visible)
            {
                PaiArr.CurrDachuPai.MoveTo(PaiArr.CurrDachuPai.LocalPos, new Vector3(1f, 1f, 1f), 0.2f);
                StartCoroutine(PlaySound());
            }
        }
        PaiArr.CurrDachuPai = null;
        EffectHelper.Self.HideCurrDachu();
    }
    private IEnumerator PlaySound()
    {
        yield return new WaitForSeconds(0.2f);
        SoundHelper.Self.PlaySound("dapai");
    }

    /// <summary>
    /// The counter steps back so the seat's next Chupai rewrites the same slot, and the shared
    /// reference is cleared.
    /// </summary>
    public void Hide()
    {
        if (CurrDachuPai != null)
        {
            byte playerindex = CurrDachuPai.Owner;
            DachuIndex[playerindex]--;
            if (DachuIndex[playerindex] < 0)
            {
                DachuIndex[playerindex] = 0;
            }
            CurrDachuPai.Visible = false;
            CurrDachuPai = null;
        }
    }

    /// <summary>
    /// Acts only when isHu is true. Unlike Hide(), it checks that Owner is below 4 and leaves
    /// PaiArr.CurrDachuPai set, so the tile stays referenced though hidden.
    /// </summary>
    public void Hide(bool isHu)
    {
        if (isHu)
        {
            if (CurrDachuPai != null)
            {
                byte playerindex = CurrDachuPai.Owner;
                if (playerindex < 4)
                {
                    DachuIndex[playerindex]--;
                    if (DachuIndex[playerindex] < 0)
                    {
                        DachuIndex[playerindex] = 0;
                    }
                }
                CurrDachuPai.Visible = false;
            }
        }
    }
    /// <summary>
    /// Highlights every visible discard of any seat whose value equals val.
    /// </summary>
    public void FindPaiChangecol(byte val)
    {
        for (int i = 0; i < 4; i++)
        {
            foreach (Majiang pai in AllPai[i])
            {
                if (pai.Visible && pai.PaiVal == val)
                {
                    PaiArr.ChangeColor(pai, MjColor.select);
                }
            }
        }
    }

    /// <summary>
    /// Returns one entry per slot, 24 in all, with 0 for slots not shown, so positions in the
    /// result match AllPai indices.
    /// </summary>
    public List<byte> GetPlayerPai(byte playerindex)
    {
        List<byte> val = new List<byte>();
        foreach (Majiang pai in AllPai[playerindex])
        {
            if (pai.Visible)
            {
                val.Add(pai.PaiVal);
            }
            else { val.Add(0); }
        }
        return val;
    }
}
