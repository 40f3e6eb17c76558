/// <summary>
/// The desk the player sits at. Players[0] is always the local player; the other indexes follow the
/// seats from the local seat on (index = (siteid - my siteid + 4) % 4).
/// </summary>
public static class Desk
{
    /// <summary>
    /// Every slot holds a Player after the static constructor, so callers index without null
    /// checks.
    /// </summary>
    public static Player[] Players = new Player[4];

    public static int Deskid;           //桌号
    public static int DeskType;         //0 普通桌  1 包房
    public static int DeskPwd;          //包房密码
    public static bool IsdeskPwd;       //是否以包房方式进入
    public static int BaseRate;         //底金
    public static int CoinRate;
    public static int Owner;            //房主
    public static bool QDstate;         //一局结束离桌
    public static bool macthstat;       //比赛匹配中
    public static int currDeskPlayerNum;   //当前桌上人数

    public static event Event_Desk event_Desk;
    public static event Event_Player_Change event_DeskPlayerChangeInfo;

    //各座位是否有人
    private static bool[] InDesk = new bool[4];

    static Desk()
    {
        InitDeskPlayer();
    }

    public static void InitDeskPlayer()
    {
        // Removing first keeps a single subscription when this is called again.
        Player.event_PlayerChange -= OnPlayerChange;
        Player.event_PlayerChange += OnPlayerChange;
        for (int i = 0; i < Players.Length; i++)
        {
            if (Players[i] == null)
            {
                Players[i] = new Player();
            }
            // PlayerIndex is the array position, not the seat number.
            Players[i].PlayerIndex = (byte)i;
        }
    }

    //桌上玩家的信息变化 转发
    static void OnPlayerChange(Player p, int Flag, long val, long newVal, string str)
    {
        // Only the Player object currently held in its slot is forwarded; any other instance
        // raising the event is ignored.
        if (p.PlayerIndex < Players.Length && Players[p.PlayerIndex] == p && event_DeskPlayerChangeInfo != null)
        {
            event_DeskPlayerChangeInfo(p, Flag);
        }
    }

    public static byte GetMySiteID()
    {
        return Players[0].Siteid;
    }

    public static bool IsInDesk()
    {
        // Deskid 0 means the local player is not at a desk.
        return Players[0].Deskid > 0;
    }

    //座位号 -> 方位索引(0 自己),座位号无效返回 Players.Length (超出索引)
    public static int GetSiteIndexBySiteId(byte siteid)
    {
        if (siteid >= Players.Length)
        {
            return Players.Length;
        }
        // Example: my siteid 3 and siteid 1 give (1 - 3 + 4) % 4 = 2.
        return (siteid - Players[0].Siteid + Players.Length) % Players.Length;
    }

    //座位号 -> 坐着的玩家索引,该座位没人返回 255
    public static byte GetPlayerIndexBySiteId(byte siteid)
    {
        int index = GetSiteIndexBySiteId(siteid);
        // Index 0 always counts as seated; InDesk[0] is not consulted.
        if (index == 0 || (index < Players.Length && InDesk[index]))
        {
            return (byte)index;
        }
        // 255 is also returned for an invalid siteid.
        return 255;
    }

    public static Player GetPlayerByID(int uid)
    {
        for (int i = 0; i < Players.Length; i++)
        {
            if (Players[i].m_Uid == uid)
            {
                return Players[i];
            }
        }
        return null;
    }

    /// <summary>
    /// isIn is indexed like Players: true keeps the player at the desk (Enable), false takes it off (the local
    /// player keeps its own data, the others are cleared).
    /// </summary>
    public static void Update_deskPlayer(bool[] isIn)
    {
        int num = 0;
        for (int i = 0; i < Players.Length; i++)
        {
            Player p = Players[i];
            // Other seats count only with a nonzero uid; the local player counts whenever isIn[0]
            // is true.
            bool sit = isIn[i] && (i == 0 || p.m_Uid != 0);
            if (sit)
            {
                num++;
                InDesk[i] = true;
                p.Enable = true;            // seated: items may be given to it (uiUserfrm.SendGift)
                // OnSideIn is raised on every call for each seated player, while LeavingDesk fires
                // only when a seat goes from occupied to empty.
                if (event_DeskPlayerChangeInfo != null)
                    event_DeskPlayerChangeInfo(p, (int)FrameType.OnSideIn);
            }
            else
            {
                if (InDesk[i])
                {
                    InDesk[i] = false;
                    if (event_DeskPlayerChangeInfo != null)
                        event_DeskPlayerChangeInfo(p, (int)FrameType.LeavingDesk);
                }
                // The local player's data is kept even when it leaves the desk.
                if (i != 0)
                {
                    p.Clear();
                }
            }
        }
        currDeskPlayerNum = num;

        // Raised once, after all seats have been updated.
        if (event_Desk != null)
            event_Desk(2, string.Empty);
    }

    public static void Clear()
    {
        Deskid = 0;
        DeskType = 0;
        DeskPwd = 0;
        IsdeskPwd = false;
        BaseRate = 0;
        CoinRate = 0;
        Owner = 0;
        QDstate = false;
        macthstat = false;
        currDeskPlayerNum = 0;
        for (int i = 0; i < Players.Length; i++)
        {
            // Player instances and event subscriptions are kept; only their data is reset.
            InDesk[i] = false;
            Players[i].Clear();
        }
    }
}
