/*
 * Takes a head photo from a device camera and uploads it. Show opens the panel only when a camera
 * exists, then starts a WebCamTexture feed, asking for permission the first time. Take freezes the
 * feed into a 640x480 picture and shows a movable crop frame. Save cuts the frame's area out and
 * sends it with the player's uid and password hash. The callback stops the camera, refreshes the
 * player info panel on success or shows the error text, and hides the panel; Cancel resumes the
 * live feed.
 */
using UnityEngine;
using System.Collections;

public class UIFrmUploadImg : UIFrmBase
{
    // 安卓的照片
    [SerializeField]
    UITexture androidImg;
    // 苹果的照片
    [SerializeField]
    UITexture iphoneImg;
    // 放置照片的
    UITexture photoImg;
    // 所有按钮的承载体
    [SerializeField]
    GameObject objBtns;
    [SerializeField]
    UISprite backSprite;
    // 取景框的线
    [SerializeField]
    UISprite lineImg;
    Transform lineTrans;
    // 全部按钮
    [SerializeField]
    GameObject[] btnArr;
    // 缩放提示
    [SerializeField]
    GameObject scaleObj;

    // 全部的摄像头
    WebCamDevice[] devices;

    // 摄像头贴图
    WebCamTexture tex;

    // 截屏贴图
    Texture2D savePic;

    bool isfaceCamrea = false;

    public void sm_Close_click()
    {
        if (tex != null)
        {
            tex.Stop();
        }
        this.Hide();
    }

    public void sm_OpenCamera_click()
    {
        BeginCamera();
    }

    /// <summary>
    /// btnArr[0] and [1] serve the live view and [2] and [3] serve a taken shot. The crop frame
    /// restarts at the centre, and the feed is paused rather than stopped so Cancel can resume it.
    /// </summary>
    public void sm_Take_click()
    {
        if (tex != null)
        {
            btnArr[1].SetActive(false);
            btnArr[2].SetActive(true);
            btnArr[3].SetActive(true);
            lineImg.enabled = true;
            scaleObj.SetActive(true);
            lineTrans.localPosition = Vector3.zero;
            
            // Copies up to a 640x480 block; a smaller camera texture fills only its own part.
            int w = Mathf.Min(640, tex.width);
            int h = Mathf.Min(480, tex.height);
            Color[] cList = tex.GetPixels(0, 0, w, h);
            savePic = new Texture2D(640, 480);
            savePic.SetPixels(0, 0, w, h, cList);

            tex.Pause();
        }
    }
    // 保存图片
    public void sm_Save_click()
    {
        // The frame position is measured from the picture centre, so adding 320 and 240 moves it
        // to the corner. For example, a frame 200 wide at x offset 300 gives 300-100+320 = 520,
        // which is clamped to 440.
        if (tex != null)
        {
            // 计算线的左间见位置
            int x = (int)lineTrans.localPosition.x - lineImg.width / 2+320;
            // The corner is clamped so the frame stays inside the 640x480 picture.
            if (x < 0) x = 0;
            if (x > 640 - lineImg.width) x = 640 - lineImg.width;
            // 线的下间见位置
            int y = (int)lineTrans.localPosition.y-lineImg.height/2+240;
            if (y < 0) y = 0;
            if (y > 480 - lineImg.height) y = 480 - lineImg.height;
            // 截屏
            Color[] cList = savePic.GetPixels(x, y, lineImg.width, lineImg.height);
            // 重保存
            Texture2D image = new Texture2D(lineImg.width, lineImg.height);
            image.SetPixels(cList);
            image.Apply();

            // Shown with no time, so the tip stays until UploadHeadCallback hides it.
            UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strImgUploading);
            // 发送照片
            GameWWW.UpLoadHead(Desk.Players[0].Uid,Desk.Players[0].pwdMd5, image, UploadHeadCallback);
        }
    }
    // 发送照片的回调
    void UploadHeadCallback(int result, string resultdesc, string filename)
    {
        // Result 0 counts as success, and the info panel is redrawn only if it is already visible.
        // In both cases this panel hides and the result code is logged through
        // velnetraTalkingData.
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        if (tex != null)
        {
            tex.Stop();
        }
        if (result == 0)
        {
            UIFrmPlayerinfo info = UIManage.Self.GetFrm<UIFrmPlayerinfo>();
            if (info.Visible)
            {
                info.Show(Desk.Players[0]);
            }
            this.Hide();
        }
        else
        {
            UIManage.Self.ShowAllSuccesTips(resultdesc, 3);
            this.Hide();
        }

        velnetraTalkingData.Self.SetUserEvent(UserWant.PlayerInfo, Desk.Players[0], null, "PlayerInfo _ChangeHead_photogeHead _result_" + result);
    }
    // 取消保存图片
    public void sm_Cancel_click()
    {
        // Resumes the paused feed and restores the live-view buttons; the next Take replaces
        // savePic.
        if (tex != null)
        {
            tex.Play();
            ShowCamera();
        }
    }
    // 关闭摄像头
    public void sm_CloseCamrea_click()
    {
        if (tex != null)
        {
            tex.Stop();
        }
        this.Hide();
    }
    // 开关摄像头
    void BeginCamera()
    {             
        // The first opening goes through the OpenCam permission coroutine. Later openings restart
        // the existing texture.
        if (CanCam())
        {
            if (tex == null)
            {
                StartCoroutine(OpenCam(false));
            }
            else
            {
                tex.Play();
                photoImg.enabled = true;
                photoImg.mainTexture = tex;
                ShowCamera();
            }
        }
    }

    public void ChangeCamera()
    {
        isfaceCamrea = !isfaceCamrea;
        showCamrea();
    }

    /// <summary>
    /// Reads the device list fresh on each call; the local variable hides the field and leaves it
    /// unchanged.
    /// </summary>
    bool CanCam()
    {
        WebCamDevice[] devices = WebCamTexture.devices;
        if (devices == null || devices.Length <= 0)
        {
            return false;
        }
        return true;
    }

    // 协程开摄像头
    IEnumerator OpenCam(bool isface)
    {
        // The isface argument is not read: the search always starts with a non-front camera.
        // photoImg stays hidden while permission is pending, and if permission is refused nothing
        // more happens.
        isfaceCamrea = false;
        photoImg.enabled = false;
        yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
        if (Application.HasUserAuthorization(UserAuthorization.WebCam))
        {
            devices = WebCamTexture.devices;
            showCamrea();
        }
    }

    /// <summary>
    /// Stops any earlier feed and uses the first device whose front-facing flag matches the wanted
    /// side. If none matches, tempCount stays 0 and device 0 is used; for example, a phone with
    /// only a front camera gives that camera even when rear is wanted. The feed requests photoImg's
    /// size at 12 fps.
    /// </summary>
    void showCamrea()
    {
        photoImg.enabled = false;
        if (tex != null)
        {
            tex.Stop();
        }
        if (devices == null || devices.Length <= 0)
        {
            return;
        }
        int tempCount = 0;
        for (int i = 0; i < devices.Length; i++)
        {
            if (isfaceCamrea == devices[i].isFrontFacing)
            {
                tempCount = i;
                break;
            }
        }

        string deviceName = devices[tempCount].name;
        tex = new WebCamTexture(deviceName, photoImg.width, photoImg.height, 12);
        //绑定相机纹理给image的材质球
        tex.Play();
        photoImg.enabled = true;
        photoImg.mainTexture = tex;

        ShowCamera();
    }

    #region ----------------UI系统-------------------
    /// <summary>
    /// With no camera the panel is not shown at all; the buttons stay hidden until a feed starts.
    /// </summary>
    public override void Show()
    {
        if (CanCam())
        {
            objBtns.gameObject.SetActive(false);
            base.Show();
            BeginCamera();
        }
    }

    /// <summary>
    /// photoImg always ends up as androidImg, and iphoneImg stays disabled. base.Init runs after
    /// these fields are set.
    /// </summary>
    protected override void Init()
    {             
        // 设置背景框大小
        backSprite.width = normalScreenWidth + 2;
        // 获取取景框线的位置属性
        lineTrans = lineImg.transform;
        lineTrans.localPosition = Vector3.zero;
        objBtns.gameObject.SetActive(false);
        iphoneImg.enabled = false;
        androidImg.enabled = true;
        photoImg = androidImg;

        base.Init();
    }

    void ShowCamera()
    {
        objBtns.gameObject.SetActive(true);
        lineImg.enabled = false;
        scaleObj.SetActive(false);
        btnArr[0].SetActive(true);
        btnArr[1].SetActive(true);
        btnArr[2].SetActive(false);
        btnArr[3].SetActive(false);
    }
    #endregion
}
