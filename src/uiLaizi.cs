/*
 * Shows two tiles marking the special tiles for the round. It is hidden at Start, filled by
 * SetLaizi, and re-shown by ShowLaizi or ReShow.
 */
using UnityEngine;
using System.Collections.Generic;

public class uiLaizi : MonoBehaviour {

    [SerializeField]
    private Majiang mj1;
    [SerializeField]
    private Majiang mj2;

    private static uiLaizi self = null;
    public static uiLaizi Self
    {
        get
        {
            return self;
        }
    }
    // Use this for initialization
    void Start () {
        if (self == null)
        {
            self = this;
        }
        Init();
	}
    public void Init()
    {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Needs at least two entries; only the first two are used.
    /// </summary>
    public void SetLaizi(List<byte> val)
    {
        mj1.PaiVal = val[0];
        mj2.PaiVal = val[1];
    }
    public void ShowLaizi(List<byte> laizi, List<byte> pizi)
    {
        if(!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
        mj1.Visible = true;
        mj2.Visible = true;      
    
       
        // Both tiles receive the same laizi and pizi lists to decide their own marking.
        mj1.SetLaizi(laizi, pizi);
        mj2.SetLaizi(laizi, pizi);
    }
    public void ReShow()
    {
        if(!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
        mj1.Visible = true;
        mj2.Visible = true;
    }

    public void Hide()
    {
        if(this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(false);
        }     
    }
        

}
