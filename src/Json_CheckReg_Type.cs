/// <summary>
/// Reply of the user name / nick check: type 1 user name, 2 nick.
/// </summary>
public class Json_CheckReg_Type
{
    public string type;
    public string strval;
    public string ret;
    public string str;

    public int Regint { get { return int.Parse(ret); } }
}
