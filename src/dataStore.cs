/*
 * Plain data holders for gift replies that carry no logic. Each top-level holder has result and
 * msg, and the send reply nests a SendGiftArr8. The list reply holds an array of rec_giftitem
 * entries.
 */
using UnityEngine;

public class RecGiftJsonObj
{
    public string arr0;
    
    public string arr1;
    
    public string result;
    
    public string msg;

    public string arr7;

    public string arr8;
}

//============赠送金币=========
public class SendGiftJsonObj
{
    public string arr0;
    
    public string arr1;
    
    public string result;
    
    public string msg;

    public string arr7;

    /// <summary>
    /// Nested object carrying tid, sms and stime, all as strings.
    /// </summary>
    public SendGiftArr8 arr8;
}


public class SendGiftArr8
{
    public string tid;

    public string sms;

    public string stime;
}

//=======领取赠送金币=====
public class HiddenGiftJsonObj
{
    public string arr0;

    public string arr1;

    public string result;

    public string msg;

    public string arr7;

    public string arr8;

    public string arr9;

    public string arr10;
}

//=======获取领取赠送金币列表=====
public class RecGiftListJsonObj
{
    public string arr0;
    
    public string arr1;
    
    public string result;
    
    public string msg;

    public string arr7;

    /// <summary>
    /// One entry per listed gift, each with toolid, num and type kept as strings.
    /// </summary>
    public rec_giftitem[] arr8;
}

public class rec_giftitem
{
    public string toolid;
    public string num;
    public string type;
}
