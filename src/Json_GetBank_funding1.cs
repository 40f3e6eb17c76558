/// <summary>
/// The data part of a successful bank transfer reply.
/// </summary>
public class Json_GetBank_funding1
{
    public Bank_funding_data[] data;
}
