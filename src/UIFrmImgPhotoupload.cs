/*
 * Previews a candidate avatar and uploads it. SHow with state 1 previews a given texture and
 * remembers a previous id, so confirming replaces that image; other states clear the preview until
 * imgtexture supplies one. sm_choose_click calls a static changePic method on an Android Java
 * class. Sm_clilk_ok chooses between the replace request and the new-upload request, and both
 * report through UploadHeadCallback, which finishes in the TimeNewUpdate coroutine. A Windows
 * open-file dialog binding and a CJK character check sit alongside.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.IO;

using UnityEngine;
using System.Text.RegularExpressions;

public class UIFrmImgPhotoupload : UIFrmBase
{
    [SerializeField]
    private UITexture texture;
    public Texture2D img;
    /// <summary>
    ///  -1 拍照 1 选择图片 0全部关闭
    /// </summary>
    private int StateAmend = -1;
    /// <summary>
    /// Id of the image being replaced; it is reset to "0" on close.
    /// </summary>
    private string u_id = "0";
    public void SHow(int state, Texture2D texture2d, string Beforeid)
    {
        Show();
        StateAmend = state;
        if (state == 1)
        {
            texture.mainTexture = texture2d;
            img = texture2d;
            u_id = Beforeid;
        }
        else
        {
            texture.mainTexture = null;
        }
    }
    public void Sm_clilk_cloes()
    {
        StateAmend = 0;
        u_id = "0";
        Hide();
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
    }
    /// <summary>
    /// 选择相片
    /// </summary>
    public void sm_choose_click()
    {
        // The using block disposes the Java class reference when the call is done.
        using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
        {
            int RawClass = jc.GetRawClass().ToInt32();
            // A zero raw class pointer means no Java class was resolved, so nothing is called.
            if (RawClass == 0)
            {
                return;
            }
            try
            {
                // Any exception from the Java call is swallowed and the method just returns.
                jc.CallStatic("changePic", "UIHall", "androidCallBack", 128);
            }
            catch (Exception)
            {

                return;
            }
        }
    }

    IEnumerator GetTexture(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        // The downloaded texture is applied only on success; an error leaves the preview as it
        // was.
        if (www.isDone && www.error == null)
        {
            img = www.texture;
            texture.mainTexture = img;
            img.Apply();
        }
    }
    public void imgtexture(Texture2D t)
    {
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        texture.mainTexture = t;
        img = t;
        img.Apply();
    }

    #region 新图片服务器接口____
    private void UploadHeadCallback(int result, string resultdesc, string filename)
    {
        try
        {
            // Runs the follow-up as a coroutine; if starting it throws, a failure notice is shown
            // instead.
            StartCoroutine(TimeNewUpdate(result, resultdesc, filename));
        }
        catch (Exception)
        {

            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.HeadDelNo, 0);
        }


    }

    IEnumerator TimeNewUpdate(int result, string resultdesc, string filename)
    {
        // Result 0 means success: the head is refreshed, and after one second filename is parsed
        // as a number into m_Coin3 before player info reopens.
        if (result == 0)
        {
            GameWWW.GetImgHead(Desk.Players[0], 0, string.Empty);
            yield return new WaitForSeconds(1);//加载成功后等待一秒关闭

            UIManage.Self.GetFrm<UIFrmTips>().Hide();
            Desk.Players[0].m_Coin3 = long.Parse(filename);//返回三方ID
            UIManage.Self.GetFrm<UIFrmPlayerinfo>().Show(Desk.Players[0]);
            Hide();
        }
        else
        {

            UIManage.Self.ShowAllSuccesTips(resultdesc, 3);
            Hide();
        }
        // Logged for both outcomes, with the result code appended to the event text.
        velnetraTalkingData.Self.SetUserEvent(UserWant.PlayerInfo, Desk.Players[0], null, "PlayerInfo _ChangeHead_photogeHead _result_" + result);
    }



    //保存文件
    string LoadAssetBundle(string text)
    {
        string url = string.Empty;
        if (!File.Exists(Application.persistentDataPath + "/" + text))
        {
            File.Copy(text, Application.dataPath + "/" + "tupianbacke" + ".png", true);
        }
        url = "file:///" + Application.dataPath + "/" + "tupianbacke" + ".png";
        return url;
    }

    /// <summary>
    /// 确认上传头像
    /// </summary>
    public void Sm_clilk_ok()
    {
        // State 1 replaces the image identified by u_id. Otherwise a new upload needs a preview
        // texture, and without one only a notice is shown.
        if (StateAmend == 1)
        {
            UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.ModifyHead);
            GameWWW.ReUserHeadImg(Desk.Players[0].Uid, Desk.Players[0].pwdMd5, img, u_id, UploadHeadCallback);
        }
        else if (texture.mainTexture != null)
        {
            UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strImgUploading);
            GameWWW.UpLoadHeadNew(Desk.Players[0].Uid, Desk.Players[0].pwdMd5, img, UploadHeadCallback);
        }
        else
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.headupload, 0);
        }
    }

    #endregion
    #region win端访问文件夹
    public class WindowDll
    {

        /// <summary>
        /// Binds the Windows GetOpenFileName common-dialog function. The OpenFileName instance is
        /// marshalled in and back out, so the results are read from its fields after the call.
        /// </summary>
        [DllImport("Comdlg32.dll",
            SetLastError = true,
             ThrowOnUnmappableChar = true,
            CharSet = CharSet.Auto)]
        public static extern bool GetOpenFileName([In, Out] OpenFileName ofn);

        /// <summary>
        /// Public wrapper that forwards to the extern call and returns its result.
        /// </summary>
        public static bool GetOpenFileName1([In, Out] OpenFileName ofn)
        {
            return GetOpenFileName(ofn);
        }
    }

    //设置文件过滤器的格式
    // Filter = "文件名称|扩展名|文件名称|扩展名"
    // 必须为双数
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public class OpenFileName
    {
        /// <summary>
        /// 指定此结构的字节总数
        /// </summary>
        public int structSize = 0;

        /// <summary>
        /// 父窗口句柄,此IntPtr类型实际为HWND句柄，为指针类型我们传IntPtr.Zero
        /// </summary>
        public IntPtr dlgOwner = IntPtr.Zero;

        /// <summary>
        /// 实例对象
        /// </summary>
        public IntPtr instance = IntPtr.Zero;

        /// <summary>
        /// 指定文件类型的过滤器
        /// </summary>
        public string filter = null;

        /// <summary>
        /// 自定义的过滤器，当用户修改自定义过滤器的时候使用
        /// </summary>
        public string customFilter = null;

        /// <summary>
        /// 用来指定自定义过滤器的长度
        /// </summary>
        public int maxCustFilter = 0;

        /// <summary>
        /// 指定使用哪一对过滤器
        /// </summary>
        public int filterIndex = 0;

        /// <summary>
        /// 设置初始化对话框显示的文件名路径，如果有获取到的文件名将被放在该字段中
        /// </summary>
        public string file = null;

        /// <summary>
        /// file的长度
        /// </summary>
        public int maxFile = 0;

        /// <summary>
        /// 在初始化对话框中显示的文件名(不用包含路径)
        /// </summary>
        public string fileTitle = null;

        /// <summary>
        /// fileTitle的长度
        /// </summary>
        public int maxFileTitle = 0;

        /// <summary>
        /// 初始化文件夹路径
        /// </summary>
        public string initialDir = null;

        /// <summary>
        /// 指定对话框标题属设置
        /// </summary>
        public string title = null;

        /// <summary>
        /// 设置一些功能的标识，可以设置多个功能，多个功能之间用‘|’相连
        /// </summary>
        public int flags = 0;

        /// <summary>
        /// 指定路径名中文件名的偏移量
        /// </summary>
        public short fileOffset = 0;

        /// <summary>
        /// 文件名中的文件扩展名的偏移量
        /// </summary>
        public short fileExtension = 0;

        /// <summary>
        /// 为那些没有扩展名的文件指定默认的扩展名，如果用户没提供扩展名则自动使用该扩展名
        /// </summary>
        public string defExt = null;

        public IntPtr custData = IntPtr.Zero;//数据结构中的自定义数据，用于传递给回调函数   

        /// <summary>
        /// 是一个指针，指向一个钩子函数，只有enablehook标识被置位时才有用   
        /// </summary>
        public IntPtr hook = IntPtr.Zero;


        /// <summary>
        /// 指向一个定义对话框模板的以NULL结尾的字符串，它的名字必须在资源文件中（*.RC）
        /// 标识位OFN_ENABLETEMPLATE或OFN_ENABLETEMPLATEHANDLE置位时要用到它
        /// </summary>
        public string templateName = null;
        /// <summary>
        /// 保留
        /// </summary>
        public IntPtr reservedPtr = IntPtr.Zero;
        /// <summary>
        /// 保留
        /// </summary>
        public int reservedInt = 0;
        /// <summary>
        /// 用来设定一些其他附加的标识位
        /// </summary>
        public int flagsEx = 0;
    }
    #endregion

    #region 验证头像的规则

    /// <summary>
    /// 检测是否有中文字符
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public bool CheckStringChineseReg(string text)
    {
        // Returns true if any character falls in U+4E00..U+9FA5; for example, one ideograph among
        // Latin letters is enough.
        bool flag = false;
        Regex regex = new Regex("[\u4e00-\u9fa5]");    // 验证中文  
        if (regex.IsMatch(text))
        {
            flag = true;
            return flag;
        }
        flag = false;
        return flag;
    }

    #endregion
}
