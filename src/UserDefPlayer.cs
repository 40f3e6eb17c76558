/// <summary>
/// Per-game extra player data (自定义游戏帮助). This mahjong game keeps none, so there is nothing to
/// reset when the player is cleared.
/// </summary>
public class UserDefPlayer
{
    public void Clear()
    {
    }
}
