// Stand-in for the Unity engine: objects, game objects, components and their lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool keepOnLoad;
        private string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }

        /// <summary>
        /// Gives the runtime hash code, which need not be unique, unlike Unity, where each live
        /// object has its own instance ID.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && destroyed); }

        public override int GetHashCode() { return GetInstanceID(); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t > 0f) { Frames.After(t, () => Destroy(obj, 0f)); return; }
            // A zero delay destroys at once, as DestroyImmediate does, unlike Unity, which defers
            // Destroy until after the current Update loop.
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c) c.DestroyComponent();
            else obj.destroyed = true;
        }

        public static void DestroyImmediate(Object obj) { Destroy(obj, 0f); }

        public static void DontDestroyOnLoad(Object target)
        {
            if (target == null) return;
            // The target need not be a root object here, unlike Unity, which keeps only root game
            // objects (or components on them) and warns otherwise.
            target.keepOnLoad = true;
            if (target is Component c) c.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return go.CloneTree(null);
            if (original is Component c) return c.gameObject.CloneTree(null).GetComponent(c.GetType());
            Object copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
            // The pose is set after the clone has already run Awake and OnEnable, unlike Unity,
            // where those callbacks already see the given position and rotation.
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
                foreach (Component c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        private bool selfActive = true;
        private readonly Transform tran;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            tran = new Transform();
            tran.Attach(this);
            components.Add(tran);
            all.Add(this);
            foreach (Type t in types) AddComponent(t);
        }

        public Transform transform { get { return tran; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy
        {
            get { return selfActive && !destroyed && (tran.parent == null || tran.parent.gameObject.activeInHierarchy); }
        }

        [Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool was = activeInHierarchy;
            selfActive = value;
            bool now = activeInHierarchy;
            if (!was && now) Activated();
            else if (was && !now) Deactivated();
        }

        internal void Activated()
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) mb.WakeIfActive();
            foreach (Transform child in tran.children.ToArray())
                if (child.gameObject.selfActive) child.gameObject.Activated();
        }

        internal void Deactivated()
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) mb.Sleep();
            foreach (Transform child in tran.children.ToArray())
                if (child.gameObject.selfActive) child.gameObject.Deactivated();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type rt in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (rt != null && GetComponent(rt) == null) AddComponent(rt);
            if (c is MonoBehaviour mb) mb.WakeIfActive();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
        }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            CollectChildren(found, includeInactive);
            return found.ToArray();
        }

        private void CollectChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(GetComponents<T>());
            foreach (Transform child in tran.children.ToArray())
                child.gameObject.CollectChildren(found, includeInactive);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                // Inactive game objects still get the message here, unlike Unity, which sends no
                // messages to inactive objects.
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = Lifecycle.Find(c.GetType(), methodName);
                if (m == null) continue;
                received = true;
                object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
                Lifecycle.Call(c, m, args);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in all.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.tran;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match && (!rooted || t.parent == null)) return go;
            }
            return null;
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) Deactivated();
            foreach (Transform child in tran.children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in components.ToArray()) c.DestroyComponent();
            tran.SetParentRaw(null);
            destroyed = true;
            all.Remove(this);
        }

        internal GameObject CloneTree(Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyObjects(parent, map);
            copy.name = name + "(Clone)";
            if (isPrefab) copy.selfActive = true;
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Value is Component comp && !(comp is Transform)) Lifecycle.Remap(comp, map);
            if (copy.activeInHierarchy) copy.Activated();
            return copy;
        }

        private GameObject CopyObjects(Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name);
            copy.selfActive = selfActive;
            copy.tag = tag;
            copy.layer = layer;
            map[this] = copy;
            map[tran] = copy.tran;
            copy.tran.CopyPose(tran);
            if (parent != null) copy.tran.SetParentRaw(parent);
            foreach (Component c in components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = c.CloneFor(copy);
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in tran.children)
                child.gameObject.CopyObjects(copy.tran, map);
            return copy;
        }
    }

    public class Component : Object
    {
        private GameObject owner;

        internal void Attach(GameObject go) { owner = go; }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner == null ? null : owner.transform; } }
        public override string name { get { return owner == null ? base.name : owner.name; } set { if (owner != null) owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }

        internal virtual Component CloneFor(GameObject go)
        {
            // Every field is copied, private and non-serialized ones included, unlike Unity's
            // Instantiate, which copies only serialized fields.
            Component c = (Component)MemberwiseClone();
            c.owner = go;
            c.destroyed = false;
            c.ClonedFrom(this);
            return c;
        }

        internal virtual void ClonedFrom(Component original) { }

        internal virtual void DestroyComponent()
        {
            if (destroyed) return;
            destroyed = true;
            owner?.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb) mb.EnabledChanged();
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTran;
        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTran; }
            set { SetParent(value); }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            // The worldPositionStays flag is ignored and the local pose is kept, unlike Unity,
            // which by default adjusts the local values so the world pose stays the same.
            SetParentRaw(p);
            bool now = gameObject.activeInHierarchy;
            if (!was && now) gameObject.Activated();
            else if (was && !now) gameObject.Deactivated();
        }

        internal void SetParentRaw(Transform p)
        {
            parentTran?.children.Remove(this);
            parentTran = p;
            p?.children.Add(this);
        }

        internal void CopyPose(Transform t)
        {
            localPosition = t.localPosition;
            localScale = t.localScale;
            localRotation = t.localRotation;
        }

        public Transform root { get { return parentTran == null ? this : parentTran.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return parentTran == null ? 0 : parentTran.children.IndexOf(this); }
        public void SetAsLastSibling() { if (parentTran != null) { parentTran.children.Remove(this); parentTran.children.Add(this); } }
        public void DetachChildren() { foreach (Transform c in children.ToArray()) c.parent = null; }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentTran) if (t == p) return true; return false; }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        [Obsolete] public Transform FindChild(string path) { return Find(path); }

        [Obsolete] public bool active { get { return gameObject.activeSelf; } set { gameObject.SetActive(value); } }

        public Vector3 position
        {
            get { return parentTran == null ? localPosition : parentTran.TransformPoint(localPosition); }
            set { localPosition = parentTran == null ? value : parentTran.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTran == null ? localRotation : parentTran.rotation * localRotation; }
            set { localRotation = parentTran == null ? value : Quaternion.Inverse(parentTran.rotation) * value; }
        }

        public Vector3 lossyScale { get { return parentTran == null ? localScale : Vector3.Scale(parentTran.lossyScale, localScale); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        /// <summary>
        /// The delta is added in the parent's space, unlike Unity, which by default moves along the
        /// transform's own local axes.
        /// </summary>
        public void Translate(Vector3 delta) { localPosition += delta; }
        public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    internal static class Lifecycle
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static MethodInfo Find(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(Flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null) return m;
            }
            return null;
        }

        public static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        public static void Remap(Component comp, Dictionary<Object, Object> map)
        {
            RemapFields(comp, typeof(Component), map, 0);
        }

        // Copies what the clone must own (lists, arrays, serializable objects) and points references
        // into the copied hierarchy at the copies, as Unity's Instantiate does.
        private static void RemapFields(object target, Type stop, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = target.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Flags))
                    f.SetValue(target, Remapped(f.GetValue(target), map, depth));
        }

        private static object Remapped(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object to) ? to : o;
                case Delegate d:
                    return d.Target is Object dt && map.TryGetValue(dt, out Object nt) && d.GetInvocationList().Length == 1
                        ? Delegate.CreateDelegate(d.GetType(), nt, d.Method) : d;
            }
            if (depth > 4) return v;
            if (v is Array arr)
            {
                Array copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remapped(copy.GetValue(i), map, depth + 1), i);
                return copy;
            }
            Type type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object e in (IList)v) list.Add(Remapped(e, map, depth + 1));
                return list;
            }
            if (type.IsClass && type.IsSerializable && type.Namespace?.StartsWith("System") != true)
            {
                object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
                RemapFields(copy, null, map, depth + 1);
                return copy;
            }
            return v;
        }
    }
}
