/// <summary>
/// Game-wide values the server sends at login.
/// </summary>
public static class GameInfo
{
    public static long DiBaoMoney;  //低保金额 (2_33)
}
