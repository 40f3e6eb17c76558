/*
 * Draws one bag cell, either for an ItemSrc or as an empty slot, and raises the static
 * eventSelectItem when a filled cell is tapped. The first ShowItem call with an item subscribes
 * the cell to ItemSrc.eventDownSrcItemIco. When an icon download for the same Srcid arrives, the
 * cell swaps in the new texture. OnDestroy removes that subscription. For type 3 items the Shiyong
 * label is shown when the item's Srcid equals the local player's MotoringID.
 */
using UnityEngine;


public delegate void SelectItem(UIBagItem item);
public class UIBagItem : MonoBehaviour
{
    [SerializeField]
    private UISprite back;
    [SerializeField]
    private UISprite back1;
    [SerializeField]
    private UITexture itemico;
    [SerializeField]
    private UILabel itemCount;
    [SerializeField]
    private UILabel Shiyong;
    [HideInInspector]
    public ItemSrc mItemSrc;

    /// <summary>
    /// Fetched lazily on the first ShowItem call and enabled only while the cell holds an item.
    /// </summary>
    private UIPlayAnimation Ani;

    /// <summary>
    /// Keeps the download handler from being added again each time the bag redraws this cell.
    /// </summary>
    private bool IsAddEvent = false;

    /// <summary>
    /// Static, so one subscriber hears taps from every cell.
    /// </summary>
    public static event SelectItem eventSelectItem;

    public void ShowItem(ItemSrc item)
    {
        if (Ani == null)
        {
            Ani = GetComponent<UIPlayAnimation>();
        }
        if (item != null)
        {
            if (!IsAddEvent)
            {
                ItemSrc.eventDownSrcItemIco += ItemSrc_eventDownSrcItemIco;
                IsAddEvent = true;
            }
            this.mItemSrc = item;
            back.spriteName = "beij_03";
            this.back1.enabled = false;
            this.back.enabled = true;
            // Type 3 items hide the count, use a wider 83x43 icon instead of 65x67, and show
            // Shiyong only when the item is the player's current MotoringID.
            if (item.SrcType == 3)
            {
                
                this.itemCount.text = "1";
                this.itemCount.enabled = false;
                if (Desk.Players[0].MotoringID == item.Srcid)
                {
                    Shiyong.enabled = true;
                }
                else 
                {
                    Shiyong.enabled = false;
                }
                itemico.width = 83;
                itemico.height = 43;
            }
            else
            {
                itemico.width = 65;
                itemico.height = 67;
                this.itemCount.enabled = true;
                this.itemCount.text = item.Count.ToString();
                this.Shiyong.enabled = false;
            }
            this.itemico.mainTexture = item.GetItemIco();
            this.itemico.enabled = true;
            Ani.enabled = true;
        }
        else
        {
            // Clearing mItemSrc makes SelectItem ignore taps on this empty slot, and a different
            // background sprite is shown.
            this.mItemSrc = null;
            this.back1.spriteName = "bg_03";
            this.back1.enabled = true;
            this.back.enabled = false;
            this.itemico.enabled = false;
            Ani.enabled = false;
            this.itemCount.enabled = false;
            this.Shiyong.enabled = false;
        }
    }
    /// <summary>
    /// Puts back the same sprite that ShowItem sets, undoing the highlight from SelectItem.
    /// </summary>
    public void unSelectItem()
    {
        back.spriteName = "beij_03";
    }
    public void SelectItem()
    {
        Debug.LogError("select = " + (mItemSrc != null));
        Debug.LogError("==> eventSelectItem != null = " + (eventSelectItem != null));
        // Only filled cells highlight and notify; taps on empty cells change nothing.
        if (mItemSrc != null)
        {
            back.spriteName = "bgs";
            if (eventSelectItem != null)
                eventSelectItem.Invoke(this);
        }
    }
    public void bgshiyong(ItemSrc item)
    {
        // Refreshes only the count and Shiyong labels, and only for type 3; other items are left
        // as they are, and item must not be null.
        if (item.SrcType == 3)
        {
            this.itemCount.enabled = false;
            if (Desk.Players[0].MotoringID == item.Srcid)
            {
                Shiyong.enabled = true;
            }
            else
            {
                Shiyong.enabled = false;
            }
        }
    }
    #region 事件回调
    void ItemSrc_eventDownSrcItemIco(ItemSrc item)
    {
        // Ignores downloads for other Srcids and for disabled, inactive or empty cells.
        if (enabled && gameObject.activeSelf && this.mItemSrc != null && this.mItemSrc.Srcid == item.Srcid)
        {
            this.itemico.mainTexture = item.GetItemIco();
        }
    }
    #endregion
    void OnDestroy()
    {
        // Without this, the static event would keep calling handlers on destroyed cells.
        ItemSrc.eventDownSrcItemIco -= ItemSrc_eventDownSrcItemIco;
    }
}
