using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tcp监听管理器，主要在解析接收到的信息，还有整理后的消息分发
/// </summary>
public class TCP_ReceiveMessageManage : MonoBehaviour 
{
    /// <summary>
    /// Socket管理器
    /// </summary>
    static TcpSocket ts;
    

    private static TCP_ReceiveMessageManage TCP_instance;

    static Dictionary<string, int> jh;

    /// <summary>
    /// Reuses any instance already in the scene. A persistent object is created only when none
    /// exists.
    /// </summary>
    public static TCP_ReceiveMessageManage GetInstance()
    {
        if (TCP_instance == null)
        {
            //如果实例不存在
            TCP_instance = FindObjectOfType(typeof(TCP_ReceiveMessageManage)) as TCP_ReceiveMessageManage;
            if (TCP_instance == null)
            {
                //如果仍然不存在
                GameObject obj = new GameObject();	//创建GameObject
                obj.name = "TCP_ReceiveMessageManage";//取名
                TCP_instance = obj.AddComponent(typeof(TCP_ReceiveMessageManage)) as TCP_ReceiveMessageManage;//赋值实例
                DontDestroyOnLoad(obj);//切记不要忘记让实例不随创建它的对象销毁而销毁，这样实例可以常驻
            }
        }
        return TCP_instance;
    }



    public delegate void TCP_DistributionMessage();//TCP消息分发

    /// <summary>
    /// 消息事件监听 主线程
    /// </summary>
    public event TCP_DistributionMessage OnDistributionMessage;

   /// <summary>
   /// Holds the uids whose unread chat has already taken one off FriendsChat_Num. Status "3" clears
   /// it, so each uid is discounted at most once per login.
   /// </summary>
   public List<string> saveuid = new List<string>();

   /// <summary>
   /// 分发socket读的消息
   /// </summary>
   /// <param name="jsondata"></param>
    public void DistributionMessage(string jsondata)
    {
        // After the switch, these two flags choose between appending to the panel's list,
        // replacing a null list, and adding a new key.
        bool CanAdd = false;

        bool DicContainKey = false;

        TCP_MessageBuffer chatdata0 = new TCP_MessageBuffer();
        // Statuses other than "3", "7" and "9" return without buffering anything. "3" clears
        // saveuid and sets no panel tag.
        switch (MessageLogic.ts.GetStatus(jsondata))
        {
            case "3"://用户登陆时，已经下载过的已经保存过的数量
                saveuid.Clear();
                break;
            case "7"://邮件
                lock (this)
                {
                    PushInfo emaildata = new PushInfo();
                    emaildata = MessageLogic.ts.GetPushInfo(jsondata);

                    chatdata0.Panel_Flashing = PANEL_FLASHING.EMAIL_PANEL_FLASHING;
                    chatdata0.Jsondata = emaildata;
                    // A mail equal to one already buffered for the mail panel returns here, before
                    // any counter or buffer changes.
                    if (UIManage.Self.Dic_TcpMessageBuffer.ContainsKey(chatdata0.Panel_Flashing))//判断消息队列中是否含有此消息 先过滤一遍防止重复添加
                    {
                        foreach (TCP_MessageBuffer tcpbuff in UIManage.Self.Dic_TcpMessageBuffer[chatdata0.Panel_Flashing])
                        {
                            if (tcpbuff.Jsondata.data.mail == chatdata0.Jsondata.data.mail)
                            {
                                return;
                            }
                        }
                    }

                    //完成一次下载则需要这次收取减一
                    if (chatdata0.Jsondata.data.mail.state == "0")
                    {

                        foreach (giftinfoNew waitdownload in GiftList_New.ListgiftinfoNew)
                        {
                            if (waitdownload.autoid == chatdata0.Jsondata.data.mail.autoid)
                            {
                                TCP_SaveGameObject.Self.Eail_Num--;
                            }
                        }
                        TCP_SaveGameObject.Self.Eail_Num++;
                    }


                    // When the loop ends, CanAdd is true exactly when the mail panel key exists,
                    // and DicContainKey is true when its list is also non-null.
                    foreach (PANEL_FLASHING TagKeys in UIManage.Self.Dic_TcpMessageBuffer.Keys)
                    {
                        if (TagKeys == chatdata0.Panel_Flashing)
                        {
                            CanAdd = true;
                            if (UIManage.Self.Dic_TcpMessageBuffer[TagKeys] != null)//判断对应面板的消息队列是否已经初始化
                            {
                                DicContainKey = true;
                            }
                            else
                            {
                                DicContainKey = false;
                            }
                            break;
                        }
                        CanAdd = false;
                        DicContainKey = false;
                    }

                }
                break;
            case "9"://聊天
                ChatInfo chatdata = new ChatInfo();
                chatdata = MessageLogic.ts.GetChatInfo(jsondata);

                chatdata0.Panel_Flashing = PANEL_FLASHING.CHAT_PANEL_FLASHING;
                chatdata0.Chatdata = chatdata;

                // Chats whose read flag is anything but "0" are dropped without buffering.
                if (chatdata0.Chatdata.data.read == "0")
                {
                    // For example, a sender already listed as unread and not yet in saveuid gives
                    // -1 +1 = 0 on their first pushed message. Each later message from them adds
                    // one.
                    for (int i = 0; i < dataStore.json.Count; i++)
                    {
                        for (int j = 0; j < dataStore.json[i].data.jsonarr.Length; j++)
                        {
                            if (dataStore.json[i].data.jsonarr[j].uid == chatdata0.Chatdata.data.fuid && dataStore.json[i].data.jsonarr[j].read == "0")
                            {

                                if (saveuid.Count > 0 && saveuid.Contains(dataStore.json[i].data.jsonarr[j].uid))
                                {

                                }
                                else
                                {
                                    saveuid.Add(dataStore.json[i].data.jsonarr[j].uid);
                                    TCP_SaveGameObject.Self.FriendsChat_Num--;
                                }
                            }
                        }
                    }
                    TCP_SaveGameObject.Self.FriendsChat_Num++;
                }
                else
                {
                    return;
                }


                foreach (PANEL_FLASHING TagKeys in UIManage.Self.Dic_TcpMessageBuffer.Keys)
                {
                    if (TagKeys == chatdata0.Panel_Flashing)
                    {
                        CanAdd = true;
                        if (UIManage.Self.Dic_TcpMessageBuffer[TagKeys] != null)//判断对应面板的消息队列是否已经初始化
                        {
                            DicContainKey = true;
                        }
                        else
                        {
                            DicContainKey = false;
                        }
                        break;
                    }
                    CanAdd = false;
                    DicContainKey = false;
                }
                break;
            default://没有我能处理的消息
                return;
        }



        if (chatdata0.Panel_Flashing == PANEL_FLASHING.NULL)//如果没有我能处理的消息则：返回
        {
            return;
        }

        // Every message that gets this far goes into the flat list, whichever branch follows.
        UIManage.Self.tcp_MessageBufferList.Add(chatdata0);//添加所有消息

        if (CanAdd)//如果当前的消息链表能添加该消息
        {
            if (DicContainKey)//如果当前的队列初始化过
            {
                UIManage.Self.Dic_TcpMessageBuffer[chatdata0.Panel_Flashing].Add(chatdata0);//则添加
            }
            else//否则初始化对应链表
            {
                List<TCP_MessageBuffer> list = new List<TCP_MessageBuffer>();
                list.Add(chatdata0);
                // The key exists but maps to null, so the null list is replaced.
                UIManage.Self.Dic_TcpMessageBuffer[chatdata0.Panel_Flashing] = list;
            }
        }
        else//如果不存在直接添加新键
        {
            List<TCP_MessageBuffer> list = new List<TCP_MessageBuffer>();
            list.Add(chatdata0);
            // Only reached when the key is absent, so Add cannot hit a duplicate key.
            UIManage.Self.Dic_TcpMessageBuffer.Add(chatdata0.Panel_Flashing, list);
        }
    }
}
