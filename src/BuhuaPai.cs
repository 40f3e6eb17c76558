/*
 * Holds, for each of four players, a row of twelve hidden tiles made once from prefPai. ShowOper
 * fills the next free slot with a played tile, Init hides every tile and rewinds the slots, and
 * GetPlayerPai reports the row slot by slot.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 癞子杠、痞子杠和补花打出的牌，每家一排，依次摆放
/// </summary>
public class BuhuaPai : PaiArr
{
    /// <summary>
    /// Twelve slots per player; each one sits at xoffset times its index, so slot 3 is at xoffset *
    /// 3.
    /// </summary>
    const int cnPaiNum = 12;

    List<Majiang>[] AllPai = new List<Majiang>[4];
    /// <summary>
    /// Starts at 0 and is moved only by ShowOper (up by one) and by Init (back to 0).
    /// </summary>
    byte[] BuhuaIndex = new byte[4];        //每家下一个空位

    void Start()
    {
        for (int i = 0; i < 4; i++)
        {
            AllPai[i] = new List<Majiang>();
            for (int j = 0; j < cnPaiNum; j++)
            {
                GameObject go = Instantiate(prefPai) as GameObject;
                Majiang mjPai = go.GetComponent<Majiang>();
                mjPai.SetParent(keyPoint[i]);
                mjPai.LocalPos = xoffset * j;
                mjPai.Visible = false;
                AllPai[i].Add(mjPai);
            }
        }
    }

    public void Init()
    {
        for (int i = 0; i < 4; i++)
        {
            BuhuaIndex[i] = 0;
            foreach (Majiang mj in AllPai[i])
            {
                mj.Visible = false;
            }
        }
    }

    public void ShowOper(byte playerIndex, PaiOper oper, byte pai)
    {
        // Takes the player's next empty slot and then advances the index, so tiles appear left to
        // right in the order they are played.
        Majiang mj = AllPai[playerIndex][BuhuaIndex[playerIndex]++];
        mj.PaiVal = pai;
        mj.SetLaizi(LaiziArr, GangArr);
        mj.PlayAni(MjAni.mjDaopai, true);
    }

    /// <summary>
    /// 每个位置一项，没有牌为 0
    /// </summary>
    public List<byte> GetPlayerPai(byte playerindex)
    {
        List<byte> data = new List<byte>();
        foreach (Majiang mj in AllPai[playerindex])
        {
            // One entry for each of the twelve slots, with 0 standing for a hidden slot.
            data.Add(mj.Visible ? mj.PaiVal : (byte)0);
        }
        return data;
    }
}
