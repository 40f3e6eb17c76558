/*
 * Lets the player set up a red packet. Show resets the amount and count inputs, hooks sm_On_Change
 * to both, and stores the room state and a head count. sm_ok_click checks in turn that both labels
 * are positive, that Jinbinum finds no limit breached, that the amount fits the coin balance and,
 * when the head count is 10, that RoomNum finds no room floor breached. Only then does it send the
 * packet message, show a tip and hide; each failed check shows the matching girl tip instead.
 */
using UnityEngine;
using System.Linq;

public class UIfrmFHongB : UIFrmBase
{
    [SerializeField]
    private UILabel Jinbi;
    [SerializeField]
    private UIInput jintext;
    [SerializeField]
    private UILabel RenNum;
    [SerializeField]
    private UIInput Rentext;

    private int Roomstate_state;

    /// <summary>
    /// Parsed from the ren argument; a value of 10 turns on the room coin floor check.
    /// </summary>
    private int renshu;

    public void Show(int Roomstate,string ren)
    {
        base.Show();
        Jinbi.text = "0";

        jintext.value = "0";
        jintext.onChange.Add(new EventDelegate(sm_On_Change));
        Rentext.onChange.Add(new EventDelegate(sm_On_Change));

        RenNum.text = "0";
        Rentext.value = "0";
        renshu = int.Parse(ren);
        Rentext.GetComponent<BoxCollider>().enabled = true;
        Roomstate_state = Roomstate;
    }
    public void Hide()
    {
        base.Hide();
        if (!UIManage.Self.GetFrm<uiGameMain>().gameObject.activeSelf)
        {
            UIManage.Self.GetFrm<UIFrmHongBao>().Show(0);
        }
    }
    public void sm_ok_click()
    {
        // Reads the display labels rather than the inputs, so a label that is not a number makes
        // int.Parse throw.
        if (int.Parse(Jinbi.text)>0 && int.Parse(RenNum.text)>0)
        {
            if (Jinbinum()==null)
            {
                Player player=Desk.Players[0];
                if (int.Parse(Jinbi.text) <= player.m_Coin0)
                {

                    // The loop body runs exactly once.
                    for (int i = 0; i < 1; i++)
                    {

                        if (renshu == 10)
                        {
                            if (RoomNum(long.Parse(Jinbi.text)) == null)
                            {
                                MessageLogic.SendMsg_6_1(Room.currRoomInfo.roomIndex, long.Parse(Jinbi.text), int.Parse(RenNum.text), Roomstate_state, 0);
                                UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strfa);
                                Hide();

                            }
                            else
                            {
                                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(1, RoomNum(long.Parse(Jinbi.text)), 1);
                            }
                        }
                        else
                        {

                            MessageLogic.SendMsg_6_1(Room.currRoomInfo.roomIndex, long.Parse(Jinbi.text), int.Parse(RenNum.text), Roomstate_state, 0);
                            UIManage.Self.GetFrm<UIFrmTips>().Show(ConstString.Constring.strfa);
                            Hide();

                        }
                        // Sent whether or not the ten-seat check blocked the packet.
                        MessageLogic.SendMsg_3_5(1);
                    }
                }
                else
                {
                    UIManage.Self.GetFrm<UIFrmGirlTips>().Show(1, ConstString.Constring.HongJinnum, 1);
                }

            }
            else
            {
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(1, Jinbinum(), 1);
            }
        }
        else
        {

            UIManage.Self.GetFrm<UIFrmGirlTips>().Show(1, ConstString.Constring.HongXZJinNum, 1);
        }
    }
    /// <summary>
    /// Returns the first limit breached, checking the maximum amount, then the minimum amount, then
    /// the maximum count; null means all pass. For example, with a maximum of 10000 an amount of
    /// 20000 returns HongXZMax.
    /// </summary>
    public string Jinbinum()
    {
        Player player = Desk.Players[0];
        string jintips = null;
        if (int.Parse(Jinbi.text) >player.Hongbzx.Hong_coin_max)
        {
            return jintips= ConstString.Constring.HongXZMax;
        }
        else if (int.Parse(Jinbi.text) < player.Hongbzx.Hong_coin_min)
        {
            return jintips = ConstString.Constring.HongXZMin;
        }
        else if (int.Parse(RenNum.text) >player.Hongbzx.Hong_num_max)
        {
            return jintips = ConstString.Constring.HongXZMun;
        }
        return jintips;
    }
    /// <summary>
    /// Returns HongJinM if, for any coin limit of the current room type, the balance minus that
    /// limit's minimum falls below the amount; for example a balance of 5000 with limitMin 3000
    /// leaves 2000, which is below 2500, so it fails. Null means every limit leaves enough.
    /// </summary>
    public string RoomNum(long Shaijin)
    {
        Player player = Desk.Players[0];
        RoomType totalRoomTypeConfig = Room.GetCurrRoomType();
        string Shaijintips = null;
        for (int i = 0; i < totalRoomTypeConfig.LimitCoin.Count; i++)
        {
            if (player.m_Coin0 - totalRoomTypeConfig.LimitCoin[i].limitMin <Shaijin)
            {
                Shaijintips = ConstString.Constring.HongJinM;

            }
        }
        return Shaijintips;
    }
    /// <summary>
    /// An input that is exactly "0" or contains a minus sign is cleared, so zero and negative
    /// entries are blanked.
    /// </summary>
    public void sm_On_Change()
    {
        if (jintext.value!=string.Empty)
        {
            if (jintext.value == "0" || jintext.value.Contains("-"))
            {
                jintext.value = string.Empty;
            }
        }
        if (Rentext.value!=string.Empty)
        {
            if (Rentext.value == "0" || Rentext.value.Contains("-"))
            {
                Rentext.value = string.Empty;
            }
        }

    }

}
