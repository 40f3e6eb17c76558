using System.Collections.Generic;

/// <summary>
/// Bank transfer records (bank_funding, state 6).
/// </summary>
public class Json_bank_jilu_Type
{
    public string status;
    public List<BankJIluRoom> data;
}
