/*
 * Rolls two dice. Play restarts the coroutine, which shows both dice and gives each a random face
 * every frame until time seconds pass. It then sets the given faces and, when autoHide is set,
 * hides both dice one second later.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 掷两颗色子：转 time 秒后停在给定点数，autoHide 时停一秒后收起
/// </summary>
public class CtrSaizi : MonoBehaviour
{
    [SerializeField]
    Transform[] saizi = new Transform[2];

    //点数 1-6 朝上时的角度
    static readonly Vector3[] faceAngle = new Vector3[]
    {
        new Vector3(0f, 0f, 0f),
        new Vector3(-90f, 0f, 0f),
        new Vector3(0f, 0f, 90f),
        new Vector3(0f, 0f, -90f),
        new Vector3(90f, 0f, 0f),
        new Vector3(180f, 0f, 0f)
    };

    public void Play(byte val1, byte val2, float time, bool autoHide)
    {
        // Stops any roll still running, including its pending hide, before the new roll starts.
        StopAllCoroutines();
        StartCoroutine(playAni(new byte[] { val1, val2 }, time, autoHide));
    }

    IEnumerator playAni(byte[] vals, float time, bool autoHide)
    {
        for (int i = 0; i < saizi.Length; i++)
        {
            saizi[i].gameObject.SetActive(true);
        }
        float passTime = 0f;
        // With a time of zero or less the spin is skipped and the final faces are set at once.
        while (passTime < time)
        {
            passTime += Time.deltaTime;
            for (int i = 0; i < saizi.Length; i++)
            {
                saizi[i].localRotation = Quaternion.Euler(faceAngle[Random.Range(0, 6)]);
            }
            yield return 1;
        }
        for (int i = 0; i < saizi.Length; i++)
        {
            // Each value must be 1 to 6; value 1 uses faceAngle[0].
            saizi[i].localRotation = Quaternion.Euler(faceAngle[vals[i] - 1]);
        }
        if (autoHide)
        {
            yield return new WaitForSeconds(1f);
            for (int i = 0; i < saizi.Length; i++)
            {
                saizi[i].gameObject.SetActive(false);
            }
        }
    }
}
