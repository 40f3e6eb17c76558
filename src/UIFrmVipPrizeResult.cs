/*
 * Shows prize icons with "+value" labels and sets the level sprite "num" + level. Prizes that get
 * an icon fill the first slots in order, and the remaining slots are disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFrmVipPrizeResult : UIFrmBase
{
    [SerializeField]
    UITexture[] ItemIco;
    [SerializeField]
    UILabel[] lbNum;
    [SerializeField]
    UISprite UISpriteLevel;

    bool ISXianshi = true;
   

    public void ShowResult(List<PrizeItem> prizelist,int level)
    {
        base.Show();
        UISpriteLevel.spriteName = "num" + level;
        int index = 0;
        SrcItemConfig cfg = GameConfig.SrcItemList;
        for (int i = 0; i < prizelist.Count; i++)
        {
            Texture2D ico = null;
            // A type below 10000 is an item id. Missing items and items named BiShaiKa or Jiabieka
            // get no slot, and ISXianshi is reset after each prize, so a skip affects only that
            // prize. Types of 10000 and up are coins: 10002 picks coin texture 2.
            if (prizelist[i].PrizeType < 10000)
            {

                ItemSrc src = cfg.GetSrcItemById(prizelist[i].PrizeType);
                if (src != null)
                {
                    Debug.LogError(src.SrcName);
                }
                if (src != null&&src.SrcName!= ConstString.Constring.BiShaiKa && src.SrcName != ConstString.Constring.Jiabieka)
                {
                    ico = src.GetItemIco();
                }
                else
                {
                    ISXianshi = false;
                }
                    
            }
            else
            {
                ico = GameWWW.GetCoinTexture((int)(prizelist[i].PrizeType - 10000));
            }
            if (ico != null && ISXianshi)
            {
                ItemIco[index].mainTexture = ico;
                lbNum[index].text = "+" + prizelist[i].PrizeVal;
                ItemIco[index].enabled = true;
                lbNum[index].enabled = true;
                index++;
            }
            ISXianshi = true;
        }

        // For example, 3 shown prizes and 5 slots disable slots 3 and 4.
        for (int i = index; i < ItemIco.Length; i++)
        {
            ItemIco[i].enabled = false;
            lbNum[i].enabled = false;
        }
    }



    public void btnClose()
    {
        Hide();
    }
}
