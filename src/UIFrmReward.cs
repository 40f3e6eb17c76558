/*
 * Shows a reward panel filled with fixed values: the score and reward labels get colour-tagged
 * text, the scroll bar size becomes 0.6, and only the first AnBtn button is left clickable.
 */
using UnityEngine;

public class UIFrmReward : UIFrmBase {

    [SerializeField]
    private UILabel Dangqian; // 当前积分为100积分，成就等级Lv1，还差100积分升级为Lv2
    [SerializeField]
    private UILabel jiangli; //成就等级Lv2奖励：领取100张乐卡
    [SerializeField]
    private UILabel Lv0;
    [SerializeField]
    private UILabel Lv1;
    [SerializeField]
    private UIScrollBar scrollbar;
    [SerializeField]
    private GameObject[] AnBtn;

    public void Show() {
        base.Show();
        // In NGUI label markup, [ff0000] starts red text and [-] ends it.
        Dangqian.text = "当前积分为[ff0000]100[-]积分，成就等级[ff0000]Lv1[-]，还差[ff0000]100[-]积分升级为[ff0000]Lv2[-]";
        jiangli.text = "成就等级[ff0000]Lv2[-]奖励：领取[ff0000]100[-]张乐卡";
        Lv0.text = "Lv0";
        Lv1.text = "Lv1";
        scrollbar.barSize = 0.6f;
        // Button 0 gets the LoginPrize_btn_08 sprite and an enabled collider. Every other button
        // gets anniu_03 with its collider off, so it cannot be clicked. Each button needs the
        // child path animation/back/Background, because otherwise FindChild returns null and
        // GetComponent throws.
        for (int i = 0; i < AnBtn.Length; i++) {
            if (i == 0)
            {
                AnBtn[i].transform.FindChild("animation/back/Background").GetComponent<UISprite>().spriteName = "LoginPrize_btn_08";
                AnBtn[i].transform.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                AnBtn[i].transform.FindChild("animation/back/Background").GetComponent<UISprite>().spriteName = "anniu_03";
                AnBtn[i].transform.GetComponent<BoxCollider>().enabled = false;
            }
        }

    }

    public void Sm_clike_Lv1() {
        
    }

    public void Sm_clike_Lv2() {

    }

    public void Sm_clike_Lv3() {

    }

    public void Sm_clike_Lv4() {

    }

    public void Sm_clike_Lv5() {

    }
    
    public void Sm_clike_Lv6() {

    }

    public void Sm_clike_Lv7() {

    }

    public void Sm_clike_Lv8() {

    }

    public void Sm_clike_Lv9() {

    }

    public void Sm_clike_Lv10() {

    }


    public void Hide() {
        base.Hide();
    }
}
