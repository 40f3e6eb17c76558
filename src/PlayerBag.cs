/*
 * Holds three item lists and looks items up by source id with a linear scan that returns the first
 * match or null. AddItem changes an owned item's count, or for a positive amount adds a new entry
 * cloned from the item configuration. DecodeItem rebuilds the owned list from a bag response.
 */
using System.Collections.Generic;

/// <summary>
/// The player's items: MyItem own items (2_72, 3_7), RecItem gifts received (2_72, 3_7), RecItem2
/// gifts received of a player looked up over http.
/// </summary>
public class PlayerBag
{
    public List<ItemSrc> MyItem = new List<ItemSrc>();
    public List<ItemSrc> RecItem = new List<ItemSrc>();
    public List<ItemSrc> RecItem2 = new List<ItemSrc>();

    public ItemSrc FindItem(int srcid)
    {
        return FindIn(MyItem, srcid);
    }

    public ItemSrc GetRevItemCountByID(int srcid)
    {
        return FindIn(RecItem, srcid);
    }

    public ItemSrc GetRevItemCountByID2(int srcid)
    {
        return FindIn(RecItem2, srcid);
    }

    static ItemSrc FindIn(List<ItemSrc> list, int srcid)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].Srcid == srcid)
            {
                return list[i];
            }
        }
        return null;
    }

    //增减物品数量(num 为负即消耗),没有的物品按配置新增
    public void AddItem(int srcid, int num)
    {
        ItemSrc item = FindItem(srcid);
        if (item != null)
        {
            // The count can reach zero or below; the entry stays in the list.
            item.Count += num;
        }
        else if (num > 0)
        {
            // A missing item with num of 0 or less is ignored, and an id the configuration cannot
            // clone adds nothing.
            item = GameConfig.SrcItemList.CloneItem(srcid, num);
            if (item != null)
            {
                MyItem.Add(item);
            }
        }
    }

    //http 取得的背包 (arr8 为物品列表)
    public void DecodeItem(Json_GetBag_Type bag)
    {
        // The old list is replaced entirely, not merged.
        MyItem.Clear();
        for (int i = 0; i < bag.arr8.Length; i++)
        {
            int num = bag.arr8[i].tcountInt;
            // Entries with zero or negative counts are skipped.
            if (num > 0)
            {
                ItemSrc src = GameConfig.SrcItemList.CloneItem(bag.arr8[i].tidInt, num);
                if (src != null)
                {
                    MyItem.Add(src);
                }
            }
        }
    }
}
