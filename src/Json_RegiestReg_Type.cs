/// <summary>
/// Registration reply: ret "0" ok, str the message.
/// </summary>
public class Json_RegiestReg_Type
{
    public string ret;
    public string uname;
    public string sp;
    public string str;

    public int Retint { get { return int.Parse(ret); } }
    public int Spint { get { return int.Parse(sp); } }
}
