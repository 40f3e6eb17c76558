using System.Collections.Generic;

/// <summary>
/// Bank recharge records (bank_funding, state 5).
/// </summary>
public class Json_bank_CHongJilu_Type
{
    public List<BankChongJIluRoom> data;
}
