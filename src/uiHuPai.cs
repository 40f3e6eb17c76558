/*
 * Holds the labels of a win-result panel, hides the panel in Awake, and contains a coroutine that
 * animates a label from one number to another one digit at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class uiHuPai : MonoBehaviour {
    [SerializeField]
    private UILabel[] txtHuname = new UILabel[5];
    [SerializeField]
    private UILabel[] txtHufan = new UILabel[5];
    [SerializeField]
    private UILabel txtDijin;

    [SerializeField]
    private UILabel txtHuType;

    [SerializeField]
    private UILabel txtDefen;

    GameObject objself;
    void Awake()
    {
        objself = this.gameObject;
        this.Hide();
    }
    public void Hide()
    {
        objself.SetActive(false);
    }
    public void Show(GameHuRet ret)
    {
    }
    /// <summary>
    /// Rolls the digits from right to left. Each digit spins for its share of time and then settles
    /// on its final value. The label shows flg followed by the current number, ending with num2.
    /// When num1 equals num2, the label is left untouched while the loop waits out time.
    /// </summary>
    IEnumerator numberAni(UILabel lable, long num1, long num2, string flg, float time)
    {
        long endNum = num2;
        string lable_bstr = flg;
        float maxNumTime = 0.4f;
        bool bPlayer = false;
        string str1 = num1.ToString();
        string str2 = num2.ToString();
        int len1 = str1.Length;
        int len2 = str2.Length;
        int len0;
        string tmpstr = string.Empty;

        // The shorter string is left-padded with zeros so both have len0 digits: 5 and 120 become
        // "005" and "120".
        if (len1 > len2)
        {
            len0 = len1;
            for (int i = 0; i < len0 - len2; i++)
            {
                tmpstr += "0";
            }
            str2 = tmpstr + str2;
        }
        else
        {
            len0 = len2;
            for (int i = 0; i < len0 - len1; i++)
            {
                tmpstr += "0";
            }
            str1 = tmpstr + str1;
        }

        // time is split evenly per digit: 1.2 seconds over 3 digits gives 0.4 seconds each.
        if (len0 > 0)
        {
            time = time / (float)len0;
        }
        else
        {
            time = 0.3f;
        }

        int[] bEachNum = new int[len0];
        int[] eEachNum = new int[len0];


        for (int i = 0; i < len0; i++)
        {
            bEachNum[i] = int.Parse(str1[i].ToString());
        }

        for (int i = 0; i < len0; i++)
        {
            eEachNum[i] = int.Parse(str2[i].ToString());
        }
        int currlen = len0 - 1;
        if (num1 != num2)
        {
            bPlayer = true;
        }

        float passTime = 0;
        float smoothval = 0;
        float midTime = Time.time;
        while (passTime < time)
        {
            passTime = Time.time - midTime;
            if (bPlayer)
            {
                string numStr = string.Empty;
                smoothval = passTime / time;
                if (passTime < time)
                {
                    // Lerps from the start digit to the end digit plus 20, then takes it mod 10 so
                    // the digit cycles about twice. Zero is shown as 1. Example: 3 to 7 sweeps 3
                    // through 26.
                    int ll = (int)Mathf.Lerp(bEachNum[currlen], eEachNum[currlen] + 20, smoothval);
                    ll = ll % 10;
                    if (ll == 0)
                    {
                        ll = 1;
                    }
                    int tmpnum = bEachNum[currlen];
                    bEachNum[currlen] = ll;
                    for (int i = 0; i < bEachNum.Length; i++)
                    {
                        numStr += bEachNum[i];
                    }
                    bEachNum[currlen] = tmpnum;

                }
                else
                {
                    // When a digit's time is up, it is fixed to its final value and the next digit
                    // to the left starts with a fresh clock.
                    bEachNum[currlen] = eEachNum[currlen];
                    currlen--;
                    if (currlen <= -1)
                    {
                        numStr = endNum.ToString();
                        bPlayer = false;
                    }
                    else
                    {
                        passTime = 0;
                        midTime = Time.time;
                        for (int i = 0; i < bEachNum.Length; i++)
                        {
                            numStr += bEachNum[i];
                        }

                    }
                    // The leftmost digit always spins for maxNumTime, 0.4 seconds, whatever its
                    // share would have been.
                    if (currlen == 0)
                    {
                        time = maxNumTime;
                    }

                }
                // Parsing drops the padding zeros, so "005" displays as 5.
                long showNum = long.Parse(numStr);

                lable.text = lable_bstr + showNum.ToString();
            }
            yield return 2;
        }
        yield return 2;
    }
}
