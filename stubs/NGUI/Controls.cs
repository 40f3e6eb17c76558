// Part of the NGUI stand-in: buttons, input fields, lists, toggles, sliders and scroll views.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Unlike NGUI's UIButton, which also tints its target for the normal, hover, pressed and disabled
/// states, this stub has no colour states and only runs onClick.
/// </summary>
public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    // Enabled when the component is enabled and its collider (if it has one) is too.
    public bool isEnabled
    {
        get { return enabled && (collider == null || collider.enabled); }
        set
        {
            if (collider != null) collider.enabled = value;
            else enabled = value;
        }
    }

    public void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        EventDelegate.Execute(onClick);
        current = null;
    }
}

// Scales the target when the button is hovered or pressed.
public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;

    private Vector3 mScale;
    private bool mStarted;

    void Start()
    {
        if (mStarted) return;
        mStarted = true;
        if (tweenTarget == null) tweenTarget = transform;
        mScale = tweenTarget.localScale;
    }

    public void OnPress(bool isPressed) { ScaleTo(isPressed ? Vector3.Scale(mScale, pressed) : mScale); }

    public void OnHover(bool isOver) { ScaleTo(isOver ? Vector3.Scale(mScale, hover) : mScale); }

    private void ScaleTo(Vector3 scale)
    {
        if (!enabled) return;
        Start();
        TweenScale.Begin(tweenTarget.gameObject, duration, scale).method = UITweener.Method.EaseInOut;
    }
}

// A button that shows normalSprite when enabled and disabledSprite when not.
public class UIImageButton : MonoBehaviour
{
    /// <summary>
    /// NGUI's UIImageButton also has hover and pressed sprites; this stub switches only between the
    /// normal and the disabled sprite.
    /// </summary>
    public UISprite target;
    public string normalSprite;
    public string disabledSprite;

    public bool isEnabled
    {
        get { return collider != null ? collider.enabled : enabled; }
        set
        {
            if (collider != null) collider.enabled = value;
            else enabled = value;
            UpdateImage();
        }
    }

    void OnEnable() { UpdateImage(); }

    private void UpdateImage()
    {
        if (target == null) target = GetComponentInChildren<UISprite>();
        string sprite = isEnabled ? normalSprite : disabledSprite;
        if (target != null && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite;
    }
}

// Plays an animation clip on the target when the object is clicked.
public class UIPlayAnimation : MonoBehaviour
{
    public Animation target;
    public string clipName;

    /// <summary>
    /// Unlike NGUI's UIPlayAnimation, whose trigger and play direction can be set, this stub plays
    /// only on click and always forward.
    /// </summary>
    public void OnClick()
    {
        if (!enabled) return;
        if (target == null) target = GetComponentInChildren<Animation>();
        if (target == null) return;
        if (string.IsNullOrEmpty(clipName)) target.Play();
        else target.Play(clipName);
    }
}

// A text field: value is validated (validation, characterLimit) and shown on the label; changing it runs
// onChange with UIInput.current set; Submit runs onSubmit. An empty, unselected field shows the label's
// original text (the default text).
public class UIInput : MonoBehaviour
{
    public enum InputType { Standard, AutoCorrect, Password }
    public enum Validation { None, Integer, Float, Alphanumeric, Username, Name }

    public static UIInput current;
    public static UIInput selection;

    public UILabel label;
    public InputType inputType = InputType.Standard;
    public Validation validation = Validation.None;
    public int characterLimit;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected string mValue = "";
    private string mDefaultText = "";
    private bool mDoInit = true;

    public string defaultText
    {
        get { Init(); return mDefaultText; }
        set { Init(); mDefaultText = value; UpdateLabel(); }
    }

    public string value
    {
        get { Init(); return mValue; }
        set
        {
            Init();
            string v = Validate(value);
            if (mValue == v) return;
            mValue = v;
            UpdateLabel();
            if (current == null && EventDelegate.IsValid(onChange))
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set
        {
            if (!value) { if (isSelected) UICamera.selectedObject = null; }
            else UICamera.selectedObject = gameObject;
        }
    }

    private void Init()
    {
        if (!mDoInit || label == null) return;
        mDoInit = false;
        mDefaultText = label.text;
    }

    /// <summary>
    /// Selecting the field here changes only the label; NGUI's UIInput also takes typed keys while
    /// it is selected, so in this stub text reaches the field only through value.
    /// </summary>
    void OnSelect(bool selected)
    {
        if (selected) selection = this;
        else if (selection == this) selection = null;
        UpdateLabel();
    }

    public void Submit()
    {
        if (!isActiveAndEnabled || current != null) return;
        current = this;
        EventDelegate.Execute(onSubmit);
        current = null;
    }

    public void UpdateLabel()
    {
        if (label == null) return;
        Init();
        if (string.IsNullOrEmpty(mValue)) label.text = isSelected ? "" : mDefaultText;
        else label.text = inputType == InputType.Password ? new string('*', mValue.Length) : mValue;
    }

    public string Validate(string val)
    {
        if (string.IsNullOrEmpty(val)) return "";
        StringBuilder sb = new StringBuilder(val.Length);
        foreach (char ch in val)
        {
            char c = Validate(sb.ToString(), ch);
            if (c != 0) sb.Append(c);
        }
        if (characterLimit > 0 && sb.Length > characterLimit) sb.Length = characterLimit;
        return sb.ToString();
    }

    private char Validate(string text, char ch)
    {
        if (validation == Validation.None || !enabled) return ch;
        bool digit = ch >= '0' && ch <= '9', lower = ch >= 'a' && ch <= 'z', upper = ch >= 'A' && ch <= 'Z';
        switch (validation)
        {
            case Validation.Integer:
                if (digit || (ch == '-' && text.Length == 0)) return ch;
                break;
            case Validation.Float:
                if (digit || (ch == '-' && text.Length == 0) || (ch == '.' && !text.Contains("."))) return ch;
                break;
            case Validation.Alphanumeric:
                if (digit || lower || upper) return ch;
                break;
            case Validation.Username:
                if (upper) return (char)(ch - 'A' + 'a');
                if (digit || lower) return ch;
                break;
            case Validation.Name:
                char last = text.Length > 0 ? text[text.Length - 1] : ' ';
                if (lower) return last == ' ' ? (char)(ch - 'a' + 'A') : ch;
                if (upper) return last != ' ' && last != '\'' ? (char)(ch - 'A' + 'a') : ch;
                if (ch == '\'' && last != ' ' && last != '\'' && !text.Contains("'")) return ch;
                if (ch == ' ' && last != ' ' && last != '\'') return ch;
                break;
        }
        return (char)0;
    }
}

// A drop-down list of strings. Setting value runs onChange with UIPopupList.current set; at start the list
// selects its first item (or re-selects the value it was given). OnClick opens the list, Close closes it.
public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] private string mSelectedItem;
    private bool mExecuting;

    public bool isOpen { get; private set; }

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            mSelectedItem = value;
            if (mSelectedItem == null || mExecuting) return;
            mExecuting = true;
            UIPopupList old = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = old;
            mExecuting = false;
        }
    }

    void Start()
    {
        if (string.IsNullOrEmpty(mSelectedItem))
        {
            if (items.Count > 0) value = items[0];
        }
        else
        {
            string s = mSelectedItem;
            mSelectedItem = null;
            value = s;
        }
    }

    /// <summary>
    /// NGUI's UIPopupList builds and shows a list of item widgets when opened; this stub only flips
    /// isOpen and draws nothing.
    /// </summary>
    public void OnClick()
    {
        if (isOpen) Close();
        else if (isActiveAndEnabled && items.Count > 0) isOpen = true;
    }

    public void Close() { isOpen = false; }
}

// A bar whose value runs from 0 to 1; changing it runs onChange with UIProgressBar.current set.
public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected float mValue = 1f;

    /// <summary>
    /// NGUI's UIProgressBar also redraws its foreground widget when the value changes; this stub
    /// only stores the value and runs onChange.
    /// </summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            Notify();
        }
    }

    protected void Notify()
    {
        if (current != null) return;
        current = this;
        EventDelegate.Execute(onChange);
        current = null;
    }
}

public class UISlider : UIProgressBar { }

// A scroll bar: value is the position, barSize the visible share (0 to 1) of the content.
public class UIScrollBar : UISlider
{
    [SerializeField] private float mSize = 1f;

    public float barSize
    {
        get { return mSize; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mSize == v) return;
            mSize = v;
            Notify();
        }
    }
}

// A check box or, with a group number, one of a set of tabs of which one is on. Before Start, value only sets
// the starting state; Start applies it and runs onChange, as NGUI does.
public class UIToggle : MonoBehaviour
{
    public static List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    public int group;
    public UIWidget activeSprite;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool mIsActive = true;
    private bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    void Start()
    {
        if (mStarted) return;
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    private void Set(bool state)
    {
        if (mIsActive == state) return;
        if (group != 0 && state)
            foreach (UIToggle t in list.ToArray())
                if (t != this && t.group == group) t.Set(false);
        mIsActive = state;
        if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
        if (current != null) return;
        current = this;
        EventDelegate.Execute(onChange);
        current = null;
    }
}

// A scroll view: moves its content (the transform) while moving the panel's clipOffset the other way, so the
// clipped area shows another part of the child widgets. Bounds come from the child widgets' rectangles.
// Scroll moves a quarter of the view (scrollWheelFactor) per unit of delta at once; a spring back into bounds
// (RestrictWithinBounds(false) with MomentumAndSpring) runs over the following frames.
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }
    public enum DragEffect { None, Momentum, MomentumAndSpring }

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool restrictWithinPanel = true;
    public float scrollWheelFactor = 0.25f;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;

    private bool mIgnoreCallbacks;
    private bool mSpringing;
    private Vector3 mSpringTarget;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
    public bool canMoveVertically { get { return movement != Movement.Horizontal; } }

    void Start()
    {
        if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
        if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
    }

    void LateUpdate()
    {
        if (!mSpringing) return;
        Vector3 before = transform.localPosition;
        float t = 1f - Mathf.Pow(1f - 0.008f, Mathf.Min(Time.deltaTime, 1f) * 1000f);
        Vector3 after = Vector3.Lerp(before, mSpringTarget, t);
        if ((mSpringTarget - after).magnitude < 0.1f)
        {
            after = mSpringTarget;
            mSpringing = false;
        }
        MoveRelative(after - before);
    }

    private bool GetBounds(out Vector3 min, out Vector3 max)
    {
        return NGUIMath.CalculateRelativeWidgetBounds(transform, transform, false, out min, out max);
    }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
        UpdateScrollbars();
    }

    public bool RestrictWithinBounds(bool instant)
    {
        UIPanel p = panel;
        if (p == null || !p.hasClipping) return false;
        GetBounds(out Vector3 min, out Vector3 max);
        Vector3 constraint = p.CalculateConstrainOffset(min, max);
        if (constraint.magnitude * constraint.magnitude <= 0.1f) return false;
        if (!instant && dragEffect == DragEffect.MomentumAndSpring)
        {
            Vector3 pos = transform.localPosition + constraint;
            mSpringTarget = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
            mSpringing = true;
        }
        else
        {
            mSpringing = false;
            MoveRelative(constraint);
        }
        return true;
    }

    public void Scroll(float delta)
    {
        if (!isActiveAndEnabled || scrollWheelFactor == 0f) return;
        mSpringing = false;
        Vector4 clip = panel != null && panel.hasClipping ? panel.finalClipRegion : new Vector4(0f, 0f, 100f, 100f);
        float amount = delta * scrollWheelFactor;
        if (movement == Movement.Horizontal) MoveRelative(new Vector3(-amount * clip.z, 0f, 0f));
        else MoveRelative(new Vector3(0f, -amount * clip.w, 0f));
        if (restrictWithinPanel) RestrictWithinBounds(true);
    }

    // Places the content so that (x, y) of its scrollable range shows: 0,0 is the top left, 1,1 the bottom right.
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel p = panel;
        if (p == null) return;
        mSpringing = false;
        GetBounds(out Vector3 min, out Vector3 max);
        if (min.x == max.x || min.y == max.y) return;
        Vector4 clip = p.finalClipRegion;
        float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
        float ox = Mathf.Lerp(min.x + hx, max.x - hx, x);
        float oy = Mathf.Lerp(max.y - hy, min.y + hy, y);
        if (!updateScrollbars)
        {
            Vector3 pos = transform.localPosition;
            if (canMoveHorizontally) pos.x += clip.x - ox;
            if (canMoveVertically) pos.y += clip.y - oy;
            transform.localPosition = pos;
        }
        if (canMoveHorizontally) clip.x = ox;
        if (canMoveVertically) clip.y = oy;
        p.clipOffset = new Vector2(clip.x - p.baseClipRegion.x, clip.y - p.baseClipRegion.y);
        if (updateScrollbars) UpdateScrollbars();
    }

    public void ResetPosition()
    {
        if (!isActiveAndEnabled) return;
        SetDragAmount(0f, 0f, false);
        SetDragAmount(0f, 0f, true);
    }

    // Moves the content to where the scroll bars say and sets the bars from the content's bounds.
    public void UpdatePosition()
    {
        if (mIgnoreCallbacks || (horizontalScrollBar == null && verticalScrollBar == null)) return;
        mIgnoreCallbacks = true;
        SetDragAmount(horizontalScrollBar != null ? horizontalScrollBar.value : 0f,
            verticalScrollBar != null ? verticalScrollBar.value : 0f, false);
        UpdateScrollbars();
        mIgnoreCallbacks = false;
    }

    private void OnScrollBar()
    {
        if (mIgnoreCallbacks) return;
        mIgnoreCallbacks = true;
        SetDragAmount(horizontalScrollBar != null ? horizontalScrollBar.value : 0f,
            verticalScrollBar != null ? verticalScrollBar.value : 0f, false);
        mIgnoreCallbacks = false;
    }

    public void UpdateScrollbars()
    {
        UIPanel p = panel;
        if (p == null || (horizontalScrollBar == null && verticalScrollBar == null)) return;
        GetBounds(out Vector3 min, out Vector3 max);
        Vector4 clip = p.finalClipRegion;
        bool was = mIgnoreCallbacks;
        mIgnoreCallbacks = true;
        if (horizontalScrollBar != null && max.x > min.x)
            SetBar(horizontalScrollBar, clip.x - clip.z * 0.5f - min.x, max.x - clip.x - clip.z * 0.5f, max.x - min.x, clip.z, false);
        if (verticalScrollBar != null && max.y > min.y)
            SetBar(verticalScrollBar, clip.y - clip.w * 0.5f - min.y, max.y - clip.y - clip.w * 0.5f, max.y - min.y, clip.w, true);
        mIgnoreCallbacks = was;
    }

    // contentMin/contentMax: how far the content reaches past the view on the low and high side.
    private static void SetBar(UIProgressBar bar, float contentMin, float contentMax, float contentSize, float viewSize, bool inverted)
    {
        float sign = viewSize < contentSize ? 1f : -1f;
        contentMin = Mathf.Clamp01(sign * contentMin / contentSize);
        contentMax = Mathf.Clamp01(sign * contentMax / contentSize);
        float padding = contentMin + contentMax;
        bar.value = inverted ? (padding > 0.001f ? 1f - contentMin / padding : 0f) : (padding > 0.001f ? contentMin / padding : 1f);
        if (bar is UIScrollBar sb) sb.barSize = 1f - padding;
    }
}
