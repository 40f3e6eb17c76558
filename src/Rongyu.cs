/// <summary>
/// One match honour record: times are unix seconds.
/// </summary>
public class Rongyu
{
    public string bg_time;
    public string bs_endt;
    public string rank_points;
    public string rank_honor;
    public string rank_reward_hf;
    public string rank_reward_jq;
}
