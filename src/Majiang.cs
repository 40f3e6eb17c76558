/*
 * Represents one mahjong tile in the scene. It holds the tile value, its owner and display flags,
 * and moves itself between its resting slot in a row and other transforms. LocalPos is the resting
 * slot, and MoveTo, MoveBack and SetLocalPos update it before calling Move. Move stops any running
 * slide, then either snaps the tile or starts the moveAni coroutine. Selecting the tile lifts it
 * by selectOffset above LocalPos. Click and hover messages are forwarded to eventPai only while
 * EventsEnable is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 一张麻将牌。PaiVal: 1-4 东南西北，5-7 中发白，10-18 一到九万，20-28 条，30-38 筒(十位是花色 Huase，个位是点数-1)，
/// 0 没有牌，100 扣着的牌。Visible 即物体是否激活；LocalPos 是牌在所在排里的位置，移开后 MoveBack/MoveTo 回到这里。
/// </summary>
public class Majiang : MonoBehaviour
{
    /// <summary>
    /// way 0 点击，1 鼠标移入，2 移出；EventsEnable 为 false 时不发
    /// </summary>
    public event MjClick eventPai;

    /// <summary>
    /// Optional markers; SetLaizi skips each one that is not assigned.
    /// </summary>
    [SerializeField]
    GameObject laiziFlag;                                   //癞子标记
    [SerializeField]
    GameObject gangFlag;                                    //痞子(可杠)标记
    [SerializeField]
    Vector3 selectOffset = new Vector3(0f, 0.3f, 0f);       //选中时抬起的高度

    byte paiVal;
    byte owner;
    bool is2D;
    /// <summary>
    /// RestRotation reads this flag, so every move that resets rotation keeps the tile face down or
    /// face up as set.
    /// </summary>
    bool turnRound;
    bool selected;
    /// <summary>
    /// Starts false, so a new tile raises no events until EventsEnable is set; PaiArr.ChangeColor
    /// turns it off for locked tiles.
    /// </summary>
    bool eventsEnable;
    /// <summary>
    /// Resting position in parent-local space; the selection lift and later moves back are relative
    /// to it.
    /// </summary>
    Vector3 localPos;
    /// <summary>
    /// The running slide or null; Move stops it before starting another, so two slides never drive
    /// the transform at once.
    /// </summary>
    Coroutine moving;

    public byte PaiVal
    {
        get { return paiVal; }
        set { paiVal = value; }
    }

    /// <summary>
    /// 花色：0 字牌，1 万，2 条，3 筒
    /// </summary>
    public byte Huase
    {
        // Integer division by 10: for example 23 gives 2, 35 gives 3 and 7 gives 0.
        get { return (byte)(paiVal / 10); }
    }

    /// <summary>
    /// 打出这张牌的玩家；选牌界面里是 CurrOper 的下标
    /// </summary>
    public byte Owner
    {
        get { return owner; }
        set { owner = value; }
    }

    public bool Visible
    {
        get { return gameObject.activeSelf; }
        set
        {
            // 藏起来的牌收到不了移出事件，选中状态在这里放下
            if (!value && selected)
            {
                ISelected = false;
            }
            gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// 手牌立着朝向自己的样子；设为 true 时牌显示出来
    /// </summary>
    public bool To2D
    {
        get { return is2D; }
        set
        {
            // Only the flag changes and the transform is untouched; setting false leaves
            // visibility as it is.
            is2D = value;
            if (value)
            {
                Visible = true;
            }
        }
    }

    /// <summary>
    /// 放在桌上的样子
    /// </summary>
    public bool To3D
    {
        get { return !is2D; }
        set { is2D = !value; }
    }

    /// <summary>
    /// 扣着(背面朝上)
    /// </summary>
    public bool TurnRound
    {
        get { return turnRound; }
        set
        {
            turnRound = value;
            // The rotation is applied at once, while position and scale stay where they are.
            transform.localRotation = RestRotation();
        }
    }

    public bool ISelected
    {
        get { return selected; }
        set
        {
            selected = value;
            // Uses localPos rather than the current transform: with localPos (1,0,0) and the
            // default offset the tile rises to (1,0.3,0) and returns to exactly (1,0,0).
            transform.localPosition = value ? localPos + selectOffset : localPos;
        }
    }

    public bool EventsEnable
    {
        get { return eventsEnable; }
        set { eventsEnable = value; }
    }

    public Vector3 LocalPos
    {
        get { return localPos; }
        set
        {
            localPos = value;
            transform.localPosition = value;
        }
    }

    /// <summary>
    /// 牌回到排里的 pos，恢复原样(新一局)
    /// </summary>
    public void SetLocalPos(Vector3 pos)
    {
        // Snaps at once to pos with the resting rotation and unit scale; selected is cleared
        // directly because LocalPos below sets the position anyway.
        Move(pos, RestRotation(), Vector3.one, 0f);
        selected = false;
        LocalPos = pos;
        SetColor(MjColor.normal);
    }

    public void SetParent(Transform parent)
    {
        // Puts the tile at the parent's origin and clears localPos, so a selection lift is
        // relative to that origin until a slot is assigned.
        transform.parent = parent;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        localPos = Vector3.zero;
    }

    public void SetColor(MjColor col)
    {
        // normal, and any value without a case, stays white.
        Color c = Color.white;
        switch (col)
        {
            case MjColor.active:
                c = Color.yellow;
                break;
            case MjColor.select:
                c = new Color(0.6f, 1f, 0.6f, 1f);
                break;
            case MjColor.unclick:
                c = Color.gray;
                break;
        }
        // Passing true includes inactive children, so hidden parts are tinted too; reading
        // r.material gives each renderer its own material instance.
        foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
        {
            r.material.color = c;
        }
        foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
        {
            w.color = c;
        }
    }

    public void SetLaizi(List<byte> laizi, List<byte> gang)
    {
        if (laiziFlag != null)
        {
            // Each flag shows when this tile's value is in the matching list; both lists must be
            // non-null.
            laiziFlag.SetActive(laizi.Contains(paiVal));
        }
        if (gangFlag != null)
        {
            gangFlag.SetActive(gang.Contains(paiVal));
        }
    }

    /// <summary>
    /// show 为 true 时先把牌显示出来
    /// </summary>
    public void PlayAni(MjAni ani, bool show)
    {
        if (show)
        {
            Visible = true;
        }
        // The clip name is the enum member's name; a tile without an Animation component skips the
        // animation.
        Animation anim = GetComponent<Animation>();
        if (anim != null)
        {
            anim.Play(ani.ToString());
        }
    }

    #region 移动
    /// <summary>
    /// 移到排里的新位置 pos(成为 LocalPos)，time 秒内移完，time<=0 立即
    /// </summary>
    public void MoveTo(Vector3 pos)
    {
        MoveTo(pos, 0f);
    }

    public void MoveTo(Vector3 pos, float time)
    {
        MoveTo(pos, transform.localScale, time);
    }

    public void MoveTo(Vector3 pos, Vector3 scale, float time)
    {
        // Drops selection without moving the tile itself; the new slot becomes localPos and Move
        // takes the tile there.
        selected = false;
        localPos = pos;
        Move(pos, RestRotation(), scale, time);
    }

    /// <summary>
    /// 从 from(null 为当前位置)移到 to 的位置、朝向和大小，LocalPos 不变；time<=0 立即
    /// </summary>
    public void MoveTo(Transform from, Transform to, float time = -1f)
    {
        // Jumping to from first makes the slide start from that pose.
        if (from != null)
        {
            transform.position = from.position;
            transform.rotation = from.rotation;
        }
        Transform parent = transform.parent;
        Vector3 pos = to.position;
        Quaternion rot = to.rotation;
        // The world-space target is converted into parent-local values because Move works in local
        // space; for example, a parent lossyScale of (2,2,2) with a target of (1,1,1) gives a
        // local scale of (0.5,0.5,0.5).
        Vector3 scale = to.lossyScale;
        if (parent != null)
        {
            Vector3 ps = parent.lossyScale;
            pos = parent.InverseTransformPoint(to.position);
            rot = Quaternion.Inverse(parent.rotation) * to.rotation;
            scale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
        }
        // localPos is left as it was, so a later MoveBack or selection still uses the old slot;
        // the default time of -1 snaps.
        Move(pos, rot, scale, time);
    }

    /// <summary>
    /// 回到排里的 pos(成为 LocalPos)，恢复朝向和大小
    /// </summary>
    public void MoveBack(Vector3 pos, float time)
    {
        localPos = pos;
        Move(pos, RestRotation(), Vector3.one, time);
    }

    Quaternion RestRotation()
    {
        return turnRound ? Quaternion.Euler(0f, 0f, 180f) : Quaternion.identity;
    }

    void Move(Vector3 pos, Quaternion rot, Vector3 scale, float time)
    {
        if (moving != null)
        {
            StopCoroutine(moving);
            moving = null;
        }
        // Rotation always changes at once; only position and scale slide.
        transform.localRotation = rot;
        // 没激活的牌跑不了协程，直接放到位
        if (time <= 0f || !gameObject.activeInHierarchy)
        {
            transform.localPosition = pos;
            transform.localScale = scale;
        }
        else
        {
            moving = StartCoroutine(moveAni(pos, scale, time));
        }
    }

    IEnumerator moveAni(Vector3 pos, Vector3 scale, float time)
    {
        // Lerp clamps t to 1, so the frame where passTime passes time lands exactly on the target.
        // With time 0.2 and 0.05 s frames, t runs 0.25, 0.5, 0.75 and then about 1.
        Vector3 begPos = transform.localPosition;
        Vector3 begScale = transform.localScale;
        float passTime = 0f;
        while (passTime < time)
        {
            passTime += Time.deltaTime;
            transform.localPosition = Vector3.Lerp(begPos, pos, passTime / time);
            transform.localScale = Vector3.Lerp(begScale, scale, passTime / time);
            yield return 1;
        }
        // Cleared when the slide finishes, so Move has nothing to stop afterwards.
        moving = null;
    }
    #endregion

    #region 事件 (UICamera 发来的消息)
    void OnClick()
    {
        SendEvent(0);
    }

    void OnHover(bool isOver)
    {
        SendEvent(isOver ? 1 : 2);
    }

    /// <summary>
    /// Sends nothing if no handler is attached or events are disabled.
    /// </summary>
    void SendEvent(int way)
    {
        if (eventsEnable && eventPai != null)
        {
            eventPai(this, way);
        }
    }
    #endregion
}
