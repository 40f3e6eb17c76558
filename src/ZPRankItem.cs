/*
 * Fills one leaderboard row, colouring name and score with NGUI colour tags.
 */
using UnityEngine;
public class ZPRankItem : MonoBehaviour {

    public UILabel lbuname;
    public UILabel lbscore;
   public void set(string uname,int score) 
    {
        lbuname.text = "[63B7AB]" + uname + "[-]";
        lbscore.text = "[C2F3EC]"+ score + "[-]";

    }	
}
