/*
 * Data shape for an ads list reply, with status and info strings plus a payload that holds an
 * array of ad entries and two flags defaulting to "0".
 */
using UnityEngine;

public class JsonAdsInfoLsit
{
    public listinfo data;
    public string info;
    public string status;

    public class listinfo
    {
        public adsinfolist[] list;
        public string action_flag = "0";
        public string duijiang_flag = "0";
    }

    public class adsinfolist
    {
        public string id;
        public string title;
        public string describes;
        public string img;
        public string url;
        /// <summary>
        /// Start and end times default to "0" when they are not set.
        /// </summary>
        public string stime = "0";
        public string etime = "0";
        public string bname = "�鿴����";
    }
}
