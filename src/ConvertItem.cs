/*
 * Shows one advertisement entry. Show fills title, time range and description from an ads record,
 * keeps its url and id, and starts a texture download whose callback sets the picture when ret is
 * 0. The details button opens the url if there is one, otherwise the id picks a frame to open.
 * Dragging is passed on to UIFrmConvert.
 */
using UnityEngine;

public class ConvertItem : MonoBehaviour
{
    [SerializeField]
    UILabel name;

    [SerializeField]
    UILabel time;
    [SerializeField]
    UILabel text;
    [SerializeField]
    UITexture texture;
    string Url=string.Empty;
    string id = string.Empty;
    public void Show(JsonAdsInfoLsit.adsinfolist adsinfolist, bool state)
    {
        // Url is cleared first so a hidden item keeps no link from an earlier record; id is not
        // cleared here.
        Url=string.Empty;
        if (state)
        {
            gameObject.SetActive(true);
            name.text = adsinfolist.title;
            time.text = OperWWW.Self.showTimestr(adsinfolist.stime, 1) + "~" + OperWWW.Self.showTimestr(adsinfolist.etime, 1);
            text.text = adsinfolist.describes;
            Url = adsinfolist.url;
            id = adsinfolist.id;
            // The file name is the text after the last '/'; with no '/', LastIndexOf gives -1 and
            // the whole string is used.
            int index = adsinfolist.img.LastIndexOf('/') + 1;
            string strfilename = adsinfolist.img.Substring(index, adsinfolist.img.Length - index);
            GameWWW.GetTexture(GameConfig.ImgDataPath + strfilename, "0", adsinfolist.img, adsinfolist.url, ads_downloadOK);
        }
        else
        {
            gameObject.SetActive(false);
        }
       
    }

    void ads_downloadOK(int ret, string num, Texture2D Tex, object arg)
    {
        if (ret == 0)
        {
            
            texture.mainTexture = Tex;

        }
    }

    public void Sm_Click_xiangqing()
    {
       
       UnityEngine.Debug.LogError("url = " + Url);

        if (Url != string.Empty)
        {
            UIManage.Self.OpenUrl(Url);
           
        }
        else
        {
            // With no url, id "0" opens the daily check frame and "-1" the UIfrmCaishen frame; any
            // other id does nothing.
            if (id == "0")
            {
                UIManage.Self.GetFrm<UIFrmDailyCheck>().SHow();
            }
            if (id=="-1")
            {
                UIManage.Self.GetFrm<UIfrmCaishen>().Show();
            }
            
        }
        
       
    }

    void OnDrag()
    {

        UIFrmConvert.Self.DragConvert();
    }
}
