/*
 * Shows a player's profile and, for the local player (PlayerIndex 0), a bag of items, inside one
 * frame with two tabs. Show(Player) fills every label from the Player, picks the visible tabs, and
 * for the local player subscribes to the 2_74 item-use reply. ToggleTypeOnClick switches between
 * the info and bag panels. ShowBagItems lays pooled UIBagItem instances in a five-column grid;
 * selecting one raises UIBagItem.eventSelectItem, which updates the description and the use,
 * recharge and speaker buttons. PlayerIndex gates the edit actions, firstShow picks the opening
 * tab, and Item holds the album images that ImgHead lays out and the head click handlers read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static ConstString;
using LitJson;

/// <summary>
/// Profile and bag frame; its Show overloads must run before the click handlers, since the handlers
/// read PlayerIndex, playerRe, uers_id and Item.
/// </summary>
public class UIFrmPlayerinfo : UIFrmBase
{
    /// <summary>
    /// Grid origin and cell size for bag items: item n goes to column n % 5 and row n / 5. For
    /// example, index 7 lands at column 2, row 1: x = -214 + 2*113 = 12 and y = 85 - 114 = -29.
    /// </summary>
    private const int BeginItemPosX = -214;
    private const int BeginItemPosY = 85;
    private const int ItemWidth = 113;
    private const int ItemHeight = 114;
    private const int MaxItemCount = 20;


    //头部个人资料
    [SerializeField]
    private UILabel lbUID;
    [SerializeField]
    private UILabel lbName;
    [SerializeField]
    private UILabel lbNick;
    [SerializeField]
    private UILabel[] lbCoinNum;
	[SerializeField]
	private UISprite lbVipLV;
    [SerializeField]
	private UILabel lbViplabel;
    [SerializeField]
	private UILabel Gonghui;
    [SerializeField]
	private UILabel lbMeili;
    [SerializeField]
	private UISprite icoMeili;
    [SerializeField]
	private UISprite icoBaseLV;
    [SerializeField]
	private UILabel icoBaesName;
    [SerializeField]
	private UISprite[] icoLvStar;
    [SerializeField]
	private UILabel lbSigntxt;
    [SerializeField]
	private UILabel[] lbWinLose;
    [SerializeField]
	private UILabel lbTiger;
    [SerializeField]
	private UILabel lbTigerTips;
    [SerializeField]
    private UITexture[] imgHead_web;
    //背包
    [SerializeField]
	private UITexture[] icoGiftArr;

    [SerializeField]
	private UILabel[] lbGiftNum;
    [SerializeField]
	private UISprite[] lbSex;

    [SerializeField]
	private GameObject btnArrRoot;

    //第三方平台
    [SerializeField]
    private UIImageButton[] btnThridEnable;
    [SerializeField]
    private GameObject btnChangeUser;

	[SerializeField]
	private UILabel[] Richang;

   


    //爱车
    [SerializeField]
    private GameObject noCar;
    [SerializeField]
    private UILabel carTime;
    [SerializeField]
    private Transform carTrans;
    //爱车
    private Dictionary<int, GameObject> carArr = new Dictionary<int, GameObject>();

    /// <summary>
    /// Guards the UIBagItem.eventSelectItem subscription so that Show() and Show(int) add the
    /// handler only once; OnDestroy removes it.
    /// </summary>
    bool IsAddEvent;
    [SerializeField]
    private GameObject[] Anniu;
    [SerializeField]
    private UIScrollView itemview;


    //个人/背包
    [SerializeField]
    private UIToggle[] Toggle;
    [SerializeField]
    private GameObject[] infoBag;
    [SerializeField]
    private UIBagItem bagItemPrfb;
    [SerializeField]
    private UILabel lbItemInfo;
    [SerializeField]
    private Transform bagItemRoot;

    /// <summary>
    /// Bag item currently selected; ShowBagItems unselects and clears it each time the grid is
    /// rebuilt.
    /// </summary>
    UIBagItem mCurrSelectItem;

    /// <summary>
    /// Pool of instantiated bag items reused across rebuilds; entries beyond the current item count
    /// are only hidden.
    /// </summary>
    List<UIBagItem> ListBagItem = new List<UIBagItem>();
    //  出示按钮
    [SerializeField]
    private UIPlayAnimation btnUse;
    // 充值按钮
    [SerializeField]
    private UIPlayAnimation BtnHf;
    // 喇叭按钮
    [SerializeField]
    private UIPlayAnimation BtnLaba;
    //激活裁剪
    [SerializeField]
    private UIScrollView bgView;

    int huafenum;


    //个人/背包背景
    int[] bgItme = new int[6]{ 103, 104, 106, 107, 105, 108 };

    //乐豆金
    [SerializeField]
    private GameObject ledoujin;
    /// <summary>
    /// Uid of the player last shown, passed to the album frame by the head click handlers.
    /// </summary>
    int uers_id;
    int PlayerIndex;
    /// <summary>
    /// Set through UiUserfrmstate; sm_CloseClick uses it to decide which frames to restore on
    /// close.
    /// </summary>
    private int uiusefrm = 0;
    /// <summary>
    /// Player last passed to Show(Player), used by the guild click.
    /// </summary>
    Player playerRe;
    /// <summary>
    /// Filled by BtnBuy_OnClick with the last item of shop 5.
    /// </summary>
    ShopItem shopItem;
    int BGstate;
    ShopItem shopItemLedou;

    /// <summary>
    /// Show(int 2) and btnUseOnClick set it to 2; UiUserfrmstate resets it to 1.
    /// </summary>
    int firstShow = 1;//1---人物个人界面   2---背包界面
    /// <summary>
    /// Points at the dataStore list chosen in ImgHead (the same List object, not a copy), or at a
    /// new empty list.
    /// </summary>
    List<ImgItem> Item = new List<ImgItem>();
   
    /// <summary>
    /// Activates the panel of the toggle that is on; opening the bag tab also rebuilds the grid. If
    /// neither toggle is on, the panels keep their state.
    /// </summary>
    public void ToggleTypeOnClick()
    {
        for (int i = 0; i < Toggle.LongLength; i++)
        {
            if (Toggle[i].value)
            {
                if (i == 0)
                {
                    infoBag[0].SetActive(true);
                    infoBag[1].SetActive(false);
                }
                else if (i == 1)
                {
                    infoBag[0].SetActive(false);
                    infoBag[1].SetActive(true);
                    ShowBagItems();
                }
            }
        }
       
    }
    

    /// <summary>
    /// Fills the whole frame from player. this.Show() runs first and applies firstShow to the
    /// toggles, then the branches below override that per case: while GameRun is active, or for any
    /// other player, only the info tab is shown, centred at x 0. For the local player both tabs
    /// show, with the info tab shifted to x -70.
    /// </summary>
    public void Show(Player player)
    {
        if(uiSuanfen.Self != null)
        {
            uiSuanfen.Self.suanFenFrm.Suan_hide_qitUI(true, true);
        }
        playerRe = player;
        
        this.Show();

        if (GameRun.self != null && GameRun.self.isActiveAndEnabled)
        {
			Toggle[0].value = true;
			Toggle [1].value = false;
            Toggle[0].transform.localPosition = new Vector3(0, 190, 0);
            Toggle[0].gameObject.SetActive(true);
            Toggle[1].gameObject.SetActive(false);
        }
        else if (player.PlayerIndex == 0)
        {
            Toggle[0].gameObject.SetActive(true);
            Toggle[1].gameObject.SetActive(true);
            Toggle[0].transform.localPosition = new Vector3(-70, 190, 0);
            if (firstShow==1)
            {
                Toggle[0].value = true;
                Toggle[1].value = false;
            }else if (firstShow==2)
            {
                Toggle[0].value = false;
                Toggle[1].value = true;
            }
        }
        else
        {

            Toggle[0].value = true;
            Toggle[1].value = false;
            Toggle[0].transform.localPosition = new Vector3(0, 190, 0);
            Toggle[0].gameObject.SetActive(true);
            Toggle[1].gameObject.SetActive(false);
        }
        // Applies the final toggle values to the panels; for the bag tab this also rebuilds the
        // grid.
        ToggleTypeOnClick();

        // The item action buttons stay hidden until a bag item is selected.
        btnUse.gameObject.SetActive(false);
        BtnLaba.gameObject.SetActive(false);
        BtnHf.gameObject.SetActive(false);
        this.PlayerIndex = player.PlayerIndex;
        
		uers_id= player.m_Uid;
 
        if (player.PlayerIndex == 0)
        {
            // Removing before adding keeps a single subscription however many times Show runs for
            // the local player.
            MessageLogic.event_DecodeMsg_2_74 -= MessageLogic_event_DecodeMsg_2_74;
            MessageLogic.event_DecodeMsg_2_74 += MessageLogic_event_DecodeMsg_2_74;
            for (int i = 0; i < Anniu.Length; i++)
            {
                Anniu[i].gameObject.SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < Anniu.Length; i++)
            {
                Anniu[i].gameObject.SetActive(false);
            }
        }

        // Usex 1 shows icon 0, anything else shows icon 1; the choice colliders are touched only
        // for the local player.
        if (player.Usex == 1)
        {
			lbSex[0].gameObject.SetActive(true);
			lbSex[1].gameObject.SetActive(false);
            if (player.PlayerIndex == 0)
            {
                lbSex[2].GetComponent<BoxCollider>().enabled = false;
                lbSex[3].GetComponent<BoxCollider>().enabled = true;
            }
        }
        else
        {
			lbSex[0].gameObject.SetActive(false);
			lbSex[1].gameObject.SetActive(true);
            if (player.PlayerIndex == 0)
            {
                lbSex[2].GetComponent<BoxCollider>().enabled = true;
                lbSex[3].GetComponent<BoxCollider>().enabled = false;
            }
        }

        //个人等级 魅力等级 VIP
        lbUID.text = string.Format("{0}", player.Uid);
        lbNick.text = string.Format("{0}", MessageLogic.NameRegex(player.Nick));
        lbName.text = player.Userid;
       
        lbMeili.text = player.m_Coin3.ToString();
        icoMeili.spriteName = "num" + player.MeiliLevel;
        
        // The sprite name is set from the coin6 level plus one, but the sprite is then disabled.
        int Baselv = GameSDK.GetVipLevelByCoin6(player.m_Coin6);
        icoBaseLV.spriteName = "lv" + (Baselv + 1);
        icoBaseLV.enabled = false;
        // An empty or non-numeric Jf counts as 0 here, before the empty-Jf check further down.
        long jfNum;
        long.TryParse(player.Jf, out jfNum);
        icoBaesName.text = GameSDK.GetUserCoin6(jfNum);

        // Star count is the VIP level modulo 5 plus 1, so it ranges from 1 to 5; for example,
        // level 7 gives 3 stars and level 4 gives 5.
        int starNum = GameSDK.GetVIPLevel(player.m_Coin6) % 5 + 1;
        for (int i = 0; i < starNum; i++)
        {
            icoLvStar[i].enabled = true;
        }
        for (int i = starNum; i < 5; i++)
        {
            icoLvStar[i].enabled = false;
        }
        ImgHead(player);
        // VipInfo's level is preferred over VipLevel when VipInfo exists; with neither, sprite
        // vip_0 is shown with the other label text.
        if (player.VipInfo != null || player.VipLevel > 0)
        {
            if (player.VipInfo == null)
            {
                lbVipLV.spriteName="vip_"+ player.VipLevel.ToString();
            }
            else
            {
                lbVipLV.spriteName = "vip_"+ player.VipInfo.VipLevel.ToString();
            }
            lbVipLV.gameObject.SetActive(true);
          
            lbViplabel.text = ConstString.Constring.vipJb;
        }
        else
        {
			lbVipLV.spriteName="vip_"+ "0";
			lbVipLV.gameObject.SetActive(true);
			lbViplabel.text =ConstString.Constring.vipCW;
        }
        // Collapses the "more" menu each time the frame is refilled.
        if (btnArrRoot.activeSelf)
        {
            btnArrRoot.SetActive(false);
        }

        
		//余额
		long coinNum = player.m_Coin0;
		lbCoinNum [0].text = coinNum.ToString ();

       
        if (player.Jf != string.Empty)
        {
            lbCoinNum[1].text = player.Jf;
        }
        else
        {
            lbCoinNum[1].text ="0";
        }
      
        // N0 formats with group separators and no decimals in the current culture, for example
        // 1234567 as "1,234,567".
        lbCoinNum[2].text =string.Format("{0:N0}", player.m_Coin5);
        // m_Coin1 is shown only to the local player; others see asterisks.
        if (PlayerIndex == 0)
        {
          lbCoinNum[3].text = string.Format("{0:N0}", player.m_Coin1);
		
        }
        else
        {
          lbCoinNum[3].text = "******";
        }
       
		if (player.guild == 0) {
			Gonghui.text = ConstString.Constring.NoGuid;
		} else {
			Gonghui.text = player.guildName;
		}
		if (player.PlayerIndex == 0) {
			for (int i=0;i<Richang.Length;i++) {
				Richang [i].text = ConstString.Constring.Perfectinformation;
			}
		} else {
			for (int i=0;i<Richang.Length;i++) {
				Richang [i].text = ConstString.Constring.Perfectinformation1;
			}
		}
        lbSigntxt.text = player.Autograph;

        ////胜负比
        float rate = 0f;
        // The zero-games guard avoids dividing by zero. For example, 3 wins and 1 loss give 0.75,
        // shown as "75%".
        if (player.GameWinNum + player.GameLoseNum > 0)
        {
            rate = (float)player.GameWinNum / (player.GameWinNum + player.GameLoseNum);
        }
        lbWinLose[0].text = string.Format("{0}" + ConstString.Constring.NewstrWinning[0] + "/{1}" + ConstString.Constring.NewstrWinning[1] + "({2:N0}%)",player.GameWinNum,player.GameLoseNum, rate * 100);

        lbTiger.text = player.KingHuKG + "kg";
        // The tip string must split on '|' into exactly three parts: part 0 is used when KingHuKG
        // > 0 and part 2 otherwise. Any other part count leaves the label as it was.
        string[] tar = ConstString.Constring.strTigerTips.Split('|');
        if (tar.Length == 3)
        {
            if (player.KingHuKG > 0)
            {
                lbTigerTips.text = tar[0];
            }
            else
            {
                lbTigerTips.text = tar[2];
            }
        }

		//乐豆是否为零分
		if (player.m_Coin1 == 0) {
            ledoujin.GetComponent<BoxCollider>().enabled = false;
            ledoujin.transform.FindChild("animation/back/root/Background").GetComponent<UISprite> ().spriteName="btn_grey";
            ledoujin.transform.FindChild("animation/back/Label").GetComponent<UILabel> ().color=new Color32(255,255,255,141);
           

		} else {
            ledoujin.GetComponent<BoxCollider>().enabled = true;
			ledoujin.transform.FindChild("animation/back/root/Background").GetComponent<UISprite> ().spriteName="btn";
            ledoujin.transform.Find("animation/back/Label").GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);
		}

        ItemSrc item;
        // Local players, and players with uid above 2000000000, are counted through
        // GetRevItemCountByID; the rest use GetRevItemCountByID2. A null result shows "x0".
        for (int i = 0; i < lbGiftNum.Length; i++)
        {
           if (player.PlayerIndex == 0)
            {
                item = player.Bag.GetRevItemCountByID(bgItme[i]);            
            }else
            {
                if (player.m_Uid > 2000000000)
                {
                    item = player.Bag.GetRevItemCountByID(bgItme[i]);
                }
                else
                {
                    item = player.Bag.GetRevItemCountByID2(bgItme[i]);
                }

            }
            if (item != null)
            {
                lbGiftNum[i].text = "x " + item.Count;
            }
            else
            {
                lbGiftNum[i].text = "x0";
            }
        }
        // Only ids above 0 other than 19 and 119 show a car. Its object is created once into
        // carArr, all cached cars are hidden, and then the one for this id is activated.
        if (player.MotoringID > 0 && player.MotoringID != 19 && player.MotoringID != 119)
        {
            carTime.gameObject.SetActive(false);
            if (!carArr.ContainsKey(player.MotoringID))
            {
                GameObject obj = ResHelper.Self.GetCarObj(player.MotoringID);
                carArr.Add(player.MotoringID, obj);
                if (obj != null)
                {
                    Transform objtr = obj.transform;
                    objtr.parent = carTrans.transform;
                    objtr.localPosition = new Vector3(0, 12, 0);
                    objtr.localScale = new Vector3(1, 1, 1);

                }
            }
            foreach (GameObject value in carArr.Values)
            {
                if (value != null && value.activeSelf)
                {
                    value.SetActive(false);
                }
            }
            noCar.SetActive(false);
            if (carArr[player.MotoringID] != null)
            {
                carArr[player.MotoringID].SetActive(true);
            }
            PlayerBag pb = player.Bag;
            ItemSrc car = pb.FindItem(player.MotoringID);

        }
        else
        {
            // Without a qualifying car, carTime is shown and every cached car is hidden.
            carTime.gameObject.SetActive(true);
            foreach (GameObject value in carArr.Values)
            {
                if (value != null && value.activeSelf)
                {
                    value.SetActive(false);
                }
            }
            noCar.SetActive(false);
        }
		// The analytics event is always recorded against Desk.Players[0], whichever player is
		// displayed.
		velnetraTalkingData.Self.SetUserEvent (UserWant.PlayerInfo,Desk.Players [0],null,"PlayerInfo _Show");

        // base.Show runs here as well as through this.Show at the top; the scroll view then
        // recomputes its position for the refilled content.
        base.Show();
        itemview.UpdatePosition();
	}

    /// <summary>
    /// Records how the frame was opened, for sm_CloseClick, and makes the next open land on the
    /// info tab.
    /// </summary>
    public void UiUserfrmstate(int state)
    {
        uiusefrm = state;
		firstShow = 1;
    }

    /// <summary>
    /// Refreshes only the charm label, without refilling the rest of the frame.
    /// </summary>
    public void Sm_meiliUpdate(long meiliNum)
    {
        lbMeili.text = meiliNum.ToString();
    }

    #region

    #region   个人信息按钮编辑昵称 个人签名 裁剪图片 更换图片
    /// <summary>
    /// Nickname editing opens only for the local player.
    /// </summary>
    public void sm_btn1_click()
    {
        if(PlayerIndex == 0)
        {
            UIManage.Self.ShowEditNick();
            //编辑昵称
            velnetraTalkingData.Self.SetUserEvent(UserWant.PlayerInfo, Desk.Players[0], null, "PlayerInfo _ChangeNlik");

        }
    }


    public void sm_btn3_click()
    {
        if (PlayerIndex == 0)
        {
            UIManage.Self.ShowEditSignTxt();
            velnetraTalkingData.Self.SetUserEvent(UserWant.PlayerInfo, Desk.Players[0], null, "PlayerInfo _ChangeSign");

        }
    }
  
    /// <summary>
    /// Opens the settings frame with no PlayerIndex check.
    /// </summary>
    public void Sm_btn5_click()
    {
        UIManage.Self.ShowGameSet();
        velnetraTalkingData.Self.SetUserEvent(UserWant.PlayerInfo, Desk.Players[0], null, "PlayerInfo _ChangeSetYinxiao");
        
    }


    #endregion

    #region 领豆 兑换 背包


    /// <summary>
    /// 更多按钮点击
    /// </summary>
    public void ShowBtnArr()
    {
        // Toggles the menu at a fixed position; ShowBtnArrBtn does the same.
        btnArrRoot.gameObject.transform.localPosition = new Vector3(-200, 13, 0);
        btnArrRoot.SetActive(!btnArrRoot.activeSelf);
    }


    /// <summary>
    /// 领豆 背包 外部调试可以调用
    /// </summary>
    public void ShowBtnArrBtn()
    {
        btnArrRoot.gameObject.transform.localPosition = new Vector3(-200, 13, 0);
        btnArrRoot.SetActive(!btnArrRoot.activeSelf);

    }


    /// <summary>
    /// Takes the first shop with ShopID 5. The loop leaves shopItem as the last entry of its
    /// ItemList; if no such shop exists, or its list is empty, the previous shopItem is passed on.
    /// </summary>
    public void BtnBuy_OnClick()
    {
        ShopType shopType = null;
        for (int i = 0; i < GameConfig.ShopList.List.Count; i++)
        {
            if (GameConfig.ShopList.List[i].ShopID == 5)
            {
                shopType = GameConfig.ShopList.List[i];
                break;
            }
        }
        if (shopType != null)
        {
            for (int i = 0; i < shopType.ItemList.Count; i++)
            {
                shopItem = shopType.ItemList[i];
            }
        }
        UIManage.Self.GetFrm<UIFrmShopBuyItem2>().ShowBuyItem(shopItem, 1);
    }
    #endregion

    #region 容易

    public void SM_MyRoog()
    {
        StartCoroutine(Rongyu());
    }

    /// <summary>
    /// Shows a loading tip, posts the local uid, and parses the JSON reply into Json_Rongyu_type.
    /// It then hands the result to UIManage.RongYu.
    /// </summary>
    public IEnumerator Rongyu()
    {
        UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strLoadingGame);
        string responseText = string.Empty;
        Json_Rongyu_type autoinfo = null;
        WWWForm form = new WWWForm();

        Player p = Desk.Players[0];
        form.AddField("uid", p.Uid);
        Debug.Log("p.Uid" + p.Uid);

        WWW www = new WWW(GameConfig.Url_Rongjilv, form);
        yield return www;

        // On a request error the loading tip is hidden and nothing is parsed.
        if (string.IsNullOrEmpty(www.error))
        {
            responseText = www.text;
        }
        else
        {
            UIManage.Self.GetFrm<UIFrmTips>().Hide();
            yield break;
        }

        Debug.LogError(responseText);

        autoinfo = JsonMapper.ToObject<Json_Rongyu_type>(responseText);

        // The loading tip stays up for a fixed extra second after the reply is parsed.
        yield return new WaitForSeconds(1f);



       UIManage.Self.GetFrm<UIFrmTips>().Hide();
        UIManage.Self.RongYu(autoinfo);
    }

    #endregion 

    #region photoImg
    /// <summary>
    /// num is the slot index that ImgHead turned into a string; a ret of 0 applies the texture to
    /// that slot, and any other ret leaves the placeholder.
    /// </summary>
    void cb_loadHead(int ret, string num, Texture2D Tex, object uid)
    {
        if (ret == 0)
        {
            imgHead_web[int.Parse(num)].mainTexture = Tex;
        }
    }
    /// <summary>
    /// Builds the album strip from one of the dataStore lists. With 1 to 3 images they fill slots 4
    /// to 6; with 4 or more they fill from slot 0. The local player also gets an add button in the
    /// next free slot.
    /// </summary>
    public void ImgHead(Player player)
    {
        string picName = player.Newhead; //图片ID
        // Names longer than four characters that end in .png or .jpg lose the extension; for
        // example, "abc.png" becomes "abc".
        if (picName.Length > 4)//去拍出后缀名
        {
            string picPostfix = picName;
            if (picPostfix.Substring(picName.Length - 4, 4).Equals(".png") || picPostfix.Substring(picName.Length - 4, 4).Equals(".jpg"))		//截取后缀名
            {
                picName = picName.Substring(0, picName.Length - 4);
            }
        }
        // Hides every slot first. A local player with an empty album gets only the add button, in
        // slot 4.
        for (int i = 0; i < imgHead_web.Length; i++)
        {
            imgHead_web[i].gameObject.SetActive(false);
            if (dataStore.ImgItem.Count == 0 && PlayerIndex == 0)
            {
                imgHead_web[4].gameObject.SetActive(true);
                imgHead_web[4].mainTexture = ResHelper.Self.GetHeadImg("add", Desk.Players[0]);//没有图片时显示添加按钮
            }
        }
        // The local player uses their own album, other players with uid below 2000000000 use
        // ImgUesItem, and anyone else shows no images.
        if (PlayerIndex == 0)
        {
            Item = dataStore.ImgItem;
        }
        else if (player.m_Uid < 2000000000)//不是运营人员,(他人的相册)
        {
            Item = dataStore.ImgUesItem;
        }
        else
        {
            Item = new List<ImgItem>();
        }
        
        for (int k = 0; k < Item.Count; k++)//显示图片
        {
            // Small albums are offset by 4. For example, 2 images go to slots 4 and 5, with the
            // add button at slot 6; 5 images go to slots 0 to 4, with the add button at slot 5. A
            // full album of 8 gets no add button.
            if (Item.Count > 0 && Item.Count < 4)
            {
                imgHead_web[k + 4].gameObject.SetActive(true);
                // The placeholder texture shows until cb_loadHead replaces it with the downloaded
                // image.
                imgHead_web[k + 4].mainTexture = ResHelper.Self.GetHeadImg(Item[k].id, null);
                // This branch requests a download when the id is non-empty; the branch for four or
                // more images checks picName instead.
                if (Item[k].id != string.Empty)
                {
                    GameWWW.GetHeadImg(Item[k].id, (k + 4).ToString(),player.m_Uid, cb_loadHead);
                } 
              
                if (k == Item.Count - 1 && PlayerIndex == 0)
                {
                    imgHead_web[Item.Count + 4].gameObject.SetActive(true);
                    imgHead_web[Item.Count + 4].mainTexture = ResHelper.Self.GetHeadImg("add", Desk.Players[0]);//不够8张显示添加按钮
                }
            }
            else if (Item.Count > 0) 
            {
                imgHead_web[k].gameObject.SetActive(true);
                imgHead_web[k].mainTexture = ResHelper.Self.GetHeadImg(Item[k].id, null);
                if (Item[k].picName != string.Empty)
                {
                    GameWWW.GetHeadImg(Item[k].id, k.ToString(),player.m_Uid, cb_loadHead);
                }
                if (Item.Count != 8 && PlayerIndex == 0)
                {
                    imgHead_web[Item.Count].gameObject.SetActive(true);
                    imgHead_web[Item.Count].mainTexture = ResHelper.Self.GetHeadImg("add", Desk.Players[0]);//不够8张显示添加按钮
                }
            }
        }
    }

    //隐藏个人界面
    public void sm_CloseClick()
    {
        if (uiusefrm == 1)
        {
            Hide();
            UIManage.Self.Sm_clicl_ShowAll();
            uiusefrm = 0;
        }
        else if (uiusefrm == 2)
        {
            Hide();
            UIManage.Self.Sm_Click_cloesAll();
            UIManage.Self.GetFrm<UIFrmMyFriend>().Show();
        }
        else
        {
            Hide();
            UIManage.Self.Sm_clicl_ShowAll();
        }
    }
    #endregion

    #region 游客登陆
    public void sm_Login_click()
    {
        UIManage.Self.ShowLogin();
    }

    #endregion
    #endregion

    #region 背包

    /// <summary>
    /// State 2 opens on the bag tab and fully refills the frame for Desk.Players[0]; other states
    /// only record BGstate and rebuild the bag. Each call subscribes to the selection event at most
    /// once.
    /// </summary>
    public void Show(int state)
    {
        if (state == 2)
        {
            firstShow = 2;
            this.Show(Desk.Players[0]);
        }
        BGstate = state;
        if (!IsAddEvent)
        {
            UIBagItem.eventSelectItem += UIBagItem_eventSelectItem;
            IsAddEvent = true;
        }
        ShowBagItems();
        bgView.UpdatePosition();
    }

    /// <summary>
    /// Reselecting the current item does nothing; otherwise the previous item is unselected, the
    /// description is built, and the action buttons are chosen.
    /// </summary>
    private void UIBagItem_eventSelectItem(UIBagItem item)
    {
        if (mCurrSelectItem == item)
        {//相同
            return;
        }
        if (mCurrSelectItem != null)
        {
            mCurrSelectItem.unSelectItem();
        }
        mCurrSelectItem = item;
        Debug.LogError("item.mItemSrc.SrcType = " + item.mItemSrc.SrcType);
        // For SrcType 3, a non-negative Count is appended in red using NGUI colour markup
        // ([ff0000] ... [-]); a negative Count shows the damage text instead.
        if (item.mItemSrc.SrcType == 3)
        {
            if (item.mItemSrc.Count >= 0)
            {
                System.DateTime now = GameSDK.GetNoralTime(item.mItemSrc.Count.ToString());
                lbItemInfo.text = item.mItemSrc.SrcDesc + " [ff0000]" + ConstString.Constring.currentdefense + item.mItemSrc.Count + "[-]";
                if (Desk.Players[0].MotoringID == item.mItemSrc.Srcid)
                {
                    lbItemInfo.text = item.mItemSrc.SrcDesc + " [ff0000]" + ConstString.Constring.currentdefense + item.mItemSrc.Count + "[-]";
                }
            }
            else
            {

                lbItemInfo.text = item.mItemSrc.SrcDesc + " [ff0000]" + ConstString.Constring.damage + "[-]";

            }       
        }
        else
        {
            lbItemInfo.text = item.mItemSrc.SrcDesc;
        }
        // Usable items other than id 31 can show the use button. It is hidden when a SrcType 3
        // item has Count <= 0, and also when the item's id equals the current MotoringID.
        if (item.mItemSrc.BagCanUse == 1)
        {
            if (item.mItemSrc.Srcid != 31)
            {
                BtnHf.gameObject.SetActive(false);

                if (item.mItemSrc.SrcType == 3 && item.mItemSrc.Count <= 0)
                {
                    if (btnUse.gameObject.activeSelf)
                    {
                        btnUse.gameObject.SetActive(false);
                    }
                }
                else if (Desk.Players[0].MotoringID != item.mItemSrc.Srcid)
                {
                    // The use button, and the hiding of the speaker button, change only when the
                    // use button was not already shown.
                    if (!btnUse.gameObject.activeSelf)
                    {
                        btnUse.gameObject.SetActive(true);
                        BtnLaba.gameObject.SetActive(false);
                    }
                }
                else
                {
                    
                    btnUse.gameObject.SetActive(false);
                    BtnLaba.gameObject.SetActive(false);
                }
            }
            else if (item.mItemSrc.Srcid == 31)
            {
               
                if (!BtnHf.gameObject.activeSelf)
                {
                    btnUse.gameObject.SetActive(false);
                    BtnHf.gameObject.SetActive(false);
                }

                BtnLaba.gameObject.SetActive(false);
                btnUse.gameObject.SetActive(false);
            }
        }
        else if (item.mItemSrc.SrcType == 1 && item.mItemSrc.Srcid == 1)
        {
            //使用按钮为显示状态
            btnUse.gameObject.SetActive(true);
            BtnHf.gameObject.SetActive(false);//充值->使用
            BtnLaba.gameObject.SetActive(false);
        }
        else if (item.mItemSrc.Srcid == 101)
        {
            BtnLaba.gameObject.SetActive(true);
            btnUse.gameObject.SetActive(false);
            BtnHf.gameObject.SetActive(false);

        }
        else
        {
            //其他
            btnUse.gameObject.SetActive(false);
            BtnHf.gameObject.SetActive(false);
            BtnLaba.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// 道具返回
    /// </summary>
    /// <param name="ret"></param>
    /// <param name="itemid"></param>
    /// <param name="num"></param>
    /// <param name="usetype"></param>
    /// <param name="usetarget"></param>
    private void MessageLogic_event_DecodeMsg_2_74(int ret, int itemid, int num, int usetype, int usetarget, string desc)
    {
        if (ret == 1)
        {
            PlayerBag pb = Desk.Players[0].Bag;
            ItemSrc car = pb.FindItem(itemid);
            if (car != null)
            {
                if (car.SrcType == 3)
                {
                    Desk.Players[0].MotoringID = itemid;
                    if (mCurrSelectItem != null && mCurrSelectItem.mItemSrc.BagCanUse == 1 && Desk.Players[0].MotoringID == car.Srcid)
                    {
                        lbItemInfo.text = ConstString.Constring.strBagCarUse;
                        ShowBagItems();
                        btnUse.gameObject.SetActive(false);
                    }
                    if (UIManage.Self.GetFrmState<UIFrmPlayerinfo>() == 1)
                    {
                        UIManage.Self.GetFrm<UIFrmPlayerinfo>().Show(Desk.Players[0]);
                    }
                   
                }
            }
        }
        else
        {
            UIManage.Self.ShowAllSuccesTips(desc, 5);
        }
    }

    /// <summary>
    /// 显示背包道具
    /// </summary>
    private void ShowBagItems()
    {
        PlayerBag pb = Desk.Players[0].Bag;

        if (mCurrSelectItem != null)
        {
            mCurrSelectItem.unSelectItem();
            mCurrSelectItem = null;
        }

        btnUse.gameObject.SetActive(false);
        BtnHf.gameObject.SetActive(false);
        lbItemInfo.text = string.Empty;
        foreach (UIBagItem item in ListBagItem)
        {
            item.gameObject.SetActive(false);
        }
        UIBagItem addItem;
        
        int currIndex = 0;
        for (int i = 0; i < pb.MyItem.Count; i++)
        {
            if (pb.MyItem[i].Srcid == 2 || pb.MyItem[i].Srcid == 3 || pb.MyItem[i].Srcid == 31)
            {
                continue;
            }
            if (pb.MyItem[i].Count > 0)
            {
                if (currIndex >= ListBagItem.Count)
                {
                    addItem = Instantiate(bagItemPrfb) as UIBagItem;
                    ListBagItem.Add(addItem);
                }
                else
                {
                    addItem = ListBagItem[currIndex];
                }
                int row = currIndex % 5;
                int line = currIndex / 5;
                int posx = BeginItemPosX + row * ItemWidth;
                int posy = BeginItemPosY - line * ItemHeight;
                // Parent and scale are reset on every pass because new instances come from
                // Instantiate without a parent under bagItemRoot.
                addItem.transform.parent = bagItemRoot;

                addItem.transform.localPosition = new Vector3(posx, posy, 0);
                addItem.transform.localScale = new Vector3(1, 1, 1);
                addItem.ShowItem(pb.MyItem[i]);
                addItem.gameObject.SetActive(true);
                currIndex += 1;
            }
        }
    }

    //---------------点击播报
	public void Sm_laba_click()
	{
        // Closes this frame before the speaker selection opens.
        btnCloseOnClick();
		UIManage.Self.GetFrm<UIFrmLaba>().onSelect();
	}

    /// <summary>
    /// A usable selection sends SendMsg_2_74 with the item id; the result comes back through
    /// MessageLogic_event_DecodeMsg_2_74. Setting firstShow to 2 makes the next open land on the
    /// bag tab.
    /// </summary>
    public void btnUseOnClick()
    {
        if (mCurrSelectItem != null && mCurrSelectItem.mItemSrc.BagCanUse == 1)
        {
            MessageLogic.SendMsg_2_74(mCurrSelectItem.mItemSrc.Srcid, 1, 0, 0, 0, string.Empty);
        }
        else if (mCurrSelectItem.mItemSrc.SrcType == 1)
        {
            UIManage.Self.ShowSendLaba();
        }
		firstShow = 2;
    }

    public void BtnHfOnClick()
    {
        // Opens the recharge frame only when a usable item is selected.
        if (mCurrSelectItem != null && mCurrSelectItem.mItemSrc.BagCanUse == 1)
        {
            UIManage.Self.GetFrm<UIFrmHf>().Show();
        }
    }

    public void btnCloseOnClick()
    {
        // The other frames are restored for every BGstate value.
        this.Hide();
        if(BGstate == 2)
        {
            UIManage.Self.Sm_clicl_ShowAll();
        }
        else
        {
            UIManage.Self.Sm_clicl_ShowAll();
        }
    }

    private void OnDestroy()
    {
        // Removes the bag selection handler added through IsAddEvent.
        UIBagItem.eventSelectItem -= UIBagItem_eventSelectItem;
    }

    public void sm_car_click()
    {
        // Opens the shop on page 2.
        UIManage.Self.GetFrm<UIFrmShop>().Show(2);
        velnetraTalkingData.Self.SetUserEvent(UserWant.PlayerInfo, Desk.Players[0], null, "PlayerInfo _CarClick");
    }

    /// <summary>
    /// Declared without override, so a call made through a UIFrmBase reference runs the base Show
    /// and skips this toggle setup. The tab comes from firstShow: 1 selects info, any other value
    /// selects the bag.
    /// </summary>
    public void Show()
    {
        base.Show();
        if (!IsAddEvent)
        {
            UIBagItem.eventSelectItem += UIBagItem_eventSelectItem;
            IsAddEvent = true;
        }
        if (firstShow == 1)
        {
            Toggle[0].value = true;
            Toggle[1].value = false;
        }
        else
        {
            Toggle[0].value = false;
            Toggle[1].value = true;
        }
        
        ToggleTypeOnClick();
        
    }

    protected override void Init()//初始化 
    {
        base.Init();
        // Third-party buttons and the change-user button are enabled only when
        // GameConfig.ThirdAcccount is 0.
        bool isEnabled = true;
        if (GameConfig.ThirdAcccount != 0)
        {
            isEnabled = false;//没有绑定过就是false,反之是true;
        }
        foreach (UIImageButton item in btnThridEnable)
        {
            item.isEnabled = isEnabled;//绑定按钮是否显示
        }
        btnChangeUser.SetActive(isEnabled);//切换按钮是否显示
    }

    #region 切换男女
    /// <summary>
    /// For the local player this shows icon 0 and disables choice 2's collider so the current sex
    /// can't be picked again, then sends ChangeUserInfo(8, "1"). The analytics event is recorded
    /// for any player.
    /// </summary>
    public void Sm_click_sexNan()
    {
        if(PlayerIndex == 0)
        {
            lbSex[0].gameObject.SetActive(true);
            lbSex[1].gameObject.SetActive(false);
            lbSex[2].GetComponent<BoxCollider>().enabled = false;
            lbSex[3].GetComponent<BoxCollider>().enabled = true;
            UIManage.Self.ChangeUserInfo(8, "1");
        }
		velnetraTalkingData.Self.SetUserEvent (UserWant.PlayerInfo,Desk.Players [0],null,"PlayerInfo _ChangeSex");
    }

    /// <summary>
    /// Mirror of Sm_click_sexNan, selecting icon 1 and sending "2".
    /// </summary>
    public void Sm_click_sexnv()
    {
        if (PlayerIndex == 0)
        {
            lbSex[0].gameObject.SetActive(false);
            lbSex[1].gameObject.SetActive(true);
            lbSex[2].GetComponent<BoxCollider>().enabled = true;
            lbSex[3].GetComponent<BoxCollider>().enabled = false;
            UIManage.Self.ChangeUserInfo(8, "2");
        }
		velnetraTalkingData.Self.SetUserEvent (UserWant.PlayerInfo,Desk.Players [0],null,"PlayerInfo _ChangeSex");
    }
    #endregion

    #region 充值

    public void Sm_click_chongzhi()
    {
        if (PlayerIndex == 0)
        {
            // Opens the pay frame in mode 0, for the local player only.
            UIManage.Self.GetFrm<UiFrmPay>().Show(0) ;
        }
    }
    #endregion

    #region 领取乐豆
    /// <summary>
    /// Uses the same shop 5 lookup as BtnBuy_OnClick, but stores the last item in shopItemLedou and
    /// opens the exchange frame in mode 2.
    /// </summary>
    public void Sm_click_ledou()
    {
        if (PlayerIndex == 0)
        {
            ShopType shopType = null;
            for (int i = 0; i < GameConfig.ShopList.List.Count; i++)
            {
                if (GameConfig.ShopList.List[i].ShopID == 5)
                {
                    shopType = GameConfig.ShopList.List[i];
                    break;
                }
            }
            if (shopType != null)
            {
                for (int i = 0; i < shopType.ItemList.Count; i++)
                {
                    shopItemLedou = shopType.ItemList[i];
                }
            }
            Debug.LogError(shopItemLedou.Itemid + "shopItem.ShopType" + shopItemLedou.ShopType);
            UIManage.Self.GetFrm<UIFrmExchange>().ShowBuyItem(shopItemLedou, 2);
        }
    }
    #endregion

	#region 公会点击
	public void sm_click_gonghui()//点击个人信息公会进入公会详情
	{
        // Players with uid above 2000000000, or without a guild, go straight to the guild frame;
        // otherwise the guild is fetched first.
        if(playerRe.m_Uid > 2000000000 || playerRe.guild == 0 )
        {
            UIManage.Self.GetFrm<UIFrmGuild>().Show(playerRe);
        }
        else
        {
            StartCoroutine(Sm_click_GongHui(playerRe));
        }
		
	}

    /// <summary>
    /// Posts the local player's uid, sp and pwdMd5, with version state 11 and the server time. skey
    /// is JalrevexPwdMd5 over those five values concatenated in that order, plus arr0 = 3 and the
    /// viewed player's guild. A network error or empty reply does nothing.
    /// </summary>
    public IEnumerator Sm_click_GongHui(Player player)        //请求公会成员加入公会信息，判断自己是否加入公会
    {
        WWWForm form = new WWWForm();
        int currtime = MessageLogic.Time_Server;
        int versionState = -1;
        versionState = 11;
        Player p = Desk.Players[0];
        string skey = MessageDate.JalrevexPwdMd5(p.Uid.ToString() + p.sp.ToString() + p.pwdMd5.ToString() + versionState.ToString() + currtime.ToString());
        form.AddField("arr1", p.Uid);
        form.AddField("arr2", p.sp);
        form.AddField("arr3", p.pwdMd5);
        form.AddField("arr4", versionState);
        form.AddField("arr5", currtime);
        form.AddField("arr6", skey);
        form.AddField("arr0", 3);
        form.AddField("arr7", player.guild);
        WWW www = new WWW(GameConfig.URL_GuildInfo, form);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            if (!string.IsNullOrEmpty(www.text))
            {
                GuildInfo guild = JsonMapper.ToObject<GuildInfo>(www.text);
                // Status "0" opens the guild frame: the main view when data.list.id is "0",
                // otherwise the others view with the reply and playerRe. Any other status shows
                // guild.info as a tip.
                if (guild.status == "0")//公会存在
                {
                    if (guild.data.list.id == "0")
                    {
                        UIManage.Self.GetFrm<UIFrmGuild>().Show();//未加入同一公会，显示公会主界面
                    }
                    else
                    {
                        UIManage.Self.GetFrm<UIFrmGuildOthers>().Show();//已加入同一公会，显示公会详情界面
                        UIManage.Self.GetFrm<UIFrmGuildOthers>().Show(guild, playerRe);
                    }
                }
                else
                {
                    UIManage.Self.GetFrm<AllSuccesTips>().Show(guild.info,0);
                }
            }
        }

    }

    #endregion


    #region 日常问候
    /// <summary>
    /// Each RiChang handler opens the sign editor for the local player only, in mode n + 1:
    /// RiChang1 uses mode 2, and so on up to RiChang11 with mode 12.
    /// </summary>
    public void Sm_click_RiChang1()
    {
        if (PlayerIndex == 0)
        {
            UIManage.Self.GetFrm<UIFrmEditSignTxt>().Show(2);

        }
    }
    public void Sm_click_RiChang2()
    {
        if (PlayerIndex == 0)
        {
            UIManage.Self.GetFrm<UIFrmEditSignTxt>().Show(3);

        }
    }
    public void Sm_click_RiChang3()
    {
        if (PlayerIndex == 0)
        {
            UIManage.Self.GetFrm<UIFrmEditSignTxt>().Show(4);

        }
    }
    public void Sm_click_RiChang4()
    {
        if (PlayerIndex == 0)
        {
            UIManage.Self.GetFrm<UIFrmEditSignTxt>().Show(5);

        }
    }
    public void Sm_click_RiChang5()
    {
        if (PlayerIndex == 0)
        {
            UIManage.Self.GetFrm<UIFrmEditSignTxt>().Show(6);

        }
    }
    public void Sm_click_RiChang6()
    {
        if (PlayerIndex == 0)
        {
            UIManage.Self.GetFrm<UIFrmEditSignTxt>().Show(7);

        }
    }
    public void Sm_click_RiChang7()
    {
        if (PlayerIndex == 0)
        {
            UIManage.Self.GetFrm<UIFrmEditSignTxt>().Show(8);

        }
    }
    public void Sm_click_RiChang8()
    {
        if (PlayerIndex == 0)
        {
            UIManage.Self.GetFrm<UIFrmEditSignTxt>().Show(9);
        }
    }
    public void Sm_click_RiChang9()
    {
        if (PlayerIndex == 0)
        {
            UIManage.Self.GetFrm<UIFrmEditSignTxt>().Show(10);
        }
    }

    public void Sm_click_RiChang10()
    {
        if (PlayerIndex == 0)
        {
            UIManage.Self.GetFrm<UIFrmEditSignTxt>().Show(11);
        }
    }

    public void Sm_click_RiChang11()
    {
        if (PlayerIndex == 0)
        {
            UIManage.Self.GetFrm<UIFrmEditSignTxt>().Show(12);
        }
    }
    #endregion

	#region 拍照点击
	/// <summary>
	/// Slots 0 to 3 show images only when ImgHead placed four or more, so Item[0] to Item[3] exist
	/// while these slots are visible.
	/// </summary>
	public void Sm_headN_clilk0()
	{
		UIManage.Self.GetFrm<UIFrmImgPhotoalbum>().Show(Item[0],0,uers_id);

	}
	
	
	public void Sm_headN_clilk1()
	{
		UIManage.Self.GetFrm<UIFrmImgPhotoalbum>().Show(Item[1],1,uers_id);

	}
	
	
	public void Sm_headN_clilk2()
	{
		UIManage.Self.GetFrm<UIFrmImgPhotoalbum>().Show(Item[2],2,uers_id);

	}
	public void Sm_headN_clilk3()
	{
		Debug.Log("Item.CountSm_headN_clilk6==>" + Item.Count);
		UIManage.Self.GetFrm<UIFrmImgPhotoalbum>().Show(Item[3],3,uers_id);

	}

	/// <summary>
	/// Slot 4 is the add button with 0 or 4 images, which opens the upload frame with no
	/// PlayerIndex check. With 1 to 3 images it holds Item[0]; with more than 4 it holds Item[4].
	/// </summary>
	public void Sm_headN_clilk4()
	{
		if (Item.Count == 4 || Item.Count == 0) 
		{
			UIManage.Self.GetFrm<UIFrmImgPhotoupload>().SHow(0, null,"0");//照片不够上传照片
		}
		else if (Item.Count < 4 && Item.Count > 0) 
		{
			UIManage.Self.GetFrm<UIFrmImgPhotoalbum>().Show(Item[0],0,uers_id);//相册
		}
		else if (Item.Count > 4) 
		{

			UIManage.Self.GetFrm<UIFrmImgPhotoalbum>().Show(Item[4],4,uers_id);//大于4张
		}
	}
	/// <summary>
	/// Slot 5 is the add button with 1 or 5 images, and with 0 the local player can upload. With 2
	/// or 3 images it holds Item[1]; with more than 5 it holds Item[5].
	/// </summary>
	public void Sm_headN_clilk5()
	{
		if (Item.Count == 1 || Item.Count == 5 || Item.Count == 0) 
		{
            if (PlayerIndex == 0)
            {
                UIManage.Self.GetFrm<UIFrmImgPhotoupload>().SHow(0, null, "0");//照片不够上传照片
            }

		}
		else if (Item.Count < 4 && Item.Count > 0) 
		{
			UIManage.Self.GetFrm<UIFrmImgPhotoalbum>().Show(Item[1],1,uers_id);//相册
		}
		else if (Item.Count > 5) 
		{
			UIManage.Self.GetFrm<UIFrmImgPhotoalbum>().Show(Item[5],5,uers_id);
		}
	}
	/// <summary>
	/// Slot 6 is the add button with 2 or 6 images. With 3 images it holds Item[2]; with more than
	/// 6 it holds Item[6].
	/// </summary>
	public void Sm_headN_clilk6()
	{
		Debug.Log("Item.CountSm_headN_clilk6==>" + Item.Count);
		if (Item.Count == 2 || Item.Count == 6) 
		{
            if (PlayerIndex == 0)
            {
                UIManage.Self.GetFrm<UIFrmImgPhotoupload>().SHow(0, null, "0");//照片不够上传照片
            }
			
		}
		else if (Item.Count < 4 && Item.Count > 0) 
		{
			UIManage.Self.GetFrm<UIFrmImgPhotoalbum>().Show(Item[2],2,uers_id);//相册
		}
		else if (Item.Count > 6) 
		{
			UIManage.Self.GetFrm<UIFrmImgPhotoalbum>().Show(Item[6],6,uers_id);
		}
	}
	/// <summary>
	/// Slot 7 is the add button with 3 or 7 images; it holds Item[7] only when the album has all 8
	/// images.
	/// </summary>
	public void Sm_headN_clilk7()
	{
		if (Item.Count == 3 || Item.Count == 7) 
		{
            if (PlayerIndex == 0)
            {
                UIManage.Self.GetFrm<UIFrmImgPhotoupload>().SHow(0, null, "0");//照片不够上传照片
            }

		}
		else if (Item.Count == 8) 
		{
			UIManage.Self.GetFrm<UIFrmImgPhotoalbum>().Show(Item[7],7,uers_id);//相册
		}

	}
	#endregion
    #endregion


}
