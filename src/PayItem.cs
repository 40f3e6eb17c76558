/*
 * Renders one recharge product tile from a money record and starts its purchase. ShowItem fills
 * the labels, badge and flag, and caches the record for btnbuy. The buy button then passes the
 * record to UiFrmPay.Self.buyld and reports a charge request through velnetraTalkingData.Self. A
 * null record hides the tile instead.
 */
using UnityEngine;

public class PayItem : MonoBehaviour {
    [SerializeField]
    private UILabel lbld;

    [SerializeField]
    private UISprite sprFlag;

    [SerializeField]
    private UILabel lbrmb;

    [SerializeField]
    private UILabel lbgiftbat;

    [SerializeField]
    private GameObject Des;

    [SerializeField]
    private UILabel lbDesc;

    [SerializeField]
    private GameObject flg;

    /// <summary>
    /// Record last shown by ShowItem; it stays null until a non-null record arrives, so btnbuy does
    /// nothing on a tile that was never filled.
    /// </summary>
    private money tempval;

    public void ShowItem(money val) {
        if (val == null) {
            gameObject.SetActive(false);
            return;
        }
        tempval = val;
        gameObject.SetActive(true);

            lbld.text = val.lddes;
            lbDesc.text = val.desc;

       

        // The flag shows only when the record's souccs is 1 and the local player, Desk.Players[0],
        // has VIP level 0.
        if (val.souccs == 1 && Desk.Players[0].VipLevel==0L)
        {
            flg.SetActive(true);
        }
        else
        {
            flg.SetActive(false);
        }

        // A vip value other than "0" prefixes the gift text: vip "3" with giftbag "x" gives
        // "VIP3x".
        if (!val.vip.Equals("0"))
        {
            lbgiftbat.text = "VIP" + val.vip +val.giftbag;
        }
        else
        {
            lbgiftbat.text = val.giftbag;
        }

        if (val.giftbag == string.Empty && val.vip.Equals("0"))
        {
            Des.SetActive(false);
        }

        lbrmb.text = val.rmb.ToString() + ConstString.Constring.strYuan;
        // The price picks the badge: 30 gives SetFlag(1), 100 gives SetFlag(2), and any other
        // price hides it.
        if (val.rmb == 30)
        {
            SetFlag(1);
        }
        else if (val.rmb == 100)
        {
            SetFlag(2);
        }
        else
        {
            SetFlag(0);
        }
    }

    public void btnbuy() {
        if (tempval != null) {
            UiFrmPay.Self.buyld(tempval);

            string cs = "null";
            // An empty giftbag is reported as the literal text "null".
            if (tempval.giftbag != string.Empty) {
                cs = tempval.giftbag;
            }

            velnetraTalkingData.Self.ChargeRequest(tempval.rmb.ToString(), tempval.lddes, "Normal", cs);
        }
    }

    /// <param name="showType">0.空状态，1.热门，2.优惠</param>
    public void SetFlag(byte showType) {
        // Values above 2 match no case and leave the sprite as it was.
        switch (showType) {
            case 0:
                sprFlag.gameObject.SetActive(false);
                break;
            case 1:
            case 2:    
                sprFlag.gameObject.SetActive(true);
                sprFlag.spriteName = (showType == 1 ? "bt_remai1" : "bt_tuijian1");
                break;
        }
    }
}
