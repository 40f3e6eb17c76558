/*
 功  能：	游戏app更新数据接口
 */
using UnityEngine;
using System;
using System.Xml;

/// <summary>
/// GameVerInterface fetches update data in two ways: a static Android path and an HTTP check. Both
/// parse into the shared VerInfo and may offer an update.
/// </summary>
public class GameVerInterface : MonoBehaviour
{
    /// <summary>
    /// VerInfo is static, so every caller and every parse writes to this one instance.
    /// </summary>
    public static GameVerInfo VerInfo = new GameVerInfo();

    void Start()
    {}

    //启动apk
    public void CheckAPPVer()
    {

    }


    //apk获取更新数据
    public static void GetGameVerInfo()
    {
        // Native Android is queried only when the build is not a Unity3d pack.
        if (!HallConfig.IsUnity3dPack) {
            // The using block disposes the Java class reference even on early return.
            using (AndroidJavaClass verClass = new AndroidJavaClass(HallConfig.packageName)) {
                // A raw class pointer of 0 means the Java class could not be loaded, so the method
                // stops there.
                if (verClass.GetRawClass().ToInt32() == 0) {
                    return;
                }

                try {
                    // Any exception from the Java call is swallowed, which leaves VerInfo
                    // unchanged.
                    string VerInfoXML = verClass.CallStatic<string>("GetGameVerInfo");

                    if (VerInfoXML != null && VerInfoXML.Length > 0) {
                        SetGameVerInfo(VerInfoXML);
                    }
                }
                catch (Exception) {
                    
                }
            }
        }
    }


    //解析游戏版本数据
    public static void SetGameVerInfo(string xml)
    {
        string tip = string.Empty;
        // The upstate result and the title are both discarded; only the VerInfo fields are
        // updated.
        Decode_Update_msg(xml, ref tip);
    }


    //解析游戏版本数据
    private static int Decode_Update_msg(string msg, ref string tip)
    {
        // The method returns 0 when parsing fails before upstate is read.
        int nVer = 0;

        try {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(msg);
            XmlNode xml2 = null;
            XmlNode xml1 = xmlDoc.SelectSingleNode("root");
            // It expects <root><data upstate url title/><share msg surl/></root>. A missing node
            // or attribute throws and is caught.
            xml2 = xml1.SelectSingleNode("data");

            nVer = Convert.ToInt32(xml2.Attributes["upstate"].Value);
            VerInfo.AppGameUpdateURL = xml2.Attributes["url"].Value;
            tip = xml2.Attributes["title"].Value;

            // If share is missing, upstate, url and title are already stored, so a nonzero version
            // can come back with ShareMsg left as it was.
            xml2 = xml1.SelectSingleNode("share");
            VerInfo.ShareMsg = xml2.Attributes["msg"].Value;
            VerInfo.URLScanMa = xml2.Attributes["surl"].Value;
        }
        catch (Exception ex) {
            Debug.LogError(ex.Message);
        }

        return nVer;
    }

    //更新独乐game
    private void appupdate(string str)
    {
        // The string needs exactly four '_' parts: "a_b_c_d" sets m_pName="b", m_Qdid="c" and
        // m_Vercode="d". Part 0 is ignored.
        string[] appverinfo = str.Split('_');

        if (appverinfo.Length == 4)
        {
            VerInfo.m_pName = appverinfo[1];
            VerInfo.m_Qdid = appverinfo[2];
            VerInfo.m_Vercode = appverinfo[3];

            CheckVer();
        }
    }

    //打开更新的URL
    static void OpenUpdate()
    {
        // OpenUpdate exits the app whether or not a URL was opened.
        if (VerInfo.AppGameUpdateURL.Length > 0) {
            GameSDK.OpenNewURL(VerInfo.AppGameUpdateURL);
        }
        GameSDK.ExitApp();
    }

    private void CheckVer()
    {
        // Random.Range with ints excludes its upper bound, so the index stays between 0 and
        // Length-1.
        int urlidx = UnityEngine.Random.Range(0, GameConfig.URL_CheckVer.Length);
        string uri = GameConfig.URL_CheckVer[urlidx] + "?gid=" + GameConfig.GameId
             + "&sp=" + GameConfig.GameCurrSP + "&math=" + (int)Application.platform
             + "&qdid=" + VerInfo.m_Qdid
             + "&ver=" + VerInfo.m_Ver + "&vercode=" + VerInfo.m_Vercode
             + "&pname=" + VerInfo.m_pName;

        UIManage.Self.StartCoroutine(GameWWW.VelnetraWWW(uri, null, 3, 3, 0, VelnetraWWWCallBack, null));
    }

    private void VelnetraWWWCallBack(int result, float btime, float etime, float delaytime, WWW www, object arg)
    {
        string tip = string.Empty;

        // The response is only parsed when the request succeeded and returned non-empty text.
        if (result == 0 && www.error == null && www.text != null && www.text.Length > 0)
        {
            Debug.Log("GameVerInterface: VelnetraWWWCallBack:=" + www.text);
            int ret = Decode_Update_msg(www.text, ref tip);
            // A value of 1 shows dialog mode 1 only when an update URL exists. A value of 2 shows
            // mode 2. Any other value does nothing.
            if (ret == 1)
            {
                //强制更新
                if (VerInfo.AppGameUpdateURL.Length > 0)
                {
                    UIFrmTop msgfrm = UIManage.Self.GetFrm<UIFrmTop>();
                    msgfrm.OnOperRet += new UIFrmOperRet(frm_OnOperRet);
                    msgfrm.Show(1, tip);
                }
            }
            else if (ret == 2)
            {//普通提示更新
                UIFrmTop msgfrm = UIManage.Self.GetFrm<UIFrmTop>();
                msgfrm.OnOperRet += new UIFrmOperRet(frm_OnOperRet);
                msgfrm.Show(2, tip);
            }
        }
    }

    void frm_OnOperRet(int val)
    {
        // Only a result of 0 opens the update, and OpenUpdate ends the app. Other results are
        // ignored.
        if (val == 0)
        {
            OpenUpdate();
        }
    }
}

//游戏版本数据
public class GameVerInfo
{
    public string m_Qdid = "0";
    public string m_Ver = string.Empty;
    public string m_Vercode = "1";
    public string m_pName = string.Empty;
    public string ShareMsg = string.Empty;
    public string ShareURL = string.Empty;
    public string URLScanMa = string.Empty;
    public string AppGameUpdateURL = string.Empty;

    /// <summary>
    /// These getters read GameConfig on each access, so they reflect its current values.
    /// </summary>
    public string Gid
    {
        get
        { return GameConfig.GameId.ToString(); }
    }

    public string Sp
    {
        get
        { return GameConfig.GameCurrSP.ToString(); }
    }

    public string m_Gamever
    {
        get
        { return GameConfig.VersionId.ToString(); }
    }
}
