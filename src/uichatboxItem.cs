/*
 * Shows a chat bubble with the given text and hides it showTime seconds after the latest call (3
 * seconds by default).
 */
using UnityEngine;

/// <summary>
/// 座位上方的聊天气泡，显示几秒后消失
/// </summary>
public class uichatboxItem : MonoBehaviour
{
    [SerializeField]
    UILabel lbTxt;
    [SerializeField]
    UISprite spBg;
    [SerializeField]
    float showTime = 3f;

    public void ShowTxt(string txt)
    {
        this.gameObject.SetActive(true);
        lbTxt.text = txt;
        // 气泡随文字变高
        spBg.height = lbTxt.height + 20;
        // Cancelling first restarts the timer, so each new message gets its full showTime.
        CancelInvoke("Hide");
        Invoke("Hide", showTime);
    }

    void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
