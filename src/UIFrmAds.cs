/*
 * Ad popup that stays closed until SetAds supplies an image. SetAds also builds the link opened on
 * tap, which carries player and game parameters and a computed sign value.
 */
using UnityEngine;

public class UIFrmAds : UIFrmBase
{
    [SerializeField]
    UITexture imgAds;
    bool haveInit = false;
    
    string curradsUrl= string.Empty;

    public override void Show()
    {
        // Calls to Show are ignored until SetAds has received a non-null image.
        if (haveInit)
        {
            base.Show();
        }
        
    }

    public void SetAds(Texture2D img,string url)
    {
        if (img != null)
        {
            haveInit = true;
            this.imgAds.mainTexture = img;

            string token = "?";
            // A url with "?" after its first character gets "&", e.g. "a/b?x=1" becomes
            // "a/b?x=1&arr0=..."; "a/b" becomes "a/b?arr0=...".
            if (url.IndexOf("?") > 0)
            {
                token = "&";
            }

            int timestap = MessageLogic.Time_Server;


            // arr4 is computed over uid, game id, SP and server time concatenated in that order,
            // the same values sent as arr0–arr3.
            string sign = MessageDate.JalrevexPwdMd5(Desk.Players[0].Uid.ToString() + GameConfig.GameId.ToString() +
                                                     GameConfig.GameCurrSP.ToString() + timestap.ToString());
            curradsUrl = url + token + "arr0=" + Desk.Players[0].Uid + "&arr1=" + GameConfig.GameId + "&arr2=" + GameConfig.GameCurrSP +
                         "&arr3=" + timestap + "&arr4=" + sign + "&arr5=" + "0" + "&arr6=" + (int) Application.platform;
        }
    }
    public void sm_close_click()
    {
        Hide();
    }
    public void sm_ads_click()
    {
        // Opens the link only if SetAds built one; the popup closes either way.
        if (!this.curradsUrl.Equals(string.Empty))
        {
            UIManage.Self.OpenUrl(curradsUrl);
        }
        Hide();
    }
}
