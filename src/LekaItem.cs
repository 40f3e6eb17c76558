/*
 * Shows one prize card with its value, name and VIP requirement, downloads its picture, and opens
 * the UIfrmLekabuy form on click. Show stores the prize and the player's m_Coin5, then starts the
 * download. DownLeka puts the picture on the card and keeps the texture so that Sm_click_ok can
 * pass it on.
 */
using UnityEngine;
using static ConstString;

public class LekaItem : MonoBehaviour {

    [SerializeField]
    UILabel moneyCoin;


    [SerializeField]
    UILabel lekanum;

    [SerializeField]
    UITexture  texture;
    [SerializeField]
    UILabel desc;

    prizeListData   data = null;

    Texture2D texture2D;

    [SerializeField]
    UISprite vipstate;

    long moneyleka;

    public void Show(prizeListData Huafei, long num)
    {
        lekanum.text = Huafei.val;
        desc.text = Huafei.pname;
        data = Huafei;
        moneyleka = Desk.Players[0].m_Coin5;
            Texture();
        if(Huafei.vip!="0")
        {
            vipstate.gameObject.SetActive(true);
            vipstate.spriteName = "vip"+Huafei.vip;
        }
        else
        {
            vipstate.gameObject.SetActive(false);
        }
    }
    public void Texture()
    {
        // The URL is the prize texture base, then ptype, a slash, then pid followed by
        // _125x125_1.png. For example, ptype 2 and pid 7 give base + 2/7_125x125_1.png.
        string url = GameConfig.URL_Prize_texture + data.ptype + "/" + data.pid + "_125x125_1.png";
        // The coroutine runs on UIManage.Self, so its lifetime is tied to that object rather than
        // to this card.
        UIManage.Self.StartCoroutine( GameWWW.VelnetraWWW(url, null, 5, 5f, 0f, new GameWWW.VelnetraWWWCallBack(DownLeka), null));
    }
    void DownLeka(int result, float btime, float etime, float delaytime, WWW www, object arg)
    {
        // On failure the card keeps its old texture, and texture2D keeps its previous value, which
        // is null if no download has succeeded yet.
        if (www != null && www.error == null)
        {
            texture.mainTexture = www.texture;
            texture2D = www.texture;
        }
    }

    public void Sm_click_ok( )
    {
        UIManage.Self.GetFrm<UIfrmLekabuy>().SHow(data, texture2D, Desk.Players[0].m_Coin5);
    }
}
