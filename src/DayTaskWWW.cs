/*
 * Holds daily task state in static lists and advances it as rounds finish. TestTask maps a round
 * result to rule ids for updateTaskNew, which counts progress on matching TaskItemNew entries,
 * queues a prize popup when a task reaches its loop count, and resets that task 0.7 seconds later.
 * getDayTaskjson parses and filters a TaskItem list from JSON, then raises event_BeginDayTask. The
 * first Awake sets the singleton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
public delegate void Event_BeginDayTask(int oper);
public class DayTaskWWW : MonoBehaviour
{

    /// <summary>
    /// Raised at the end of getDayTaskjson with its oper value, even when parsing failed.
    /// </summary>
    public event Event_BeginDayTask event_BeginDayTask;

    private static DayTaskWWW self = null;
    public static DayTaskWWW Self
    {
        get
        {
            return self;
        }
    }

    /// <summary>
    /// Static, so the lists outlive any instance; CurDayTask is filled by getDayTaskjson,
    /// CurDayTaskNew is read and changed by updateTaskNew.
    /// </summary>
    public static List<TaskItem> CurDayTask = new List<TaskItem>();
    public static List<TaskItemNew> CurDayTaskNew = new List<TaskItemNew>();
    /// <summary>
    /// Set true when any task left after parsing has state "1".
    /// </summary>
    public static bool canGet = false;


    void Awake()
    {
        // A later instance does not replace the first.
        if (self == null)
        {
            self = this;

        }
    }


    string OperStr = string.Empty;
    public void Init()
    {
       
    }

    int zhongfaCount = 0;


    public void Begin()
    {
        zhongfaCount = 0;
    }


    public void TestTask(SuanfenRet ret, int roomindex)
    {
        // Every update here uses room 1, whatever roomindex is. Each round counts for rule 2; if
        // seat 0 is among the winners it also counts for rule 1, and for rules 3 and 4 when those
        // flags are set.
        updateTaskNew(2, 1);
        if (ret.WinnerIndex.Contains((byte)0))
        {
            updateTaskNew(1, 1);

            if (ret.isjingdiao)
            {
                updateTaskNew(3, 1);
            }
            if (ret.isqixingshisanlan)
            {
                updateTaskNew(4, 1);
            }
            
        }


    }

    // 1 胜利 2 㽻双 3 经典井挑 4 七星始三烂  

    public void updateTaskNew(int id, int roomindex)
    {
        // Matches rule_id and room_id as strings, so id 1 and room 1 match "1"; every matching
        // task is advanced, not just the first.
        for (int i = 0; i < CurDayTaskNew.Count; i++)
        {
            if (CurDayTaskNew[i].rule_id == id.ToString() && CurDayTaskNew[i].room_id == roomindex.ToString())
            {

                // Completion fires only when the new progress equals loop_count exactly: with "3",
                // the third call sets state true, queues the formatted prize in UIFrmDayTask and
                // schedules the reset. int.Parse throws on a non-numeric loop_count.
                if (CurDayTaskNew[i].progress + 1 == int.Parse(CurDayTaskNew[i].loop_count))
                {

                    CurDayTaskNew[i].progress = CurDayTaskNew[i].progress + 1;
                    CurDayTaskNew[i].state = true;
                    UIManage.Self.GetFrm<UIFrmDayTask>().GetPrzie_New(string.Format(CurDayTaskNew[i].prize_desc, CurDayTaskNew[i].prize_num),CurDayTaskNew[i].prize_type);
                    StartCoroutine(UIFrmGameMatch.Self.DayTasktime());
                    StartCoroutine(dayTaskprogress(CurDayTaskNew[i]));
                }
                else
                {
                  
                    CurDayTaskNew[i].state = false;
                    CurDayTaskNew[i].progress = CurDayTaskNew[i].progress + 1;
                    StartCoroutine(UIFrmGameMatch.Self.DayTasktime());
                }



            }
        }
        
        // Runs after the loop so every prize queued by this call is shown in turn.
        StartCoroutine(UIManage.Self.GetFrm<UIFrmDayTask>().lbPrizeDescDOTweem());
    }

    IEnumerator dayTaskprogress(TaskItemNew val)
    {

        // After 0.7 seconds, progress goes back to 0 on every entry with the same id so the task
        // counts again; state stays true.
        yield return new WaitForSeconds(0.7f);
        for (int i = 0; i < CurDayTaskNew.Count; i++)
        {
            if (CurDayTaskNew[i].id == val.id)
            {
               
                CurDayTaskNew[i].progress = 0;
            }
        }

    }


    /// <summary>
    /// Returns the index of the first task whose type1 and type2 equal the numbers as strings, or
    /// -1.
    /// </summary>
    int FindTaskItem(int type1, int type2)
    {
        for (int i = 0; i < CurDayTask.Count; i++)
        {
            if (CurDayTask[i].type1 == type1.ToString() && CurDayTask[i].type2 == type2.ToString())
            {
                return i;
            }
        }
        return -1;
    }


    void getDayTaskjson(string json, int oper, string arr8)
    {
        DayTaskList data = null;
        try
        {
            data = JsonMapper.ToObject<DayTaskList>(json);
            CurDayTask.Clear();

            //不显示任务奖励 加倍卡任务
            canGet = false;
            for (int i = 0; i < data.data.Count; i++)
            {
                // After a removal i becomes -1, so the loop restarts at index 0 and adjacent
                // matches are not skipped.
                if (data.data[i].prize.Contains("加倍卡")|| data.data[i].prize.Contains("比赛卡"))
                {
                    data.data.RemoveAt(i);
                    i = -1;                   
                }
            }

            CurDayTask.AddRange(data.data);
            // Trims the type1 1 tasks with type2 1, 2 and 3: if 1 is claimed (state "2") and 2 is
            // not, 1 is removed, 2 stays and 3 is removed; if 1 and 2 are both claimed, both go
            // and 3 stays; if 1 is absent or unclaimed, 2 and 3 are removed.
            if (RemoveItem(1,1,false))
            {
                if (!RemoveItem(1, 2, false))
                {
                    RemoveItem(1, 3, true);
                }
            }
            else
            {
                RemoveItem(1, 2, true);
                RemoveItem(1, 3, true);
            }
            //不显示领取过的任务
            for (int i = CurDayTask.Count - 1; i >= 0; i--)
            {
                // The loop runs from the end so removals do not shift entries still to be visited;
                // canGet is checked before a claimed entry is removed.
                if (CurDayTask[i].state == "1")
                {
                    canGet = true;
                }
                //不显示已领取过奖励的任务
                if (CurDayTask[i].state == "2")
                {
                    CurDayTask.Remove(CurDayTask[i]);
                }
            }
        }
        catch (System.Exception ex)
        {
            // Errors are only logged; CurDayTask may then be empty or partly filtered, and the
            // event still fires.
            Debug.LogError(ex.Message);
        }


        if (event_BeginDayTask != null)
        {
            event_BeginDayTask(oper);

        }
    }

    /// <summary>
    /// With must true, removes the first (t1, t2) task if present; otherwise only when its state is
    /// "2". Returns whether it removed one.
    /// </summary>
    bool RemoveItem(int t1, int t2, bool must)
    {
        if (FindTaskItem(t1, t2) > -1)
        {
            if (must)
            {
                CurDayTask.Remove(CurDayTask[FindTaskItem(t1, t2)]);
                return true;
            }
            else
            {
                if (CurDayTask[FindTaskItem(t1, t2)].state == "2")
                {
                    CurDayTask.Remove(CurDayTask[FindTaskItem(t1, t2)]);
                    return true;
                }
            }
        }
        return false;
    }
 
}

/// <summary>
/// JSON shape read by getDayTaskjson; only data is used there.
/// </summary>
public class DayTaskList
{
    public string arr0;
    public string arr1;
    public string result;
    public string msg;
    public List<TaskItem> data = new List<TaskItem>();
}

public class TaskItem
{
    public string id;           //任务id
    public string type1;        //任务类型 1 结算 2 投放
    public string type2;        //任务细分 1 赢 银子奖励 2 输 金币奖励
    public string totalp;       //总任务数
    public string progress;     //任务进度
    public string prize;        //奖励物品
    public string prize_type;   // 奖励类型 1银子 2金币 型 银子比例 4 金币奖励
    public string prize_num;   //  奖励物品值
    public string desc;
    public string gameid;
    public string state;            //0 未完成 1 已完成 2 领取过奖励
}
public class DayTaskListNew
{
    public string status;
    public string info;
    public TaskItemNew[] data;

}

/// <summary>
/// Entry of CurDayTaskNew; progress counts up to loop_count, which is kept as a string and parsed
/// at each use.
/// </summary>
public class TaskItemNew
{
    public string id;           //任务id
    public string rule_id;
    public string prize_desc;
    public string task_desc;
    public string prize_type;   // 奖励类型 1银子 2金币 型 银子比例 4 金币奖励
    public string prize_num;   //  奖励物品值
    public string loop_count;
    public int progress;         //任务完成次数
    public string room_id;
    public bool state;            //false 未完成 1 已完成  奖励
}

public class tool_sendJson
{
    public string status;
    public string info;
    public string[] data;
    
}
