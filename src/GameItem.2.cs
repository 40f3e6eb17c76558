/*
 * Shows one game entry in a list, with its name and icon, and tracks which entry is highlighted.
 * Show binds a gameitem and subscribes once to the static icon-download event, so a late icon
 * replaces the current texture; OnDestroy removes that subscription. A click opens game buttons
 * for entries in state "2" and moves the highlight, which is held in a static field shared by
 * every GameItem.
 */
using UnityEngine;

public class GameItem : MonoBehaviour
{
    [SerializeField]
    UILabel lbgame;
    [SerializeField]
    UILabel lbNum;
    [SerializeField]
    UITexture txico;
    gameitem thisval;//自身对象
    bool IsAddEvent;
    [SerializeField]
    UISprite bgimg;
    /// <summary>
    /// Static, so one highlighted item is tracked across all GameItem instances.
    /// </summary>
    static GameItem CurrSelect = null;
    public void Show(gameitem val)
    {
        if (val == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        // The download event is subscribed once per item and removed when the item is destroyed.
        if (!IsAddEvent)
        {
            gameid.GameIcoDown += new DownGameIcoCallBack(gameId_GameIcoDown);
            IsAddEvent = true;
        }
        thisval = val;
        lbNum.text = string.Empty;
        lbgame.text = thisval.item.name;
        showpnum();
        txico.mainTexture = thisval.item.GetGameIco();
    }

    void showpnum()
    {
    }

    void OnDestroy()
    {
        if (IsAddEvent)
        {
            // A new delegate with the same target and method compares equal, so this removes the
            // one added in Show.
            gameid.GameIcoDown -= new DownGameIcoCallBack(gameId_GameIcoDown);
            IsAddEvent = false;
        }
    }

    /// <summary>
    /// The event fires for every downloaded icon. Each item compares ids and ignores the event
    /// while it is disabled, inactive or not yet bound.
    /// </summary>
    void gameId_GameIcoDown(gameid item)
    {
        if (this.enabled && gameObject.activeSelf && thisval != null)
        {
            if (thisval.item.id == item.id)
            {
                txico.mainTexture = item.GetGameIco();
            }
        }
    }
    public void sm_click()
    {
        if (thisval != null)
        {
            if (thisval.item.state == "2")
            {
                MyFriendPanel.Self.ShowGameBtns(thisval);
            }
            Show_Select();
        }
    }

    private void OnDrag()
    {
        MyFriendPanel.Self.DragGame();
    }

    /// <summary>
    /// Gives this item the selected sprite and restores the previous selection's sprite, unless the
    /// previous selection is this same item.
    /// </summary>
    void Show_Select()
    {
        bgimg.spriteName = "xiala";
        if (CurrSelect != null && CurrSelect != this)
        {
            CurrSelect.Hide_Select();
        }
        CurrSelect = this;

    }
    void  Hide_Select()
    {
         bgimg.spriteName = "guangboi";
            
    }
}
