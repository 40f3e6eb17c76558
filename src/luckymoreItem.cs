/*
 * Fills one row of a card results list from a cardUers_json entry, showing its time, nick and card
 * type along with its gailv and jb values.
 */
using UnityEngine;

public class luckymoreItem : MonoBehaviour {
    [SerializeField]
    private UILabel labeltiem;
    [SerializeField]
    private UILabel Name;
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
        

        labeltiem.text = item.c_times;
        Name.text = item.nick;
        // card_id counts from one, so id 1 selects Katype[0].
        CardType.text = ConstString.Constring.Katype[int.Parse(item.card_id) - 1];
        Beinum.text = item.gailv;
        GoldSum.text = item.jb;
    }
}
