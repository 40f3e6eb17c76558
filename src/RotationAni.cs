/*
 * Spins the object about its local z axis by 0.5 degrees on every Speed-th FixedUpdate. The
 * rotation is captured on the first step and accumulated from there.
 */
using UnityEngine;

public class RotationAni : MonoBehaviour {
    [SerializeField]
    private int Speed = 2;

    Vector3 vec = new Vector3(0f, 0f, 0.5f);

    Transform tranf;

    Quaternion Quate;

    int Init = 0;

    int Count = 0;

    void FixedUpdate () {
        if (Count % Speed == 0)
        {
            if (tranf == null)
            {
                tranf = transform;
            }

            if (Init == 0)
            {
                Init = 1;
                Quate = tranf.localRotation;
            }

            Quate.eulerAngles = Quate.eulerAngles + vec;
            tranf.localRotation = Quate;
            // Count is reset once it reaches 100000000, so the counter stays well inside int
            // range.
            if(Count>=100000000)
            {
                Count = 0;
            }
        }
        Count++;
    }
}
