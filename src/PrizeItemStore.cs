/*
 * Builds a static lookup from prize ids 1 to 9 to an icon sprite name, width, height and
 * description, taken from parallel arrays at matching positions.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrizeItemStore
{

    public static Dictionary<int, PrizeItemStore> PrizeItemDictionary = new Dictionary<int, PrizeItemStore>();
    static bool isInit = false;
    public int icoWidth;
    public int icoHeight;
    public string iconame;
    public string des;
    public static void initicoSprits()
    {
        // ss1 holds widths and ss2 heights; all four arrays need at least nine items for the loop
        // below.
        int[] ss1 = new int[] { 50, 50, 42,42, 42,50,32,32,40 };
        int[] ss2 = new int[] { 45, 45, 42, 48, 48, 48, 48, 48,48 };
        string[] tip = new string[] { "ico64_14", "ico80_2", "ico64_13" ,"ico45_4","ico80_3","ico60_1" ,"ico64_10","ico64_16","ico64_15"};
        string[] des1 = new string[] { "", "", "" ,"","","","","","" };
        if (!isInit)
        {
            // Position i becomes key i + 1, so key 2 gets "ico80_2" at 50 by 45. An existing key
            // is removed before Add, so repeated calls replace entries instead of throwing.
            for (int i = 0; i < 9; i++)
            {
                PrizeItemStore info = new PrizeItemStore();
                info.icoWidth = ss1[i];
                info.icoHeight = ss2[i];
                info.iconame = tip[i];
                info.des = des1[i];
                if (PrizeItemDictionary.ContainsKey(i + 1))
                {
                    PrizeItemDictionary.Remove(i + 1);
                }
                PrizeItemDictionary.Add(i + 1, info);
            }
        }    
    }

};
