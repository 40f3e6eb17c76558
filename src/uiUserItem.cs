/*
 * Shows one seated player's summary card at the table, reading everything from Desk.Players by
 * seat index: nickname, coin or points text, VIP and charm badges, head image, level badge and any
 * car. ShowUser makes the card visible, plays an entrance tween once until the next Hide, then
 * fills it through SetUser; ShowMoney refreshes only the coin labels. Head images and, for other
 * seats, level data arrive asynchronously, and the head callback checks the uid of the player now
 * in the seat so a late reply cannot overwrite a newer occupant. Hide can tween the card back to a
 * per-seat anchor before deactivating it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;

public class uiUserItem : MonoBehaviour
{
    [SerializeField]
    UILabel lbNick;
    [SerializeField]
    UILabel lbCoin;
    [SerializeField]
    UILabel lbCoin1;
    [SerializeField]
    UITexture imgHead;
    [SerializeField]
    UISprite vipLv;
    [SerializeField]
    UISprite vipImg;
    [SerializeField]
    UISprite spmemlv;
    [SerializeField]
    UILabel spmenlb;
    [SerializeField]
    Transform carroot;
    [SerializeField]
    TweenTransform twAni;
    [SerializeField]
    Transform rootTrans;
    /// <summary>
    /// Set once the entrance tween has played; cleared by Hide so the next ShowUser plays it again.
    /// </summary>
    bool haveShow = false;
    [SerializeField]
    bool haveCar = false;
    /// <summary>
    /// Original tween endpoints, captured on the first ShowUser because Hide overwrites twAni.from
    /// and twAni.to with the exit path.
    /// </summary>
    Transform trFrom;
    Transform trTo;
    /// <summary>
    /// Car objects keyed by MotoringID, loaded once and kept as children of carroot; a failed load
    /// is stored as null and is not retried.
    /// </summary>
    private Dictionary<int, GameObject> carArr = new Dictionary<int, GameObject>();
    /// <summary>
    /// Seat shown by this card, -1 until the first SetUser; Hide, the head callback and the click
    /// handler all rely on it.
    /// </summary>
    int currPlayerIndex = -1;
    /// <summary>
    /// Delay in seconds applied to the entrance tween.
    /// </summary>
    float AllTime = 0.5f;
    long Uersmeili;
    float deltaTime = 0.0f;
    string nameNew = string.Empty;
    public void SetUser(int playerIndex)
    {
        lbNick.gameObject.SetActive(true);
        lbCoin.gameObject.SetActive(true);
        currPlayerIndex = playerIndex;
        Player player = Desk.Players[playerIndex];

        // MeiliCoror is used as the format string, with the filtered nick as argument {0}.
        lbNick.text = string.Format(player.MeiliCoror, MessageLogic.NameRegex(player.Nick));
        long playerCoin = player.m_Coin0;
        // roomIndex 3 and the last room (roomIndex equal to the room count, so indices are
        // 1-based) show m_Coin8 through NewJiFen; every other room shows m_Coin0 abbreviated.
        if (Room.currRoomInfo.roomIndex != 3 && Room.currRoomInfo.roomIndex != Room.RoomList.Count)
        {
            // Values are scaled and rounded to one decimal: 123456789 becomes 1.2 plus
            // coinScale[8], 56789 becomes 5.7 plus coinScale[4], and 9999 is shown as is.
            if (playerCoin >= 100000000)
            {
                lbCoin.text = Math.Round(playerCoin / 100000000f, 1).ToString() + ConstString.coinScale[8];
            }
            else if (playerCoin >= 10000)
            {
                lbCoin.text = Math.Round(playerCoin / 10000f, 1).ToString() + ConstString.coinScale[4];
            }
            else
            {
                lbCoin.text = playerCoin.ToString();
            }
        }
        else
        {
            lbCoin.text = string.Format(ConstString.Constring.NewJiFen, player.m_Coin8.ToString());

        }
        // The second coin label, showing m_Coin5, is filled only for seat 0.
        if (playerIndex == 0)
        {
            long Coin1 = (player.m_Coin5);
            lbCoin1.text = (Coin1).ToString();
        }
        // Without VIP info, or at level 0, the sprite name is reset to vip_0 but the badge's
        // visibility is left as it was, and the level badge is set from Jf here as well as in
        // Dengji.
        if (player.VipInfo != null && player.VipInfo.VipLevel > 0)
        {
            vipLv.spriteName = string.Format("vip_{0}", player.VipInfo.VipLevel);
            vipLv.gameObject.SetActive(true);
        }
        else
        {
            vipLv.spriteName = "vip_0";
            spmemlv.spriteName = "playgame_" + GameSDK.GetUserCoin7(long.Parse(player.Jf));
        }
        // Every branch ends with the charm badge visible and named from MeiliLevel; seat 0 also
        // records its m_Coin3 in Uersmeili.
        if (player.MeiliLevel > 0)//level
        {
            if (playerIndex == 0)
            {
                Uersmeili = Desk.Players[0].m_Coin3;
                vipImg.spriteName = string.Format("Meili_{0}", Desk.Players[0].MeiliLevel);
                vipImg.gameObject.SetActive(true);
            }
            else
            {
                vipImg.spriteName = string.Format("Meili_{0}", player.MeiliLevel);
                vipImg.gameObject.SetActive(true);
            }
        }
        else
        {
            vipImg.spriteName = string.Format("Meili_{0}", player.MeiliLevel);
            vipImg.gameObject.SetActive(true);
        }
        // The built-in head is shown first; when Newhead is set, a download replaces it through
        // cb_loadHead.
        imgHead.mainTexture = ResHelper.Self.GetHeadImg(player.HeadImgName, player);
        if (player.Newhead != string.Empty)
        {
            GameWWW.GetHeadImg(player.Newhead, "0", player.m_Uid, cb_loadHead);
        }
        Dengji(true, playerIndex);
        spmemlv.gameObject.SetActive(true);

        //res
        if (player.MotoringID > 0 && player.MotoringID != 19)
        {
            // A MotoringID of 0 or below, or of 19, hides the car root entirely.
            carroot.gameObject.SetActive(true);
            if (!carArr.ContainsKey(player.MotoringID))
            {
                GameObject pfcar = ResHelper.Self.GetCarObj(player.MotoringID);
                carArr.Add(player.MotoringID, pfcar);
                if (pfcar != null)
                {
                    Transform obj = pfcar.transform;
                    obj.parent = carroot;
                    obj.localPosition = Vector3.zero;
                    obj.localScale = new Vector3(1, 1, 1);
                }
            }
            // All cached cars are hidden before the current one is shown, so a card reused for
            // another player never shows two cars.
            foreach (GameObject item1 in carArr.Values)
            {
                if (item1 != null && item1.activeSelf == true)
                {
                    item1.SetActive(false);
                }
            }
            if (carArr[player.MotoringID] != null)
            {
                carArr[player.MotoringID].SetActive(true);
            }
        }
        else
        {
            carroot.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Repeats SetUser's coin formatting without touching badges, head or car, for refreshes after
    /// a balance change.
    /// </summary>
    public void SetUserMoney(int playerIndex)
    {
        Player player = Desk.Players[playerIndex];
        long playerCoin = player.m_Coin0;
        if (Room.currRoomInfo.roomIndex != 3 && Room.currRoomInfo.roomIndex != Room.RoomList.Count)
        {
            if (playerCoin >= 100000000)
            {
                lbCoin.text = Math.Round(playerCoin / 100000000f, 1).ToString() + ConstString.coinScale[8];
            }
            else if (playerCoin >= 10000)
            {
                lbCoin.text = Math.Round(playerCoin / 10000f, 1).ToString() + ConstString.coinScale[4];
            }
            else
            {
                lbCoin.text = playerCoin.ToString();
            }
        }
        else
        {
            lbCoin.text = string.Format(ConstString.Constring.NewJiFen, player.m_Coin8.ToString());

        }
        if (playerIndex == 0)
        {
            long Coin1 = (player.m_Coin5);
            lbCoin1.text = (Coin1).ToString();
        }
    }
    /// <summary>
    /// With state false, or no level sprite assigned, the level badge is hidden. Seat 0 uses its
    /// local Jf value; other seats get a level computed from their own Jf first, which UerJf then
    /// refreshes from the server.
    /// </summary>
    public void Dengji(bool state, int playerIndex)
    {
        if (spmemlv != null && state)
        {
            Player player = Desk.Players[playerIndex];
            int lv = GameSDK.GetUserCoin7(long.Parse(player.Jf));
            spmemlv.spriteName = "playgame_" + lv.ToString();
            if (playerIndex == 0)
            {
                spmenlb.text = GameSDK.GetUserCoin6(long.Parse(player.Jf));
            }
            else
            {
                // Players whose m_Uid exceeds 2000000000 are given level 0 and no server query is
                // made.
                if (player.m_Uid > 2000000000)
                {
                    spmemlv.spriteName = "playgame_0";
                    spmenlb.text = GameSDK.GetUserCoin6(0);
                    return;
                }
                StartCoroutine(UerJf(player));
            }
        }
        else
        {
            spmemlv.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Posts a query authenticated with the local player's (seat 0) uid, sp, pwdMd5, version code
    /// 11 and server time, plus an skey hash of those five values concatenated in that order, and
    /// names the target through arr7. On a status "0" reply the badge and label are updated from
    /// data.integral.
    /// </summary>
    IEnumerator UerJf(Player player)
    {
        Player p = Desk.Players[0];
        string url = GameConfig.URL_lbs_game_1_new;
        WWWForm from = new WWWForm();
        int currtime = MessageLogic.Time_Server;
        int versionState = -1;
        versionState = 11;
        string skey = MessageDate.JalrevexPwdMd5(p.Uid.ToString() + p.sp.ToString() + p.pwdMd5.ToString() + versionState.ToString() + currtime.ToString());
        from.AddField("arr1", p.Uid);
        from.AddField("arr2", p.sp); 
        from.AddField("arr3", p.pwdMd5);
        from.AddField("arr4", versionState);
        from.AddField("arr5", currtime);
        from.AddField("arr6", skey);
        from.AddField("arr0",6);
        from.AddField("arr7", player.m_Uid);
        from.AddField("arr8", GameConfig.GameId);
        WWW www = new WWW(url, from);
        yield return www;
        // Network errors, empty replies, other statuses and parse errors all leave the badge as
        // Dengji set it.
        try
        {
            if (www.error == null && www.text != string.Empty)
            {
                GetuersInfo_json objjson = JsonMapper.ToObject<GetuersInfo_json>(www.text.Trim());
                if (objjson.status == "0")
                {
                    spmemlv.spriteName = "playgame_" + GameSDK.GetUserCoin7(long.Parse(objjson.data.integral));
                    spmenlb.text = GameSDK.GetUserCoin6(long.Parse(objjson.data.integral));
                }
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Applies the downloaded texture only on success and only if the uid still matches the player
    /// now in this card's seat.
    /// </summary>
    void cb_loadHead(int ret, string num, Texture2D Tex, object uid)
    {
        if (ret == 0 && (int)uid == Desk.Players[currPlayerIndex].m_Uid)
        {
            imgHead.mainTexture = Tex;
        }
    }

    public void ShowUser(int playerIndex)
    {
        this.gameObject.SetActive(true);

        // The tween plays once per show cycle; repeated ShowUser calls while shown only refresh
        // the content.
        if (!haveShow && twAni != null)
        {
            if (trFrom == null)
            {
                trFrom = twAni.from;
            }
            if (trTo == null)
            {
                trTo = twAni.to;
            }
            // Resets and plays the tween from the start, then restores the cached entrance
            // endpoints and the 0.5 second delay that Hide replaces.
            twAni.onFinished.Clear();
            twAni.ResetToBeginning();
            twAni.PlayForward();
            twAni.from = trFrom;
            twAni.to = trTo;
            twAni.delay = AllTime;
            haveShow = true;
        }

        SetUser(playerIndex);
    }
    public void ShowMoney(int playerIndex)
    {
        SetUserMoney(playerIndex);
    }
    public void Hide(bool ani)
    {
        // With no seat ever set there is no anchor to animate to, so the card is deactivated at
        // once; otherwise it tweens from the entrance end point to the seat's transAniRoot entry
        // and deactivates in the finish callback.
        if (ani && currPlayerIndex != -1)
        {
            twAni.ResetToBeginning();
            twAni.from = trTo;
            twAni.to = uiUserinfo.Self.transAniRoot[currPlayerIndex];
            twAni.delay = 0;
            twAni.PlayForward();
            twAni.onFinished.Clear();
            twAni.AddOnFinished(new EventDelegate(hide));
        }
        else
        {
            hide();
        }
        haveShow = false;
    }

    private void hide()
    {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Resets only the charm badge sprite; the next SetUser sets it again.
    /// </summary>
    public void Vipclear()
    {
        vipImg.spriteName = "Meili_0";
    }
    /// <summary>
    /// Opens the detail panel for the seat this card shows.
    /// </summary>
    public void sm_userClick()
    {
        uiUserinfo.Self.ShowUserFrm(currPlayerIndex);
    }
    void Update()
    {
    }

}
