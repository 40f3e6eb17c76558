/*
 * Player info card filled from either a friend record (Showinfo) or a nearby-player record
 * (ShowLBSinfo). Both paths set the same labels, the head image, the VIP and member-level sprites,
 * and up to six received-gift icons with counts. When the record has a custom head,
 * GameWWW.GetHeadImg fetches it and cb_loadHead replaces the default head with it.
 */
using System.Collections.Generic;
using UnityEngine;
public class InfoTip : MonoBehaviour 
{
    [SerializeField]
    private UILabel lbnick;
    [SerializeField]
    private UILabel lbcharm;
    [SerializeField]
    private UILabel lbcoin;
    [SerializeField]
    private UILabel lbsign;
    [SerializeField]
    private UITexture txhead;
    [SerializeField]
    private UISprite spvipnum;
    [SerializeField]
    private UISprite spmenlv;
    /// <summary>
    /// Parallel arrays for gift icons and counts; the loops use indexes 0–5, so each needs six
    /// entries.
    /// </summary>
    [SerializeField]
    private UITexture[] txgiftrec;
    [SerializeField]
    private UILabel[] lbgiftrec;

    public void Showinfo(MyFriendStore val,List<giftrec> giftval)
    {
       
        if (val != null)
        {
            this.gameObject.SetActive(true);
            lbnick.text = MessageLogic.NameRegex(val.nick);
            lbcharm.text = val.charm.ToString();
            lbcoin.text = val.coin.ToString();
            lbsign.text = val.sign;
            // The default head is shown first; a custom head can replace it when its download
            // finishes.
            txhead.mainTexture = ResHelper.Self.GetHeadImg(val.head, Desk.Players[0]);

            // newhead is skipped when it is empty or the literal text "null".
            if (val.newhead != string.Empty && val.newhead != "null")
            {
                // val.uid must parse as an int here, or int.Parse throws.
                GameWWW.GetHeadImg(val.newhead, "0", int.Parse(val.uid), cb_loadHead);
            }

            // Level "0" hides the VIP number. Any other level picks the sprite "num" plus the
            // level text; level "3" gives "num3".
            if (val.level != "0")
            {
                spvipnum.gameObject.SetActive(true);
                spvipnum.spriteName = "num" + val.level;
            }
            else
            {
                spvipnum.gameObject.SetActive(false);
            }

            // Member sprite numbers start at 1: a result of 0 from GetVipLevelByCoin6 gives "lv1",
            // and 2 gives "lv3".
            int memlv = GameSDK.GetVipLevelByCoin6(val.MemLv);
            spmenlv.spriteName = "lv" + (memlv + 1).ToString();


            SrcItemConfig srcitemconfig = GameConfig.SrcItemList;

            // Shows at most six gifts, indexes 0–5. This loop only activates slots and never
            // deactivates one, so slots past the list count keep whatever an earlier call set.
            for (int i = 0; i < giftval.Count; i++)
            {
                if (i > 5)
                {
                    break;
                }
                txgiftrec[i].gameObject.SetActive(true);
                ItemSrc temp = srcitemconfig.GetSrcItemById(int.Parse( giftval[i].id));
                txgiftrec[i].mainTexture = temp.GetItemIco();
                lbgiftrec[i].text ="X"+ giftval[i].num;
            }
        }
    }

    //返回最近玩家
    public void ShowLBSinfo(MyLBSFrind val, List<giftrec> giftval)
    {
        // Works like Showinfo but reads viplv instead of level from the nearby-player record.
        if (val != null)
        {
            this.gameObject.SetActive(true);
            lbnick.text = MessageLogic.NameRegex(val.nick);
            lbcharm.text = val.charm.ToString();
            lbcoin.text = val.coin.ToString();
            lbsign.text = val.sign;
            txhead.mainTexture = ResHelper.Self.GetHeadImg(val.head, Desk.Players[0]);

            if (val.newhead != string.Empty && val.newhead != "null")
            {
                GameWWW.GetHeadImg(val.newhead, "0", int.Parse(val.uid), cb_loadHead);
            }

            if (val.viplv != "0")
            {
                spvipnum.gameObject.SetActive(true);
                spvipnum.spriteName = "num" + val.viplv;
            }
            else
            {
                spvipnum.gameObject.SetActive(false);
            }

            int memlv = GameSDK.GetVipLevelByCoin6(val.MemLv);
            spmenlv.spriteName = "lv" + (memlv + 1).ToString();


            SrcItemConfig srcitemconfig = GameConfig.SrcItemList;

            for (int i = 0; i < giftval.Count; i++)
            {
                if (i > 5)
                {
                    break;
                }
                txgiftrec[i].gameObject.SetActive(true);
                ItemSrc temp = srcitemconfig.GetSrcItemById(int.Parse(giftval[i].id));
                txgiftrec[i].mainTexture = temp.GetItemIco();
                lbgiftrec[i].text = "X" + giftval[i].num;
            }
        }
    }

    /// <summary>
    /// Passed to GameWWW.GetHeadImg as the callback; the texture is applied only when ret is 0.
    /// </summary>
    private void cb_loadHead(int ret, string num, Texture2D Tex, object uid)
    {
        if (ret == 0)
            txhead.mainTexture = Tex;
    }

    public void close()
    {
        this.gameObject.SetActive(false);
    }
}
