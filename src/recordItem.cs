/*
 * Shows one record row from a cardUers_json entry, or clears the row when given null, so the row
 * can be shown empty.
 */
using UnityEngine;

public class recordItem : MonoBehaviour {
    [SerializeField]
    private UILabel labeltiem;
    [SerializeField]
    private UILabel CardType;
    [SerializeField]
    private UILabel Beinum;
    [SerializeField]
    private UILabel GoldSum;

	// Use this for initialization
	void Start () {
	
	}

    public void Show(cardUers_json item)
    {
        if (item!=null)
        {
            labeltiem.text = item.c_times;
            // card_id counts from one, so id 3 shows Katype[2].
            CardType.text = ConstString.Constring.Katype[int.Parse(item.card_id) - 1];
            Beinum.text = item.gailv;
            GoldSum.text = item.jb;
        }
        else
        {
            // Null blanks every label, so no old text is left in the row.
            labeltiem.text = string.Empty;
            CardType.text = string.Empty;
            Beinum.text = string.Empty;
            GoldSum.text = string.Empty;
        }
        
    }
}
