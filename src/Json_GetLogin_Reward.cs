/// <summary>
/// Login reward reply (login_reward).
/// </summary>
public class Json_GetLogin_Reward
{
    public string status;
    public Login_reward_data data;
}
