/// <summary>
/// One row of a bank transfer reply: after_coin the bank balance after it.
/// </summary>
public class Bank_funding_data
{
    public string after_coin;
}
