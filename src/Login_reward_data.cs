/// <summary>
/// Login reward: the seven-day message and the items given.
/// </summary>
public class Login_reward_data
{
    public string seven_day_reward_msg;
    public Login_reward_tools login_reward;
}
