/*
 * Fills a result panel after a purchase and switches the surrounding frames back when it closes.
 * Show builds the title, a "name  xcount" line, the description and an icon from a shop item.
 * ShowHuafe does the same from a count string and the serialized HUfei texture. HiddenBuyResult
 * hides the panel, then uses UIFrmShopBuyItem2.Self.Type to choose which other frames to show or
 * hide, and resets that type to 0.
 */
using UnityEngine;
using System;

/// <summary>
/// 购买物品成功展示界面
/// </summary>

public class UIFrmBuyResult : UIFrmBase
{
    [SerializeField]
    private UILabel lbName;
    [SerializeField]
    private UILabel lbDesc;
    [SerializeField]
    private UITexture UITextureItem;
    [SerializeField]
    private Texture HUfei;
    [SerializeField]
    private UILabel title;
    [SerializeField]
    private UILabel name;

    public void Show(ShopItem item, int count, int cointype, int coinval, string desc)
    {
        base.Show();

        title.text = ConstString.Constring.HuafeiG;
        // Two spaces come before the "x": an item named "Gem" with count 3 reads "Gem  x3".
        lbName.text = item.ItemName + "  x" + count;
        lbDesc.text = desc;
        name.text = item.ItemName;

        // The null check comes first, so activeSelf is read only on an existing bank frame. Money
        // is refreshed only while that frame is visible.
        if (UIManage.Self.GetFrm<UIFrmBank>() != null && UIManage.Self.GetFrm<UIFrmBank>().gameObject.activeSelf)
        {
            UIManage.Self.FreshMoney();
        }

        ItemSrc itemsrc = GameConfig.SrcItemList.GetSrcItemById(item.Srcid);
        UITextureItem.mainTexture = item.GetShopIco();
        if (itemsrc != null)
            Debug.LogError("srcitem = "+itemsrc+"  type = "+itemsrc.SrcType +"  id = "+itemsrc.Srcid);
        // Source type 3 with a Srcid other than 20 gets an 80x40 icon. Srcid 20, any other type,
        // or no matching source gets 60x60.
        if (itemsrc != null && itemsrc.SrcType == 3&&itemsrc.Srcid != 20)
        {
            Debug.LogError("1");
            UITextureItem.height = 40;
            UITextureItem.width = 80;
        }
        else
        {
            Debug.LogError("2");
            UITextureItem.height = 60;
            UITextureItem.width = 60;
        }
    }

    /// <summary>
    /// 话费的回调
    /// </summary>
    public void ShowHuafe(string count, string desc)
    {
        base.Show();
        title.text = ConstString.Constring.HuafeiD;
        // The count is shown as given, followed by the HuafeiName suffix.
        lbName.text = count + ConstString.Constring.HuafeiName ;
        lbDesc.text = desc;
        ItemSrc itemsrc = GameConfig.SrcItemList.GetSrcItemById(31);
        UITextureItem.mainTexture = HUfei;
        UITextureItem.height = 60;
        UITextureItem.width = 60;
    }

    /// <summary>
    /// 购买结果隐藏
    /// </summary>
    public void HiddenBuyResult()
    {
        Hide();
        if (UIFrmShopBuyItem2.Self != null)
        {
            // Type 1 hides player info and brings back the system and room frames. Type 3 hides
            // the user frame. Other values change nothing but are still reset below.
            if (UIFrmShopBuyItem2.Self.Type == 1)
            {
                UIManage.Self.GetFrm<UIFrmPlayerinfo>().Hide();
                UIManage.Self.GetFrm<UIFrmSystem>().Show();
                UIManage.Self.GetFrm<UIFrmRoom>().Show();
            }
            else if (UIFrmShopBuyItem2.Self.Type == 3)
            {
                uiUserfrm.Self.Hide();
            }
            // Reset so that a later close does not repeat the same frame switching.
            UIFrmShopBuyItem2.Self.Type = 0;
        }
    }
}
