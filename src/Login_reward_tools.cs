/// <summary>
/// Item counts of the login reward (toolsN = count of item N).
/// </summary>
public class Login_reward_tools
{
    public string tools100;
    public string tools101;
    public string tools103;
    public string tools104;
}
