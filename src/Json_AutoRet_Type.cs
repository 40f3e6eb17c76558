/// <summary>
/// Reply of the automatic registration: a ready account to register.
/// </summary>
public class Json_AutoRet_Type
{
    public string uid;
    public string pwd;
    public string nick;
    public string sp;
    public string sex;
    public string head;

    public int Spint { get { return int.Parse(sp); } }
    public int Sexint { get { return int.Parse(sex); } }
    public int Headint { get { return int.Parse(head); } }
}
