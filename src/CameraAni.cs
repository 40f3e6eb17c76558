/*
 * Moves the table camera around the pose it has in the scene, which Awake records as the game
 * view. Begin drops the camera into that view, LaiziBegin pushes it toward a tile and keeps the
 * old spot, and LaiziEnd or LaiziEnd2 bring it back. Moves and shakes run as coroutines, and each
 * one starts by stopping all the others, so only the newest is running. While
 * Open_Acc_Camera(true) is on, Update tilts the view after the pointer.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 牌桌相机：开局镜头、看癞子/胡的牌时推近再拉回、自己吃碰杠胡时摇晃、3D 视角(随指针微转)。
/// 场景里摆好的位置就是游戏视角。
/// </summary>
public class CameraAni : MonoBehaviour
{
    [SerializeField]
    Vector3 beginOffset = new Vector3(0f, 3f, -3f);     //开局镜头从这里落下来
    [SerializeField]
    float accAngle = 5f;                                //3D 视角最大转角

    /// <summary>
    /// gamePos and gameRot are read in Awake. Begin, LaiziEnd, the pointer tilt and
    /// Open_Acc_Camera(false) all work from them.
    /// </summary>
    Vector3 gamePos;
    Quaternion gameRot;
    /// <summary>
    /// Set by LaiziBegin and read by LaiziEnd2. Before any LaiziBegin it equals gamePos.
    /// </summary>
    Vector3 savePos;
    bool accOpen = false;

    void Awake()
    {
        gamePos = transform.localPosition;
        gameRot = transform.localRotation;
        savePos = gamePos;
    }

    void Update()
    {
        if (accOpen)
        {
            // Maps the pointer to the range -1..1 across the screen. For example, x at three
            // quarters of the width gives 0.5, which turns the view by 2.5 degrees when accAngle
            // is 5.
            float dx = Mathf.Clamp(Input.mousePosition.x / Screen.width * 2f - 1f, -1f, 1f);
            float dy = Mathf.Clamp(Input.mousePosition.y / Screen.height * 2f - 1f, -1f, 1f);
            // Builds on gameRot and not on the current rotation, so the tilt never adds up from
            // frame to frame.
            transform.localRotation = gameRot * Quaternion.Euler(-dy * accAngle, dx * accAngle, 0f);
        }
    }

    /// <summary>
    /// 开局(重连)镜头：从上方落到游戏视角
    /// </summary>
    public void Begin()
    {
        transform.localPosition = gamePos + beginOffset;
        MoveTo(gamePos, 1f);
    }

    /// <summary>
    /// 推近到 target(癞子、胡的牌)
    /// </summary>
    public void LaiziBegin(Transform target, float time)
    {
        savePos = transform.localPosition;
        // The halfway point is taken in world space. It is then turned into the parent's space,
        // because MoveTo sets localPosition.
        Vector3 pos = Vector3.Lerp(transform.position, target.position, 0.5f);
        if (transform.parent != null)
        {
            pos = transform.parent.InverseTransformPoint(pos);
        }
        MoveTo(pos, time);
    }

    /// <summary>
    /// 回到游戏视角
    /// </summary>
    public void LaiziEnd(float time)
    {
        MoveTo(gamePos, time);
    }

    /// <summary>
    /// 回到 LaiziBegin 之前的位置
    /// </summary>
    public void LaiziEnd2(float time)
    {
        MoveTo(savePos, time);
    }

    public void Open_Acc_Camera(bool val)
    {
        accOpen = val;
        if (!val)
        {
            // Turning the tilt off puts the camera back to the recorded rotation straight away.
            transform.localRotation = gameRot;
        }
    }

    /// <summary>
    /// 自己操作时摇晃：杠和胡重，吃碰轻，其他不摇
    /// </summary>
    public void Shake(PaiOper oper)
    {
        float power = 0f;
        switch (oper)
        {
            case PaiOper.OPER_CHI_L:
            case PaiOper.OPER_CHI_M:
            case PaiOper.OPER_CHI_R:
            case PaiOper.OPER_PENG:
                power = 0.05f;
                break;
            case PaiOper.OPER_MGANG:
            case PaiOper.OPER_BGANG:
            case PaiOper.OPER_AGANG:
            case PaiOper.OPER_PIZI:
            case PaiOper.OPER_LAIZIG:
            case PaiOper.OPER_HU:
                power = 0.1f;
                break;
        }
        if (power > 0f)
        {
            // This also stops a move that is still running, and the shake then settles where the
            // move had got to.
            StopAllCoroutines();
            StartCoroutine(shakeAni(transform.localPosition, power, 0.3f));
        }
    }

    void MoveTo(Vector3 pos, float time)
    {
        StopAllCoroutines();
        StartCoroutine(moveAni(pos, time));
    }

    IEnumerator moveAni(Vector3 pos, float time)
    {
        Vector3 begPos = transform.localPosition;
        float passTime = 0f;
        while (passTime < time)
        {
            passTime += Time.deltaTime;
            // passTime / time runs from 0 to 1. With a time of 0 the loop is skipped and the line
            // after it sets the end position at once.
            transform.localPosition = Vector3.Lerp(begPos, pos, passTime / time);
            yield return 1;
        }
        transform.localPosition = pos;
    }

    IEnumerator shakeAni(Vector3 pos, float power, float time)
    {
        float passTime = 0f;
        while (passTime < time)
        {
            passTime += Time.deltaTime;
            // Only x and y are shaken. The shake centres on the position it started from, and it
            // ends there.
            transform.localPosition = pos + new Vector3(Random.Range(-power, power), Random.Range(-power, power), 0f);
            yield return 1;
        }
        transform.localPosition = pos;
    }
}
