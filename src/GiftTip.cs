/*
 * Detail pop-up for one mail entry from GiftList_New.ListgiftinfoNew. Show sets up the view by the
 * entry's type: type "1" shows one item icon and name from the item config, type "2" shows a pair
 * of buttons that are disabled and greyed once is_read is "1", and any other type shows text only.
 * The button handlers make the matching GameWWW server call, remove the entry from the local list
 * and reopen the mail frame on tab 1. A scratch request goes out through OperWWW.giftOper with
 * operation 4; its reply comes back through event_mygiftoper, which refreshes the gift list and
 * closes the pop-up on success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GiftTip : MonoBehaviour 
{
    [SerializeField]
    private UITexture headimg;
    [SerializeField]
    private UISprite spvip;
    [SerializeField]
    private UILabel lbnick;
    [SerializeField]
    private UILabel lbid;
    [SerializeField]
    private UILabel lbcoin;
    [SerializeField]
    private UILabel lbtime;

    [SerializeField]
    private UILabel lbdesc;

    [SerializeField]
    private UILabel[] lbGiftName;

    [SerializeField]
    private UITexture[] icoimg;

    /// <summary>
    /// Button groups switched by entry type: index 1 for type "1" and for text entries, indexes 2
    /// and 3 for type "2". Every branch of Show hides index 0.
    /// </summary>
    [SerializeField]
    private GameObject[] lingqudel;
    [SerializeField]
    private GameObject guaguaka;

    /// <summary>
    /// The entry last passed to Show; most button handlers read it.
    /// </summary>
    private giftinfoNew tempval;

    /// <summary>
    /// Holds the entry's toolid, not a user id. sm_click_Huizeng compares it with friend uids, and
    /// sm_click_add sends it.
    /// </summary>
    private string uid = string.Empty;

    /// <summary>
    /// Passed to ShowGift_List; Show leaves it unchanged.
    /// </summary>
    private string nick = string.Empty;

    public void Awake()
    {
        OperWWW.Self.event_mygiftoper += Self_event_mygiftoper;
    }

    // 刮礼券回调
    void Self_event_mygiftoper(int eventid, int ret, string desc, int newcount)
    {
        // Only event 4, the scratch result, is handled here. When ret is 1, the gift list is
        // requested again with operation 3, newcount is used as the item id whose SrcDesc2 fills
        // the success text, and the pop-up closes. For any other ret, the server's desc is shown
        // instead and the pop-up stays open.
        if (eventid == 4)
        {
            if (ret == 1)
            {
                OperWWW.Self.giftOper(3, string.Empty, 0);
                SrcItemConfig srcitemconfig = GameConfig.SrcItemList;
                ItemSrc temp = srcitemconfig.GetSrcItemById(newcount);
                string str = string.Format(ConstString.Constring.strShouLiwu, temp.SrcDesc2);
                UIManage.Self.ShowAllSuccesTips(str, 5);
                close();
            }
            else
            {
                UIManage.Self.ShowAllSuccesTips(desc, 5);
            }
        }
    }


   /// <summary>
   /// A null entry leaves the pop-up unchanged and does not show it.
   /// </summary>
   public void Show(giftinfoNew val)
    {
       if (val != null)
       {
           tempval = val;
           uid = val.toolid;
           // Formats the send time with showTimestr mode 1.
           lbtime.text = OperWWW.Self.showTimestr(val.sendt, 1);
           lbnick.text = MessageLogic.NameRegex(val.nick);
           this.gameObject.SetActive(true);
           guaguaka.SetActive(false);
               spvip.gameObject.SetActive(false);
               // The branches are type "2", any type other than "1", and type "1". The
               // scratch-card object is hidden above in every case.
               if (val.type != "1")
               {

                   if (val.type == "2")
                   {
                       lingqudel[0].SetActive(false);
                       lingqudel[1].SetActive(false);
                       lingqudel[2].SetActive(true);
                       lingqudel[3].SetActive(true);

                       //登录礼包
                       if (val.is_read == "1")
                       {
                           // Read login-gift entries get both buttons disabled and greyed. Unread
                           // ones re-enable them and restore their sprite, which is needed because
                           // the same widgets show the next entry.
                           lingqudel[2].GetComponent<BoxCollider>().enabled = false;
                           lingqudel[3].GetComponent<BoxCollider>().enabled = false;
                           lingqudel[2].transform.FindChild("animation/back/Background").GetComponent<UISprite>().spriteName = "button_04";
                           lingqudel[3].transform.FindChild("animation/back/Background").GetComponent<UISprite>().spriteName = "button_04";
                       }
                       else
                       {
                           lingqudel[2].GetComponent<BoxCollider>().enabled = true;
                           lingqudel[3].GetComponent<BoxCollider>().enabled = true;
                           lingqudel[2].transform.FindChild("animation/back/Background").GetComponent<UISprite>().spriteName = "LoginPrize_btn_08";
                           lingqudel[3].transform.FindChild("animation/back/Background").GetComponent<UISprite>().spriteName = "LoginPrize_btn_08";
                       }

                       lbdesc.text = val.str;
                       // Text-only layout: every icon and gift-name label is hidden.
                       for (int i = 0; i < icoimg.Length; i++)
                       {
                           icoimg[i].gameObject.SetActive(false);
                       }

                       for (int j = 0; j < lbGiftName.Length; j++)
                       {
                           lbGiftName[j].gameObject.SetActive(false);
                       }

                   }
                   else
                   {
                       lingqudel[0].SetActive(false);
                       lingqudel[1].SetActive(true);
                       lingqudel[2].SetActive(false);
                       lingqudel[3].SetActive(false);
                       //互相赠送 和服务器文字赠送
                       lingqudel[0].GetComponent<BoxCollider>().enabled = true;
                       // Re-enabled because the widgets are reused from an earlier entry.
                       lingqudel[1].GetComponent<BoxCollider>().enabled = true;
                       lbdesc.text = val.str;
                       for (int i = 0; i < icoimg.Length; i++)
                       {
                           icoimg[i].gameObject.SetActive(false);
                       }

                       for (int j = 0; j < lbGiftName.Length; j++)
                       {
                           lbGiftName[j].gameObject.SetActive(false);
                       }
                   }
               }
               else
               {
                   //安卓赠送礼券
                   lingqudel[0].SetActive(false);
                   lingqudel[1].SetActive(true);
                   lingqudel[2].SetActive(false);
                   lingqudel[3].SetActive(false);
                    // toolid is parsed as the item id; text that is not numeric makes int.Parse
                    // throw FormatException.
                    SrcItemConfig srcitemconfig = GameConfig.SrcItemList;
                    ItemSrc temp = srcitemconfig.GetSrcItemById(int.Parse(val.toolid));
                    
                    icoimg[0].mainTexture = temp.GetItemIco();
                   lbdesc.text =temp.SrcDesc;
                   // Example: num 3 gives the item name followed by "x3".
                   lbGiftName[0].text =temp.SrcName+"x" + val.num;
                   // Only the first icon and the first label stay visible.
                   for (int i = 0; i < icoimg.Length; i++)
                   {
                       icoimg[i].gameObject.SetActive(i == 0);
                   }

                   for (int j = 0; j < lbGiftName.Length; j++)
                   {
                       lbGiftName[j].gameObject.SetActive(j == 0);
                   }
               }
       }
    }


   public void close()
   {
       this.gameObject.SetActive(false);
   }

   /// <summary>
   /// Claims the item by sending autoid and the numeric toolid. The entry is removed locally
   /// without waiting for the reply, and then the mail frame reopens.
   /// </summary>
   public void sm_click_Shouqu()
   {
       GameWWW.Tool_reviceNew(tempval.autoid,int.Parse( tempval.toolid));
       GiftList_New.ListgiftinfoNew.Remove(tempval);
       UIManage.Self.GetFrm<CtrlTips>().ShowEmail(1);
       close();
   }

   public void Sm_clicl_Tongyi()
   {
       // Answers the sender with value 1; Sm_clicl_NOTongyi sends 2 for the same entry.
       GameWWW.Msg_friendsNew(tempval.senduserid, tempval.autoid, 1);
       GiftList_New.ListgiftinfoNew.Remove(tempval);
       UIManage.Self.GetFrm<CtrlTips>().ShowEmail(1);
       close();
       // The unread counter drops only for mail that was still unread and not yet opened from the
       // list (GiftListItem lowers it there), so it is not lowered twice.
       if (tempval.is_read == "0" && tempval.readstate != "1")
       {
           TCP_SaveGameObject.Self.Eail_Num--;
       }
   }

   public void Sm_clicl_NOTongyi()
   {
       GameWWW.Msg_friendsNew(tempval.senduserid, tempval.autoid, 2);
       GiftList_New.ListgiftinfoNew.Remove(tempval);
       UIManage.Self.GetFrm<CtrlTips>().ShowEmail(1);
       close();
       if (tempval.is_read == "0" && tempval.readstate != "1")
       {
           TCP_SaveGameObject.Self.Eail_Num--;
       }
   }

   /// <summary>
   /// Deletes one mail with operation "2", the same call Email.Sm_click_delGIFT makes. The mail is
   /// removed from the record list by autoid and from the entry list by reference.
   /// </summary>
   public void Sm_del_mail()
   {
       GameWWW.Tool_msgNew("2", tempval.autoid);
       GiftList_New.ListgiftinfoNewJIlu.RemoveAll(g => g.autoid == tempval.autoid);
       GiftList_New.ListgiftinfoNew.Remove(tempval);
       StartCoroutine(ShowEmail());
   }

   /// <summary>
   /// Shows the delete tip for one second, hides it, reopens the mail frame on tab 1 and then
   /// closes this pop-up.
   /// </summary>
   IEnumerator ShowEmail()
   {
       //删除成功
       UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.Delhead);
       yield return new WaitForSeconds(1F);
       UIManage.Self.GetFrm<UIFrmTips>().Hide();
       UIManage.Self.GetFrm<CtrlTips>().ShowEmail(1);
       close();
   }

   /// <summary>
   /// Return gift. If uid matches a friend's uid, that friend's info and the gift picker open.
   /// Otherwise the list-based gift path receives uid and nick. The early return keeps the fallback
   /// from also running after a match.
   /// </summary>
   public void sm_click_Huizeng()
   {
       foreach (var item in MyFriendStore.myfriendlist)
       {
           if (uid == item.uid)
           {
               CtrlTips.Self.ShowInfo(item);
               CtrlTips.Self.ShowGift();
               close();
               return;
           }
       }
       CtrlTips.Self.ShowGift_List(uid,nick);
       close(); 
   }

   public void sm_click_add()
   {
        // Friend operation 2 with the stored uid.
        OperWWW.Self.friendOper(2, uid,string.Empty,false);
   }

   //刮刮卡礼券信息

   public void sm_click_guaguaka()
   {
       // Sends operation 4 with autoid and the numeric toolid, then shows the wait tip with -1.
       // Self_event_mygiftoper handles the result.
       OperWWW.Self.giftOper(4, tempval.autoid, int.Parse(tempval.toolid));
       
       UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strWait,-1);
   }

   private void cb_loadHead(int ret, Texture2D Tex, object uid)
   {
       // The loaded texture is applied only when ret is 0.
       if (ret == 0)
           headimg.mainTexture = Tex;
   }
}
