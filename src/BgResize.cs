/*
 * Keeps a UITexture's width matched to the screen, recomputing it on start and on each UICamera
 * screen-resize event, and unsubscribing when destroyed.
 */
using UnityEngine;

public class BGResize : UIFrmBase {

    float heightNum;
    float WidthNUm;
    float widthCha;

	void Start () {

        OnScreenResize();
        UICamera.onScreenResize += OnScreenResize;
    }


    void Update() { 



}




    void OnDestroy()
    {
        UICamera.onScreenResize -= OnScreenResize;
    }

    void OnScreenResize()
    {
      float   width = Screen.width;
     float   height = Screen.height;
        float scale = width / height;
        float t = Mathf.InverseLerp(1.8f, 1.5f, scale);

       float  spriteHeight = Mathf.Lerp(1.43f,1.61f , t);
       float  spriteWidth  = Mathf.Lerp(1.3f, 1.51f, t);

        // Width is scaled as if the screen were 480 units tall: on 1920x1080, scales is 480/1080,
        // giving 853 plus 10 units.
        float scales = (float)480 / Screen.height;
        transform.GetComponent<UITexture>().width =(int)(width *scales) +10;

    }
}
