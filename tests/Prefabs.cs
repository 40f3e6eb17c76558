using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The screens are prefabs made in Unity's editor and are not here. A test builds what a screen's prefab
// holds: the screen's component on a panel, with a blank widget (or item) in each widget field that the
// prefab fills in, and hands them to the engine stand-in under the path ResHelper.LoadUIFrm loads.
public static class Prefabs
{
    const int ArrayLength = 8;

    // Objects that screens find by path under themselves, with the widget each holds ("" is the
    // screen's own object, for the components that sit beside the screen).
    static readonly Dictionary<Type, (string path, Type widget)[]> Found = new Dictionary<Type, (string, Type)[]>
    {
        [typeof(UIFrmBG)] = new[] { ("root/lbNotice", typeof(UILabel)) },
        [typeof(UIFrmSystem)] = new[] { ("Bottom/btnEmail/RedPoint", typeof(UISprite)), ("Bottom/btnFriends/RedPoint", typeof(UISprite)),
            ("Progress/Ico", typeof(UISprite)), ("Progress/Label", typeof(UILabel)), ("", typeof(TCP_SaveGameObject)) },
        [typeof(UIFrmShop)] = new[] { ("itemRoot", typeof(UIScrollView)) },
        [typeof(UIFrmPlayerinfo)] = new[] { ("ledoujin", typeof(BoxCollider)), ("ledoujin/animation/back/root/Background", typeof(UISprite)), ("ledoujin/animation/back/Label", typeof(UILabel)) },
        [typeof(UIBagItem)] = new[] { ("", typeof(UIPlayAnimation)) },
        [typeof(UIFrmBank)] = new[] { ("btnExchange", typeof(BoxCollider)), ("btnExchange/animation/back/root/Background", typeof(UISprite)), ("btnExchange/animation/back/Label", typeof(UILabel)) },
        [typeof(CtrlTips)] = new[] { ("myGiftTip/lingqudel0", typeof(BoxCollider)), ("myGiftTip/lingqudel1", typeof(BoxCollider)) },
        [typeof(UIFrmDailyCheck)] = new[] { ("jiandao", typeof(BoxCollider)), ("jiandao/animation/back/Background", typeof(UISprite)) },
        [typeof(UIFrmGameChat)] = new[] { ("", typeof(AudioSource)) },
        [typeof(UIFrmCharteredRoom)] = Enumerable.Range(0, 2).SelectMany(i => new[] { ("RoomType" + i + "/BackGround/lblJushu", typeof(UILabel)),
            ("RoomType" + i + "/BackGround/lblCost", typeof(UILabel)), ("RoomType" + i + "/BackGround/choose", typeof(UISprite)), ("RoomType" + i + "/BackGround/chooseok", typeof(UISprite)) }).ToArray(),
        [typeof(UIFrmPhoneBinding)] = new[] { ("lbSex2", typeof(BoxCollider)), ("lbSex3", typeof(BoxCollider)), ("btnYanzheng", typeof(BoxCollider)), ("btnYanzheng/animation/back/Label", typeof(UILabel)) },
        [typeof(UIFrmrecordJV)] = new[] { ("BtnOk/Label", typeof(UILabel)) },
    };
    // The layer a screen's prefab puts it on (UIFrmBase.uilayer) where it is not the default Game layer:
    // a screen hides the others of its layer when shown.
    static readonly Dictionary<Type, UILayer> Layers = new Dictionary<Type, UILayer>
    {
        [typeof(UIFrmShopBuyItem)] = UILayer.Oper, [typeof(UIFrmBuyResult)] = UILayer.MsgBox, [typeof(AllSuccesTips)] = UILayer.OptTop,
        [typeof(UIFrmEditNick)] = UILayer.Oper, [typeof(UIFrmTips)] = UILayer.BoxTop,
        [typeof(UIFrmrecordJV)] = UILayer.Oper, [typeof(UIFrmrecord)] = UILayer.Oper,
        [typeof(UIfrmLekabuy)] = UILayer.Oper, [typeof(UIFrmHFItem)] = UILayer.Oper,
        [typeof(UIFrmSystem)] = UILayer.Main,
    };
    // Widget arrays whose prefab holds fewer than ArrayLength entries (the code indexes them beside a fixed table).
    static readonly Dictionary<(Type, string), int> Lengths = new Dictionary<(Type, string), int>
    {
        [(typeof(UIFrmPlayerinfo), "lbGiftNum")] = 6,
    };
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static void AddAllScreens()
    {
        foreach (Type t in typeof(UIFrmBase).Assembly.GetTypes().Where(t => typeof(UIFrmBase).IsAssignableFrom(t) && !t.IsAbstract))
            Resources.AddPrefab("UIPrefabs/" + t, Build(t));
        GameObject back = Template("backCollider", typeof(UIPanel));
        GameObject sprite = new GameObject("sprite", typeof(UISprite), typeof(BoxCollider));
        sprite.transform.parent = back.transform;
        Resources.AddPrefab("UIPrefabs/backCollider", back);
    }

    static GameObject Template(string name, params Type[] types)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    public static GameObject Build(Type screen)
    {
        GameObject go = Template(screen.Name, typeof(UIPanel), screen);
        AddFound(go, screen);
        foreach (Component c in go.GetComponents<MonoBehaviour>()) Fill(c, 0);
        if (Layers.TryGetValue(screen, out UILayer layer))
            typeof(UIFrmBase).GetField("uilayer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(go.GetComponent(screen), layer);
        return go;
    }

    static void AddFound(GameObject go, Type owner)
    {
        if (Found.TryGetValue(owner, out var found))
            foreach (var (path, widget) in found)
            {
                Transform at = go.transform;
                foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
                {
                    Transform next = at.Find(part) ?? new GameObject(part).transform;
                    next.parent = at;
                    at = next;
                }
                at.gameObject.AddComponent(widget);
            }
    }

    // Puts a blank widget in each widget field that Unity would fill from the prefab and that is empty.
    static void Fill(Component owner, int depth)
    {
        for (Type t = owner.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(UIFrmBase); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(Fields))
            {
                if (f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(owner) != null && !(f.GetValue(owner) is IList l && l.Count == 0))
                    continue;
                // NGUI's own parts are named as NGUI names them (the input's "Label").
                string name = t.Assembly == typeof(UIWidget).Assembly ? char.ToUpper(f.Name[0]) + f.Name.Substring(1) : f.Name;
                object value = Blank(f.FieldType, name, owner.transform, depth);
                if (value is Array full && Lengths.TryGetValue((t, f.Name), out int length))
                {
                    Array part = Array.CreateInstance(full.GetType().GetElementType(), length);
                    Array.Copy(full, part, length);
                    value = part;
                }
                if (value != null) f.SetValue(owner, value);
            }
    }

    // A screen whose prefab holds more items in an array field than a blank array has (e.g. 15 rows).
    public static void Fill(Component screen, string field, int length)
    {
        FieldInfo f = screen.GetType().GetField(field, Fields);
        Array arr = Array.CreateInstance(f.FieldType.GetElementType(), length);
        for (int i = 0; i < length; i++) arr.SetValue(Blank(f.FieldType.GetElementType(), field + i, screen.transform, 1), i);
        f.SetValue(screen, arr);
    }

    static object Blank(Type type, string name, Transform parent, int depth)
    {
        if (type.IsArray && IsWidget(type.GetElementType()))
        {
            Array arr = Array.CreateInstance(type.GetElementType(), ArrayLength);
            for (int i = 0; i < ArrayLength; i++) arr.SetValue(Blank(type.GetElementType(), name + i, parent, depth), i);
            return arr;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && IsWidget(type.GetGenericArguments()[0]))
        {
            IList list = (IList)Activator.CreateInstance(type);
            for (int i = 0; i < ArrayLength; i++) list.Add(Blank(type.GetGenericArguments()[0], name + i, parent, depth));
            return list;
        }
        // The program's own parts nest (screens in screens): two levels are built, NGUI's parts always.
        bool own = type.Assembly == typeof(UIFrmBase).Assembly;
        if (!IsWidget(type) || (own && depth >= 2)) return null;
        // A widget field may name an object that the table of found paths has built already.
        GameObject go = parent.Find(name)?.gameObject ?? new GameObject(name);
        go.transform.parent = parent;
        if (type == typeof(GameObject)) return go;
        if (type == typeof(Transform)) return go.transform;
        if (typeof(UIFrmBase).IsAssignableFrom(type)) go.AddComponent<UIPanel>();
        AddFound(go, type);
        Component c = go.AddComponent(type);
        if (!(c is Collider)) go.AddComponent<BoxCollider>();
        Fill(c, own ? depth + 1 : depth);
        return c;
    }

    static bool IsWidget(Type t)
    {
        return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
    }
}
