// The start: what Unity does when it loads the scene "Game" (UIManage.loadGame). The table's objects
// are created with their real classes: GameRun with its rows of tiles on one object, the table's panels
// beside it, a tile prefab for the rows and the effects' prefabs. The scene and the screens' prefabs were made in
// Unity's editor and are not here, so each widget field that the scene or a prefab fills gets a blank widget (a
// GameObject, a Transform or the widget's component); objects that a panel finds by path are added.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class GameScene
{
    static readonly Type[] Rows = { typeof(DeskPai), typeof(HandsPai), typeof(DachuPai), typeof(CpgPai), typeof(BuhuaPai), typeof(GameRun) };
    static readonly Type[] Panels = { typeof(uiMainOper), typeof(uiUserinfo), typeof(uiVIPRoomOper), typeof(uiDaojishi), typeof(uiGameOper),
        typeof(uiLaizi), typeof(UIsuanjingfen), typeof(uiSuanfen), typeof(uiBtnFunction), typeof(UIFrmGameChat), typeof(uiEffObj),
        typeof(UIFrmGameMatch), typeof(uiUserfrm), typeof(UIFrmVIPRoomSF) };
    // Objects that panels and screens find by path, from the panel (a blank widget is the child named after its
    // field; "x*" is each child whose name starts with x; "" is the panel's own object, for the components
    // that sit beside it), with the widget each holds.
    static readonly Dictionary<Type, (string path, Type widget)[]> Found = new Dictionary<Type, (string, Type)[]>
    {
        [typeof(uiGameOper)] = Numbered("objTingShow/num", 9, typeof(UILabel)).Concat(Numbered("objTingShow/mj", 9, typeof(Majiang)))
            .Concat(Numbered("objSelectShow/mj", 12, typeof(Majiang))).Concat(Numbered("objDqueShow/mj", 3, typeof(Majiang))).Concat(new[] { ("objTingShow/back1", typeof(UISprite)),
            ("objTingShow/back2", typeof(UISprite)), ("objSelectShow/back1", typeof(UISprite)), ("objSelectShow/back2", typeof(UISprite)),
            ("objBtnArr/btnChi", typeof(UIButton)), ("objBtnArr/btnPeng", typeof(UIButton)), ("objBtnArr/btnGang", typeof(UIButton)),
            ("objBtnArr/btnHu", typeof(UIButton)), ("objBtnArr/btnGuo", typeof(UIButton)), ("objBtnArr/btnCTing", typeof(UIButton)) }).ToArray(),
        [typeof(uiVIPRoomOper)] = new[] { ("root/btnExit/back/Label", typeof(UILabel)), ("root/btnJixu/back/Label", typeof(UILabel)) },
        [typeof(UIsuanjingfen)] = Enumerable.Range(0, 4).SelectMany(i => new[] { ("jingfen" + i + "/mjXiajing1", typeof(Majiang)), ("jingfen" + i + "/mjXiajing2", typeof(Majiang)) }
            .Concat(Numbered("jingfen" + i + "/Label", 7, typeof(UILabel)))).ToArray(),
        [typeof(uiSuanfen)] = Numbered("user", 8, typeof(UISprite)).Concat(new[] { ("suanFenFrm", typeof(TweenTransform)),
            ("suanFenFrm/itemArr*/objItem*/txt00", typeof(UILabel)), ("suanFenFrm/itemArr*/objItem*/txt01", typeof(UILabel)), ("suanFenFrm/itemArr*/objItem*/line", typeof(UISprite)) }).ToArray(),
        [typeof(uiBtnFunction)] = new[] { ("root/other/btnHongbao", typeof(UIButton)) },
        [typeof(UIFrmGameChat)] = new[] { ("btnArr*", typeof(UIButton)), ("", typeof(AudioSource)) },
        [typeof(UIFrmGameMatch)] = new[] { ("GameLeftTip_Root/root/btnTask", typeof(UIButton)), ("MatchingRootToNn", typeof(MatchingRootToNoe)) },
        [typeof(uiUserfrm)] = Numbered("transShoudao/g", 6, typeof(UITexture)).Concat(new[] { ("transShoudao/g*/moneg", typeof(UILabel)), ("transShoudao/g*/num", typeof(UILabel)),
            ("btnExchange/animation/back/root/Background", typeof(UISprite)), ("btnExchange/animation/back/Label", typeof(UILabel)) }).ToArray(),
        [typeof(uiMainOper)] = new[] { ("btnArr3/animation/Sprite", typeof(UISprite)) },
        [typeof(UIFrmBG)] = new[] { ("root/lbNotice", typeof(UILabel)) },
        [typeof(UIFrmSystem)] = new[] { ("Bottom/btnEmail/RedPoint", typeof(UISprite)), ("Bottom/btnFriends/RedPoint", typeof(UISprite)),
            ("Progress/Ico", typeof(UISprite)), ("Progress/Label", typeof(UILabel)), ("", typeof(TCP_SaveGameObject)) },
        [typeof(UIFrmShop)] = new[] { ("itemRoot", typeof(UIScrollView)) },
        [typeof(UIFrmPlayerinfo)] = new[] { ("ledoujin", typeof(BoxCollider)), ("ledoujin/animation/back/root/Background", typeof(UISprite)), ("ledoujin/animation/back/Label", typeof(UILabel)) },
        [typeof(UIBagItem)] = new[] { ("", typeof(UIPlayAnimation)) },
        [typeof(UIFrmBank)] = new[] { ("btnExchange", typeof(BoxCollider)), ("btnExchange/animation/back/root/Background", typeof(UISprite)), ("btnExchange/animation/back/Label", typeof(UILabel)),
            ("itembankjivroot", typeof(UIScrollView)), ("Chongjivroot", typeof(UIScrollView)) },
        [typeof(UIFrmShare)] = new[] { ("btnGetYanZM/animation/back/Background", typeof(UISprite)) },
        [typeof(CtrlTips)] = new[] { ("myGiftTip/lingqudel0", typeof(BoxCollider)), ("myGiftTip/lingqudel1", typeof(BoxCollider)),
            ("myEmail/GiftListItems*/OK_clile", typeof(BoxCollider)), ("myEmail/GiftListItems*/OK_clile/animation/back/Background", typeof(UISprite)) },
        [typeof(UIFrmDailyCheck)] = new[] { ("jiandao", typeof(BoxCollider)), ("jiandao/animation/back/Background", typeof(UISprite)) },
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

    // Widget arrays whose scene or prefab holds another number of entries than a blank array has (the code
    // indexes them beside a fixed table).
    static readonly Dictionary<(Type, string), int> Lengths = new Dictionary<(Type, string), int>
    {
        [(typeof(uiMainOper), "btnArr")] = 8, [(typeof(uiSfItem), "objItem")] = 10, [(typeof(UIFrmPlayerinfo), "lbGiftNum")] = 6,
    };

    // Items that screens load by path under UIPrefabs/, named as loaded: the bank's record rows, the map's
    // player marker, the pay screen's VIP prize and packages, the sign-in screen's day cell (a label).
    static readonly (string path, Type item)[] Items = new[] { ("BankJilu", typeof(BankJilu)), ("BankChongJilu", typeof(BankChongJilu)),
        ("LbsPlayerItem", typeof(LbsPlayerItem)), ("PayItems/Payvipprize", typeof(Payvipprize)), ("PayItems/lbname", typeof(UILabel)) }
        .Concat(Enumerable.Range(0, 8).Select(i => ("PayItems/PayItem" + i, typeof(PayItem)))).ToArray();

    // The screens' prefabs (the part of Unity that loads them): each screen on a panel with blank widgets,
    // under the path ResHelper.LoadUIFrm loads; then the items that screens load by path.
    public static void AddScreens()
    {
        ArrayLength = 8;
        foreach (Type t in typeof(UIFrmBase).Assembly.GetTypes().Where(t => typeof(UIFrmBase).IsAssignableFrom(t) && !t.IsAbstract))
            Resources.AddPrefab("UIPrefabs/" + t, Panel(t, null));
        foreach (var (path, t) in Items)
        {
            GameObject item = Panel(t, null);
            item.name = path.Substring(path.LastIndexOf('/') + 1);
            if (t == typeof(UILabel)) Add(item.transform, "lbbg", typeof(UISprite));     // the day cell's background
            Resources.AddPrefab("UIPrefabs/" + path, item);
        }
        GameObject back = Panel(null, null);
        new GameObject("sprite", typeof(UISprite), typeof(BoxCollider)).transform.parent = back.transform;
        Resources.AddPrefab("UIPrefabs/backCollider", back);
    }

    // One prefab: the component (a screen, or an item that a screen holds) on a panel, not yet active.
    public static GameObject Build(Type t)
    {
        return Panel(t, null);
    }

    // A screen whose prefab holds more items in an array field than a blank array has (e.g. 15 rows): the
    // blank items are kept, more are added.
    public static void Fill(Component screen, string field, int length)
    {
        FieldInfo f = screen.GetType().GetField(field, Fields);
        Type item = f.FieldType.GetElementType();
        Array blank = (Array)f.GetValue(screen) ?? Array.CreateInstance(item, 0), items = Array.CreateInstance(item, length);
        for (int i = 0; i < length; i++)
            items.SetValue(i < blank.Length ? blank.GetValue(i) : Blank(item, field + i, screen.transform, 1), i);
        f.SetValue(screen, items);
    }

    static GameObject Panel(Type t, Transform parent)
    {
        GameObject panel = new GameObject(t != null ? t.Name : "backCollider", typeof(UIPanel));
        if (parent == null) panel.SetActive(false);
        panel.transform.parent = parent;
        if (t == null) return panel;
        Component c = panel.AddComponent(t);
        Fill(c, 0);
        AddFound(panel.transform, t);
        if (Layers.TryGetValue(t, out UILayer layer))
            typeof(UIFrmBase).GetField("uilayer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, layer);
        return panel;
    }

    static void AddFound(Transform at, Type t)
    {
        if (Found.TryGetValue(t, out var found))
            foreach (var (path, widget) in found) Add(at, path, widget);
    }

    static IEnumerable<(string, Type)> Numbered(string path, int n, Type widget)
    {
        return Enumerable.Range(0, n).Select(i => (path + i, widget));
    }
    static int ArrayLength = 8;         // blank widgets in an array: 8 on a screen, one a seat in the table's scene
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static GameObject Load()
    {
        ArrayLength = 4;
        GameObject scene = new GameObject("Game");
        scene.SetActive(false);
        GameObject tile = new GameObject("Majiang", typeof(Majiang), typeof(BoxCollider));
        tile.SetActive(false);
        Fill(tile.GetComponent<Majiang>(), 0);
        Resources.AddPrefab("Game/Majiang", tile);
        foreach (EffectNameIndex e in Enum.GetValues(typeof(EffectNameIndex)))
            if (e != EffectNameIndex.None) Resources.AddPrefab("Effect/" + e, new GameObject(e.ToString()));

        GameObject table = new GameObject("GameRun");
        table.transform.parent = scene.transform;
        foreach (Type t in Rows)
        {
            Component c = table.AddComponent(t);
            if (c is PaiArr row) row.prefPai = tile;
        }
        foreach (Component c in table.GetComponents<MonoBehaviour>()) Fill(c, 0);
        foreach (Type t in Panels)
            Panel(t, scene.transform);
        scene.SetActive(true);
        ArrayLength = 8;
        return scene;
    }

    static void Add(Transform at, string path, Type widget)
    {
        int slash = path.IndexOf('/');
        string part = slash < 0 ? path : path.Substring(0, slash);
        List<Transform> next = new List<Transform>();
        for (int i = 0; part.EndsWith("*") && i < at.childCount; i++)
            if (at.GetChild(i).name.StartsWith(part.TrimEnd('*'))) next.Add(at.GetChild(i));
        if (part.Length == 0) next.Add(at);
        else if (!part.EndsWith("*"))
        {
            Transform child = at.Find(part);
            if (child == null)
            {
                child = new GameObject(part).transform;
                child.parent = at;
            }
            next.Add(child);
        }
        foreach (Transform n in next)
            if (slash >= 0) Add(n, path.Substring(slash + 1), widget);
            else if (n.GetComponent(widget) == null) Fill(n.gameObject.AddComponent(widget), 1);
    }

    static void Fill(Component owner, int depth)
    {
        for (Type t = owner.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(UIFrmBase); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(Fields))
            {
                object v = f.GetValue(owner);
                if (f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))
                    continue;
                // An array the code sizes itself is filled in place.
                if (v is Array sized && sized.Rank == 1 && sized.Length > 0 && sized.GetValue(0) == null && IsWidget(f.FieldType.GetElementType()))
                    for (int i = 0; i < sized.Length; i++) sized.SetValue(Blank(f.FieldType.GetElementType(), f.Name + i, owner.transform, depth), i);
                if (v != null && !(v is IList l && l.Count == 0))
                    continue;
                // A reference to a part of the same object is that part; NGUI's own parts are named as NGUI names them.
                Component same = f.FieldType.IsSubclassOf(typeof(MonoBehaviour)) ? owner.GetComponent(f.FieldType) : null;
                int seats = ArrayLength;
                if (Lengths.TryGetValue((t, f.Name), out int length)) ArrayLength = length;
                object value = same ?? Blank(f.FieldType, t.Assembly == typeof(UIWidget).Assembly ? char.ToUpper(f.Name[0]) + f.Name.Substring(1) : f.Name, owner.transform, depth);
                ArrayLength = seats;
                if (value != null) f.SetValue(owner, value);
            }
    }

    static object Blank(Type type, string name, Transform parent, int depth)
    {
        Type item = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
        if (item != null && IsWidget(item))
        {
            IList list = type.IsArray ? Array.CreateInstance(item, ArrayLength) : (IList)Activator.CreateInstance(type);
            for (int i = 0; i < ArrayLength; i++)
                if (type.IsArray) list[i] = Blank(item, name + i, parent, depth); else list.Add(Blank(item, name + i, parent, depth));
            return list;
        }
        bool own = type.Assembly == typeof(GameRun).Assembly;
        if (!IsWidget(type) || (own && depth >= 2)) return null;
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        if (type == typeof(GameObject)) return go;
        if (type == typeof(Transform)) return go.transform;
        if (typeof(UIFrmBase).IsAssignableFrom(type)) go.AddComponent<UIPanel>();
        Component c = go.AddComponent(type);
        if (!(c is Collider)) go.AddComponent<BoxCollider>();
        Fill(c, own ? depth + 1 : depth);
        AddFound(go.transform, type);
        return c;
    }

    static bool IsWidget(Type t)
    {
        return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
    }
}
