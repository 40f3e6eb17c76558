/// <summary>
/// Reply of a profile edit: arr7 the edit type, arr8 the new value, result "0" ok.
/// </summary>
public class Json_EditUserinfo_Type : RecGiftJsonObj
{
    public int retint { get { return int.Parse(result); } }
}
