// Part of the NGUI stand-in: widgets and panels as components that keep their state; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

// Common base of widgets and panels: both have an alpha that TweenAlpha drives.
public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

// A rectangle of width x height centred on its transform, with a colour and a draw depth.
public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mDepth;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color { get { return mColor; } set { mColor = value; } }

    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

    public int depth { get { return mDepth; } set { mDepth = value; } }

    public int width
    {
        get { return mWidth; }
        set
        {
            int w = Math.Max(2, value);
            if (mWidth == w) return;
            mWidth = w;
            OnResize();
        }
    }

    public int height
    {
        get { return mHeight; }
        set
        {
            int h = Math.Max(2, value);
            if (mHeight == h) return;
            mHeight = h;
            OnResize();
        }
    }

    protected virtual void OnResize() { }
}

// A text label. With overflow ResizeFreely or ResizeHeight the label sizes itself to its text, measuring
// each character as fontSize wide (CJK and other wide scripts) or half of it (Latin), one line per fontSize;
// NGUI colour and style tags such as [ff0000], [-] and [b] take no room.
public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    private static readonly Regex Tags = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisuc]|/?sub|/?sup|/?url(?:=[^\]]*)?)\]");

    [SerializeField] private string mText = "";
    [SerializeField] private int mFontSize = 16;
    [SerializeField] private Overflow mOverflow = Overflow.ShrinkContent;

    public Color effectColor = Color.black;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; ProcessText(); }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = Math.Max(0, value); ProcessText(); }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set { mOverflow = value; ProcessText(); }
    }

    protected override void OnResize() { if (mOverflow == Overflow.ResizeHeight) ProcessText(); }

    private void ProcessText()
    {
        if (mOverflow != Overflow.ResizeFreely && mOverflow != Overflow.ResizeHeight) return;
        float wrap = mOverflow == Overflow.ResizeHeight ? mWidth : float.MaxValue;
        float lineWidth = 0f, maxWidth = 0f;
        int lines = 1;
        foreach (char c in Tags.Replace(mText, ""))
        {
            if (c == '\n') { lines++; lineWidth = 0f; continue; }
            float cw = c < 0x1100 ? mFontSize * 0.5f : mFontSize;
            if (lineWidth > 0f && lineWidth + cw > wrap) { lines++; lineWidth = 0f; }
            lineWidth += cw;
            maxWidth = Math.Max(maxWidth, lineWidth);
        }
        if (mOverflow == Overflow.ResizeFreely) mWidth = Even((int)Math.Ceiling(maxWidth));
        mHeight = Even(lines * mFontSize);
    }

    private static int Even(int v) { v = Math.Max(2, v); return (v & 1) == 1 ? v + 1 : v; }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
    [SerializeField] private float mFillAmount = 1f;

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

public class UISpriteData
{
    public string name = "Sprite";
    public int x, y, width, height;
}

public class UIAtlas : MonoBehaviour
{
    public Texture texture;
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData s in spriteList)
            if (s != null && s.name == name) return s;
        return null;
    }
}

// A panel: draw depth, alpha and clipping. baseClipRegion is (centre x, centre y, width, height); a width and
// height above zero mean the panel clips. clipOffset moves the clipped area, as a scroll view does.
public class UIPanel : UIRect
{
    [SerializeField] private float mAlpha = 1f;
    [SerializeField] private int mDepth;
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    public int depth { get { return mDepth; } set { mDepth = value; } }

    public bool hasClipping { get { return baseClipRegion.z > 0f && baseClipRegion.w > 0f; } }

    public Vector4 finalClipRegion
    {
        get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); }
    }

    // How far content spanning min..max (in the panel's space) must move to sit within the clipped area.
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector4 cr = finalClipRegion;
        Vector2 areaMin = new Vector2(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f);
        Vector2 areaMax = new Vector2(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f);
        Vector3 offset = Vector3.zero;
        float contentX = max.x - min.x, contentY = max.y - min.y;
        if (contentX > cr.z) { float diff = contentX - cr.z; areaMin.x -= diff; areaMax.x += diff; }
        if (contentY > cr.w) { float diff = contentY - cr.w; areaMin.y -= diff; areaMax.y += diff; }
        if (min.x < areaMin.x) offset.x += areaMin.x - min.x;
        if (max.x > areaMax.x) offset.x -= max.x - areaMax.x;
        if (min.y < areaMin.y) offset.y += areaMin.y - min.y;
        if (max.y > areaMax.y) offset.y -= max.y - areaMax.y;
        return offset;
    }
}
