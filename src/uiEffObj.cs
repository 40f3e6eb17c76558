/*
 * Plays an item effect that flies from the user's seat to the receiver's seat. The arrays are
 * chosen by how many seats clockwise the receiver is from the user: userArr for 1, userarr1 for 2
 * and userarr2 for 3. Both seats are indexed in the same array. When val is nonzero, the receiver
 * entry's piaofen label gets signed value text and is passed to Play.
 */
using UnityEngine;

public class uiEffObj : MonoBehaviour 
{
    static uiEffObj self = null;

    // 玩家地方播放对象
    [SerializeField]
    private uiUserEff[] userArr;
    [SerializeField]
    private uiUserEff[] userarr1;
    [SerializeField]
    private uiUserEff[] userarr2;

    /// <summary>
    /// 获取自身
    /// </summary>
    public static uiEffObj Self
    {
        get
        {
            return self;
        }
    }

    /// <summary>
    /// Registers the first instance as Self and starts with every effect entry hidden.
    /// </summary>
    void Start()
    {
        if (self == null)
        {
            self = this;
        }

        foreach (uiUserEff item in userArr)
        {
            item.Hide();
        }
        foreach (uiUserEff it in userarr1)
        {
            it.Hide();
        }
        foreach (uiUserEff t in userarr2)
        {
            t.Hide();
        }
    }

    public void ShowEff(int use_idx, int rec_idx, int itemid, int val, int cointype,int DefenseChe)
    {
        UILabel u = null;

        // Example: use_idx 3 and rec_idx 0 gives (3+1)%4 = 0, so userArr is used; use_idx 1 and
        // rec_idx 3 gives (1+2)%4 = 3, so userarr1 is used.
        if ((use_idx + 1)%4 == rec_idx)
        {
            u = userArr[rec_idx].piaofen;
        }

        if ((use_idx + 2) % 4 == rec_idx)
        {
            u = userarr1[rec_idx].piaofen;
        }

        if ((use_idx + 3) % 4 == rec_idx)
        {
            u = userarr2[rec_idx].piaofen;
        }

        if (val>0)
        {
            Debug.Log ("val++>"+val);
            u.text = ConstString.Constring.strCharmRank1 + "+" + val .ToString ();
        }
        else if (val<0)
        {
            u.text = ConstString.Constring.strCharmRank1 + val.ToString();
        }
        else
        {
            // A zero value passes no label to Play, so no number is shown.
            u = null;
        }
        if ((use_idx + 1) % 4 == rec_idx)
        {
            userArr[use_idx].Play(userArr[rec_idx].transRec, itemid, u, cointype, val, DefenseChe);
        }
        if ((use_idx + 2) % 4 == rec_idx)
        {
            userarr1[use_idx].Play(userarr1[rec_idx].transRec, itemid, u, cointype, val, DefenseChe);
        }
        if ((use_idx + 3) % 4 == rec_idx)
        {
            userarr2[use_idx].Play(userarr2[rec_idx].transRec, itemid, u, cointype, val, DefenseChe);
        }
    
    }
}
