/// <summary>
/// Voice upload reply: reg "0" ok, name the file url.
/// </summary>
public class Json_UploadFile_Type
{
    public string reg;
    public string name;

    public int regInt { get { return int.Parse(reg); } }
}
