/*
 * Watches how far a scrolled help panel has moved left and ticks the page toggle that matches that
 * position, hiding the form once the panel passes the last page.
 */
using UnityEngine;

public class UIUserHelper : UIFrmBase {

    [SerializeField]
    UIToggle[] checkArr;

    [SerializeField]
    Transform transPos;

    int lastIndex = 0;
    void Update()
    {
        int index = 0;

        // The thresholds map x to pages; for example x = -1500 falls below -1000 but above -2000,
        // so it gives index 2, and x at -3000 or below hides the form.
        if (transPos.localPosition.x > -100)
        {
            index = 0;
        }
        else if (transPos.localPosition.x > -1000)
        {
            index = 1;
        }
        else if (transPos.localPosition.x > -2000)
        {
            index = 2;
        }
        else if (transPos.localPosition.x > -3000)
        {
            index = 3;
        }else
        {
            Hide();
        }

        // The toggle is written only when the page changes, so Update does not set it again every
        // frame.
        if (index != lastIndex)
        {
            checkArr[index].value = true;
            lastIndex = index;
        }
    }

    public void sm_close_click()
    {
        Hide();
    }
}
