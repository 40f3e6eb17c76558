// Part of the game server stand-in: the daily tasks (URL_DaytaskNew). The list (arr7 1) holds the tasks
// whose reward the player has not taken today; a task reported done (arr7 2, arr8 task id) pays its
// reward once a day when the hands the player settled today at public desks reach its count.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

class DayTaskRoutes
{
    // rule 1 = hands won, 2 = hands played (DayTaskWWW.TestTask); prize type as Account.Give takes it
    static readonly (string id, int rule, int count, int prizeType, int prizeNum, string prize, string task)[] Tasks =
    {
        ("1", 2, 1, 10005, 10, "乐卡x{0}", "完成1局对局"),
        ("2", 1, 1, 10000, 1000, "金豆x{0}", "赢得1局"),
    };

    readonly Hall hall;
    readonly Dictionary<(int uid, string id), DateTime> taken = new Dictionary<(int, string), DateTime>();

    public DayTaskRoutes(Hall hall, WebServer web)
    {
        this.hall = hall;
        web.Routes["/URL_DaytaskNew"] = DayTask;
    }

    bool Taken(Account account, string id)
    {
        DateTime day;
        return taken.TryGetValue((account.Uid, id), out day) && day == DateTime.Today;
    }

    // sig-B + arr7 1 (arr8 gameid, arr9 room) -> {status, info, data[TaskItemNew]}; arr7 2 (arr8 task id) -> {status, info, data[]}
    string DayTask(NameValueCollection f)
    {
        Account account = RewardRoutes.ByUid(hall, f["arr1"]);
        if (account == null)
            return RewardRoutes.Json(new { status = "1", info = "用户不存在", data = new object[0] });
        if (f["arr7"] == "1")
            return RewardRoutes.Json(new
            {
                status = "0",
                info = string.Empty,
                data = Tasks.Where(t => !Taken(account, t.id)).Select(t => new
                {
                    id = t.id, rule_id = t.rule.ToString(), prize_desc = t.prize, task_desc = t.task, prize_type = t.prizeType.ToString(),
                    prize_num = t.prizeNum.ToString(), loop_count = t.count.ToString(),
                }).ToArray(),
            });
        var task = Tasks.FirstOrDefault(t => t.id == f["arr8"]);
        if (task.id == null)
            return RewardRoutes.Json(new { status = "1", info = "任务不存在", data = new object[0] });
        if (Taken(account, task.id))
            return RewardRoutes.Json(new { status = "2", info = "今日已领取", data = new object[0] });
        if (account.Hands.Count(h => h.day == DateTime.Today && (task.rule == 2 || h.won)) < task.count)
            return RewardRoutes.Json(new { status = "3", info = "任务未完成", data = new object[0] });
        taken[(account.Uid, task.id)] = DateTime.Today;
        account.Give(task.prizeType, task.prizeNum);
        Console.WriteLine("day task " + task.id + " done by " + account.Uid);
        return RewardRoutes.Json(new { status = "0", info = string.Empty, data = new object[0] });
    }
}
