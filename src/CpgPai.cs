/*
 * Shows each player's chi, peng and gang groups as up to four groups of four tile slots, all made
 * once in Start. ShowOper records a group's operation and tile in groupOper and groupPai and then
 * draws that group. A bu-gang reuses the peng it extends. ReConnect replays recorded groups,
 * SetLeftPai turns up hidden gangs at the settlement, and Init clears everything for the next
 * hand. Start must run before any of the other calls, since it creates the lists they index.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 吃碰杠的牌，每家最多 4 组，每组 4 个位置：前三张并排，杠的第四张叠在中间那张上面。
/// 暗杠扣着(自己那家最上面一张亮着)，扣着的牌 GetPlayerPai 报 100。
/// </summary>
public class CpgPai : PaiArr
{
    const int cnGroupNum = 4;
    const int cnGroupPai = 4;

    List<Majiang>[] AllPai = new List<Majiang>[4];
    List<PaiOper>[] groupOper = new List<PaiOper>[4];   //每组的操作
    List<byte>[] groupPai = new List<byte>[4];          //每组的牌(吃为顺子第一张)
    /// <summary>
    /// Sixteen local positions (4 groups × 4 slots). Each player's tiles are placed at the same
    /// positions under their own keyPoint.
    /// </summary>
    Vector3[] allPaiPos = new Vector3[cnGroupNum * cnGroupPai];

    void Start()
    {
        InitAllPos();
        for (int i = 0; i < 4; i++)
        {
            AllPai[i] = new List<Majiang>();
            groupOper[i] = new List<PaiOper>();
            groupPai[i] = new List<byte>();
            for (int j = 0; j < allPaiPos.Length; j++)
            {
                GameObject go = Instantiate(prefPai) as GameObject;
                Majiang mjPai = go.GetComponent<Majiang>();
                mjPai.SetParent(keyPoint[i]);
                mjPai.LocalPos = allPaiPos[j];
                mjPai.Visible = false;
                AllPai[i].Add(mjPai);
            }
        }
    }

    void InitAllPos()
    {
        for (int g = 0; g < cnGroupNum; g++)
        {
            for (int k = 0; k < 3; k++)
            {
                // 组与组之间多空一个 zoffset
                allPaiPos[g * cnGroupPai + k] = xoffset * (g * 3 + k) + zoffset * g;
            }
            // The fourth tile of a gang is laid over the middle one of its group, raised by
            // yoffset.
            allPaiPos[g * cnGroupPai + 3] = allPaiPos[g * cnGroupPai + 1] + yoffset;
        }
    }

    public void Init()
    {
        for (int i = 0; i < 4; i++)
        {
            groupOper[i].Clear();
            groupPai[i].Clear();
            foreach (Majiang mj in AllPai[i])
            {
                // TurnRound is cleared here too, because the face-down tiles of a hidden gang
                // would otherwise stay face down in the next hand.
                mj.TurnRound = false;
                mj.Visible = false;
            }
        }
    }

    /// <summary>
    /// 补杠加到已有的碰上，其他操作新摆一组
    /// </summary>
    public void ShowOper(byte playerIndex, PaiOper oper, byte pai, bool ani)
    {
        int g = -1;
        // A bu-gang looks for this player's peng of the same tile and turns that group into a
        // gang. If no such peng exists, it falls through and opens a new group.
        if (oper == PaiOper.OPER_BGANG)
        {
            for (int i = 0; i < groupPai[playerIndex].Count; i++)
            {
                if (groupOper[playerIndex][i] == PaiOper.OPER_PENG && groupPai[playerIndex][i] == pai)
                {
                    g = i;
                    groupOper[playerIndex][i] = oper;
                    break;
                }
            }
        }
        if (g < 0)
        {
            groupOper[playerIndex].Add(oper);
            groupPai[playerIndex].Add(pai);
            // A new group is always the last one in the list, so groups are drawn in the order
            // they were made.
            g = groupPai[playerIndex].Count - 1;
        }
        ShowGroup(playerIndex, g, ani);
    }

    void ShowGroup(byte playerIndex, int g, bool ani)
    {
        PaiOper oper = groupOper[playerIndex][g];
        byte pai = groupPai[playerIndex][g];
        // Chi and peng groups show three tiles and gangs show four. When a peng becomes a bu-gang,
        // redrawing the group adds the fourth tile.
        int num = 3;
        if (oper == PaiOper.OPER_MGANG || oper == PaiOper.OPER_BGANG || oper == PaiOper.OPER_AGANG)
        {
            num = 4;
        }
        for (int k = 0; k < num; k++)
        {
            Majiang mj = AllPai[playerIndex][g * cnGroupPai + k];
            mj.PaiVal = pai;
            if (oper == PaiOper.OPER_CHI_L || oper == PaiOper.OPER_CHI_M || oper == PaiOper.OPER_CHI_R)
            {
                // For a chi the stored tile is the first of the run. Tile k is taken from
                // MJHelper.NextPai(pai, k).
                mj.PaiVal = MJHelper.NextPai(pai, k);
            }
            // Other players' hidden gangs are all face down. Player 0 sees their own top tile (k =
            // 3) face up, so that player shows 100, 100, 100 and the tile itself.
            mj.TurnRound = oper == PaiOper.OPER_AGANG && (playerIndex != 0 || k < 3);
            mj.SetLaizi(LaiziArr, GangArr);
            mj.Visible = true;
            if (ani)
            {
                mj.PlayAni(MjAni.mjDaopai, true);
            }
        }
    }

    /// <summary>
    /// 每个位置一项(每家 16 项)：没有牌为 0，扣着的为 100
    /// </summary>
    public List<byte> GetPlayerPai(byte playerindex)
    {
        List<byte> data = new List<byte>();
        foreach (Majiang mj in AllPai[playerindex])
        {
            if (!mj.Visible)
            {
                data.Add(0);
            }
            else
            {
                // A slot with no tile reports 0, and a face-down tile reports 100 so that its
                // value stays hidden.
                data.Add(mj.TurnRound ? (byte)100 : mj.PaiVal);
            }
        }
        return data;
    }

    public void FindPaiChangecol(byte val)
    {
        for (int i = 0; i < 4; i++)
        {
            foreach (Majiang mj in AllPai[i])
            {
                // Only tiles that are showing and face up are highlighted, so face-down gang tiles
                // are never marked.
                if (mj.Visible && !mj.TurnRound && mj.PaiVal == val)
                {
                    PaiArr.ChangeColor(mj, MjColor.select);
                }
            }
        }
    }

    /// <summary>
    /// 断线重连：按记录依次摆出各家的组
    /// </summary>
    public void ReConnect(List<byte>[] paiArr, List<PaiOper>[] operArr)
    {
        for (byte i = 0; i < 4; i++)
        {
            for (int j = 0; j < paiArr[i].Count; j++)
            {
                // Groups are rebuilt without animation and in their recorded order. A recorded
                // bu-gang therefore finds the peng that came before it.
                ShowOper(i, operArr[i][j], paiArr[i][j], false);
            }
        }
    }

    /// <summary>
    /// 结算时亮出暗杠：按玩家索引，每个值翻开一组暗杠；没发的玩家为 null
    /// </summary>
    public void SetLeftPai(List<byte>[] agangPai)
    {
        for (int i = 0; i < agangPai.Length; i++)
        {
            if (agangPai[i] == null)
            {
                continue;
            }
            // Values are matched to the player's hidden gangs in the order those gangs were made.
            // Extra values are ignored, and gangs left without a value stay as they are.
            int idx = 0;
            for (int g = 0; g < groupOper[i].Count && idx < agangPai[i].Count; g++)
            {
                if (groupOper[i][g] != PaiOper.OPER_AGANG)
                {
                    continue;
                }
                byte pai = agangPai[i][idx++];
                groupPai[i][g] = pai;
                // All four slots are set to the tile and turned face up, including player 0's top
                // tile, which was already showing.
                for (int k = 0; k < cnGroupPai; k++)
                {
                    Majiang mj = AllPai[i][g * cnGroupPai + k];
                    mj.PaiVal = pai;
                    mj.TurnRound = false;
                    mj.SetLaizi(LaiziArr, GangArr);
                }
            }
        }
    }
}
