using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 储存静态数据
/// </summary>
public class TCP_SaveGameObject : MonoBehaviour
{
    #region 私有变量

    /// <summary>
    /// 要找的邮件按钮
    /// </summary>
    private GameObject button_Eail;

    /// <summary>
    /// 要找的邮件按钮的红点
    /// </summary>
    private GameObject button_Eail_RedPoint;

    /// <summary>
    /// These counters can be stored below zero. For example, Eail_Num-- on 0 stores -1. The next
    /// read clamps it back to 0, so a following ++ stores 1.
    /// </summary>
    private int eail_num;
    private int waitReduce_num;

    /// <summary>
    /// 要找的好友按钮
    /// </summary>
    private GameObject button_FriendsChat;

    /// <summary>
    /// 要找的好友按钮的红点
    /// </summary>
    private GameObject button_FriendsChat_RedPoint;

    private int friendsChat_Num;

    /// <summary>
    /// 存放游戏物体的字典
    /// </summary>
    private Dictionary<SAVEGAMEOBJECT_KEYS, GameObject> dic_save_GameObject = new Dictionary<SAVEGAMEOBJECT_KEYS, GameObject>();

    #endregion

    #region 公有变量

    #endregion

    #region 属性
    /// <summary>
    /// Set in Awake and null until an instance has awoken. A later Awake replaces it.
    /// </summary>
    private static TCP_SaveGameObject self = null;
    public static TCP_SaveGameObject Self
    {
        get
        {
            return self;
        }
    }

    /// <summary>
    /// 存储游戏物体的字典
    /// </summary>
    public Dictionary<SAVEGAMEOBJECT_KEYS, GameObject> Dic_save_GameObject
    {
        get
        {
            return dic_save_GameObject;
        }
    }

    /// <summary>
    /// 邮件数
    /// </summary>
    public int Eail_Num
    {
        get
        {
            if (eail_num <= 0)
            {
                eail_num = 0;
            }
            return eail_num;
        }
        set
        {
            eail_num = value;
        }
    }

    /// <summary>
    /// 等待减少的数量
    /// </summary>
    public int WaitReduce_Num
    {
        get
        {
            if (waitReduce_num <= 0)
            {
                waitReduce_num = 0;
            }
            return waitReduce_num;
        }
        set
        {
            waitReduce_num = value;
        }
    }

    /// <summary>
    /// 好友聊天数
    /// </summary>
    public int FriendsChat_Num
    {
        get
        {
            if (friendsChat_Num <= 0)
            {
                friendsChat_Num = 0;
            }
            return friendsChat_Num;
        }
        set
        {
            friendsChat_Num = value;
        }
    }

    #endregion

    #region 方法
    /// <summary>
    /// 初始化时获取物体
    /// </summary>
    void Awake()
    {
        // The path constants must be loaded before this runs. A missing child makes Transform.Find
        // return null, and .gameObject then throws.
        self = this;
        button_Eail = transform.Find(TCP_SaveGameObjectPath.Static_TCP_SaveGameObjPath_Const.button_Eail_Path).gameObject;
        // The red point paths are resolved relative to their buttons, not to this object.
        button_Eail_RedPoint = button_Eail.transform.Find(TCP_SaveGameObjectPath.Static_TCP_SaveGameObjPath_Const.button_Eail_RedPoint_Path).gameObject;
        button_FriendsChat = transform.Find(TCP_SaveGameObjectPath.Static_TCP_SaveGameObjPath_Const.button_FriendsChat_Path).gameObject;
        button_FriendsChat_RedPoint = button_FriendsChat.transform.Find(TCP_SaveGameObjectPath.Static_TCP_SaveGameObjPath_Const.button_FriendsChat_RedPoint_Path).gameObject;

        // Dictionary.Add throws on a duplicate key, so these four keys must stay distinct.
        Dic_save_GameObject.Add(SAVEGAMEOBJECT_KEYS.SAVEGAMEOBJECT_KEYS_BUTTON_EAIL, button_Eail);
        Dic_save_GameObject.Add(SAVEGAMEOBJECT_KEYS.SAVEGAMEOBJECT_KEYS_BUTTON_EAIL_REDPOINT, button_Eail_RedPoint);
        Dic_save_GameObject.Add(SAVEGAMEOBJECT_KEYS.SAVEGAMEOBJECT_KEYS_BUTTON_FRIENDSCHAT, button_FriendsChat);
        Dic_save_GameObject.Add(SAVEGAMEOBJECT_KEYS.SAVEGAMEOBJECT_KEYS_BUTTON_FRIENDSCHAT_REDPOINT, button_FriendsChat_RedPoint);
    }

    void Update()
    {
    }
    #endregion
}
