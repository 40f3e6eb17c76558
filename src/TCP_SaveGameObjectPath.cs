using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 存放路径及常量
/// </summary>
public class TCP_SaveGameObjectPath
{
    public static TCP_SaveGameObjPath_Const Static_TCP_SaveGameObjPath_Const = null;

    /// <summary>
    /// Must run before any TCP_SaveGameObject.Awake; until then the static is null. The config
    /// entry gives the XML file path.
    /// </summary>
    public static void TCP_SaveGameObjectPath_Init()
    {
        string filePath = ConfigManage.GetConfigInfo("game/TCP_SaveGameObjectName");

        Static_TCP_SaveGameObjPath_Const = XMlDesSer.XmlDeserialize<TCP_SaveGameObjPath_Const>(filePath);
    }
}

/// <summary>
/// The public fields are filled by deserialisation, so renaming one changes which XML value it
/// receives.
/// </summary>
public class TCP_SaveGameObjPath_Const
{
    public string button_Eail_Path;
    public string button_Eail_RedPoint_Path;
    public string button_FriendsChat_Path;

    public string button_FriendsChat_RedPoint_Path;
    public string friendChatMsg_RedPoint_Path;
    public string yiYuanYouBaoIco_Progress_Path;
    public string yiYuanYouBaoLabel_Progress_Path;
}
