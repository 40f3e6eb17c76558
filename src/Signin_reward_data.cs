/// <summary>
/// Sign-in state: signed days of the month, days in a row, month length, coins got.
/// </summary>
public class Signin_reward_data
{
    public string[] month_day;
    public string continue_day;
    public string month_day_len;
    public string reward;
}
