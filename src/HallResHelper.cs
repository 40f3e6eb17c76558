/*
 * Loads text assets from Resources and keeps a logo atlas, taken from a downloaded asset bundle,
 * in a static field that GetUinfo_Logo reads sprites from.
 */
using UnityEngine;
using System.Collections;

public class HallResHelper : MonoBehaviour
{
    public static UIAtlas LogoAssetAtlas = null;

    public static TextAsset LoadTexgAsset(string path)
    {
        TextAsset textAsset = Resources.Load(path) as TextAsset;
        if (textAsset == null)
            Debug.LogError(" load " + path + "  false");
        return textAsset;
    }


    public static void DownLoadRes(string url, MonoBehaviour mon,DownLoadCallBack callback)
    {
    }

    /// <summary>
    /// Waits for the request to finish, then tries to load "UILogoAtlas" from its bundle. A load
    /// exception leaves LogoAssetAtlas null, and the callback still receives the WWW either way.
    /// </summary>
    private static IEnumerator IE_DownLoadRes(string url, MonoBehaviour mon, DownLoadCallBack callback)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www.assetBundle != null)
        {
            try
            {
                LogoAssetAtlas = www.assetBundle.Load("UILogoAtlas", typeof(UIAtlas)) as UIAtlas;
            }
            catch (System.Exception e)
            {
                LogoAssetAtlas = null;
            }
        }
        if (callback != null)
        {
            callback(www); 
        }
    }

    /// <summary>
    /// Sprites are looked up by the decimal text of type. With no atlas loaded, it returns null and
    /// leaves Atlas untouched.
    /// </summary>
    public static UISpriteData GetUinfo_Logo(int type,ref UIAtlas Atlas)
    {
        if (LogoAssetAtlas == null)
        {
            return null;
        }

        Atlas = LogoAssetAtlas;

        return LogoAssetAtlas.GetSprite(type.ToString());
    }

}
