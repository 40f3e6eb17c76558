/*
 * Runs an HTTP GET, or a form POST, as a Unity coroutine with staggered parallel retries. After an
 * optional delay it starts one request, then each frame checks every request started so far and
 * takes the first that finished without error. Another request is started when one fails or when
 * the newest has been pending longer than the per-try timeout, up to TryCount requests in all.
 * Waiting ends on success, when every slot has failed, or when the total time budget runs out. The
 * callback then reports result 0 with the winning WWW, or 1 with null, along with the accumulated
 * log text.
 */
using UnityEngine;
using System.Collections;

class HttpHelper
{
    public delegate void VelnetraWWWCallBack(int result,float btime,float etime,float delaytime,WWW www, string msg, params object[] args);
    /*  Callback
     *   result     0 超时成功  1 超时失败  
     *   btime    开始时间
     *   etime    结束时间  当result==1  etime大于alltime Callback为空表示超时
     *   delaytime  延时的时间
     *   www        wwww对象
     *   msg        消息
     * 
     *   Det
     *  Url 地址
     *  Form form表
     *  TryCount  重试的次数
     *  TimeOut 超时时间
     *  delayTime 延时时间
     *  Callback 回调函数
     *  args 参数
     */
     public static IEnumerator VelnetraWWW(string Url,WWWForm Form,int TryCount,float TimeOut,float delayTime, VelnetraWWWCallBack Callback, params object[] args)
    {
        // The delay runs before currtime is read, so the start time passed to the callback
        // excludes it.
        if(delayTime > 0)
        {
            yield return new WaitForSeconds(delayTime);
        }

        //初始化
        if (TryCount <=0)
        {
            TryCount = 1;
        }

        //是否开始
        string message = string.Empty;
        string msg = string.Empty;
        int index = 0;
        // Holds one slot per possible attempt, and index counts how many have been started. state
        // becomes the winning slot; 1000000 marks failure, and the later state < TryCount test
        // tells the two apart.
        WWW[] www = new WWW[TryCount];
        float alltime = TimeOut;
        float currtime = Time.time;
        float[] btime = new float[TryCount];
        int state = -1;
        int create = 0;
        int errorCount = 0;

        // With no usable TimeOut each try gets 5 seconds, so TryCount 3 gives alltime 15 and
        // ptimeout 5. With TimeOut 12 and TryCount 3, ptimeout is 4.
        if (alltime <=0)
        {
            alltime = TryCount * 5;
        }

        float ptimeout = alltime / TryCount;
        if (ptimeout <=0.0f)
        {
            ptimeout = 5;
        } 

        msg = "VelnetraWWW is begin time=" + currtime + "  TryCount=" + TryCount + "  ptimeout=" + ptimeout + 
            " TimeOut=" + TimeOut + "alltime=" + alltime + " Url=" + Url;
        message += msg + "\n";
        Debug.Log(msg);

        //尝试创建WWW
        if (Form != null)
        {
            www[index] = new WWW(Url, Form);
        }
        else
        {
            www[index] = new WWW(Url);
        }
        btime[index] = Time.time;
        index++;

        msg = "VelnetraWWW: create index=" + (index-1) + "  is timeout btime=" + btime[index-1] + " now=" + Time.time;
        message += msg + "\n";
        Debug.LogWarning(msg);

        //检测是否成功
        while(state < 0)
        {
            // Resumes on the next frame, so the checks below run once per frame.
            yield return 1;
            create = 0;
            errorCount = 0;

            //检测是否已经返回
            for(int i=0;i<index;i++)
            {
                 // A finished request with an error is set to null and asks for a replacement.
                 // Null slots are then counted, so the loop can give up once all TryCount slots
                 // have been started and have failed.
                 if (www[i] != null && www[i].isDone == true)
                 {
                     if (www[i].error == null)
                     {
                         state = i;
                         break;
                     }
                     else
                     {
                         msg = "VelnetraWWW err: time=" + Time.time + " www[" + i + "].error=" + www[i].error;
                         message += msg + "\n";
                         Debug.LogWarning(msg);
                         www[i] = null;
                         create = 1;
                     }
                 }
                 if (www[i] == null)
                 {
                     errorCount++;
                 }
            }

            if (state < 0)
            {
                //检测是否超时
                if (www[index - 1] != null && Time.time - btime[index - 1] > ptimeout)
                {
                    create = 1;
                }

                // At most one new request is started per frame, and none once index reaches
                // TryCount.
                if (index <= TryCount-1 && create > 0)
                {
                    if (Form != null)
                    {
                        www[index] = new WWW(Url, Form);
                    }
                    else
                    {
                        www[index] = new WWW(Url);
                    }
                    btime[index] = Time.time;
                    index++;
                    msg = "VelnetraWWW: create index=" + (index-1) + "  is timeout btime=" + btime[index-1] + " now=" + Time.time;
                    message += msg + "\n";
                    Debug.LogWarning(msg);
                }

                if (errorCount >= TryCount)
                {
                    state = 1000000;
                }

                //超时退出
                if ((Time.time - currtime) > alltime)
                {
                    state = 1000000;
                }
            }      
        }


        msg = "VelnetraWWW is end endtime=" + Time.time + " state=" + state + "  index=" + index + "  errorCount=" + errorCount + "  url=" + Url;
        message += msg + "\n";
        Debug.LogWarning(msg);

        //result 0成功返回，1超时失败
        if (state < TryCount)
        {

            //不是成功的创建释放
            for (int i = 0; i < TryCount; i++)
            {
                // Drops this method's references to every request except the winner, which goes to
                // the callback.
                if (i != state)
                {
                    if (www[i] != null)
                    {
                        www[i] = null;
                    }
                }
            }

            if (Callback != null)
            {
                Callback.Invoke(0, currtime, Time.time, delayTime, www[state],message, args);
            }
        }
        else
        {
            for (int i = 0; i < TryCount; i++)
            {
                www[i] = null;
            }

            if (Callback != null)
            {
                Callback.Invoke(1, currtime, Time.time, delayTime,null, message, args);
            }
        }
    }
}
