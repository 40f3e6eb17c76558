/*
 * Fills one row of a bank transaction list from a BankJIluRoom, striping rows by index and showing
 * time, operator, before and after balances and the change.
 */
using UnityEngine;

public class BankJilu : MonoBehaviour {

    [SerializeField]
    UILabel Time;
    [SerializeField]
    UILabel nickName;
    [SerializeField]
    UILabel moneynum;
    [SerializeField]
    UILabel beginMoney;
    [SerializeField]
    UILabel EndMoney;
    [SerializeField]
    UISprite BG;

    public void Show(BankJIluRoom BankJIluroom,int i)
    {
        if (i % 2 == 0)
        {
            BG.gameObject.SetActive(true);
        }
        else 
        {
            BG.gameObject.SetActive(false);
        }
        Time.text = GameSDK.GetNoralTime(BankJIluroom.btime).ToString("yyyy-MM-dd HH:mm:ss");
        nickName.text = BankJIluroom.opt;
        // The change is derived, not stored: amoney minus bmoney, so 1500 after and 1000 before
        // shows 500, and a drop shows a negative number; long.Parse throws if either is not an
        // integer.
        moneynum.text = (long.Parse(BankJIluroom.amoney) - long.Parse(BankJIluroom.bmoney)).ToString();
        beginMoney.text = BankJIluroom.bmoney;
        EndMoney.text = BankJIluroom.amoney;
    }
}
