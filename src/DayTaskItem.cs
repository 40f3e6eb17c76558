/*
 * Displays one daily task row from a TaskItemNew: its name, a prize text made by formatting
 * prize_desc with prize_num, and either a yellow progress counter or a completed marker. Clicking
 * asks UIFrmGameMatch for the prize of the task last shown, and dragging is forwarded to
 * UIFrmGameMatch.
 */
using UnityEngine;
using System.Collections;

public class DayTaskItem : MonoBehaviour {

    [SerializeField]
    UITexture txPrizeIco;
    [SerializeField]
    UILabel lbTaskName;
    [SerializeField]
    UILabel lbPrize;
    [SerializeField]
    UILabel lbTaskNum;
   
    [SerializeField]
    GameObject ObjComplete;
    TaskItemNew tempval;
    int[] ico = new int[] { (int)GameConfig.CoinIco.Sliver, 3, -1, (int)GameConfig.CoinIco.Gold, -1, 1, 2, 3, 4, 
                             -1, 5, 6 };
    
    /// <summary>
    /// A null task hides the row and leaves tempval as it was.
    /// </summary>
    public void Show(TaskItemNew val = null)
    {
        if (val == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        tempval = val;

        lbTaskName.text = val.task_desc;
        ObjComplete.SetActive(false);
        lbPrize.text = string.Format(val.prize_desc, val.prize_num);
        // loop_count is the target; progress 2 of "5" shows "2/5". At exactly the target the
        // counter is hidden and the complete marker shown; above it neither branch runs, so the
        // marker stays off.
        if (val.progress < int.Parse(val.loop_count))
        {
            lbTaskNum.gameObject.SetActive(true);
            lbTaskNum.text = "[ffff00]" + val.progress + "[-]" + "/" + val.loop_count;
            ObjComplete.SetActive(false);
        }
        else if (val.progress==int.Parse(val.loop_count))
        {
            lbTaskNum.gameObject.SetActive(false);
            lbTaskNum.text = "[ffff00]" + 0 + "[-]" + "/" + val.loop_count;
            ObjComplete.SetActive(true);
        }

    }

    /// <summary>
    /// Waits one second, sets the counter text to zero progress, then claims the prize through
    /// sm_click.
    /// </summary>
    IEnumerator Time(TaskItemNew val)
    {
        yield return new WaitForSeconds(1f);
        lbTaskNum.text = string.Empty;
        lbTaskNum.text = "[ffff00]" + 0 + "[-]" + "/" + val.loop_count;
        sm_click();
    }
    
    public void sm_click()
    {
        UIFrmGameMatch.Self.GetPrzie(tempval);
    }

    void OnDrag()
    {
        UIFrmGameMatch.Self.DragFriend();
    }
}
