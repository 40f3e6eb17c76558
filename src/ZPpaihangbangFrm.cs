/*
 * Writes the top five leaderboard entries into labels, each with rank and name, then the amount on
 * the next line.
 */
using UnityEngine;
public class ZPpaihangbangFrm : MonoBehaviour {
    [SerializeField]
    private UILabel[] lbpaihangbangs;

   public void Setpaihangb(string[] phbstr, string[] phbmoneystr) {
       // Fixed at five: both arrays and lbpaihangbangs need at least five items.
       for (int i=0;i<5;i++)
        {
            lbpaihangbangs[i].text = "[63B7AB]"+(i+1).ToString() + " " + phbstr[i] + "[-]\n    [C2F3EC]" + phbmoneystr[i] + "[-]";
        }
	}
}
