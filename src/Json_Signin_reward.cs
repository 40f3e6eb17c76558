/// <summary>
/// Sign-in reply (signin_reward).
/// </summary>
public class Json_Signin_reward
{
    public string status;
    public Signin_reward_data data;
}
