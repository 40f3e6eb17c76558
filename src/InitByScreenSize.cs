/*
 * Sets this camera's height and orthographic size from the screen width once, then disables
 * itself.
 */
using UnityEngine;

public class InitByScreenSize : MonoBehaviour
{
	void Start ()
    {
        int width = UIFrmBase.normalScreenWidth;
        if (UIFrmBase.normalScreenHeight==600)
        {
            width = 640;
        }
        float y = 1.55f;
        float size = 1.3f;
        // Width 854 gives a rate of 0 and 640 gives 1; 747 gives 0.5, y 1.745 and size 1.5.
        float rate = Mathf.InverseLerp(854, 640, width);
        y = Mathf.Lerp(1.55f, 1.94f, rate);
        size = Mathf.Lerp(1.3f, 1.7f, rate);
        transform.localPosition = new Vector3(0.0f, y,-5);
        camera.orthographicSize = size;
        this.enabled = false;
	}
}
