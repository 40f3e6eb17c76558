/*
 * Edits one of twelve profile text fields through a single input box. Show(i) stores the field
 * number, clears the input and sets the title and prompt for that field. sm_OK_click sends the
 * text with ChangeUserInfo type 6 when it differs from the current signature, then closes. Every
 * branch compares against Desk.Players[0].Autograph and sends type 6, whichever field is open.
 */
using UnityEngine;

public class UIFrmEditSignTxt : UIFrmBase {

    [SerializeField]
    private UIInput txtSignTxt;

    [SerializeField]
    private UILabel title;

    /// <summary>
    /// Stays -1 until Show is called. With any value outside 1 to 12, OK sends nothing and just
    /// closes.
    /// </summary>
    private int count=-1;

    /// <summary>
    /// 关闭个性签名界面
    /// </summary>
    public void sm_close_click()
    {
        Hide();
    }

    /// <summary>
    /// 确认后给服务器发送数据（签名）
    /// </summary>
    public void sm_OK_click()
    {
        // The trimmed text is used only for the comparison. The untrimmed input is what gets sent.
        string signTxt = txtSignTxt.value.Trim();

        if (count == 1)
        {

            // Both sides are trimmed, so " hi " against a stored "hi" sends nothing. An empty box
            // against a non-empty signature differs, so it is sent.
            if (!Desk.Players[0].Autograph.Trim().Equals(signTxt))
            {

                UIManage.Self.ChangeUserInfo(6, txtSignTxt.value);
            }
        }
        else if (count == 2)
        {
            if (!Desk.Players[0].Autograph.Trim().Equals(signTxt))
            {
                UIManage.Self.ChangeUserInfo(6, txtSignTxt.value);
            }
        }
        else if (count == 3)
        {

            if (!Desk.Players[0].Autograph.Trim().Equals(signTxt))
            {
                UIManage.Self.ChangeUserInfo(6, txtSignTxt.value);
            }
        }
        else if (count == 4)
        {

            if (!Desk.Players[0].Autograph.Trim().Equals(signTxt))
            {
                UIManage.Self.ChangeUserInfo(6, txtSignTxt.value);
            }
        }
        else if (count == 5)
        {

            if (!Desk.Players[0].Autograph.Trim().Equals(signTxt))
            {
                UIManage.Self.ChangeUserInfo(6, txtSignTxt.value);
            }
        }
        else if (count == 6)
        {

            if (!Desk.Players[0].Autograph.Trim().Equals(signTxt))
            {
                UIManage.Self.ChangeUserInfo(6, txtSignTxt.value);
            }
        }
        else if (count == 7)
        {

            if (!Desk.Players[0].Autograph.Trim().Equals(signTxt))
            {
                UIManage.Self.ChangeUserInfo(6, txtSignTxt.value);
            }
        }
        else if (count == 8)
        {

            if (!Desk.Players[0].Autograph.Trim().Equals(signTxt))
            {
                UIManage.Self.ChangeUserInfo(6, txtSignTxt.value);
            }
        }
        else if (count == 9)
        {

            if (!Desk.Players[0].Autograph.Trim().Equals(signTxt))
            {
                UIManage.Self.ChangeUserInfo(6, txtSignTxt.value);
            }
        }
        else if (count == 10)
        {

            if (!Desk.Players[0].Autograph.Trim().Equals(signTxt))
            {
                UIManage.Self.ChangeUserInfo(6, txtSignTxt.value);
            }
        }
        else if (count == 11)
        {

            if (!Desk.Players[0].Autograph.Trim().Equals(signTxt))
            {
                UIManage.Self.ChangeUserInfo(6, txtSignTxt.value);
            }
        }
        else if (count == 12)
        {

            if (!Desk.Players[0].Autograph.Trim().Equals(signTxt))
            {
                UIManage.Self.ChangeUserInfo(6, txtSignTxt.value);
            }
        }

        // Closes whether or not anything was sent.
        Hide();
    }

    /// <summary>
    /// 修改信息界面
    /// </summary>
    /// <param name="i"></param>
    public void Show(int i)
    {
        count = i;
        base.Show();
        // The value is cleared before the prompt is set, so the prompt written into the label is
        // what the empty box shows.
        txtSignTxt.value = string.Empty;
        // Values 1 to 12 pick the field name and prompt. Any other value leaves the title
        // unchanged.
        if (count == 1)
        {
            title.text = "签名";
            txtSignTxt.label.text = "请设置您的签名";
        }
        else if (count == 2)
        {
            title.text = "职业";
            txtSignTxt.label.text = "请设置您的职业";
        }
        else if (count == 3)
        {
            title.text = "学校";
            txtSignTxt.label.text = "请设置您的学校";
        }
        else if (count == 4)
        {
            title.text = "家乡";
            txtSignTxt.label.text = "请设置您的家乡";
        }
        else if (count == 5)
        {
            title.text = "情感";
            txtSignTxt.label.text = "请设置您的情感";
        }
        else if (count == 6)
        {
            title.text = "兴趣";
            txtSignTxt.label.text = "请设置您的兴趣";
        }
        else if (count == 7)
        {
            title.text = "电影";
            txtSignTxt.label.text = "请设置您的电影";
        }
        else if (count == 8)
        {
            title.text = "书籍";
            txtSignTxt.label.text = "请设置您的书籍";
        }
        else if (count == 9)
        {
            title.text = "音乐";
            txtSignTxt.label.text = "请设置您的音乐";
        }
        else if (count == 10)
        {
            title.text = "工作地";
            txtSignTxt.label.text = "请设置您的工作地";
        }
        else if (count == 11)
        {
            title.text = "生活地";
            txtSignTxt.label.text = "请设置您的生活地";
        }
        else if (count == 12)
        {
            title.text = "常在地";
            txtSignTxt.label.text = "请设置您的常在地";
        }
    }

}
