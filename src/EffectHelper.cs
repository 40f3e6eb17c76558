/*
 * Pools and shows visual effects tied to players or table positions. Awake creates an empty pool
 * per effect index. GetEffect reuses an inactive pooled object, or asks ResHelper for a new one
 * and adds it to the pool. The show methods then position the object and activate it. Timed
 * effects are deactivated by the laterHide coroutine, and being inactive is what makes them
 * reusable by GetEffect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectHelper : MonoBehaviour 
{
    /// <summary>
    /// Only the first EffectHelper to wake becomes Self; later instances still build their own
    /// pools but are not reachable through Self.
    /// </summary>
    static EffectHelper self = null;
    public static EffectHelper Self { get { return self; } }

    /// <summary>
    /// Anchor per player index; ShowOperEffect indexes it directly with playerIndex, so it needs an
    /// entry for every index passed in.
    /// </summary>
    [SerializeField]
    Transform[] KeyPoint;

    GameObject dachuEffect;

    Dictionary<EffectNameIndex, List<GameObject>> dicAlleff = new Dictionary<EffectNameIndex, List<GameObject>>();

    void Awake()
    {
        if(self == null)
            self = this;

        // Pools exist only for enum values 0 through 8; GetEffect with any other value throws
        // KeyNotFoundException from the dictionary indexer.
        for (int i = 0; i < 9;i++ )
        {
            List<GameObject> list = new List<GameObject>();
            dicAlleff.Add((EffectNameIndex)i, list);
        }
    }


    public void ShowOperEffect(byte playerIndex,PaiOper oper)
    {
       EffectNameIndex eff = EffectNameIndex.None;

        // All chi variants share one effect and all gang-like operations use Gang; BUHUA, JIABEI,
        // ZHAHU, HAIDILAO, NULL and operations without a case leave eff as None, so nothing is
        // shown.
        switch(oper)
        {
            case PaiOper.OPER_CHI_L:
            case PaiOper.OPER_CHI_M:
            case PaiOper.OPER_CHI_R:
                eff = EffectNameIndex.Chi;
                break;
            case PaiOper.OPER_PENG:
                eff = EffectNameIndex.Peng;
                break;
            case PaiOper.OPER_MGANG:
            case PaiOper.OPER_BGANG:
            case PaiOper.OPER_AGANG:
            case PaiOper.OPER_PIZI:
            case PaiOper.OPER_LAIZIG:
                eff = EffectNameIndex.Gang;
                break;
            case PaiOper.OPER_BUHUA:
                
                break;
            case PaiOper.OPER_TING:
                eff = EffectNameIndex.Ting;
                break;
            case PaiOper.OPER_JIABEI:
                 
                break;
            case PaiOper.OPER_HU:
                eff = EffectNameIndex.Hu;
                break;
            case PaiOper.OPER_ZHAHU:
                
                break;
            case PaiOper.OPER_HAIDILAO:
                 
                break;
            case PaiOper.OPER_NULL:
                 
                break;
        }

        if(eff != EffectNameIndex.None)
        {
            GameObject effObj = GetEffect(eff);

            if(effObj != null)
            {
                effObj.SetActive(true);
                Transform trans = effObj.transform;
                trans.parent = KeyPoint[playerIndex];
                trans.localPosition = Vector3.zero;
                trans.localRotation = Quaternion.identity;

                StartCoroutine(laterHide(effObj, 1.5f));
            }
            
        }
       
    }

    IEnumerator laterHide(GameObject obj,float time)
    {
        yield return new WaitForSeconds(time);
        obj.SetActive(false);
    }


    GameObject GetEffect(EffectNameIndex idx)
    {
        GameObject obj = null;

        // The loop does not stop at the first match, so the last inactive object in the list is
        // the one returned.
        foreach (GameObject refObj in  dicAlleff[idx])
        {
            if(!refObj.activeSelf)
            {
                obj = refObj;
            }
        }

        // A new object is requested only when none is inactive; a null from ResHelper is not
        // pooled and is returned as null.
        if(obj == null)
        {
            obj = ResHelper.Self.GetEffect(idx);
            if(obj != null)
            {
                dicAlleff[idx].Add(obj);
            }
        }

        return obj;
    }

    public void ShowCurrDachu(Transform trans)
    {
        // The current-discard marker is fetched once and kept in dachuEffect; later calls only
        // reparent it to the new tile, and HideCurrDachu just deactivates it.
        if (dachuEffect == null)
        {
            dachuEffect = GetEffect(EffectNameIndex.CurrPai);
        }

        dachuEffect.SetActive(true);
        Transform t = dachuEffect.transform;
        t.parent = trans;
        t.localPosition = Vector3.zero;
        t.localScale = new Vector3(1f, 1f, 1f);
        t.localRotation = Quaternion.identity;
    }

    public void HideCurrDachu()
    {
        if (dachuEffect != null)
            dachuEffect.SetActive(false);
    }

    public void ShowEffect(EffectNameIndex eff, Transform trans, float time)
    {
        // A time of zero or less shows nothing. The effect is moved to the target's world position
        // without being parented, so it does not follow the target afterwards.
        if(time > 0f)
        {
            GameObject effObj = GetEffect(eff);

            if (effObj != null)
            {
                Transform t = effObj.transform;
                t.position = trans.position;
                effObj.SetActive(true);
                
                StartCoroutine(laterHide(effObj, time));
            }

            
        }
    }


}
