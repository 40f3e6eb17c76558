/*
 * Fills one row of a bank record list from a BankChongJIluRoom, striping rows by index and copying
 * the record's time and three text values into labels.
 */
using UnityEngine;

public class BankChongJilu : MonoBehaviour {

    [SerializeField]
    UILabel Time;
    [SerializeField]
    UILabel moneynum;
    [SerializeField]
    UILabel beginMoney;
    [SerializeField]
    UILabel EndMoney;
    [SerializeField]
    UISprite BG;

    public void Show(BankChongJIluRoom bankchongJiluroom, int i)
    {
        if (i % 2 == 0)
        {
            BG.gameObject.SetActive(true);
        }
        else
        {
            BG.gameObject.SetActive(false);
        }
        // dtime goes through GameSDK.GetNoralTime and is printed with a 24-hour clock.
        Time.text = GameSDK.GetNoralTime(bankchongJiluroom.dtime).ToString("yyyy-MM-dd HH:mm:ss");
        moneynum.text = bankchongJiluroom.val;
        beginMoney.text = bankchongJiluroom.cval;
        EndMoney.text = bankchongJiluroom.sp;
    }
}
