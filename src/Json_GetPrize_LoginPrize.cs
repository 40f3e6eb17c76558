using System.Collections.Generic;

/// <summary>
/// Login prize reply (prize type 3): arr8 the day, arr9 the prize name, arr10 the prizes.
/// </summary>
public class Json_GetPrize_LoginPrize
{
    public string result;
    public string arr8;
    public string arr9;
    public List<LoginPrizeItem> arr10;
}
