/*
 * Three-button entry panel. Quick start hands off to UIFrmSystem.Sm_Clikc_begin, the second button
 * opens ShowTiemGame(2), and the third closes all panels and then opens the chartered-room panel.
 * Show only restores Root to unit scale before showing. The lock, recolour and delayed-bounds
 * helpers work as in UIFrmRoom.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIFrmRoom_txt : UIFrmBase
{
    [SerializeField]
    private GameObject[] roomItem;
    [SerializeField]
    private GameObject Root;
    private UIScrollView dpanel;

    private int IsPlayedAnimation = 0;
    private List<UISprite> spriteList = new List<UISprite>();
    private List<Color> colorList = new List<Color>();

    #region Method
    protected override void Init()
    {
        base.Init();
    }
    /// <summary>
    /// /快速开始
    /// </summary> 
    public void sm_roomItem0()
    {
        UIManage.Self.GetFrm<UIFrmSystem>().Sm_Clikc_begin();
    }
    /// <summary>
    /// /赛事列表
    /// </summary>
    public void sm_roomItem1()
    {
        UIManage.Self.ShowTiemGame(2);
    }
    /// <summary>
    /// /包房列表
    /// </summary>
    public void sm_roomItem2()
    {
        // The chartered-room panel is opened after Sm_Click_cloesAll, so that call cannot hide it.
        UIManage.Self.Sm_Click_cloesAll();
        UIManage.Self.ShowUIFrmCharteredRoom();
    }
    #endregion

    public override void Show()
    {
        Root.transform.localScale = new Vector3(1, 1, 1);

        base.Show();
        
    }
    public void ShowLock(bool val)
    {
        if (val)
        {
            // Passing true needs at least four entries in roomItem.
            setItemAlpha(roomItem[1].transform);
            setItemAlpha(roomItem[2].transform);
            setItemAlpha(roomItem[3].transform);
        }
        else
        {
            reColor();
        }
    }
    private void setItemAlpha(Transform t)
    {
        UISprite sprite = t.GetComponent<UISprite>();

        int j = t.childCount;
        for (int i = 0; i < j; i++)
        {
            setItemAlpha(t.GetChild(i));
        }
    }
    /// <summary>
    /// Gives each sprite in spriteList its paired colour back, then clears both lists.
    /// </summary>
    private void reColor()
    {
        int i = spriteList.Count;
        if (i > 0)
        {
            for (int j = 0; j < i; j++)
            {
                spriteList[j].color = colorList[j];
            }
            spriteList.Clear();
            colorList.Clear();
        }
    }

    IEnumerator laterShow()
    {
        yield return new WaitForSeconds(0.5f);
        dpanel.RestrictWithinBounds(false);
    }
}
