/*
 * Shows one avatar image from a list and steps left or right through that list with wrap-around.
 * For the local player's own images it also offers set-as-avatar and delete. Show stores the item,
 * its index and the owner's uid; headimg requests the texture and cb_loadHead applies it. Delete
 * and set send requests through GameWWW, and UpdateImg shows the delete result text before
 * reopening the player info panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIFrmImgPhotoalbum : UIFrmBase
{
    [SerializeField]
    private UITexture imghead;  //头像
    private ImgItem img;                //头像对于的数据
    private Texture2D Texture;          //缓存头像纹理
    [SerializeField]
    private GameObject[] Setbtn;        //设置头像，删除头像
    private int imgNum =0;
    private int uid = 0;
    public void Show(ImgItem Item, int ItmeNum, int m_Uid)
    {
        Show();
        img = Item;
        uid = m_Uid;
        imgNum = ItmeNum;
        headimg();
        // The set and delete buttons appear only when the local player is viewing their own
        // images.
        if (uid == Desk.Players[0].m_Uid)
        {
            Setbtn[0].SetActive(true);
            Setbtn[1].SetActive(true);
        }
        else
        {
            Setbtn[0].SetActive(false);
            Setbtn[1].SetActive(false);
        }
    }
    /// <summary>
    /// 查看预览头像
    /// </summary>
    public void headimg()
    {
        // No request is sent for an item with an empty id, so the previous texture stays shown.
        if (img.id != string.Empty)
        {
            GameWWW.GetHeadImg(img.id, "0", uid, cb_loadHead);
        }
    }

    void cb_loadHead(int ret, string num, Texture2D Tex, object uid)
    {
        // Only a result of 0 replaces the shown texture; any other result keeps the previous one.
        if (ret == 0)
        {
            imghead.mainTexture = Tex;
            Texture = Tex;
        }
    }

    /// <summary>
    /// 关闭预览
    /// </summary>
    public void Sm_clike_heid()
    {
        Hide();
    }

    #region 修改头像
    /// <summary>
    /// 删除头像
    /// </summary>
    public void Sm_del_clilk()
    {      
        // Items with type "1" cannot be deleted; a notice is shown instead of a request.
        if (img.type != "1")
        {
            UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.Delhead, 0);
            GameWWW.getHeadImgDir(img.id);
        }
        else
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.headdefault1, 0);
        }


    }
    //接受服务器返回删除头像的成功与失败
    public void UpdateImg(string info)
    {
        StartCoroutine(TimeHeadImgDirJson(info));
    }
    IEnumerator TimeHeadImgDirJson(string info)
    {
        // Refreshes the local player's head and waits one second. It then closes the tip and this
        // preview, shows the result text and reopens player info.
        GameWWW.GetImgHead(Desk.Players[0], 0, string.Empty);
        yield return new WaitForSeconds(1);
        UIManage.Self.GetFrm<UIFrmTips>().Hide();
        UIManage.Self.GetFrm<UIFrmImgPhotoalbum>().Hide();
        UIManage.Self.GetFrm<AllSuccesTips>().Show(info, 0);
        UIManage.Self.GetFrm<UIFrmPlayerinfo>().Show(Desk.Players[0]);
    }

    /// <summary>
    /// 设置头像
    /// </summary>
    public void Sm_set_clilk()
    {
        if (img.type != "1")
        {
            UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.sethead, 0);
            GameWWW.setHeadImgsMo(img.id);
        }
        else
        {
            UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.headdefault2, 0);
        }
    }

    #endregion
    private List<ImgItem> Item = new List<ImgItem>();
    /// <summary>
    /// 往左
    /// </summary>
    public void Sm_left()
    {
        if (uid == Desk.Players[0].m_Uid)
        {
            // The list walked depends on whose images are shown: the local player's or another
            // user's.
            Item = dataStore.ImgItem;
        }
        else
        {
            Item = dataStore.ImgUesItem;
        }
        // Wraps from index 0 to the last index; with 5 items, index 0 goes to 4.
        if (imgNum - 1 >= 0)
        {
            img = Item[imgNum - 1];
            imgNum = imgNum - 1;
            headimg();
        }
        else
        {
            img = Item[Item.Count - 1];
            imgNum = Item.Count - 1;
            headimg();
        }
    }

    /// <summary>
    /// 往右边
    /// </summary>
    public void Sm_Right()
    {
        if (uid == Desk.Players[0].m_Uid)
        {
            Item = dataStore.ImgItem;
        }
        else
        {
            Item = dataStore.ImgUesItem;
        }
        // Wraps to 0 past the end; with 5 items, index 4 goes to 0.
        if (imgNum + 1 < Item.Count)
        {
            img = Item[imgNum + 1];
            imgNum = imgNum + 1;
            headimg();
        }
        else
        {
            img = Item[0];
            imgNum = 0;
            headimg();
        }
    }
}
