/*
 * Data shape for an ads reply, with status and info strings plus one nested ad record holding an
 * image, a link and two flags.
 */
using UnityEngine;

public class JsonAdsInfo
{
    public adsinfo data;
    public string info;
    public string status;

    public class adsinfo
    {
        public string img;
        public string url;
        /// <summary>
        /// Both flags default to "0", so a missing value reads as zero.
        /// </summary>
        public string action_flag = "0";
        public string duijiang_flag = "0";
    }
}
