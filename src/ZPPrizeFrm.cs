/*
 * Controls a prize popup: it starts hidden with every item icon off, setVisible toggles it,
 * changeItemIcon shows the one icon for a 1-based id, and setGold writes an amount followed by 万.
 */
using UnityEngine;
public class ZPPrizeFrm : MonoBehaviour {

    public GameObject PrizeFrmObj;
    public GameObject[] items;
    public UILabel prize;
	void Start () {
        PrizeFrmObj.SetActive(false);
        for (int i = 0; i < items.Length; i++)
        {
            items[i].SetActive(false);
        }
    }

    public void setVisible(bool isVisible) 
    {
        PrizeFrmObj.SetActive(isVisible);
    }

    public void changeItemIcon(int id) {

        for (int i = 0; i < items.Length; i++)
        {
            // id 1 shows items[0]; an id of 0 or above the array length hides them all.
            if ((i + 1) == id)
            {
                items[i].SetActive(true);
            }
            else 
            {            
                items[i].SetActive(false);
            }
        }
    }

    public void setGold(int gold) 
    {
        
        prize.text = gold  + "万";
    }
}
