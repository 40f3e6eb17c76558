/*
 * Fills one row of a ranked list from an XQHong entry. It shows the nickname, grab_coin and
 * 1-based rank, and gives the top three a coloured rank backdrop. It also sets the yqw marker and
 * picks a message from DYu by dy.
 */
using UnityEngine;

public class QCHongXQ: MonoBehaviour {

    [SerializeField]
    private UILabel name;

    [SerializeField]
    private UILabel YQW;

    [SerializeField]
    private UILabel DY;

    [SerializeField]
    private UILabel JinB;

    [SerializeField]
    private UILabel Top;

    [SerializeField]
    private UISprite TopBG;

    /// <summary>
    /// Indexed by dy minus 1, so dy must be 1 to 5: dy 1 gives the first message and dy 5 the last.
    /// </summary>
    string[] DYu = new string[]{ "您的运气逆天了" ,"恭喜发财！", "恭喜发财！", "恭喜发财！", "不要灰心，再接再厉！" };

    public void ShowQX(XQHong xiangq,int i)
    {
        name.text = xiangq.nickname;
        JinB.text = xiangq.grab_coin;
        Top.text = (1+i).ToString();
        // Zero-based i of 0, 1 or 2 (ranks 1 to 3) gets a tinted backdrop; every later row hides
        // it.
        if (i<3)
        {
            switch(i)
            {
                case 0:
                    TopBG.color = new Color32(255, 235, 04, 255);
                   break;
                case 1:
                    TopBG.color = new Color32( 248,200,200,224);
                    break;
                case 2:
                    TopBG.color = new Color32(255, 143,41,255);
                    break;
            }
            TopBG.gameObject.SetActive(true);
        }
        else
        {
            TopBG.gameObject.SetActive(false);
        }

        // yqw is parsed as an integer and only 1 shows the marker; a non-numeric value throws
        // FormatException.
        if ((int.Parse(xiangq.yqw)) == 1)
            YQW.gameObject.SetActive(true);
        else
            YQW.gameObject.SetActive(false);

        // A dy outside 1 to 5 throws IndexOutOfRangeException.
        DY.text = DYu[int.Parse(xiangq.dy) - 1];
    }
}
