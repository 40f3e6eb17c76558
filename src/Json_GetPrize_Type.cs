/// <summary>
/// Prize reply (URL_PrizeInfo): arr7 the prize type, arr8 its value, result "0" ok.
/// </summary>
public class Json_GetPrize_Type
{
    public string result;
    public string msg;
    public string arr7 = string.Empty;
    public string arr8 = string.Empty;

    public int retint { get { return int.Parse(result); } }
}
