/*
 * Keeps fourteen tile objects for each of four seats' hands. It shows or hides them as tiles are
 * dealt, drawn, discarded, melded and revealed, and lays them out by slot. Start builds every tile
 * from a prefab and must run before any other method, because all of them index the per-seat
 * lists. Slot 0 of each seat holds a drawn tile at a separate position, and a hand's contents are
 * its visible slots, so hiding a tile takes it out of the hand. Seat 0 is the only seat whose
 * tiles forward clicks and are removed by value; other seats lose randomly chosen tiles. winIndex,
 * huPai and isZimo carry a self-drawn win from Qipai or PlayerHuAni to the reveal in SetLeftPai.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class HandsPai : PaiArr
{
    #region 暂定
    /// <summary>
    /// One list per seat, indexed 0 to 3, each always holding cnPaiNum tiles; sorting reorders a
    /// list, and a tile's layout position is the allPaiPos entry for its current index.
    /// </summary>
    List<Majiang>[] AllPai = new List<Majiang>[4];
    /// <summary>
    /// Local position for each slot index; InitAllPos fills it, and sorting sends each tile to the
    /// entry for its new index.
    /// </summary>
    private Vector3[] allPaiPos = new Vector3[cnPaiNum];
    const int cnPaiNum = 14;
    /// <summary>
    /// Seat recorded as winning by self-draw when it draws with no wall tiles left; -1 means none,
    /// and SetLeftPai resets it after use.
    /// </summary>
    public int winIndex = -1;
    /// <summary>
    /// Winning tile value on a self-drawn win; SetLeftPai removes one copy from that seat's
    /// revealed tiles, then clears it to 0.
    /// </summary>
    public byte huPai;
    /// <summary>
    /// True for a self-drawn win, set false when PlayerHuAni runs while a discarded tile is
    /// current.
    /// </summary>
    public bool isZimo;
    /// <summary>
    /// Raised for each click forwarded from a seat-0 tile; tiles of other seats are not wired to
    /// it.
    /// </summary>
    public event MjClick eventsHandsPai;
    #endregion

    #region 静态方法
    public bool CanChupai
    {
        get
        {
            // Visible tiles count as the hand; a count of 2 mod 3 means a drawn tile is held, e.g.
            // 14 or 11 give true and 13 gives false.
            return GetHandsPaiIndex(0).Count % 3 == 2;
        }
    }
    public void OpenEvents(bool val)
    {
        // Only visible seat-0 tiles are switched; hidden slots keep whatever setting they had.
        foreach (Majiang mj in AllPai[0])
        {
            if (mj.Visible)
            {
                mj.EventsEnable = val;
            }
        }
    }

    public void Operevt(bool val)
    {
        // Affects only slot 0, the drawn-tile slot of seat 0.
        AllPai[0][0].EventsEnable = val;
    }

    public Majiang GetHupaiLookAt(byte playerindex)
    {

        // A fixed slot per seat: seats 0, 1, 2 and 3 map to slots 3, 5, 4 and 7, whether or not
        // that slot is visible.
        if (playerindex == 0)
        {
            return AllPai[playerindex][3];
        }
        else if (playerindex == 1)
        {
            return AllPai[playerindex][5];
        }
        else if (playerindex == 2)
        {
            return AllPai[playerindex][4];
        }
        else
        {
            return AllPai[playerindex][7];
        }
    }
    #endregion
    void Start()
    {
        // The lists must exist before tiles are added, and InitAllPos must run before positions
        // are assigned below.
        for (int i = 0; i < 4; i++)
        {
            AllPai[i] = new List<Majiang>();
        }
        InitAllPos();
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < cnPaiNum; j++)
            {
                // Each tile starts hidden at its slot position under the seat's key point, and
                // only seat-0 tiles are hooked to myPaiEvents.
                GameObject go_tmp = GameObject.Instantiate(prefPai) as GameObject;
                Majiang pai = go_tmp.GetComponent<Majiang>();

                pai.SetParent(keyPoint[i]);
                pai.LocalPos = allPaiPos[j];
                pai.Visible = false;
                if (i == 0)
                {
                    pai.eventPai += myPaiEvents;
                }
                AllPai[i].Add(pai);
            }
        }

    }
    /// <summary>
    /// Passes a seat-0 tile event on only when something subscribes; with no subscriber the click
    /// is dropped.
    /// </summary>
    void myPaiEvents(Majiang val, int way)
    {
        if (eventsHandsPai != null)
        {
            eventsHandsPai(val, way);
        }
    }

    void InitAllPos()
    {
        for (int i = 0; i < cnPaiNum; i++)
        {
            // Slots 1 to 13 sit at (i - 14) offsets, from -13 to -1 times xoffset; slot 0 is then
            // moved to +0.5, leaving a 1.5-offset gap that sets the drawn tile apart.
            allPaiPos[i] = (i - cnPaiNum) * xoffset;
            if (i == 0)
            {
                allPaiPos[i] = 0.5f * xoffset;
            }
        }
    }
    /// <summary>
    /// Returns every tile of all seats to its slot position and hides it; the lists must already be
    /// filled by Start.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < cnPaiNum; j++)
            {
                AllPai[i][j].SetLocalPos(allPaiPos[j]);
                AllPai[i][j].Visible = false;
            }
        }
    }
    public void Chupai(byte playerIndex, byte val)
    {

        // While this seat's Tingpaizhuangtai flag is set, the played tile is taken from slot 0
        // without a value lookup.
        if (GameRun.self.currDeskData.Tingpaizhuangtai[playerIndex])
        {
            AllPai[playerIndex][0].Visible = false;
        }
        else
        {
            if (playerIndex == 0)
            {

                // Seat 0 hides the first visible tile with the played value; if none matches,
                // nothing changes and ReColor is skipped.
                for (int i = 0; i < AllPai[playerIndex].Count; i++)
                {

                    if (AllPai[playerIndex][i].PaiVal == val && AllPai[playerIndex][i].Visible)
                    {
                        AllPai[playerIndex][i].Visible = false;
                        ReColor();
                        break;
                    }
                }
            }
            else
            {
                // Other seats hide one random visible tile; the value is not looked up.
                FindRndPaiHide(playerIndex, 1);
            }
        }
    }
    /// <summary>
    /// Not random: it prefers slot 0, then scans from slot 13 down, skipping hidden tiles and
    /// values in BugangPai; if none qualifies, slot 13 is returned whether visible or not.
    /// </summary>
    public Majiang GetMyHandRandomPai()
    {
        if (AllPai[0][0].Visible && !GameRun.self.currDeskData.BugangPai.Contains(AllPai[0][0].PaiVal))
            return AllPai[0][0];
        for (int i = AllPai[0].Count - 1; i >= 0; i--)
        {
            if (AllPai[0][i].Visible && !GameRun.self.currDeskData.BugangPai.Contains(AllPai[0][i].PaiVal))
                return AllPai[0][i];
        }
        return AllPai[0][13];
    }
    public void Qipai(byte playerIndex, PaiOper oper, byte val)
    {
        if (playerIndex == 0)
        {
            // Seat 0 overwrites slot 0 with the drawn value without checking whether slot 0 was
            // free.
            AllPai[playerIndex][0].PaiVal = val;
            AllPai[playerIndex][0].To2D = true;
            // Draws after MGANG, BGANG, AGANG, PIZI, LAIZIG or BUHUA play the larger standing
            // animation.
            if (oper == PaiOper.OPER_MGANG || oper == PaiOper.OPER_BGANG || oper == PaiOper.OPER_AGANG || oper == PaiOper.OPER_PIZI || oper == PaiOper.OPER_LAIZIG || oper == PaiOper.OPER_BUHUA)
            {
                AllPai[playerIndex][0].PlayAni(MjAni.mjStandBigAni, true);
            }
            AllPai[playerIndex][0].SetLaizi(LaiziArr, GangArr);
        }
        else
        {
            // With no wall tiles left, the draw is stored as a self-drawn win for SetLeftPai to
            // use at reveal.
            if (GameRun.self.currDeskData.DeskLeftPai==0)
            {
                AllPai[playerIndex][0].PaiVal = val;
                winIndex = playerIndex;
                isZimo = true;
                huPai = val;
            }
            // If slot 0 is still occupied, a non-animated sort moves a hidden slot to the front so
            // slot 0 can take the new tile; with all 14 visible, slot 0 stays occupied.
            if (AllPai[playerIndex][0].Visible)
            {
                SortHandsPai(playerIndex, false);
                AllPai[playerIndex][0].Visible = true;
            }
            else
            {
                AllPai[playerIndex][0].Visible = true;
            }
           
        }
    }


    public void SetPlayerHandsPai(byte playerIndex, List<byte> paiArr)
    {
        // Values fill from slot 1 so slot 0 stays for a draw; only a list of exactly 14 starts at
        // slot 0. E.g. 13 values land in slots 1 to 13. Visibility is not changed.
        int havingNum = paiArr.Count;
        int start = 1;
        if (havingNum == cnPaiNum)
        {
            start = 0;
        }
        foreach (byte tmp in paiArr)
        {
            AllPai[playerIndex][start++].PaiVal = tmp;

        }
    }
    /// <summary>
    /// Resets every seat-0 tile, hidden or visible, to the normal color.
    /// </summary>
    public void setHuColor()
    {
        foreach (Majiang ma in AllPai[0])
        {
            ma.SetColor(MjColor.normal);
        }
    }
    public void SetPlayerLeftPai(byte playerIndex, List<byte> pai, byte lastpai)
    {
        // Seat 0 is ignored. pai must hold one value per visible slot, plus one more when lastpai
        // is skipped.
        int index = 0;
        bool isTuiPai = false;
        if (playerIndex != 0)
        {
            // With slot 0 occupied, it receives lastpai, and the first copy of lastpai met in pai
            // is skipped once so it is not placed twice. E.g. pai 3,5,7 with lastpai 5 and slots 1
            // and 2 visible: slot 1 gets 3, 5 is skipped, and slot 2 gets 7.
            if (AllPai[playerIndex][0].Visible)
            {
                AllPai[playerIndex][0].PaiVal = lastpai;
                for (int i = 1; i < cnPaiNum; i++)
                {
                    if (AllPai[playerIndex][i].Visible)
                    {
                        if (isTuiPai == false && pai[index] == lastpai)
                        {
                            index++;
                            isTuiPai = true;
                        }
                        AllPai[playerIndex][i].PaiVal = pai[index++];
                    }
                }
            }
            else
            {
                // With slot 0 empty, values go to the visible slots in slot order.
                foreach (Majiang tmp in AllPai[playerIndex])
                {
                    if (tmp.Visible)
                    {
                        tmp.PaiVal = pai[index++];
                    }
                }
            }

        }
    }
    public void Fapai(byte playerIndex, int index, byte num)
    {
        // A batch that would run past slot 13 is ignored entirely, and no sound plays.
        if (index + num <= cnPaiNum)
        {
            for (int i = 0; i < num; i++)
            {
                // Seat-0 tiles switch to their 2D form; other seats' tiles are made visible, and
                // each side plays its own standing animation.
                if (playerIndex == 0)
                {
                    AllPai[playerIndex][index + i].To2D = true;
                    AllPai[playerIndex][index + i].PlayAni(MjAni.mjStandAni, true);
                }
                else
                {
                    AllPai[playerIndex][index + i].Visible = true;
                    AllPai[playerIndex][index + i].PlayAni(MjAni.mjStandAni1, true);

                }

            }
            // One sound per batch, not per tile.
            SoundHelper.Self.PlaySound("qipai");
        }

    }

    /// <summary>
    /// Indices of visible slots in order; its Count is the hand size used by CanChupai and the
    /// sorting code.
    /// </summary>
    List<byte> GetHandsPaiIndex(byte playerIndex)
    {
        List<byte> ret = new List<byte>();
        for (int i = 0; i < AllPai[playerIndex].Count; i++)
        {
            if (AllPai[playerIndex][i].Visible)
            {
                ret.Add((byte)i);
            }
        }
        return ret;
    }

    private void FindRndPaiHide(byte playerIndex, byte num)
    {
        List<byte> arr = GetHandsPaiIndex(playerIndex);
        if (arr.Count > num)
        {
            // Picks a start from 0 to count-num-1 and hides num consecutive visible slots from
            // there, so the run never reaches the last visible slot. E.g. 13 visible and num 2
            // give a start from 0 to 10; a count at or below num hides nothing.
            int tmp = Random.Range(0, 100) % (arr.Count - num);
            for (int i = 0; i < num; i++)
            {
                AllPai[playerIndex][(int)arr[tmp + i]].Visible = false;
            }
        }
        
    }


    public void SetLaiziFlg(byte playerindex)
    {
        // Hidden slots are skipped; only visible tiles get marked from LaiziArr and GangArr.
        foreach (Majiang tmp in AllPai[playerindex])
        {
            if (tmp.Visible)
            {
                tmp.SetLaizi(LaiziArr, GangArr);
            }
        }
    }

    public List<byte> GetPlayerPai(byte playerindex)
    {
        // Returns 14 entries by slot, with 0 for each hidden slot.
        List<byte> data = new List<byte>();
        foreach (Majiang ma in AllPai[playerindex])
        {
            if (ma.Visible)
            {
                data.Add(ma.PaiVal);
            }
            else
            {
                data.Add(0);
            }
        }
        // An empty slot 0 is filled with the value of PaiArr.CurrDachuPai, so the list includes
        // the current discard as if it were drawn.
        if (!AllPai[playerindex][0].Visible)
        {
            data[0] = PaiArr.CurrDachuPai.PaiVal;
        }
        return data;
    }


    public void tingpaidaopai(int playerIndex)
    {
        if (playerIndex != 0)
        {
            // Other seats: every visible tile plays mjPupai, and a sound follows after 0.1 s.
            for (byte j = 0; j < 4; j++)
            {
                for (int i = 0; i < cnPaiNum; i++)
                {
                    if (AllPai[playerIndex][i].Visible)
                    {
                        AllPai[playerIndex][i].PlayAni(MjAni.mjPupai, true);
                    }
                }
            }
            StartCoroutine(PlaydaopaiSound());
        }
        else
        {
            // Seat 0: all 14 slots, hidden ones included, are greyed, deselected and made
            // unclickable.
            foreach (Majiang ma in AllPai[playerIndex])
            {

                ma.SetColor(MjColor.unclick);
                ma.EventsEnable = false;
                ma.ISelected = false;
            }
        }
    }

    public void yinchangpai(byte playerIndex)
    {
        // Same lock as seat 0 gets in tingpaidaopai, but starting at slot 1, so the drawn tile in
        // slot 0 keeps its state.
        for (int i = 1; i < AllPai[playerIndex].Count; i++)
        {

            AllPai[playerIndex][i].SetColor(MjColor.unclick);
            AllPai[playerIndex][i].EventsEnable = false;
            AllPai[playerIndex][i].ISelected = false;
        }


    }


    public void HideOperPai(byte playerIndex, PaiOper oper, byte val)
    {

        // Seat 0 hides the exact tiles the operation uses, found by value; other seats hide that
        // many random visible tiles. The counts are 2 for chi and PENG, 3 for MGANG, 4 for AGANG
        // and 1 for the rest.
        switch (oper)
        {
            case PaiOper.OPER_CHI_L:
                {
                    if (playerIndex == 0)
                    {
                        // In all three chi cases val is the first of three consecutive values, and
                        // CHI_L hides the two after it. Below 5, values 1 to 4 wrap: val 3 hides 4
                        // and 1, and val 4 hides 1 and 2. From 5 up, val 6 hides 7 and 8.
                        if (val < 5)
                        {
                            FindAndHide((byte)((val % 4) + 1), playerIndex);
                            FindAndHide((byte)(((val + 1) % 4) + 1), playerIndex);
                        }
                        else
                        {
                            FindAndHide((byte)(val + 1), playerIndex);
                            FindAndHide((byte)(val + 2), playerIndex);
                        }
                    }
                    else
                    {
                        FindRndPaiHide(playerIndex, 2);
                    }
                    break;
                }
            case PaiOper.OPER_CHI_M:
                {
                    if (playerIndex == 0)
                    {
                        // Hides val and the value two after it, leaving the middle value in the
                        // hand. With wrap, val 3 hides 3 and 1; val 6 hides 6 and 8.
                        if (val < 5)
                        {
                            FindAndHide(val, playerIndex);
                            FindAndHide((byte)(((val + 1) % 4) + 1), playerIndex);
                        }
                        else
                        {
                            FindAndHide(val, playerIndex);
                            FindAndHide((byte)(val + 2), playerIndex);
                        }
                    }
                    else
                    {
                        FindRndPaiHide(playerIndex, 2);
                    }
                    break;
                }
            case PaiOper.OPER_CHI_R:
                {
                    if (playerIndex == 0)
                    {
                        // Hides val and the next value: val 4 hides 4 and 1, and val 6 hides 6 and
                        // 7.
                        if (val < 5)
                        {
                            FindAndHide(val, playerIndex);
                            FindAndHide((byte)((val % 4) + 1), playerIndex);
                        }
                        else
                        {
                            FindAndHide(val, playerIndex);
                            FindAndHide((byte)(val + 1), playerIndex);
                        }
                    }
                    else
                    {
                        FindRndPaiHide(playerIndex, 2);
                    }
                    break;
                }
            case PaiOper.OPER_PENG:
                {
                    if (playerIndex == 0)
                    {
                        // Two separate lookups each hide one tile, since FindPai returns only the
                        // first visible match.
                        FindAndHide(val, playerIndex);
                        FindAndHide(val, playerIndex);
                    }
                    else
                    {
                        FindRndPaiHide(playerIndex, 2);
                    }
                    break;
                }
            case PaiOper.OPER_MGANG:
                {
                    if (playerIndex == 0)
                    {
                        FindAndHide(val, playerIndex);
                        FindAndHide(val, playerIndex);
                        FindAndHide(val, playerIndex);
                    }
                    else
                    {
                        FindRndPaiHide(playerIndex, 3);
                    }
                    break;
                }
            case PaiOper.OPER_AGANG:
                {
                    if (playerIndex == 0)
                    {
                        FindAndHide(val, playerIndex);
                        FindAndHide(val, playerIndex);
                        FindAndHide(val, playerIndex);
                        FindAndHide(val, playerIndex);
                    }
                    else
                    {
                        FindRndPaiHide(playerIndex, 4);
                    }
                    break;
                }
            case PaiOper.OPER_BGANG:
                {
                    if (playerIndex == 0)
                    {
                        // A single tile leaves the hand; FindAndHide skips a value that is not
                        // found.
                        FindAndHide(val, playerIndex);
                    }
                    else
                    {
                        FindRndPaiHide(playerIndex, 1);
                    }
                    break;
                }
            case PaiOper.OPER_PIZI:
                {
                    if (playerIndex == 0)
                    {
                        FindAndHide(val, playerIndex);
                    }
                    else
                    {
                        FindRndPaiHide(playerIndex, 1);
                    }
                    break;
                }
            case PaiOper.OPER_LAIZIG:
                {
                    if (playerIndex == 0)
                    {
                        FindAndHide(val, playerIndex);
                    }
                    else
                    {
                        FindRndPaiHide(playerIndex, 1);
                    }
                    break;
                }
            case PaiOper.OPER_BUHUA:
                if (playerIndex == 0)
                {
                    FindAndHide(val, playerIndex);
                }
                else
                {
                    FindRndPaiHide(playerIndex, 1);
                }
                break;
            default:
                break;
        }
    }
    public Majiang FindPai(byte pai, byte playerIndex)
    {

        // Returns the first visible tile with this value in slot order, or null. Hidden slots
        // never match, so once a tile is hidden the next call finds another copy.
        foreach (Majiang tmp in AllPai[playerIndex])
        {
            if (tmp.PaiVal == pai && tmp.Visible)
            {
                return tmp;
            }
        }
        return null;
    }

    public void FindAndHide(byte pai, byte playerIndex)
    {
        Majiang tmp = FindPai(pai, playerIndex);
        if (tmp != null)
        {
            tmp.Visible = false;
        }
    }

    /// <summary>
    /// Highlights on seat 0 the tiles HideOperPai would hide for this operation, using the same
    /// value arithmetic; BUHUA is not handled here and leaves colors unchanged.
    /// </summary>
    public void ActiveOperPai(byte val, PaiOper oper)
    {
        switch (oper)
        {
            case PaiOper.OPER_CHI_L:
                {
                    if (val < 5)
                    {
                        FindpaiChangecol((byte)((val % 4) + 1));
                        FindpaiChangecol((byte)(((val + 1) % 4) + 1));
                    }
                    else
                    {
                        FindpaiChangecol((byte)(val + 1));
                        FindpaiChangecol((byte)(val + 2));
                    }
                    break;
                }
            case PaiOper.OPER_CHI_M:
                {
                    if (val < 5)
                    {
                        FindpaiChangecol(val);
                        FindpaiChangecol((byte)(((val + 1) % 4) + 1));
                    }
                    else
                    {
                        FindpaiChangecol(val);
                        FindpaiChangecol((byte)(val + 2));
                    }
                    break;
                }
            case PaiOper.OPER_CHI_R:
                {
                    if (val < 5)
                    {
                        FindpaiChangecol(val);
                        FindpaiChangecol((byte)((val % 4) + 1));
                    }
                    else
                    {
                        FindpaiChangecol(val);
                        FindpaiChangecol((byte)(val + 1));
                    }
                    break;
                }
            case PaiOper.OPER_PENG:
                {
                    // The counted overload is needed: calling FindpaiChangecol(val) twice would
                    // color the same first match again.
                    FindpaiChangecol(val, 2);
                    break;
                }
            case PaiOper.OPER_MGANG:
                {
                    FindpaiChangecol(val, 3);
                    break;
                }
            case PaiOper.OPER_AGANG:
                {
                    FindpaiChangecol(val, 4);
                    break;
                }
            case PaiOper.OPER_BGANG:
            case PaiOper.OPER_PIZI:
            case PaiOper.OPER_LAIZIG:
                {
                    FindpaiChangecol(val);
                    break;
                }
            default:
                break;
        }
    }

    public void LockOperPai(PlayerOper oper)
    {
        // Greys each visible seat-0 tile whose value is not a key of oper.tingPaiDic; tiles with
        // listed values keep their current color.
        foreach (Majiang tmp in AllPai[0])
        {
            if (tmp.Visible)
            {
                if (!oper.tingPaiDic.ContainsKey(tmp.PaiVal))
                {
                    PaiArr.ChangeColor(tmp, MjColor.unclick);
                }
            }
        }

    }
    void FindpaiChangecol(byte val)
    {
        Majiang tmp = FindPai(val, 0);
        if (tmp != null)
        {
            PaiArr.ChangeColor(tmp, MjColor.active);
        }
    }
    void FindpaiChangecol(byte val, byte count)
    {
        // Colors up to count visible tiles of val in slot order, or fewer if the hand has fewer
        // copies.
        int curNum = 0;
        foreach (Majiang tmp in AllPai[0])
        {
            if (curNum >= count)
            {
                break;
            }
            if (tmp.PaiVal == val && tmp.Visible)
            {
                PaiArr.ChangeColor(tmp, MjColor.active);
                curNum++;
            }

        }
    }

    public void SortHandsPai(byte playerIndex, bool needAni)
    {
        // Other seats with animation go through the Sort coroutine; without animation, any seat is
        // sorted and every tile is sent to its slot position at once.
        if (needAni && playerIndex != 0)
        {
            StartCoroutine(Sort(playerIndex));
        }
        else if (!needAni)
        {
            BubbleSort(playerIndex);
            for (int i = 0; i < cnPaiNum; i++)
            {
                AllPai[playerIndex][i].MoveTo(allPaiPos[i]);
            }
        }
        else if (needAni && playerIndex == 0)
        {

            // Seat 0 with animation: after sorting, a hand holding a drawn tile (2 mod 3 visible)
            // rotates slot 13 into slot 0.
            BubbleSort(playerIndex);
            if (GetHandsPaiIndex(playerIndex).Count % 3 == 2)
            {
                // Insert at 0 makes 15 entries with tmp at both ends, and removing the last
                // restores 14. The last sorted tile moves to the separated draw position, and the
                // others shift up one slot.
                Majiang tmp = AllPai[playerIndex][13];
                AllPai[playerIndex].Insert(0, tmp);
                AllPai[playerIndex].RemoveAt(AllPai[playerIndex].Count - 1);
            }
            for (int i = 0; i < cnPaiNum; i++)
            {
                AllPai[playerIndex][i].MoveTo(allPaiPos[i]);
            }
        }
    }


    IEnumerator Sort(byte playerIndex)
    {
        // When slot 0 holds a drawn tile, that tile is animated to a random position in the
        // visible block, and then all tiles settle into their sorted slots.
        if (AllPai[playerIndex][0].Visible)
        {
            Majiang tmp = AllPai[playerIndex][0];
            List<byte> listIndex = GetHandsPaiIndex(playerIndex);
            // Random index within the visible block at the end of the list: with 11 visible it is
            // 3 + r % 11, giving 3 to 13.
            int tmpidx = cnPaiNum - listIndex.Count + (Random.Range(0, 100) % listIndex.Count);
            AllPai[playerIndex].Insert(tmpidx, tmp);
            // Insert then RemoveAt(0) drops the original slot-0 reference, keeping 14 entries.
            AllPai[playerIndex].RemoveAt(0);
            BubbleSort(playerIndex);
            tmp.PlayAni(MjAni.mjMoveBeg, false);
            // Timing: begin animation, a 0.1 s pause, a 0.3 s move to the random slot, then a 0.1
            // s settle of every tile before the end animation.
            yield return new WaitForSeconds(0.1f);
            tmp.MoveTo(allPaiPos[tmpidx], 0.3f);
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < cnPaiNum; i++)
            {
                AllPai[playerIndex][i].MoveTo(allPaiPos[i], 0.1f);
            }

            yield return new WaitForSeconds(0.1f);
            tmp.PlayAni(MjAni.mjMoveEnd, true);
        }
        else
        {
            // With no drawn tile, the hand is sorted and all tiles move over 0.3 s.
            BubbleSort(playerIndex);
            for (int i = 0; i < cnPaiNum; i++)
            {
                AllPai[playerIndex][i].MoveTo(allPaiPos[i], 0.3f);
            }
        }
    }
    /// <summary>
    /// 冒泡排序
    /// </summary>
    private void BubbleSort(byte playerIndex)
    {
        // Orders hidden tiles first, then visible ones; within each group higher Huase comes
        // first, and for equal Huase, lower PaiVal. Each pass runs from the end and swaps a
        // neighbor pair when the later tile belongs before the earlier one.
        int n = AllPai[playerIndex].Count - 1;
        if (n > 0)
        {
            for (int i = 0; i < n; ++i)
            {
                for (int j = n; j > i; --j)
                {
                    if (AllPai[playerIndex][j].Visible != AllPai[playerIndex][j - 1].Visible)
                    {
                        if (AllPai[playerIndex][j - 1].Visible)
                        {
                            Majiang tmp = AllPai[playerIndex][j];
                            AllPai[playerIndex][j] = AllPai[playerIndex][j - 1];
                            AllPai[playerIndex][j - 1] = tmp;
                        }
                    }
                    else
                    {
                        if (AllPai[playerIndex][j].Huase == AllPai[playerIndex][j - 1].Huase)
                        {
                            if (AllPai[playerIndex][j].PaiVal < AllPai[playerIndex][j - 1].PaiVal)
                            {
                                Majiang tmp = AllPai[playerIndex][j];
                                AllPai[playerIndex][j] = AllPai[playerIndex][j - 1];
                                AllPai[playerIndex][j - 1] = tmp;
                            }
                        }
                        else
                        {
                            if (cmpHuase(AllPai[playerIndex][j].Huase, AllPai[playerIndex][j - 1].Huase))
                            {
                                Majiang tmp = AllPai[playerIndex][j];
                                AllPai[playerIndex][j] = AllPai[playerIndex][j - 1];
                                AllPai[playerIndex][j - 1] = tmp;

                            }
                        }
                    }

                }
            }

        }

    }

    private bool cmpHuase(byte h1, byte h2)
    {
        // True when h1 is greater, so higher Huase values move toward the front.
        return h1 > h2;
    }

    public void PlayerHuAni(byte playerIndex, byte pai)
    {
        // A current discard means a win off that tile: slot 0 starts at the discard's transform,
        // takes the winning value and moves back to its own position over 0.5 s. huPai is not set
        // on this path.
        if (PaiArr.CurrDachuPai != null)
        {
            isZimo = false;
            SoundHelper.Self.PlaySound("effDianpao");
            EffectHelper.Self.ShowEffect(EffectNameIndex.Fangpao, PaiArr.CurrDachuPai.transform, 0.5f);
            AllPai[playerIndex][0].MoveTo(null, PaiArr.CurrDachuPai.transform);
            AllPai[playerIndex][0].Visible = true;
            AllPai[playerIndex][0].PaiVal = pai;
            AllPai[playerIndex][0].MoveBack(allPaiPos[0], 0.5f);
            AllPai[playerIndex][0].PlayAni(MjAni.mjDaopai, true);
        }
        else
        {
            // Otherwise the win is self-drawn. Seat 0's slot 0 already holds the value, so only
            // other seats get it written.
            isZimo = true;
            if (playerIndex != 0)
            {
                AllPai[playerIndex][0].PaiVal = pai;
            }
            AllPai[playerIndex][0].PlayAni(MjAni.mjDaopai, true);
            SoundHelper.Self.PlaySound("effHu");
            EffectHelper.Self.ShowEffect(EffectNameIndex.Zimo, AllPai[playerIndex][0].transform, 5f);
            huPai = pai;
        }
        // Afterward seat 0 stops taking clicks and its visible tiles turn 3D.
        OpenEvents(false);
        To3D();
    }

    private void To3D()
    {
        // Only visible seat-0 tiles are switched.
        foreach (Majiang tmp in AllPai[0])
        {
            if (tmp.Visible)
            {
                tmp.To3D = true;
            }
        }
    }

    public void SetLeftPai(List<byte>[] PlayerHandpai, byte[] lastpai)
    {
        // Reveals seats 1 to 3 from PlayerHandpai; lastpai is not read. A seat recorded as winning
        // by self-draw first loses one copy of huPai from its list, which changes the caller's
        // list.
        for (byte j = 1; j < 4; j++)
        {
            int pos = 0;
            if (winIndex == j && huPai > 0 && isZimo)
            {
                PlayerHandpai[j].Remove(huPai);

            }
            // Values go to visible slots 1 to 13 in order, and any value still left then goes to
            // slot 0, visible or not. E.g. 11 visible slots and 12 values put the twelfth in slot
            // 0.
            for (int i = 1; i < cnPaiNum; i++)
            {
                if (AllPai[j][i].Visible)
                {
                    if (pos < PlayerHandpai[j].Count)
                    {
                        AllPai[j][i].PaiVal = PlayerHandpai[j][pos++];
                        AllPai[j][i].SetLaizi(LaiziArr, GangArr);
                    }
                }
            }
            if (PlayerHandpai[j].Count > pos)
            {
                AllPai[j][0].PaiVal = PlayerHandpai[j][pos];
                AllPai[j][0].SetLaizi(LaiziArr, GangArr);
            }
        }
        // Clears the win record so no winner carries over.
        winIndex = -1;
        huPai = 0;
    }


    public Majiang GetLookAtPai()
    {
        // Returns a fixed slot of the first seat flagged in HaveHupai, slot 4, 6, 4 or 7 for seats
        // 0 to 3, or null when no seat is flagged.
        for (byte i = 0; i < 4; i++)
        {
            if (GameRun.Self.currDeskData.HaveHupai[i])
            {
                if (i == 0)
                {
                    return AllPai[i][4];
                }
                else if (i == 1)
                {
                    return AllPai[i][6];
                }
                else if (i == 2)
                {
                    return AllPai[i][4];
                }
                else
                {
                    return AllPai[i][7];
                }
            }
        }
        return null;
    }


    public void PlayDaoPaiAnim(int ret)
    {
        // ret 1 lays down slots 1 to 13 of winning seats, and ret 2 those of the other seats. ret
        // 3 turns seat 0 to 3D and then lays down every visible slot of all seats. Any other value
        // only plays the sound.
        if (ret == 1)
        {
            for (byte i = 0; i < 4; i++)
            {
                if (GameRun.Self.currDeskData.HaveHupai[i])
                {
                    for (int j = 1; j < cnPaiNum; j++)
                    {
                        if (AllPai[i][j].Visible)
                        {
                            AllPai[i][j].PlayAni(MjAni.mjDaopai, true);
                            // A tile found in LaiziArr refreshes the marking on seat 0's hand,
                            // whichever seat the tile belongs to.
                            if (LaiziArr.Contains(AllPai[i][j].PaiVal))
                            {
                                SetLaiziFlg(0);
                            }
                        }
                    }
                }
            }
        }
        else if (ret == 2)
        {
            for (byte i = 0; i < 4; i++)
            {
                if (!GameRun.Self.currDeskData.HaveHupai[i])
                {
                    for (int j = 1; j < cnPaiNum; j++)
                    {
                        if (AllPai[i][j].Visible)
                        {
                            AllPai[i][j].PlayAni(MjAni.mjDaopai, true);
                            if (LaiziArr.Contains(AllPai[i][j].PaiVal))
                            {
                                SetLaiziFlg(0);
                            }
                        }
                    }
                }
            }
        }
        else if (ret == 3)
        {
            To3D();
            for (byte i = 0; i < 4; i++)
            {
                for (int j = 0; j < cnPaiNum; j++)
                {
                    if (AllPai[i][j].Visible)
                    {
                        AllPai[i][j].PlayAni(MjAni.mjDaopai, true);
                        if (LaiziArr.Contains(AllPai[i][j].PaiVal))
                        {
                            SetLaiziFlg(0);
                        }
                    }
                }
            }
        }
        StartCoroutine(PlaydaopaiSound());
    }

    public void ShowOper(byte playerIndex, byte val, bool zimo)
    {
        // Acts only when slot 0 is empty: plays the gang sound and writes val there. zimo is not
        // read.
        if (!AllPai[playerIndex][0].Visible)
        {
            SoundHelper.Self.PlaySound("gangpai");
            AllPai[playerIndex][0].PaiVal = val;
            return;
        }
    }

    IEnumerator PlaydaopaiSound()
    {
        // The sound is delayed 0.1 s after the animations start.
        yield return new WaitForSeconds(0.1f);
        SoundHelper.Self.PlaySound("daopai");
    }



    /// <summary>
    /// 断线重连
    /// </summary>
    public void ReConncet(byte[] hands, List<byte> mypai, byte[] hupai, byte[] dianpao)
    {

        // Copies the counts first, because the loop below increments hands[j] in the caller's
        // array.
        byte[] paiNum = new byte[4];

        for (byte j = 0; j < 4; j++)
        {
            paiNum[j] = hands[j];
        }
        for (byte j = 1; j < 4; j++)
        {
            bool isDachu = false;
            // A count of 2 mod 3 means the seat holds a drawn tile in slot 0. Slots 1 to
            // hands[j]-1 are shown, so adding one to other counts shows exactly that many: 13
            // becomes 14, giving slots 1 to 13, while 11 shows slots 1 to 10 plus slot 0.
            if (hands[j] % 3 == 2)
            {
                isDachu = true;
            }
            else
            {
                hands[j]++;
            }

            byte count = 0;
            for (byte i = 1; i < hands[j]; i++)
            {
                count++;
                AllPai[j][i].Visible = true;
            }
            // Sorting puts hidden slots first, so slot 0 is hidden before it is shown for a held
            // tile.
            SortHandsPai(j, false);

            if (isDachu)
            {
                count++;
                AllPai[j][0].Visible = true;
                isDachu = false;
            }
            byte cc = 0;
            foreach (Majiang tmp in AllPai[j])
            {
                if (tmp.Visible)
                {
                    cc++;
                }
            }
            // If tiles that were already visible make the total differ from the given count, all
            // are hidden, the first paiNum[j] slots are shown and the hand is re-sorted.
            if (cc != paiNum[j])
            {
                foreach (Majiang tmp in AllPai[j])
                {
                    if (tmp.Visible)
                    {
                        tmp.Visible = false;

                    }
                }
                for (byte l = 0; l < paiNum[j]; l++)
                {
                    AllPai[j][l].Visible = true;
                }
                SortHandsPai(j, false);
            }
        }

        for (int i = 0; i < mypai.Count; i++)
        {
            // Seat-0 values are written from slot 0 in order and turned 2D with laizi marking.
            AllPai[0][i].PaiVal = mypai[i];
            AllPai[0][i].To2D = true;
            AllPai[0][i].SetLaizi(LaiziArr, GangArr);
        }

        SortHandsPai(0, false);
        // With a winning tile in hupai[0] and dianpao[0] equal to 4, one copy of that value is
        // hidden from seat 0's visible tiles and the hand is re-sorted.
        if (hupai[0] > 0 && dianpao[0] == 4)
        {
            foreach (Majiang tmp in AllPai[0])
            {
                if (tmp.Visible && tmp.PaiVal == hupai[0])
                {
                    tmp.Visible = false;
                    break;
                }
            }
            SortHandsPai(0, false);
        }

        ReConncetEnable();
    }

    /// <summary>
    /// Enables clicks on every seat-0 tile, hidden ones too, unlike OpenEvents.
    /// </summary>
    private void ReConncetEnable()
    {
        foreach (Majiang tmp in AllPai[0])
        {
            tmp.EventsEnable = true;
        }
    }

    public void AnGangTanpai(int playerIndex)
    {

    }
}
