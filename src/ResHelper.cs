/*
 * Loads assets from Resources: UI prefabs by name, head textures with a fallback, and new car and
 * effect instances. The first Awake claims Self, and later instances leave it unchanged.
 */
using UnityEngine;

/// <summary>
/// 资源加载：界面预设、头像、座驾、特效，都从 Resources 里取
/// </summary>
public class ResHelper : MonoBehaviour
{
    static ResHelper self = null;
    public static ResHelper Self { get { return self; } }

    void Awake()
    {
        if (self == null)
            self = this;
    }

    //界面预设放在 UIPrefabs/ 下，名字即类名
    public T LoadUIFrm<T>(string frmName) where T : UIFrmBase
    {
        // The prefab must exist; a missing one is not checked for null before GetComponent.
        GameObject obj = Instantiate(Resources.Load("UIPrefabs/" + frmName)) as GameObject;
        return obj.GetComponent<T>();
    }

    //头像：HeadImg/名字；没有这张图时按玩家性别取默认头像
    public Texture2D GetHeadImg(string headName, Player p)
    {
        return GetHeadImgUers(headName, p == null ? null : p.Usex.ToString());
    }

    //sex 为 "1" 男，其他为女；sex 为 null 时不取默认头像
    public Texture2D GetHeadImgUers(string headName, string sex)
    {
        Texture2D tex = LoadHead(headName);
        if (tex == null && sex != null)
        {
            // Falls back by sex: "1" uses HeadImg/2 and any other value uses HeadImg/4.
            tex = LoadHead(sex == "1" ? "2" : "4");
        }
        return tex;
    }

    Texture2D LoadHead(string headName)
    {
        return Resources.Load<Texture2D>("HeadImg/" + headName);
    }

    //座驾：Car/car_座驾ID，没有该座驾时返回 null
    public GameObject GetCarObj(int motoringID)
    {
        return LoadObj("Car/car_" + motoringID);
    }

    //特效：Effect/特效名，每次返回新的实例
    public GameObject GetEffect(EffectNameIndex idx)
    {
        // The enum member's name forms the path.
        return LoadObj("Effect/" + idx);
    }

    GameObject LoadObj(string path)
    {
        // Returns null instead of instantiating when the resource is missing.
        Object pref = Resources.Load(path);
        if (pref == null)
            return null;
        return Instantiate(pref) as GameObject;
    }
}
