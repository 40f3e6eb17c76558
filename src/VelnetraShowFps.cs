/*
 * Shows frames per second on screen, recomputed from the frames counted in each interval longer
 * than AllTime.
 */
using UnityEngine;

public class VelnetraShowFps : MonoBehaviour {

    /// 计时器
    private float deltaTime;
    /// 帧数计数器
    private int count;
    /// 显示的Fps
    private string currFps = string.Empty;
    /// 每几秒刷新一次Fps
    private float AllTime = 0.5f;
    private Rect curRect = new Rect(10f, 350f, 100f, 50f);

    void OnGUI()
    {
        GUI.Label(curRect, currFps);
    }
    void Update()
    {
        //累计间隔，外加帧数计数
        deltaTime += Time.deltaTime;
        count++;
        //AllTime秒刷新一次Label的显示内容
        if (deltaTime > AllTime)
        {
            // E.g. 31 frames in 0.52 s show 59.62; both counters then restart.
            currFps = (count / deltaTime).ToString("f2");
            deltaTime = 0;
            count = 0;
        }
    }
}
