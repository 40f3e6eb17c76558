using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIFrmSystem : UIFrmBase
{
    #region Character param

    [SerializeField]
    private UITexture headimg_web;
    [SerializeField]
    private UISprite uiBackground;
    [SerializeField]
    private UILabel nickName;
    [SerializeField]
    private UILabel IDname;
    [SerializeField]
    private UILabel coinNum0;
    [SerializeField]
    private UILabel coinNum1;
    [SerializeField]
    private UISprite VipLv;
    bool IsAddEvent = false;

    [SerializeField]
    private UISprite imgChongzhi;

    [SerializeField]
    public UISprite fxjb;

    [SerializeField]
    GameObject msgdian;
    [SerializeField]
    UISprite uerdian;
    [SerializeField]
    GameObject[] btnMore;
    #endregion

    [SerializeField]
    private UILabel Hong_numbg;

    //推荐
    [SerializeField]
    GameObject TuiJian;
    [SerializeField]
    private UILabel Tuijianname;
    [SerializeField]
    private UITexture Tuijianbg;
    private bool stateTuijian = false;

    //易冒泡按钮
    [SerializeField]
    GameObject YIyuanbg;
    [SerializeField]
    private UILabel YIyuantext;
    [SerializeField]
    private UITexture YIyuanimg;
    private bool stateyiyuan = false;

    [SerializeField]
    GameObject[] Btnreturn;
    [SerializeField]
    GameObject Btnregin;
    [SerializeField]
    UIPanel BtnreginUIpanel;
	[SerializeField]
	GameObject BtnBegin;

    //兑换按钮
    [SerializeField]
    GameObject exchange;
    //红包按钮
    [SerializeField]
    GameObject Hongbao;
    //排行榜按钮
    [SerializeField]
    GameObject Paihang;


    GameObject ProgressRoot;                          //下载进度的根节点
    GameObject ico_Progress;
    UILabel label_Progress;
    private static UIFrmSystem self = null;
    public static UIFrmSystem Self                      //单例
    {
        get { return UIFrmSystem.self; }
    }
    bool isShowProgress;
    public bool IsShowProgress
    {
        get { return isShowProgress;  }
        set { isShowProgress = value; }
    }
    float f_ProgressNum;
    public float ProgressNum
    {
        get { return f_ProgressNum; }
        set { f_ProgressNum = value; }
    }
    float psTime;
    float deltaTime;
    int countinfoNew;
    public bool isDibao;
    void Awake()
    {
        if (UIFrmSystem.self == null)
        {
            UIFrmSystem.self = this;
        }
        UICamera.onScreenResize += Uibaclgroud;

        ico_Progress = base.transform.Find(TCP_SaveGameObjectPath.Static_TCP_SaveGameObjPath_Const.yiYuanYouBaoIco_Progress_Path).gameObject;
        label_Progress = base.transform.Find(TCP_SaveGameObjectPath.Static_TCP_SaveGameObjPath_Const.yiYuanYouBaoLabel_Progress_Path).gameObject.GetComponent<UILabel>();

        ProgressRoot = ico_Progress.transform.parent.gameObject;
        ProgressRoot.SetActive(false);

        IsShowProgress = false;
        ProgressNum = 0.0f;
    }
    int canshow = -1;

    public override void Show()
    {
    
        UIManage.Self.GetFrm<UIFrmBG>().SHowBGTop(true);
        if (IsAddEvent == false)
        {
            IsAddEvent = true;
            MessageLogic.event_DeskPlayerChangeInfo += new Event_Player_Change(this.MessageLogic_event_DeskPlayerChangeInfo);
        }

        setInfo();

        if (canshow < 0)
        {
            canshow = CanShowMore();
            if (canshow > 0)
            {
                btnMore[0].SetActive(true);
                btnMore[1].SetActive(false);
            }
            else
            {
                btnMore[0].SetActive(false);
                btnMore[1].SetActive(true);
            }
        }
               

        base.Show();
        BtnreturnShow(true);
        BtnreginUIpanel.depth = 555;

        StartCoroutine(Lingqjl());

        TuiJian.SetActive(false);
        YIyuanbg.SetActive(false);

        int Zong = 0;
        for (int i = 0; i < Room.DQHong.Count; i++)
        {
            if (Room.DQHong[i].Hong_state == 0)
            {
                Zong = Zong + 1;
            }
        }
        if (Zong > 0)
        {
            Hong_numbg.gameObject.SetActive(true);
            Hong_numbg.text = Zong + "+";
        }
        else
        {
            Hong_numbg.gameObject.SetActive(false);
        }

        #region update

        if (TCP_SaveGameObject.Self.Eail_Num <= 0)
        {
            TCP_SaveGameObject.Self.Eail_Num = 0;  //防止出现负数
            if (TCP_SaveGameObject.Self.Dic_save_GameObject[SAVEGAMEOBJECT_KEYS.SAVEGAMEOBJECT_KEYS_BUTTON_EAIL] != null)
            {
                sm_TCPMsg_Click(TCP_SaveGameObject.Self.Dic_save_GameObject[SAVEGAMEOBJECT_KEYS.SAVEGAMEOBJECT_KEYS_BUTTON_EAIL]);  //恢复透明度 -- 闪烁停止

                if (UIManage.Self.Dic_TcpMessageBuffer.Count > 0)
                {
                    foreach (PANEL_FLASHING pf in UIManage.Self.Dic_TcpMessageBuffer.Keys)
                    {
                        if (pf == PANEL_FLASHING.EMAIL_PANEL_FLASHING)
                        {
                            UIManage.Self.Dic_TcpMessageBuffer[pf].Clear();
                            break;
                        }
                    }
                }
            }
        }

        if (TCP_SaveGameObject.Self.FriendsChat_Num <= 0)
        {
            //防止出现负数
            TCP_SaveGameObject.Self.FriendsChat_Num = 0;
            if (TCP_SaveGameObject.Self.Dic_save_GameObject[SAVEGAMEOBJECT_KEYS.SAVEGAMEOBJECT_KEYS_BUTTON_FRIENDSCHAT] != null)
            {
                sm_TCPMsg_Click(TCP_SaveGameObject.Self.Dic_save_GameObject[SAVEGAMEOBJECT_KEYS.SAVEGAMEOBJECT_KEYS_BUTTON_FRIENDSCHAT]);  //恢复透明度 -- 闪烁停止

                if (UIManage.Self.Dic_TcpMessageBuffer.Count > 0)
                {
                    foreach (PANEL_FLASHING pf in UIManage.Self.Dic_TcpMessageBuffer.Keys)
                    {
                        if (pf == PANEL_FLASHING.CHAT_PANEL_FLASHING)
                        {
                            UIManage.Self.Dic_TcpMessageBuffer[pf].Clear();
                        }
                    }
                }
            }
        }
        #endregion


      AnniuSHow();

			
		} 

    public void BtnreginUIpanelState(bool state)
    {
        BtnreginUIpanel.gameObject.SetActive(state);
    }

	/// <summary>
	/// 按钮显示，显示从接口获取的按钮
	/// </summary>
	public void  AnniuSHow(){

		//兑换按钮,红包按钮，排行榜
		Hongbao.SetActive(true);
		exchange.SetActive(true);
		Paihang.SetActive(true);
		if (OperWWW.Self.Tuijianyiyuan.Count > 0) {
						if (OperWWW.Self.Tuijianyiyuan [0].data.Count > 0) {
								for (int i = 0; i < OperWWW.Self.Tuijianyiyuan[0].data.Count; i++) {
										if (OperWWW.Self.Tuijianyiyuan [0].data [i].button_type == "0") {
												if (OperWWW.Self.Tuijianyiyuan [0].data [i].visable == "Y") {
														TuiJian.SetActive (true);
														Tuijianname.text = OperWWW.Self.Tuijianyiyuan [0].data [i].name;
														if (this.gameObject.activeSelf) {
																StartCoroutine (TuiTupian (OperWWW.Self.Tuijianyiyuan [0].data [i].pic, OperWWW.Self.Tuijianyiyuan [0].data [i].button_type));
														}
												} else {
														TuiJian.SetActive (false);
												}
										} else if (OperWWW.Self.Tuijianyiyuan [0].data [i].button_type == "1") {
												if (OperWWW.Self.Tuijianyiyuan [0].data [i].visable == "Y") {
														if (!Room.tuijian.Contains (OperWWW.Self.Tuijianyiyuan [0].data [i])) Room.tuijian.Add (OperWWW.Self.Tuijianyiyuan [0].data [i]);
														YIyuanbg.SetActive (true);
														YIyuantext.text = OperWWW.Self.Tuijianyiyuan [0].data [i].name;
														if (this.gameObject.activeSelf) {
																StartCoroutine (TuiTupian (OperWWW.Self.Tuijianyiyuan [0].data [i].pic, OperWWW.Self.Tuijianyiyuan [0].data [i].button_type));
														}
												} else {
														YIyuanbg.SetActive (false);
												}
										} else if (OperWWW.Self.Tuijianyiyuan [0].data [i].button_type == "2") {
												//兑换按钮
												if (OperWWW.Self.Tuijianyiyuan [0].data [i].visable == "Y") {
														exchange.SetActive (true);
												} else {
														exchange.SetActive (false);
												}
										} else if (OperWWW.Self.Tuijianyiyuan [0].data [i].button_type == "3") {
												//红包按钮
												if (OperWWW.Self.Tuijianyiyuan [0].data [i].visable == "Y") {
														Hongbao.SetActive (true);
												} else {
														Hongbao.SetActive (false);
												}
										} else if (OperWWW.Self.Tuijianyiyuan [0].data [i].button_type == "7") {
												//排行榜
												if (OperWWW.Self.Tuijianyiyuan [0].data [i].visable == "Y") {
														Paihang.SetActive (true);
												} else {
														Paihang.SetActive (false);
												}
										}
								}
						} 
				}
		} 

	IEnumerator TuiTupian(string url,string button_type)
	{
		if (button_type == "1" && !stateyiyuan) {
						WWW www = new WWW (url); 
						yield return www; 
						if (www.error == null && www.texture != null) {
								Texture2D pic = (Texture2D)www.texture;  
								stateyiyuan = true;
								YIyuanimg.mainTexture = pic;
						} 
				} else if (button_type == "0" && !stateTuijian) {
						WWW www = new WWW (url); 
						yield return www; 
						if (www.error == null && www.texture != null) {
								Texture2D pic = (Texture2D)www.texture;  
								stateTuijian = true;
								Tuijianbg.mainTexture = pic;
						} 
				}
	}

    /// <summary>
    /// 大厅红包按钮上的红点显示
    /// </summary>
    public void HongnumSHow()
    {
        int Zong = 0;
        for (int i = 0; i < Room.DQHong.Count; i++)
        {
            if (Room.DQHong[i].Hong_state == 0)
            {
                Zong = Zong + 1;
            }
        }
        if (Zong > 0)
        {
            Hong_numbg.gameObject.SetActive(true);
            Hong_numbg.text = Zong + "+";
        }
        else
        {
            Hong_numbg.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 返钻兼容性问题 -- 存在小部分用户SDK不支持 -- 防止崩溃
    /// </summary>
    /// <returns></returns>
    public IEnumerator Lingqjl()
    {

        Player p = Desk.Players[0];
        WWWForm form = new WWWForm();
        form.AddField("uid", p.Uid);
        WWW www = new WWW(GameConfig.URl_LingQjl, form);
        yield return www;
        if (int.Parse(www.text.Trim())==0)
        {
            fxjb.gameObject.SetActive(true);
        }
        else
        {
            fxjb.gameObject.SetActive(false);
        }
    }
    private void MessageLogic_event_DeskPlayerChangeInfo(Player p, int type)
    {
        if (p.PlayerIndex==0)
        {
            setInfo();
        }
    }
    
    private void setInfo()
    {
        Player p = Desk.Players[0];
        nickName.text = string.Format("{0}", MessageLogic.NameRegex(p.Nick));
        IDname.text = p.Userid;
        
        if (p.MeiliLevel != 0)
        {
            VipLv.spriteName = "Meili_" + p.MeiliLevel;
            VipLv.gameObject.SetActive(true);
        }
        else {
            VipLv.gameObject.SetActive(true);
            VipLv.spriteName = "Meili_" + p.MeiliLevel;
        }
        string hand = p.Newhead;
        string hand2 = p.Newhead;
        int g = hand.Length;
        if (g > 4)
        {
            if (hand2.Substring(g - 4, 4).Equals(".png") || hand2.Substring(g - 4, 4).Equals(".jpg"))
            {
                hand = hand.Substring(0, hand.Length - 4);
            }
        }
        headimg_web.mainTexture = ResHelper.Self.GetHeadImg(p.HeadImgName,p);
        if(p.Newhead!=string.Empty)
            GameWWW.GetHeadImg(p.Newhead, "0", p.Uid, cb_loadHead); 
        long coin0 = p.m_Coin0;

        if (coin0 >= 100000000)
        {
            coinNum0.text = (Math.Round(coin0 / 100000000f, 1)) + ConstString.coinScale[8];
        }
        else if (coin0 >= 10000)
        {
            coinNum0.text = (Math.Round(coin0 / 10000f, 1)) + ConstString.coinScale[4];
        }
        else
        {
            coinNum0.text = coin0.ToString();
        }
        coinNum1.text = string.Format("{0:N0}", p.m_Coin1);
        if (p.VipLevel > 0)
        {
            imgChongzhi.spriteName = "ico60_6";
        }
        else
        {
            imgChongzhi.spriteName = "ico60_6";
        }
		
        tranSelf.localPosition = Vector3.zero;
        tranSelf.localScale = new Vector3(1, 1, 1);
        int realScreenHeight = UIFrmBase.normalScreenWidth; 
        uiBackground.width = realScreenHeight;
    }

    float dtime = 0.1f;
    int rotateVal = 360;
    float AllTime = 15f;//更新头像判断时间
    string nameNew = string.Empty;
    void Update()
    {
        deltaTime += Time.deltaTime;
        if (deltaTime > AllTime)
        {
            if (nameNew == string.Empty && Desk.Players[0].Newhead != string.Empty)
            {
                GameWWW.GetImgHead(Desk.Players[0], 0, string.Empty);
                nameNew = Desk.Players[0].Newhead;
                if (Desk.Players[0].Newhead != string.Empty)
                {
                    GameWWW.GetHeadImg(Desk.Players[0].Newhead, "0", Desk.Players[0].Uid, cb_loadHead);
                }
            }
            else if (nameNew != Desk.Players[0].Newhead)
            {
                if (Desk.Players[0].Newhead != string.Empty)
                {
                    GameWWW.GetHeadImg(Desk.Players[0].Newhead, "0", Desk.Players[0].Uid, cb_loadHead);
                }
                nameNew = Desk.Players[0].Newhead;
            }

            deltaTime = 0;
        }
    }

    void OnDestroy()
    {
        UICamera.onScreenResize -= Uibaclgroud;
    }

    //画面适配背景图自动刷新
    public void Uibaclgroud()
    {
        float scale = 480f / Screen.height;
        uiBackground.width = (int)(Screen.width * scale) + 10;
    }
    private void cb_loadHead(int ret, string num, Texture2D Tex, object uid)
    {
        if (ret == 0)
        {
            headimg_web.mainTexture = Tex;
        }
      }
    #region sm
    public void sm_Friend_click()
    {
       
    }
    public void sm_PlayerClick()
    {
        UIManage.Self.Sm_Click_cloesAll();
        UIManage.Self.GetFrm<UIFrmPlayerinfo>().UiUserfrmstate(0);
        UIManage.Self.ShowPlayerInfo(Desk.Players[0]);

    }

    public void sm_shop_click()
    {
        UIManage.Self.Sm_Click_cloesAll();
        UIManage.Self.ShowShop();

    }

    public void sm_kchong_click()
    {
        UIManage.Self.Sm_Click_cloesAll();
        UIManage.Self.GetFrm<UIFrmPayOne>().Show(Desk.Players[0], 3, Room.RoomList[0]);
    }

    public void sm_bag_click()
    {
        UIManage.Self.ShowMyBag(1);
    }

    public void AnnTIoazhuang()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
        {
            if (jc.GetRawClass().ToInt32() == 0)
            {
                return;
            }
            try
            {
                for (int i = 0; i < Room.tuijian.Count; i++)
                {
                    if (Room.tuijian[i].button_type == "0")
                    {
                        jc.CallStatic("openGame", Room.tuijian[i].name,
                                      Room.tuijian[i].fexe, Room.tuijian[i].act, Room.tuijian[i].link);
                    }
                }

            }
            catch (Exception) { }
        }
    }

    public void sm_bank_click()
    {
        if (Desk.Players[0].IsBankPwd == false)
        {
            UIManage.Self.PasswordStart = PASSWORDSTART.SET_PASSWORDSTART;
            string[] cnInfo = ConstString.Constring.strBankOper3.Split('|');
            UIManage.Self.ShowInputPwd(cnInfo[0], string.Empty, cnInfo[1], null, checkPwd, cback_setpwd);
        }
        else
        {
            UIManage.Self.PasswordStart = PASSWORDSTART.IMPORT_PASSWORDSTART;
            string[] cnInfo = ConstString.Constring.strBankOper4.Split('|');
            UIManage.Self.ShowInputPwd(cnInfo[0], string.Empty, cnInfo[1], null, checkPwd, cback_setLogin);
        }
    }
  

    private bool checkPwd(string val)
    {
        int length = val.Length;
        if (length > 5 && length < 31)
        {
            return true;
        }
        return false;
    }
    private void cback_setLogin(string val, byte oper)
    {
        if (oper == 1)
        {
            string encodePwd = MessageDate.JalrevexPwdMd5(val);
            MessageLogic.SendMsg_2_31(1, encodePwd, string.Empty, 0);
        }
    }
    private void cback_setpwd(string val, byte oper)
    {
        if (oper == 1)
        {
            if (val != string.Empty)
            {
                if (val.Length == 6)
                {
                    string encodePwd = MessageDate.JalrevexPwdMd5(val);
                    MessageLogic.SendMsg_2_31(2, string.Empty, encodePwd, 0);
                }
                else
                {
                    string[] cnInfo = ConstString.Constring.strBankOper3.Split('|');
                    UIManage.Self.GetFrm<AllSuccesTips>().Show(cnInfo[1], 0);
                }
            }
            else
            {
                UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.strSafeBoxTip18, 0);
            }
        }
    }

    public void Sm_Xinxiang_click()
    {
		UIManage.Self.Sm_Click_cloesAll(); UIManage.Self.ShowCtrlTips();
    }
    /// <summary>
    /// 易元购方法
    /// </summary>
    public void Sm_yiyuangou()
    {
        IsShowProgress = true;
        for (int i = 0; i < Room.tuijian.Count; i++)
        {
            if (Room.tuijian[i].button_type == "1")
            {
                Debug.LogError("Room.tuijian[i].name = " + Room.tuijian[i].name+" , Room.tuijian[i].fexe = "+ Room.tuijian[i].fexe + " , Room.tuijian[i].act = " + Room.tuijian[i].act + " , Room.tuijian[i].link = " + Room.tuijian[i].link);
            }
        }
        using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
        {
            if (jc.GetRawClass().ToInt32() == 0)
            {
                return;
            }
            try
            {
                for (int i = 0; i < Room.tuijian.Count; i++)
                {
                    if (Room.tuijian[i].button_type == "1")
                    {
                        jc.CallStatic("openGame", Room.tuijian[i].name,
                                      Room.tuijian[i].fexe, Room.tuijian[i].act, Room.tuijian[i].link);
                    }
                }

            }
            catch (Exception) { }
        }
    }



    public void sm_task_click()
    {
        UIManage.Self.Sm_Click_cloesAll(); UIManage.Self.ShowTask();
    }

    public void sm_caishen_click()
    {
        UIManage.Self.Sm_Click_cloesAll(); UIManage.Self.ShowCaishen();
    }
    //排行榜按钮
    public void sm_PaiHang_click()
    {
        UIManage.Self.ShowPaiHang();
    }
    /// <summary>
    /// 大厅红包按钮
    /// </summary>
    public void Sm_Hongb_click()
    {
        UIManage.Self.Sm_Click_cloesAll();
        UIManage.Self.ShowHongb();
    }
    /// <summary>
    /// 设置按钮
    /// </summary>
    public void sm_set_click()
    {
        UIManage.Self.GetFrm<UIFrmSeting>().Show();
    }

    public void sm_leida_click()
    {UIManage.Self.Sm_Click_cloesAll();
        UIManage.Self.GetFrm<UIFrmMyFriend>().Show();
    }

  
    public void sm_chongzhi_click()
    {
        UIManage.Self.Sm_Click_cloesAll();
		
        UIManage.Self.ShowChongzhi();
    }

    ShopItem shopItemLedou = null;
    public void Sm_click_ledou()
    {
        ShopType tempStatic = null;
        for (int i = 0; i < GameConfig.ShopList.List.Count; i++)
        {
            if (GameConfig.ShopList.List[i].ShopID == 5)
            {
                tempStatic = GameConfig.ShopList.List[i];
                break;
            }
        }
        if (tempStatic != null)
        {
            for(int i=0;i<tempStatic.ItemList.Count;i++)
            {
                shopItemLedou = tempStatic.ItemList[i];
            }
        }
        UIManage.Self.GetFrm<UIFrmExchange>().ShowBuyItem(shopItemLedou, 2);
    }
    /// <summary>
    /// 活动优惠按钮
    /// </summary>
    public void sm_active_click()
    {
            UIManage.Self.Sm_Click_cloesAll();
             UIManage.Self.GetFrm<UIFrmConvert>().Show();
    }
    public void sm_convert_click()
    {
        UIManage.Self.Sm_Click_cloesAll();
        UIManage.Self.GetFrm<UIFrmHf>().Show();  //兑换按钮 -- 话费兑换界面
    }

    //大厅开始游戏点击返回按钮
    public void Sm_return()
    { 
        UIManage.Self.GetFrm<UIFrmRoom_txt>().Show();
        BtnreturnShow(true);
    }
    //鼠标按下的时候
    public void MouseDown()
    {
        StartCoroutine(OnMouseDown());
    }

    public void MousUp()
    {
		if (Input.GetMouseButtonUp(0))
		{
			if (Btnregin.transform.localPosition.y > 0)
			{
				if (Btnregin.transform.localPosition.y > UIFrmBase.normalScreenHeight / 2 - 150)
				{
					TweenPosition.Begin(Btnregin, AniTime, new Vector3(0, UIFrmBase.normalScreenHeight / 2 - 150, 0));
				}
				else
				{
					TweenPosition.Begin(Btnregin, AniTime, new Vector3(0, Btnregin.transform.localPosition.y, 0));
				}
			}
			else if (Btnregin.transform.localPosition.y < 0)
			{
				if (Btnregin.transform.localPosition.y < -UIFrmBase.normalScreenHeight / 2 + 150)
				{
					TweenPosition.Begin(Btnregin, AniTime, new Vector3(0, -UIFrmBase.normalScreenHeight / 2 + 150, 0));
				}
				else
				{
					TweenPosition.Begin(Btnregin, AniTime, new Vector3(0, Btnregin.transform.localPosition.y, 0));
				}
			}
			else
			{
				TweenPosition.Begin(Btnregin, AniTime, new Vector3(0, Btnregin.transform.localPosition.y, 0));
			}
		}
    }
    IEnumerator OnMouseDown()
    {  
        Vector3 ScreenSpace = Btnregin.transform.localPosition;
        Vector3 offset = Btnregin.transform.localPosition - new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z);
        while (Input.GetMouseButton(0))
        {
            Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z);
            Vector3 CurPosition = curScreenSpace + offset;
            Btnregin.transform.localPosition = CurPosition;
            yield return new WaitForFixedUpdate();
        }
    }
    public void Sm_clike_jinbi()
    {

        UIManage.Self.Sm_Click_cloesAll();
        UIManage.Self.GetFrm<UIFrmShare>().Show();
    }

    public void Sm_clike_jinbfff()
    {
        UIManage.Self.Sm_Click_cloesAll();
        UIManage.Self.GetFrm<UIFrmluckycard>().Show();
    }

    public void BtnreturnShow(bool type)
    {
        if (type)
        {
            Btnreturn[0].SetActive(true);
            Btnreturn[1].SetActive(true);
            Btnreturn[2].SetActive(false);
			Sm_BtnBegin(true);
        }
        else
        {

            Btnreturn[0].SetActive(false);
            Btnreturn[1].SetActive(false);
            Btnreturn[2].SetActive(true);
			Sm_BtnBegin(false);
        }
    }

    public void sm_login_click()
    {
        UIManage.Self.ShowLogin();
    }
    public void sm_more_click()
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
            {
                if (jc.GetRawClass().ToInt32() == 0)
                {
                    return;
                }
                try
                {
                    jc.CallStatic("ShowMoreGame");
                }
                catch (Exception)
                {
                    return;
                }
            }
        }
#endif  
    }

    public int CanShowMore()
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
            {
                if (jc.GetRawClass().ToInt32() == 0)
                {
                    return 0;
                }
                try
                {

                   return jc.CallStatic<int>("canShowMore");

                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }
#endif
        return 0;
    }

    #endregion


    //大厅开始游戏按钮
	public void Sm_BtnBegin(bool state){
		if(state){
			BtnBegin.SetActive(true);
		}else{
			BtnBegin.SetActive(false);
		}
	}
    public void Sm_Clikc_begin()
    {
        MessageLogic.roomType = -1;
        MessageLogic.roomLaba = true;
        Player p = Desk.Players[0];
         
        bool bo = false;
        for (int i = Room.RoomList.Count - 1; i >= 0; i--)
        {
            if (Room.RoomList[i].RoomIndex == 3 || Room.RoomList[i].RoomIndex == 5)
            {
                continue;
            }
            int ret = Room.checkCanEnterRoom2(p, Room.RoomList[i]);
            if (ret == 0)  //0-OK;1-没钱、可兑换或充值;2-没钱、可救济或充值
            {
                Desk.IsdeskPwd = false;

                UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadingGame);
                UIManage.Self.EnterRoom(Room.RoomList[i], 0, 0);

                velnetraTalkingData.Self.SetUserEvent(UserWant.InRoom, Desk.Players[0], Room.RoomList[i], "in room begin");

                break;
            }
            else if (ret == 1 && i == 0)
            {
                isDibao = true;
                bool SendYYYZF = false;
                SendYYYZF = Room.checkCanEnterRoom(p, Room.RoomList[i], true);

                if (isDibao == true && SendYYYZF == true)
                {
                    isDibao = false;
                    break;
                }
                else if (isDibao == true)
                {
                    UIManage.Self.GetFrm<UIFrmPayOne>().Show(p, 1, Room.RoomList[i]);
                }
                if (Room.checkCanEnterRoom(p, Room.RoomList[i], true) == true)
                {
                    isDibao = false;
                    break;
                }
                else if (isDibao == true)
                {
                    UIManage.Self.GetFrm<UIFrmPayOne>().Show(p, 1, Room.RoomList[i]);
                }
                else
                {
                    UIManage.Self.GetFrm<UIFrmPayOne>().Show(p, 0, Room.RoomList[i]);
                }
                break;
            }
        }
    }

    #region TCP实现顶部和底部导航栏的按钮在主界面的闪烁效果

    public void TCP_ObtainGameObject(SAVEGAMEOBJECT_KEYS savegameobject_key, float from, float to, float duration, UITweener.Style style)
    {
        GameObject go = null;
        if (TCP_SaveGameObject.Self.Dic_save_GameObject.TryGetValue(savegameobject_key, out go))
        {
            if (go.GetComponent<TweenAlpha>() == null)
            {
                go.AddComponent<TweenAlpha>();
            }
            go.GetComponent<TweenAlpha>().from = from;
            go.GetComponent<TweenAlpha>().to = to;
            go.GetComponent<TweenAlpha>().duration = duration;
            go.GetComponent<TweenAlpha>().style = style;
            go.GetComponent<TweenAlpha>().enabled = true;
            go.GetComponent<TweenAlpha>().ResetToBeginning();
            go.GetComponent<TweenAlpha>().PlayForward();
        }


        GameObject message_go = null;
        if (TCP_SaveGameObject.Self.Dic_save_GameObject.TryGetValue(savegameobject_key + 1, out message_go))
        {
            message_go.SetActive(true);
        }
    }
    public void sm_TCPMsg_Click(GameObject go)
    {
        GameObject message_go = null;

        SAVEGAMEOBJECT_KEYS save_key = SAVEGAMEOBJECT_KEYS.SAVEGAMEOBJECT_KEYS_NULL;

        foreach (KeyValuePair<SAVEGAMEOBJECT_KEYS, GameObject> kvp in TCP_SaveGameObject.Self.Dic_save_GameObject)
        {
            if (kvp.Value == go)
            {
                save_key = kvp.Key;
                break;
            }
        }

        save_key = save_key + 1;
        if (go.GetComponent<TweenAlpha>() != null)
        {
            go.GetComponent<TweenAlpha>().from = 1f;
            go.GetComponent<TweenAlpha>().to = 1f;
            go.GetComponent<TweenAlpha>().duration = AniTime;
            go.GetComponent<TweenAlpha>().style = UITweener.Style.Once;
            go.GetComponent<TweenAlpha>().ResetToBeginning();
            go.GetComponent<TweenAlpha>().PlayForward();
        }
        if (TCP_SaveGameObject.Self.Dic_save_GameObject.TryGetValue(save_key, out message_go))
        {
            message_go.SetActive(false);
        }
    }

    #endregion
    #region Android下载安装进度

    public void AndroidUpdate(string progress)
    {
        if (progress != null)
        {
            ProgressNum = int.Parse(progress);
            YYYBDownloadProgress();
        }
    }
    void YYYBDownloadProgress()
    {
        if (ProgressNum >= 100 && IsShowProgress == true )
        {
            ProgressNum = 100;
            StartCoroutine(HideProgress());
        }
        ico_Progress.GetComponent<UISprite>().fillAmount = 1 - ProgressNum / 100;
        label_Progress.text = ProgressNum + "%";
        if (!ProgressRoot.gameObject.activeSelf)
        {
            ProgressRoot.gameObject.SetActive(true);
        }
    }
    IEnumerator HideProgress()
    {
        yield return new WaitForSeconds(0.5f);
        ProgressNum = 100;
        IsShowProgress = false;
        label_Progress.text = string.Empty;
        if (ProgressRoot.gameObject.activeSelf == true)
        {
            ProgressRoot.gameObject.SetActive(false);
        }
    }
    #endregion
}
