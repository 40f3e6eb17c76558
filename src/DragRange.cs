/*
 * Keeps an object's local position inside a RangeMod-sized area centred on the parent origin by
 * clamping it every frame, and lets a scroll bar resize the object. The box collider's size is the
 * object size used for the limits.
 */
using UnityEngine;

public class DragRange : MonoBehaviour
{

    [SerializeField]
    private Vector2 RangeMod = new Vector2(640f, 480f);

    [SerializeField]
    private UIScrollBar scb;

    private Vector2 Range = Vector2.zero;

    private Transform tranself;

    private UISprite uisp;

    private BoxCollider box;

    Vector2 size = Vector2.zero;

    Vector3 pos = Vector3.zero;

    void Start()
    {
        tranself = transform;
        box = collider as BoxCollider;
        size = new Vector2(box.size.x, box.size.y);
        uisp = GetComponent<UISprite>();
        // Range is how far the centre may move each way: with 640x480 and a 100x100 box, x stays
        // within 270 and y within 190 of the origin.
        Range = (RangeMod - size) / 2;
        
    }

    void Update()
    {
        pos = tranself.localPosition;
        if (pos.x < -Range.x)
        {
            pos.x = -Range.x;
        }
        else if (pos.x > Range.x)
        {
            pos.x = Range.x;
        }
        if (pos.y < -Range.y)
        {
            pos.y = -Range.y;
        }
        else if (pos.y > Range.y)
        {
            pos.y = Range.y;
        }
        tranself.localPosition = pos;
    }

    public void sm_ScaleVal()
    {
        // Scroll value 0 gives 80, 1 gives 480, 0.5 gives 280; sprite, collider and Range change
        // together so the clamp fits the new size.
        int width = (int)Mathf.Lerp(80,480, scb.value);
        size = new Vector2(width, width);
        box.size = new Vector3(width, width, 0);
        uisp.width = width;
        uisp.height=width;
        Range = (RangeMod - size) / 2;
    }
}
