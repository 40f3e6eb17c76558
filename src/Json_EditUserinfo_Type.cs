/// <summary>
/// Reply of a profile edit: arr7 the edit type, arr8 the new value, result "0" ok.
/// </summary>
public class Json_EditUserinfo_Type
{
    public string arr0;
    public string arr1;
    public string result;
    public string msg;
    public string arr7;
    public string arr8;

    public int retint { get { return int.Parse(result); } }
}
