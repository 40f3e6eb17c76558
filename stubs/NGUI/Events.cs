// Part of the NGUI stand-in: event delegates, the event listener, the UI camera, NGUITools and Localization.
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback mCallback;
    public bool oneShot;

    public EventDelegate(Callback call) { mCallback = call; }

    // A callback whose target component has been destroyed is no longer valid, as in NGUI.
    public bool isValid
    {
        get { return mCallback != null && !(mCallback.Target is UnityEngine.Object o && o == null); }
    }

    public bool Execute()
    {
        if (!isValid) return false;
        mCallback();
        return true;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return !isValid;
        if (obj is Callback cb) return Equals(mCallback, cb);
        if (obj is EventDelegate ed) return ReferenceEquals(this, ed) || (mCallback != null && Equals(mCallback, ed.mCallback));
        return false;
    }

    public override int GetHashCode() { return mCallback == null ? 0 : mCallback.GetHashCode(); }

    // Runs every delegate of the list; handlers may change the list while it runs. One-shot delegates are removed.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                try { del.Execute(); }
                catch (Exception e) { Debug.LogException(e); }
                if (i >= list.Count) break;
                if (list[i] != del) continue;
                if (del.oneShot) { list.RemoveAt(i); continue; }
            }
            ++i;
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list == null) return false;
        foreach (EventDelegate del in list) if (del != null && del.isValid) return true;
        return false;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null) return;
        list.Clear();
        list.Add(del);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null)
        {
            Debug.LogWarning("Attempting to add a callback to a list that's null");
            return null;
        }
        foreach (EventDelegate del in list) if (del != null && del.Equals(callback)) return del;
        EventDelegate ed = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(ed);
        return ed;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev.oneShot); }

    // Adds a copy of the delegate unless an equal one is already in the list, as NGUI does.
    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null)
        {
            Debug.LogWarning("Attempting to add a callback to a list that's null");
            return;
        }
        foreach (EventDelegate del in list) if (del != null && del.Equals(ev)) return;
        list.Add(new EventDelegate(ev.mCallback) { oneShot = oneShot });
    }
}

// Receives the events that UICamera sends to a game object and hands them to the delegates set on it.
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onSubmit;
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onHover;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;

    public void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
    public void OnClick() { if (onClick != null) onClick(gameObject); }
    public void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    public void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
    public void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    public void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

// The UI camera: keeps the selected object and tells listeners when the screen size changes.
public class UICamera : MonoBehaviour
{
    public delegate void OnScreenResize();
    public static OnScreenResize onScreenResize;

    private static GameObject mSelected;
    private static int mWidth, mHeight;

    // Changing the selection sends OnSelect(false) to the old object and OnSelect(true) to the new one.
    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            GameObject old = mSelected;
            mSelected = null;
            if (old != null) old.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
            mSelected = value;
            if (value != null) value.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
        }
    }

    void Awake()
    {
        mWidth = Screen.width;
        mHeight = Screen.height;
    }

    void Update()
    {
        if (Screen.width == mWidth && Screen.height == mHeight) return;
        mWidth = Screen.width;
        mHeight = Screen.height;
        if (onScreenResize != null) onScreenResize();
    }
}

public static class NGUITools
{
    private static float mGlobalVolume = 1f;
    private static bool mLoaded;

    // The volume of UI sounds, kept in PlayerPrefs under "Sound" as NGUI keeps it.
    public static float soundVolume
    {
        get
        {
            if (!mLoaded)
            {
                mLoaded = true;
                mGlobalVolume = PlayerPrefs.GetFloat("Sound", 1f);
            }
            return mGlobalVolume;
        }
        set
        {
            if (mLoaded && mGlobalVolume == value) return;
            mLoaded = true;
            mGlobalVolume = value;
            PlayerPrefs.SetFloat("Sound", value);
        }
    }

    // Adds (or resizes) a box collider covering the widgets of the object and its children.
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        if (go == null) return null;
        Collider col = go.GetComponent<Collider>();
        BoxCollider box = col as BoxCollider;
        if (box == null)
        {
            if (col != null) UnityEngine.Object.Destroy(col);
            box = go.AddComponent<BoxCollider>();
        }
        NGUIMath.CalculateRelativeWidgetBounds(go.transform, go.transform, false, out Vector3 min, out Vector3 max);
        box.center = (min + max) * 0.5f;
        box.size = new Vector3(max.x - min.x, max.y - min.y, 0f);
        return box;
    }

    // Activating an object whose children are all inactive activates them too (NGUI's compatibility mode).
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null) return;
        if (state) Activate(go.transform);
        else go.SetActive(false);
    }

    private static void Activate(Transform t)
    {
        t.gameObject.SetActive(true);
        for (int i = 0; i < t.childCount; ++i)
            if (t.GetChild(i).gameObject.activeSelf) return;
        for (int i = 0; i < t.childCount; ++i) Activate(t.GetChild(i));
    }
}

internal static class NGUIMath
{
    // Bounds of the enabled widgets under content, in relativeTo's local space; false when there are none.
    public static bool CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive, out Vector3 min, out Vector3 max)
    {
        min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        bool any = false;
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>(considerInactive))
        {
            if (!considerInactive && !w.enabled) continue;
            float hw = w.width * 0.5f, hh = w.height * 0.5f;
            foreach (Vector3 corner in new[] { new Vector3(-hw, -hh), new Vector3(-hw, hh), new Vector3(hw, hh), new Vector3(hw, -hh) })
            {
                Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(corner));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            any = true;
        }
        if (!any) min = max = Vector3.zero;
        return any;
    }
}

// Languages come from the header row of Resources/Localization (a CSV file: KEY,English,...); the chosen
// language is kept in PlayerPrefs under "Language", as NGUI does.
public static class Localization
{
    private static string[] mLanguages;
    private static string mLanguage;
    private static bool mLoaded;

    public static string[] knownLanguages
    {
        get
        {
            if (!mLoaded)
            {
                mLoaded = true;
                TextAsset asset = Resources.Load<TextAsset>("Localization");
                string header = asset == null ? null : asset.text.Split('\n')[0].Trim();
                string[] cols = string.IsNullOrEmpty(header) ? new string[0] : header.Split(',');
                if (cols.Length > 1)
                {
                    mLanguages = new string[cols.Length - 1];
                    for (int i = 1; i < cols.Length; i++) mLanguages[i - 1] = cols[i].Trim().Trim('"');
                }
            }
            return mLanguages;
        }
    }

    public static string language
    {
        get
        {
            if (string.IsNullOrEmpty(mLanguage)) mLanguage = PlayerPrefs.GetString("Language", "English");
            return mLanguage;
        }
        set
        {
            if (mLanguage == value) return;
            mLanguage = value;
            PlayerPrefs.SetString("Language", value);
        }
    }
}
